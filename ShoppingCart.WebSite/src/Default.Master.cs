/*
 * Master page for the shop that shows the cart summary and a department picker. On every request
 * it subscribes to the content page's UpdateCarrito and to the products control's UpdateProductos,
 * and either event rebuilds the cart display from Session. A change from the products control is
 * also passed on to content pages through the inherited event. Changing department empties the
 * cart and reloads Default.aspx.
 */
using System;
using System.Linq;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Logic;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite
{
    public partial class SiteMain : BaseMasterPage
    {
        private BasePage PageContent
        {
            // The content page must derive from BasePage; otherwise this returns null and the
            // subscription in Page_Load throws.
            get { return ContentPlaceHolder1.Page as BasePage; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Event subscriptions do not carry over between requests, so they are made before the
            // postback check.
            PageContent.UpdateCarrito += PageContentUpdateCarrito;
            ucProducts.UpdateProductos += UCProductsUpdateProductos;
            if (Page.IsPostBack) return;
            LoadCarrito();
            LoadDepartamentos();
        }

        private void PageContentUpdateCarrito(object sender, EventArgs e)
        {
            LoadCarrito();
        }

        private void UCProductsUpdateProductos(object sender, EventArgs e)
        {
            LoadCarrito();
            InvokeUpdateCarrito(EventArgs.Empty);
        }

        protected void DdlDepartamentoSelectedIndexChanged(object sender, EventArgs e)
        {
            IdDepartamento = Convert.ToInt32(ddlDepartamento.SelectedValue);
            // The cart is removed before the redirect, so the newly chosen department starts with
            // an empty cart.
            Session.Remove("Carrito");
            Response.Redirect("Default.aspx", true);
        }

        protected void BtnBuscarClick(object sender, ImageClickEventArgs e)
        {

        }

        protected void LogStatusLoggedOut(object sender, EventArgs e)
        {
            // Logging out clears every Session entry, including the cart, customer id and
            // department.
            Session.RemoveAll();
        }

        private void LoadCarrito()
        {
            // Each line adds price times quantity, e.g. 3 at 10.00 plus 1 at 5.00 gives 35.00,
            // shown in the current culture's currency format. The same lines give a count of "4
            // productos".
            var total = Carrito.Sum(producto => producto.Precio * producto.Cantidad);
            litTotal.Text = total.ToString("C");
            litCantidad.Text = Carrito.Sum(p => p.Cantidad) + " productos";
            upCarrito.Update();
            // With an empty cart, the product list is hidden and not reloaded.
            if (Carrito.Count == 0)
            {
                divMiCarrito.Visible = false;
            }
            else
            {
                divMiCarrito.Visible = true;
                ucProducts.LoadCarrito();
                upProductos.Update();
            }
        }

        private void LoadDepartamentos()
        {
            var departamentos = Singleton<DepartamentoManager>.Instancia.Listar(false);
            BindControl<Departamento>.BindDropDownList(ddlDepartamento, departamentos);
            if (departamentos.Count == 0) return;
            // A stored department is reselected. On a first visit, the id of the first bound item,
            // which a drop-down selects by default, is stored instead.
            if (IdDepartamento != 0) ddlDepartamento.SelectedValue = IdDepartamento.ToString();
            else IdDepartamento = Convert.ToInt32(ddlDepartamento.SelectedValue);
        }
    }
}
