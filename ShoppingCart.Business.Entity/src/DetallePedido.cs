/*
 * One order line: product, Cantidad, unit Precio and Descuento, with a back reference to its
 * Pedido.
 */
namespace ShoppingCart.Business.Entity
{
    public class DetallePedido
    {
        public Pedido Pedido { get; set; }
        public int IdProducto { get; set; }
        public Producto Producto { get; set; }
        public int Cantidad { get; set; }
        public decimal Precio { get; set; }
        public decimal Descuento { get; set; }
    }
}
