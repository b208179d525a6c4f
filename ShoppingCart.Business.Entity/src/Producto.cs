namespace ShoppingCart.Business.Entity
{
    /// <summary>
    /// Stock y Precio son los de un departamento; Cantidad es la que el comprador lleva en su
    /// carrito.
    /// </summary>
    public class Producto
    {
        public int IdProducto { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public string Icono { get; set; }
        public string Imagen { get; set; }
        public bool Estado { get; set; }
        public Linea Linea { get; set; }
        public int Stock { get; set; }
        public decimal Precio { get; set; }
        public int Cantidad { get; set; }
    }
}
