namespace ShoppingCart.Business.Entity
{
    /// <summary>
    /// Precio, stock y estado de un producto en un departamento.
    /// </summary>
    public class PrecioStock
    {
        public Producto Producto { get; set; }
        public Departamento Departamento { get; set; }
        public int IdDepartamento { get; set; }
        public int Stock { get; set; }
        public decimal Precio { get; set; }
        public bool Estado { get; set; }
    }
}
