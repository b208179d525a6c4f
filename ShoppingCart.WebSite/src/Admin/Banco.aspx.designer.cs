namespace ShoppingCart.WebSite.Admin
{
    public partial class Banco
    {
        protected global::System.Web.UI.WebControls.Literal litAccion;
        protected global::System.Web.UI.WebControls.TextBox txtNombre;
        protected global::System.Web.UI.WebControls.TextBox txtDescripcion;
        protected global::System.Web.UI.UpdatePanel upCuentas;
        protected global::System.Web.UI.WebControls.ListView lvCuentas;
        protected global::System.Web.UI.WebControls.ObjectDataSource MonedaODS;
        protected global::System.Web.UI.WebControls.Literal litMensaje;
        protected global::System.Web.UI.WebControls.Button btnGuardar;
        protected global::System.Web.UI.WebControls.Button btnCancelar;
    }
}
