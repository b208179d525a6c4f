/*
 * Shows the codigo query value left-padded with zeros to five characters, so "42" becomes "00042",
 * or redirects to Default.aspx when it is missing.
 */
using System;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite
{
    public partial class Completado : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            var codigo = Request.QueryString.Get("codigo");
            if (string.IsNullOrEmpty(codigo)) Response.Redirect("Default.aspx");
            litCodigo.Text = codigo.PadLeft(5, '0');
        }
    }
}
