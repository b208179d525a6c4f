namespace ShoppingCart.WebSite.Admin
{
    public partial class Fletes
    {
        protected global::System.Web.UI.UpdatePanel upnActualizar;
        protected global::System.Web.UI.WebControls.Literal litMensaje1;
        protected global::System.Web.UI.WebControls.DropDownList ddlDepartamento;
        protected global::System.Web.UI.WebControls.DropDownList ddlProvincia;
        protected global::System.Web.UI.WebControls.GridView gvDistritos;
        protected global::System.Web.UI.WebControls.Button btnGuardarDistrtitos;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Literal litRutaXML;
        protected global::System.Web.UI.WebControls.ListView lvParametros;
    }
}
