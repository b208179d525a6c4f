/*
 * Admin page for setting a product's price, stock and enabled flag per department. The first
 * request fills the product drop-down and shows the first product; changing the selection reloads
 * that product's details and price grid. The assign button copies one general price into every
 * row's price box. Save turns every grid row into a PrecioStock and sends them in one batch to
 * ProductoDepartamentoManager.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using ShoppingCart.WebSite.Code;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Collections;
using ShoppingCart.Business.Logic;

namespace ShoppingCart.WebSite.Admin
{
    public partial class Precios : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.Page.IsPostBack) return;
            CargarProductos();
        }

        #region eventos

        protected void DdlProductosSelectedIndexChanged(object sender, EventArgs e)
        {
            var idProducto = Convert.ToInt32(ddlProductos.SelectedValue);
            CargarProducto(idProducto);
        }

        protected void BtnAsignarClick(object sender, EventArgs e)
        {
            for (var i = 0; i < gvPrecios.Rows.Count; i++)
            {
                // Only the text boxes change here; nothing is stored until the save button posts
                // them.
                var txtPrecio = (TextBox)gvPrecios.Rows[i].FindControl("txtPrecio");
                txtPrecio.Text = txtPrecioGeneral.Text;
            }
        }

        protected void BtnGuardarClick(object sender, EventArgs e)
        {
            // litIdProducto is empty only when no product was ever loaded, as happens with an
            // empty product list, so there is nothing to save.
            if (string.IsNullOrEmpty(litIdProducto.Text)) return;
            GuardarPrecios();
        }

        #endregion

        #region metodos

        private void CargarProductos()
        {
            var productos = Singleton<ProductoManager>.Instancia.Listar();
            BindControl<Business.Entity.Producto>.BindDropDownList(ddlProductos, productos);
            litMensaje.Text = string.Empty;
            if (productos.Count == 0) return;
            CargarProducto(productos.First().IdProducto);
        }

        private void CargarProducto(int idProducto)
        {
            var producto = Singleton<ProductoManager>.Instancia.Obtener(idProducto);
            // Shown zero-padded to six digits, so 42 becomes "000042"; GuardarPrecios parses this
            // text back to 42.
            litIdProducto.Text = idProducto.ToString().PadLeft(6, '0');
            litNombre.Text = producto.Nombre;
            litLinea.Text = producto.Linea.Nombre;
            litEstado.Text = producto.Estado ? "HABILITADO" : "NO HABILITADO";
            imgIcono.ImageUrl = producto.Icono;
            hlkEditar.NavigateUrl = "Producto.aspx?IdProducto=" + idProducto + "&Accion=M";
            var precios = Singleton<ProductoDepartamentoManager>.Instancia.ListarPorIdProducto(idProducto);
            BindControl<PrecioStock>.BindGrid(gvPrecios, precios);
            // The price tools stay hidden when the product has no department rows.
            divPrecio.Visible = false;
            if (precios.Count == 0) return;
            divPrecio.Visible = true;
            txtPrecioGeneral.Text = string.Empty;
        }

        private void GuardarPrecios()
        {
            try
            {
                var lstPrecios = new PrecioStockCollection();
                // Each row's department id is read from the text of its first cell, so that column
                // must show the id. Any text that does not parse as a number throws and lands in
                // the catch.
                lstPrecios.AddRange(gvPrecios.Rows.Cast<GridViewRow>().Select(row => new PrecioStock { Producto = new Business.Entity.Producto { IdProducto = int.Parse(litIdProducto.Text) }, Departamento = new Departamento { IdDepartamento = Convert.ToInt32(row.Cells[0].Text) }, Stock = Convert.ToInt32(((TextBox)row.FindControl("txtStock")).Text), Precio = Convert.ToDecimal(((TextBox)row.FindControl("txtPrecio")).Text), Estado = ((CheckBox)row.FindControl("ckbEstado")).Checked, }));
                Singleton<ProductoDepartamentoManager>.Instancia.Agregar(lstPrecios);
                litMensaje.Text = "<div class=\"message info\"><p>Exito! los precios se guardaron satisfactoriamente.</p></div>";
            }
            catch (Exception)
            {
                litMensaje.Text = "<div class=\"message info\"><p>No se pudo Guardar los Precios, por favor intente de nuevo o más tarde.</p></div>";
            }
        }

        #endregion
    }
}
