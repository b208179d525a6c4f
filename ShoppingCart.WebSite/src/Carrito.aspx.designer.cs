namespace ShoppingCart.WebSite
{
    public partial class Carrito
    {
        protected global::System.Web.UI.UpdatePanel upRegistro;
        protected global::System.Web.UI.WebControls.GridView gvProductos;
        protected global::System.Web.UI.WebControls.Literal litTotal;
        protected global::System.Web.UI.UpdatePanel upEnvio;
        protected global::System.Web.UI.WebControls.CheckBox chkEnviar;
        protected global::System.Web.UI.WebControls.Panel panDesplegable;
        protected global::System.Web.UI.WebControls.DropDownList ddlProvincia;
        protected global::System.Web.UI.WebControls.DropDownList ddlDistrito;
        protected global::System.Web.UI.WebControls.TextBox txtDireccion;
        protected global::System.Web.UI.WebControls.TextBox txtReferencia;
        protected global::System.Web.UI.WebControls.Literal litFlete;
        protected global::System.Web.UI.WebControls.LinkButton lkbTarifas;
        protected global::System.Web.UI.WebControls.Panel panTarifas;
        protected global::ShoppingCart.WebSite.WebControls.Tarifas ucTarifas;
        protected global::System.Web.UI.WebControls.Button btnCerrar;
        protected global::AjaxControlToolkit.ModalPopupExtender mpeTarifas;
        protected global::System.Web.UI.WebControls.Literal litTotalNeto;
        protected global::System.Web.UI.UpdatePanel upBancoCuentas;
        protected global::System.Web.UI.WebControls.Literal litCliente;
        protected global::System.Web.UI.WebControls.DropDownList ddlDocumento;
        protected global::System.Web.UI.WebControls.Literal litTipoDocumento;
        protected global::System.Web.UI.WebControls.TextBox txtNroDocumento;
        protected global::System.Web.UI.WebControls.DropDownList ddlBanco;
        protected global::System.Web.UI.WebControls.DropDownList ddlCuenta;
        protected global::System.Web.UI.WebControls.Literal litMoneda;
        protected global::System.Web.UI.WebControls.TextBox txtNumeroOperacion;
        protected global::System.Web.UI.WebControls.TextBox txtFechaOperacion;
        protected global::System.Web.UI.WebControls.TextBox txtComentarios;
        protected global::System.Web.UI.WebControls.LinkButton btnRegistrar;
    }
}
