/*
 * Page class deriving from Code.BasePage; its load handler does nothing.
 */
using System;

namespace ShoppingCart.WebSite
{
    public partial class ProductoPage : Code.BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
