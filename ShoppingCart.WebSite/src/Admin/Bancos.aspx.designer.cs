namespace ShoppingCart.WebSite.Admin
{
    public partial class Bancos
    {
        protected global::System.Web.UI.UpdatePanel upnActualizar;
        protected global::System.Web.UI.WebControls.GridView gvBancos;
        protected global::System.Web.UI.WebControls.Literal litMensaje;
    }
}
