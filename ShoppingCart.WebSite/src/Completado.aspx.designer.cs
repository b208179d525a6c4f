namespace ShoppingCart.WebSite
{
    public partial class Completado
    {
        protected global::System.Web.UI.WebControls.Literal litCodigo;
        protected global::System.Web.UI.WebControls.Button btnRegresar;
    }
}
