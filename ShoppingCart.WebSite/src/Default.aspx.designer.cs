namespace ShoppingCart.WebSite
{
    public partial class Default
    {
        protected global::System.Web.UI.UpdatePanel upProductos;
        protected global::System.Web.UI.WebControls.DataList dlProductos;
        protected global::System.Web.UI.WebControls.LinkButton btnContinuar;
    }
}
