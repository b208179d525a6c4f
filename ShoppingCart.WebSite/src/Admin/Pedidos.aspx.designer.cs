namespace ShoppingCart.WebSite.Admin
{
    public partial class Pedidos
    {
        protected global::System.Web.UI.UpdatePanel upnActualizar;
        protected global::System.Web.UI.WebControls.DropDownList ddlDepartamento;
        protected global::System.Web.UI.WebControls.DropDownList ddlCliente;
        protected global::System.Web.UI.WebControls.DropDownList ddlEstado;
        protected global::System.Web.UI.UpdateProgress upgLoading;
        protected global::System.Web.UI.WebControls.GridView gvPedidos;
        protected global::System.Web.UI.WebControls.Literal litMensaje;
        protected global::System.Web.UI.WebControls.ObjectDataSource EstadoODS;
    }
}
