namespace ShoppingCart.WebSite.Admin
{
    public partial class Linea
    {
        protected global::System.Web.UI.WebControls.Literal litAccion;

        protected global::System.Web.UI.WebControls.TextBox txtNombre;

        protected global::System.Web.UI.WebControls.TextBox txtDescripcion;

        protected global::System.Web.UI.WebControls.FileUpload fupImagen;

        protected global::System.Web.UI.WebControls.Literal litMensaje;

        protected global::System.Web.UI.WebControls.Button btnGuardar;

        protected global::System.Web.UI.WebControls.Button btnCancelar;
    }
}
