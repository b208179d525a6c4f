namespace ShoppingCart.WebSite.Cliente
{
    public partial class Compras
    {
        protected global::System.Web.UI.UpdatePanel upPedido;
        protected global::System.Web.UI.WebControls.GridView gvPedidos;
        protected global::System.Web.UI.WebControls.Panel panDetalle;
        protected global::System.Web.UI.WebControls.Panel panEnvio;
        protected global::System.Web.UI.WebControls.TextBox txtProvincia;
        protected global::System.Web.UI.WebControls.TextBox txtDistrito;
        protected global::System.Web.UI.WebControls.TextBox txtDireccion;
        protected global::System.Web.UI.WebControls.TextBox txtReferencias;
        protected global::System.Web.UI.WebControls.TextBox txtFechaEnvio;
        protected global::System.Web.UI.WebControls.TextBox txtEstado;
        protected global::System.Web.UI.WebControls.TextBox txtFlete;
        protected global::System.Web.UI.WebControls.GridView gvDetalle;
        protected global::System.Web.UI.WebControls.Literal litTotal;
        protected global::System.Web.UI.WebControls.Literal litEnvio;
        protected global::System.Web.UI.WebControls.Literal litTotalNeto;
        protected global::System.Web.UI.WebControls.Literal litDocumento;
    }
}
