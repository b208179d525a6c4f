/*
 * Province record with id, name, Estado flag and parent Departamento.
 */
namespace ShoppingCart.Business.Entity
{
    public class Provincia
    {
        public int IdProvincia { get; set; }
        public string Nombre { get; set; }
        public bool Estado { get; set; }
        public Departamento Departamento { get; set; }
    }
}
