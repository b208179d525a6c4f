/*
 * Named List of Producto; it adds nothing to List's members.
 */
using System.Collections.Generic;

namespace ShoppingCart.Business.Entity.Collections
{
    public class ProductoCollection : List<Producto>
    {
    }
}
