/*
 * Named List of Usuario; it adds nothing to List's members.
 */
using System.Collections.Generic;

namespace ShoppingCart.Business.Entity.Collections
{
    public class UsuarioCollection : List<Usuario>
    {
    }
}
