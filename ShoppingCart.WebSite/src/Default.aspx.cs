/*
 * Product catalogue page for the department in session, where the customer sets a quantity per
 * product and adds it to the cart. Page_Load sets Step to 1, and the list is bound in
 * OnLoadComplete, after all Load handlers have run. The quantity shown comes from the cart for
 * products already in it and is 1 otherwise. The continue button moves Step to 2 and redirects to
 * registration.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Logic;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite
{
    public partial class Default : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack)
                return;

            Step = "1";
        }

        protected override void OnLoadComplete(EventArgs e)
        {
            base.OnLoadComplete(e);
            if (Page.IsPostBack)
                return;

            LoadProductos();
        }

        protected void BtnContinuarClick(object sender, EventArgs e)
        {
            Session["Step"] = "2";
            // Response.Redirect ends the current response, so nothing after it in this request
            // runs.
            Response.Redirect("Registrar.aspx");
        }

        protected void DlProductosItemCommand(object source, DataListCommandEventArgs e)
        {
            if (e.CommandName == "Agregar")
            {
                var idProducto = Convert.ToInt32(e.CommandArgument);
                int cantidad;
                int.TryParse(((TextBox)e.Item.FindControl("txtCantidad")).Text, out cantidad);
                // The price comes from the department's registered list rather than from the page,
                // and a product missing from that list is not added.
                var registrado = ProductoDepartamentoManager.Instancia.ListarPorIdDepartamento(IdDepartamento)
                    .FirstOrDefault(p => p.IdProducto == idProducto);
                // Non-positive quantities are silently ignored; a non-numeric one is read as 0.
                if (registrado == null || cantidad <= 0)
                    return;

                var producto = new Producto()
                    {
                        IdProducto = idProducto,
                        Nombre = ((Literal)e.Item.FindControl("litNombre")).Text,
                        Imagen = ((Image)e.Item.FindControl("imgIagen")).ImageUrl,
                        Cantidad = cantidad,
                        Precio = registrado.Precio
                    };

                AddProducto(producto);
                ScriptManager.RegisterStartupScript(upProductos, GetType(), "Mensaje", "alert('Producto Agregado al Carrito.');", true);
            }
        }

        private void LoadProductos()
        {
            var productos = ProductoDepartamentoManager.Instancia.ListarPorIdDepartamento(IdDepartamento);
            foreach (var producto in productos)
            {
                var exist = Carrito.Any(p => p.IdProducto == producto.IdProducto);
                if (exist)
                    producto.Cantidad = Carrito.Single(p => p.IdProducto == producto.IdProducto).Cantidad;
                else
                    producto.Cantidad = 1;
            }

            BindControl<Producto>.BindDataList(dlProductos, productos);
        }
    }
}
