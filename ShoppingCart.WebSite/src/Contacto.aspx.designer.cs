namespace ShoppingCart.WebSite
{
    public partial class Contacto
    {
        protected global::System.Web.UI.WebControls.TextBox txtNombre;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.TextBox txtAsunto;
        protected global::System.Web.UI.WebControls.TextBox txtMensaje;
        protected global::System.Web.UI.WebControls.Button btnEnviar;
    }
}
