/*
 * Customer's view of their own orders. It lists the signed-in customer's orders (IdCliente from
 * BasePage) in the Procesando and Enviado states and opens the first one. Each grid selection then
 * loads that order's lines, shipping data and totals. LoadPedido binds the detail grid and
 * CalcularMontos reads the same list back from it, so the two must run in that order within one
 * request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ShoppingCart.Business.Logic;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Enums;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite.Cliente
{
    public partial class Pedidos : BasePage
    {
        #region Controls

        protected UpdatePanel upPedido;
        protected GridView gvPedidos;
        protected Panel panDetalle;
        protected Panel panEnvio;
        protected TextBox txtProvincia;
        protected TextBox txtDistrito;
        protected TextBox txtDireccion;
        protected TextBox txtReferencias;
        protected TextBox txtFechaEnvio;
        protected TextBox txtEstado;
        protected TextBox txtFlete;
        protected GridView gvDetalle;
        protected Literal litTotal;
        protected Literal litEnvio;
        protected Literal litTotalNeto;
        protected Literal litDocumento;

        #endregion

        #region EventHandlers

        protected void Page_Load(object sender, EventArgs e)
        {
            // Comprobar postback
            if (Page.IsPostBack) return;

            LoadPedidos();
        }

        protected void GvPedidosSelectedIndexChanged(object sender, EventArgs e)
        {
            // Obtener pedido seleccionado de la grilla
            var idPedido = Convert.ToInt32(gvPedidos.SelectedRow.Cells[1].Text);

            // Verificar que el pedido pertenece al cliente actual
            if (!PerteneceACliente(idPedido)) return;

            // Cargar pedido seleccionado
            LoadPedido(idPedido);
        }

        #endregion

        #region Private Methods

        // Comprobar si el pedido figura entre los pedidos del cliente actual
        private bool PerteneceACliente(int idPedido)
        {
            var manager = Singleton<PedidoManager>.Instancia;
            // Checks the id against the same two lists LoadPedidos shows. A posted id for another
            // customer's order, or for an order in any other state, therefore loads nothing. This
            // costs two queries per selection.
            return manager.ListarPorIdCliente(IdCliente, new byte?((byte)Estado.Procesando)).Any(p => p.IdPedido == idPedido)
                || manager.ListarPorIdCliente(IdCliente, new byte?((byte)Estado.Enviado)).Any(p => p.IdPedido == idPedido);
        }

        private void LoadPedidos()
        {
            // Cargar pedidos del cliente de estado procesando
            var procesando = Singleton<PedidoManager>.Instancia
                .ListarPorIdCliente(IdCliente, new byte?((byte)Estado.Procesando));

            // Cargar pedidos del cliente de estado enviado
            var enviado = Singleton<PedidoManager>.Instancia
                .ListarPorIdCliente(IdCliente, new byte?((byte)Estado.Enviado));

            // Unir los pedidos enviados a la lista de procesando
            foreach (var e in enviado) procesando.Add(e);
            
            // Enlazar resultado a grilla
            BindControl<Pedido>.BindGrid(gvPedidos, procesando);
            
            // Processing orders come first and shipped ones after. With at least one order, the
            // first row is selected and opened so the detail panel never shows empty; with none,
            // the panel is hidden.
            if (procesando.Count != 0)
            {
                panDetalle.Visible = true;
                gvPedidos.SelectedIndex = 0;
                LoadPedido(procesando.First().IdPedido);
            }
            else
                panDetalle.Visible = false;
        }

        // Cargar pedido desde la BD
        private void LoadPedido(int idPedido)
        {
            var pedido = Singleton<PedidoManager>.Instancia.Obtener(idPedido);
            
            // Cargar Tipo de Comprobante
            litDocumento.Text = pedido.NombreDocumento.ToUpper();
            
            // Cargar Detalle del Pedido
            BindControl<DetallePedido>.BindGrid(gvDetalle, pedido.Detalle);

            // Cargar envio
            if (pedido.Envio != null)
            {
                panEnvio.Visible = true;
                // The Envio must carry a Distrito with its Provincia loaded, since both are
                // dereferenced here.
                txtProvincia.Text = pedido.Envio.Distrito.Provincia.Nombre;
                txtDistrito.Text = pedido.Envio.Distrito.Nombre;
                txtDireccion.Text = pedido.Envio.Direccion;
                txtReferencias.Text = pedido.Envio.Comentario;
                // A null FechaEnvio shows an empty box; otherwise the date is shown as
                // day/month/year.
                txtFechaEnvio.Text = (pedido.Envio.FechaEnvio.HasValue) ? pedido.Envio.FechaEnvio.Value.ToString("dd/MM/yyyy") : string.Empty;
                txtEstado.Text = pedido.Envio.NombreEstado;
                // This is the same sum CalcularMontos uses, and that method then overwrites this
                // text with its own wording.
                txtFlete.Text = (pedido.Envio.CostoDistrito + pedido.Envio.CostoAdicional).ToString("C") + " por envio a domicilio.";
                CalcularMontos(pedido.Envio);
            }
            else
            {
                panEnvio.Visible = false;
                CalcularMontos(null);
            }
        }

        private void CalcularMontos(Envio envio)
        {
            // Obtener el detalle del pedido
            var detalle = (List<DetallePedido>)gvDetalle.DataSource;

            // Sumar SubTotales
            var total = detalle.Sum(p => p.Cantidad * p.Precio);

            // Mostrar SubTotal en UI
            litTotal.Text = detalle.Sum(d => d.Cantidad * d.Precio).ToString("C");

            // Verificar hay envío
            decimal flete;
            if (envio != null)
            {
                flete = envio.CostoDistrito + envio.CostoAdicional;
                // With CostoDistrito 8.00 and CostoAdicional 2.00 the charge is 10.00, and a 25.50
                // subtotal becomes 35.50 in litTotalNeto.
                total += flete;
                txtFlete.Text = flete.ToString("C") + " por costos de envio a domicilio.";
                litEnvio.Text = flete.ToString("C");
            }
            else
            {
                // Mostrar flete
                txtFlete.Text = "S/.0.00 por costos de envio a domicilio.";
                // Without an Envio the total stays the subtotal. These two texts are fixed
                // strings, not culture-formatted like the others.
                litEnvio.Text = "S/. 0.00";
            }

            // Cargar Total
            litTotalNeto.Text = total.ToString("C");
        }

        #endregion
    }
}
