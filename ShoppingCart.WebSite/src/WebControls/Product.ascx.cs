/*
 * User control whose load handler is empty, so its code-behind adds no behaviour.
 */
namespace ShoppingCart.WebSite.WebControls
{
    public partial class Product : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
    }
}
