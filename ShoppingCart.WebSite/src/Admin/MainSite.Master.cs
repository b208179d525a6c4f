/*
 * Code-behind for the admin master page; its load handler does nothing.
 */
using System;
using System.Web.UI.WebControls;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite.Admin
{
    public partial class MainSite : BaseMasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
