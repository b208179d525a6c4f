/*
 * Named List of Parametro; it adds nothing to List's members.
 */
using System.Collections.Generic;

namespace ShoppingCart.Business.Entity.Collections
{
    public class ParametroCollection : List<Parametro>
    {
    }
}
