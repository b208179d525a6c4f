/*
 * Plain data for a line that Producto points to through its Linea property.
 */
namespace ShoppingCart.Business.Entity
{
    public class Linea
    {
        public int IdLinea { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public string Imagen { get; set; }
    }
}
