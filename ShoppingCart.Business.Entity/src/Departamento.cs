/*
 * Department record with id, name and Estado flag; Provincia points to it.
 */
namespace ShoppingCart.Business.Entity
{
    public class Departamento
    {
        public int IdDepartamento { get; set; }
        public string Nombre { get; set; }
        public bool Estado { get; set; }
    }
}
