namespace ShoppingCart.WebSite.Admin
{
    public partial class Administradores
    {
        protected global::System.Web.UI.UpdatePanel upnActualizar;

        protected global::System.Web.UI.WebControls.ListView lvAdministradores;

        protected global::System.Web.UI.WebControls.Literal litMensaje;
    }
}
