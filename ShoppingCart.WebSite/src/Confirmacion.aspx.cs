/*
 * Code-behind for the confirmation page; its load handler does nothing.
 */
using System;
using ShoppingCart.Business.Logic;
using ShoppingCart.Business.Entity;

namespace ShoppingCart.WebSite
{
    public partial class Confirmacion : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
