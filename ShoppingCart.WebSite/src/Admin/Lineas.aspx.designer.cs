namespace ShoppingCart.WebSite.Admin
{
    public partial class Lineas
    {
        protected global::System.Web.UI.UpdatePanel upnActualizar;

        protected global::System.Web.UI.WebControls.GridView gvLineas;

        protected global::System.Web.UI.WebControls.Literal litMensaje;
    }
}
