namespace ShoppingCart.WebSite
{
    public partial class SiteMain
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager smAjaxManager;
        protected global::System.Web.UI.UpdatePanel upCarrito;
        protected global::System.Web.UI.WebControls.Literal litCantidad;
        protected global::System.Web.UI.WebControls.Literal litTotal;
        protected global::System.Web.UI.WebControls.DropDownList ddlDepartamento;
        protected global::System.Web.UI.WebControls.ImageButton btnBuscar;
        protected global::System.Web.UI.WebControls.TextBox txtBuscar;
        protected global::System.Web.UI.WebControls.LoginView lvwSidebar;
        protected global::System.Web.UI.UpdatePanel upProductos;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMiCarrito;
        protected global::ShoppingCart.WebSite.WebControls.Products ucProducts;
        protected global::System.Web.UI.HtmlControls.HtmlImage imgPublicidad;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;
        protected global::ShoppingCart.WebSite.WebControls.Progress WCProgress;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    }
}
