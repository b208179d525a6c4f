/*
 * Shows the admin grid of customers and handles its paging, edit and delete commands. The grid is
 * filled on the first request only. After that, CargarClientes rebuilds it whenever the page index
 * changes or a delete succeeds. Edit leaves for Cliente.aspx with the id and Accion=M in the query
 * string, while delete stays on the page and reports its outcome in litMensaje.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ShoppingCart.Business.Logic;
using ShoppingCart.Business.Entity;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite.Admin
{
    public partial class Clientes : BasePage
    {
        #region Controls

        protected UpdatePanel upnActualizar;
        protected GridView gvClientes;
        protected Literal litMensaje;

        #endregion

        #region EventHandlers

        /// <summary>
        /// On postbacks nothing is rebound here, so only the grid event handlers below decide when
        /// the customer list is read again.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Comprobar si ya es postback
            if (Page.IsPostBack) 
                return;

            // Cargar Clientes
            CargarClientes();
        }

        /// <summary>
        /// The new index has to be set before rebinding, or the grid would show the previous page
        /// again.
        /// </summary>
        protected void GvClientesPageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Establecer nueva página actual
            gvClientes.PageIndex = e.NewPageIndex;

            // Cargar Clientes
            CargarClientes();
        }

        /// <summary>
        /// The command argument is read as the customer id, and command names other than these two
        /// are ignored.
        /// </summary>
        protected void GvClientesRowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Comprobar el tipo de comando
            switch (e.CommandName)
            {
                case "Editar":
                    // Passing true ends the response at once, so the break and anything after the
                    // redirect never run.
                    Response.Redirect(String.Format("Cliente.aspx?idCliente={0}&Accion=M", Convert.ToInt32(e.CommandArgument)), true);
                    break;
                case "Eliminar":
                    EliminarCliente(Convert.ToInt32(e.CommandArgument));
                    break;
            }
        }

        #endregion

        #region Business Methods

        /// <summary>
        /// Reads every customer and binds the whole list; the grid shows the slice for its current
        /// PageIndex. Any earlier message is cleared.
        /// </summary>
        private void CargarClientes()
        {
            var clientes = Singleton<ClienteManager>.Instancia.Listar();
            BindControl<Business.Entity.Cliente>.BindGrid(gvClientes, clientes);
            litMensaje.Text = string.Empty;
        }

        private void EliminarCliente(int idCliente)
        {
            // Any exception from the delete or from the reload is shown as an error message
            // instead of failing the page. On success the reload comes before the confirmation
            // because CargarClientes clears litMensaje.
            try
            {
                //Eliminamos Logicamente
                Singleton<ClienteManager>.Instancia.Eliminar(idCliente);

                // Actualizar Grilla
                CargarClientes();

                // Mostrar mensaje de confirmación sobre la operación concretada
                litMensaje.Text = GetMessage("Cliente fue eliminado satisfactoriamente.", MessageType.success);
            }
            catch (Exception ex)
            {
                litMensaje.Text = GetMessage(ex.Message, MessageType.errormsg);
            }
        }
        #endregion
    }
}
