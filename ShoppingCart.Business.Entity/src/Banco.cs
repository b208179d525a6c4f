/*
 * Bank record with id, name, description and its Cuentas; Pedido.Banco reaches it through Cuenta.
 */
using ShoppingCart.Business.Entity.Collections;

namespace ShoppingCart.Business.Entity
{
    public class Banco
    {
        public int IdBanco { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public CuentaCollection Cuentas { get; set; }
    }
}
