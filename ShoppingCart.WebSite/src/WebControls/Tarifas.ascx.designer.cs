namespace ShoppingCart.WebSite.WebControls
{
    public partial class Tarifas
    {
        protected global::System.Web.UI.WebControls.Literal litDistrito;
        protected global::System.Web.UI.WebControls.GridView gvTarifas;
    }
}
