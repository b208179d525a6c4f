/*
 * Admin order list. The first load fills the department, customer and state filters and binds the
 * order grid. After that, paging, a filter change, a row's state change or a delete each re-run
 * the search with whatever the three filters now hold. Messages go to litMensaje, which each
 * successful search clears.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Logic;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite.Admin
{
    public partial class Pedidos : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filters and grid are built only once. On postbacks, view state keeps them and each
            // handler rebinds the grid itself.
            if (Page.IsPostBack) return;
            CargarDepartamentos();
            CargarClientes();
            CargarEstados();
            CargarPedidos();
        }

        protected void GvPedidosPageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvPedidos.PageIndex = e.NewPageIndex;
            CargarPedidos();
        }

        protected void GvPedidosRowCommand(object sender, GridViewCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Editar":
                    // Redirect with true ends the response here, so the break is not reached. The
                    // row's CommandArgument carries the order id.
                    Response.Redirect(string.Format("Pedido.aspx?idPedido={0}&Accion=M", Convert.ToInt32(e.CommandArgument)), true);
                    break;
                case "Eliminar":
                    EliminarPedido(Convert.ToInt32(e.CommandArgument));
                    break;
            }
        }

        protected void BuscadorSelectedIndexChange(object sender, EventArgs e)
        {
            CargarPedidos();
        }

        protected void DdlEstadoSelectedIndexChange(object sender, EventArgs e)
        {
            var ddlEstado = (DropDownList)sender;
            // This local ddlEstado is the row's own list (the sender), not the page's filter of
            // the same name. Its Parent is the cell, and the cell's Parent is the GridViewRow.
            var gvr = (GridViewRow)ddlEstado.Parent.Parent;
            var estado = Convert.ToByte(ddlEstado.SelectedValue);
            // The row's first cell must hold the order id as plain text. The row list's values
            // must be numeric, unlike the filter list, which holds enum names.
            var idPedido = Convert.ToInt32(gvr.Cells[0].Text);
            Singleton<PedidoManager>.Instancia.ModificarEstado(idPedido, estado, User.Identity.Name);
            CargarPedidos();

            //Mensaje
            ScriptManager.RegisterStartupScript(upnActualizar, GetType(), "Mensaje",
                                                "alert('El Estado del Pedido fue Modificado.');", true);
        }

        private void CargarDepartamentos()
        {
            var departamentos = Singleton<DepartamentoManager>.Instancia.Listar(false);
            BindControl<Departamento>.BindDropDownList(ddlDepartamento, departamentos);
        }

        private void CargarClientes()
        {
            var clientes = Singleton<ClienteManager>.Instancia.Listar();
            // A placeholder entry with IdCliente 0 heads the list, and 0 is what Buscar receives
            // while it is selected.
            clientes.Insert(0, new Business.Entity.Cliente { IdCliente = 0, Nombre = "-- Mostrar Todos --" });
            BindControl<Business.Entity.Cliente>.BindDropDownList(ddlCliente, clientes);
        }

        private void CargarEstados()
        {
            // The list holds enum names, which CargarPedidos turns back into the numeric state
            // with Enum.Parse.
            ddlEstado.DataSource = Enum.GetNames(typeof(Business.Entity.Enums.Estado));
            ddlEstado.DataBind();
        }

        private void CargarPedidos()
        {
            try
            {
                var idDepartamento = Convert.ToInt32(ddlDepartamento.SelectedValue);
                var idCliente = Convert.ToInt32(ddlCliente.SelectedValue);
                var estado = (byte)Enum.Parse(typeof(Business.Entity.Enums.Estado), ddlEstado.SelectedValue);
                CargarPedidos(idDepartamento, idCliente, estado);
            } catch(Exception) {
                litMensaje.Text = GetMessage("No se pudo cargar los Pedidos, por favor intente de nuevo o más tarde.", MessageType.errormsg);
            }
        }

        private void CargarPedidos(int idDepartamento, int idCliente, byte estado)
        {
            var pedidos = Singleton<PedidoManager>.Instancia.Buscar(idDepartamento, idCliente, estado);
            BindControl<Business.Entity.Pedido>.BindGrid(gvPedidos, pedidos);
            litMensaje.Text = string.Empty;
        }

        private void EliminarPedido(int idPedido)
        {
            try
            {
                Singleton<PedidoManager>.Instancia.Eliminar(idPedido);
                // The reload clears litMensaje, so the success message must be set after it.
                CargarPedidos();
                litMensaje.Text = GetMessage("Pedido fue eliminado satisfactoriamente.", MessageType.success);
            }
            catch (Exception ex)
            {
                litMensaje.Text = GetMessage(ex.Message, MessageType.errormsg);
            }
        }
    }
}
