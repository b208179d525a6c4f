namespace ShoppingCart.WebSite.Admin
{
    public partial class Precios
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlProductos;
        protected global::System.Web.UI.UpdatePanel upnActualizar;
        protected global::System.Web.UI.WebControls.Literal litIdProducto;
        protected global::System.Web.UI.WebControls.Literal litNombre;
        protected global::System.Web.UI.WebControls.Literal litLinea;
        protected global::System.Web.UI.WebControls.Literal litEstado;
        protected global::System.Web.UI.WebControls.Image imgIcono;
        protected global::System.Web.UI.WebControls.HyperLink hlkEditar;
        protected global::System.Web.UI.WebControls.Button btnGuardar;
        protected global::System.Web.UI.WebControls.GridView gvPrecios;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPrecio;
        protected global::System.Web.UI.WebControls.TextBox txtPrecioGeneral;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvPrecio;
        protected global::System.Web.UI.WebControls.RangeValidator rgvPrecio;
        protected global::System.Web.UI.WebControls.Button btnAsignar;
        protected global::System.Web.UI.WebControls.Literal litMensaje;
    }
}
