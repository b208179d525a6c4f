namespace ShoppingCart.WebSite.Admin
{
    public partial class Ubigeo
    {
        protected global::System.Web.UI.UpdatePanel upnActualizar;

        protected global::System.Web.UI.WebControls.Literal litMensaje1;

        protected global::System.Web.UI.WebControls.GridView gvDepartamentos;

        protected global::System.Web.UI.WebControls.Button btnGuardarDepartamentos;

        protected global::System.Web.UI.WebControls.Literal litMensaje2;

        protected global::System.Web.UI.WebControls.GridView gvProvincias;

        protected global::System.Web.UI.WebControls.Button btnGuardarProvincias;

        protected global::System.Web.UI.WebControls.Literal litMensaje3;

        protected global::System.Web.UI.WebControls.GridView gvDistritos;

        protected global::System.Web.UI.WebControls.Button btnGuardarDistrtitos;
    }
}
