/*
 * Admin landing page with no logic beyond what BasePage supplies.
 */
using System;

namespace ShoppingCart.WebSite.Admin
{
    public class Default : Code.BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
