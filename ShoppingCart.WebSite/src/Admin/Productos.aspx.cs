/*
 * Lists products for administration in a paged grid whose rows can be edited or deleted. The
 * products are loaded on the first request and reloaded only after a page change or a successful
 * delete. Editing moves to Producto.aspx with the product id and Accion=M in the query string,
 * while deleting stays here and reports success or the exception text in litMensaje.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using ShoppingCart.Business.Logic;
using ShoppingCart.Business.Entity;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite.Admin
{
    public partial class Productos : BasePage
    {
        #region Controls

        protected UpdatePanel upnActualizar;
        protected GridView gvProductos;
        protected Literal litMensaje;

        #endregion

        #region EventHandlers

        /// <summary>
        /// Postbacks skip the load, so the grid keeps its rows until a handler below reloads them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Comprobar si ya es postback
            if (Page.IsPostBack) 
                return;

            // Cargar productos
            CargarProductos();
        }

        /// <summary>
        /// The page index is set first so that the rebind in CargarProductos shows the requested
        /// page.
        /// </summary>
        protected void GvProductosPageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Establecer nueva página actual
            gvProductos.PageIndex = e.NewPageIndex;

            // Cargar Productos
            CargarProductos();
        }

        /// <summary>
        /// The command argument is converted to the product id, and unknown command names fall
        /// through with no effect.
        /// </summary>
        protected void GvProductosRowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Comprobar el tipo de comando
            switch (e.CommandName)
            {
                case "Editar":
                    // With true the response ends immediately, so the grid is not touched after a
                    // redirect.
                    Response.Redirect(String.Format("Producto.aspx?IdProducto={0}&Accion=M", Convert.ToInt32(e.CommandArgument)), true);
                    break;
                case "Eliminar":
                    EliminarProducto(Convert.ToInt32(e.CommandArgument));
                    break;
            }
        }

        #endregion

        #region Business Methods

        /// <summary>
        /// Binds the full product list and blanks the message, which is why callers set their own
        /// message only after calling it.
        /// </summary>
        private void CargarProductos()
        {
            var productos = Singleton<ProductoManager>.Instancia.Listar();
            BindControl<Business.Entity.Producto>.BindGrid(gvProductos, productos);
            litMensaje.Text = string.Empty;
        }

        private void EliminarProducto(int idProducto)
        {
            // Both the delete and the grid refresh are inside the try, so a failure in either
            // shows the exception message and not the success text.
            try
            {
                //Eliminamos Logicamente
                Singleton<ProductoManager>.Instancia.Eliminar(idProducto);

                // Actualizar Grilla
                CargarProductos();

                // Mostrar Evento
                litMensaje.Text = GetMessage("Producto fue eliminado satisfactoriamente.", MessageType.success);
            }
            catch (Exception ex)
            {
                litMensaje.Text = GetMessage(ex.Message, MessageType.errormsg);
            }
        }
        #endregion
    }
}
