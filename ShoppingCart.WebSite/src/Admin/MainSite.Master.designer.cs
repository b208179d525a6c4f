namespace ShoppingCart.WebSite.Admin
{
    public partial class MainSite
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder cpHead;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager smAdministradorAjax;
        protected global::System.Web.UI.WebControls.LoginName logUsername;
        protected global::System.Web.UI.WebControls.LoginStatus logEstado;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor linkRegresar;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder cpContent;
    }
}
