namespace ShoppingCart.WebSite
{
    public partial class Recuperar
    {
        protected global::System.Web.UI.WebControls.TextBox txtUsername;
        protected global::AjaxControlToolkit.MaskedEditExtender meeDNI;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender tbwNumeroDocumento;
        protected global::System.Web.UI.WebControls.Button btnRecuperar;
    }
}
