/*
 * Customer page that lists the signed-in customer's valid orders and shows the detail of the
 * selected one. On first load the first order is selected and shown, and selecting another row
 * reloads the detail. Totals are computed from the detail list just bound to the grid, plus the
 * shipping cost when the order has a delivery.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Enums;
using ShoppingCart.Business.Logic;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite.Cliente
{
    public partial class Compras : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack)
                return;

            LoadPedidos();
        }

        protected void GvPedidosSelectedIndexChanged(object sender, EventArgs e)
        {
            // The second cell of the selected row holds the order id as text.
            var idPedido = Convert.ToInt32(gvPedidos.SelectedRow.Cells[1].Text);
            LoadPedido(idPedido);
        }

        private void LoadPedidos()
        {
            var pedidos = PedidoManager.Instancia.ListarPorIdCliente(IdCliente, (byte)Estado.Valido);
            BindControl<Pedido>.BindGrid(gvPedidos, pedidos);

             // selecionar por defecto el primer elemento del grid
            if (pedidos.Count != 0)
            {
                panDetalle.Visible = true;
                // Selecting row 0 keeps the grid's highlight in step with the detail shown.
                gvPedidos.SelectedIndex = 0;
                LoadPedido(pedidos.First().IdPedido);
            }
            else
            {
                panDetalle.Visible = false;
            }
        }

        private void LoadPedido(int idPedido)
        {
            var pedido = PedidoManager.Instancia.Obtener(idPedido);
            litDocumento.Text = pedido.NombreDocumento.ToUpper();
            
            // The detail must be bound before CalcularMontos runs, because that method reads the
            // grid's DataSource, which is set only during this request.
            BindControl<DetallePedido>.BindGrid(gvDetalle, pedido.Detalle);
            
            // Cargar los datos de Envio
            if (pedido.Envio != null)
            {
                panEnvio.Visible = true;
                txtProvincia.Text = pedido.Envio.Distrito.Provincia.Nombre;
                txtDistrito.Text = pedido.Envio.Distrito.Nombre;
                txtDireccion.Text = pedido.Envio.Direccion;
                txtReferencias.Text = pedido.Envio.Comentario;
                txtFechaEnvio.Text = pedido.Envio.FechaEnvio.HasValue ?
                    pedido.Envio.FechaEnvio.Value.ToString("dd/MM/yyyy") : string.Empty;
                txtEstado.Text = pedido.Envio.NombreEstado;
                CalcularMontos(pedido.Envio);
            }
            else
            {
                panEnvio.Visible = false;
                CalcularMontos(null);
            }
        }

        /// <summary>
        /// The total sums quantity times price over the detail and adds the delivery cost. For
        /// example, 2 × 10.00 and 1 × 5.50 give 25.50, and a district cost of 8.00 plus an
        /// additional 2.00 make a shipping cost of 10.00 and a net total of 35.50.
        /// </summary>
        private void CalcularMontos(Envio envio)
        {            
            // Obtengo los valores actuales
            var detalles = (List<DetallePedido>)gvDetalle.DataSource;
            // The cast requires the bound source to be a List<DetallePedido>.
            var monto = detalles.Sum(p => p.Cantidad * p.Precio);

            litTotal.Text = (detalles.Sum(d => d.Cantidad * d.Precio)).ToString("C");

            var flete = 0m;
            if (envio != null)
            {
                flete = envio.CostoDistrito + envio.CostoAdicional;
                monto += flete;
                txtFlete.Text = flete.ToString("C") + " por costos de envio a domicilio.";
                litEnvio.Text = flete.ToString("C");
            }
            else
            {
                txtFlete.Text = "S/.0.00 por costos de envio a domicilio.";
                litEnvio.Text = "S/. 0.00";
            }

            litTotalNeto.Text = monto.ToString("C");
        }
    }
}
