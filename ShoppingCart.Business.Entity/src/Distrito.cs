/*
 * District with its Flete amount, Estado flag and parent Provincia; Envio and Cliente refer to it.
 */
namespace ShoppingCart.Business.Entity
{
    public class Distrito
    {
        public int IdDistrito { get; set; }
        public string Nombre { get; set; }
        public decimal Flete { get; set; }
        public bool Estado { get; set; }
        public Provincia Provincia { get; set; }
    }
}
