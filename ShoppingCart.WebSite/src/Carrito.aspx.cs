/*
 * Checkout page that shows the cart, works out the totals with optional home delivery, and records
 * the order. The cart list, client id and department come from the base page. Provinces,
 * districts, documents, banks and accounts are filled once on the first request and then cascade
 * through their change handlers. CalcularMontos reruns after every change that can alter the
 * totals and writes them to literals. Registration and the confirmation e-mail later read those
 * literals back. Registering builds a Pedido with detail lines and an optional Envio, stores it,
 * clears the session cart, mails a confirmation and redirects to the completion page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.Web;
using System.Web.UI.WebControls;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Collections;
using ShoppingCart.Business.Entity.Enums;
using ShoppingCart.Business.Logic;
using ShoppingCart.WebSite.Code;
using System.IO;

namespace ShoppingCart.WebSite
{
    public partial class Carrito : BasePage
    {
        /// <summary>
        /// The master page's cart event is attached on every request, postbacks included, because
        /// event subscriptions do not survive between requests; its changes rebind the grid and
        /// totals.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //Add Events
            MasterPage.UpdateCarrito += MasterPageUpdateCarrito;

            if (Page.IsPostBack) return;
            Step = "3";
            LoadProvincias();
            LoadDocumentos();
            LoadBancos();
            LoadCliente();
            LoadCarrito();
            // Delivery fields stay disabled until the send box is ticked.
            panDesplegable.Enabled = false;
        }

        private void MasterPageUpdateCarrito(object sender, EventArgs e)
        {
            LoadCarrito();
        }

        protected void DdlProvinciaSelectedIndexChanged(object sender, EventArgs e)
        {
            // A new province reloads its districts, and the totals follow because the freight
            // depends on the selected district.
            LoadDistritos(Convert.ToInt32(ddlProvincia.SelectedValue));
            CalcularMontos();
        }

        protected void DdlDistritoSelectedIndexChanged(object sender, EventArgs e)
        {
            CalcularMontos();
        }

        protected void GvProductosRowCommand(object sender, GridViewCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Actualizar":
                    var idProducto = Convert.ToInt32(e.CommandArgument);
                    // A product no longer in the session cart (removed in another tab) is refused
                    // as an unreadable quantity is.
                    var producto = Carrito.SingleOrDefault(p => p.IdProducto == idProducto);

                    // The quantity box sits in the same grid row as the clicked button, so it is
                    // found through the button's parent container.
                    var txtCantidad = (TextBox)((LinkButton)e.CommandSource).Parent.FindControl("txtCantidad");
                    // An empty or non-numeric quantity is refused and the cart is shown as it was.
                    int cantidad;
                    if (producto == null || !int.TryParse(txtCantidad.Text, out cantidad))
                    {
                        LoadCarrito();
                        break;
                    }
                    // The new quantity is set on the cart object itself before AddProducto is
                    // called with it.
                    producto.Cantidad = cantidad;

                    AddProducto(producto);
                    LoadCarrito();
                    break;
                // Removal is by product id taken from the row's command argument.
                case "Eliminar":
                    var id = Convert.ToInt32(e.CommandArgument);
                    RemoveProducto(id);
                    LoadCarrito();
                    break;
            }
        }

        protected void ChkEnviarCheckedChanged(object sender, EventArgs e)
        {
            // Ticking or clearing delivery adds or drops the freight from the net total.
            panDesplegable.Enabled = chkEnviar.Checked;
            CalcularMontos();
        }

        protected void DdlBancoSelectedIndexChanged(object sender, EventArgs e)
        {
            LoadCuentas(Convert.ToInt32(ddlBanco.SelectedValue));
        }

        protected void DdlCuentaSelectedIndexChanged(object sender, EventArgs e)
        {
            var idCuenta = Convert.ToInt32(ddlCuenta.SelectedValue);
            var cuenta = Singleton<CuentaManager>.Instancia.Obtener(idCuenta);
            // The currency label follows the chosen account.
            litMoneda.Text = cuenta.Moneda;
        }

        protected void DdlDocumentoSelectedIndexChanged(object sender, EventArgs e)
        {
            // The client may be null, in which case only the document label changes.
            var cliente = Singleton<ClienteManager>.Instancia.Obtener(IdCliente);
            // LoadDocumentos binds the enum names, so the selected value parses straight back to a
            // Documento member.
            var documento = (Documento)Enum.Parse(typeof(Documento), ddlDocumento.SelectedValue);
            switch (documento)
            {
                case Documento.DNI:
                    litTipoDocumento.Text = "DNI";
                    if (cliente != null) txtNroDocumento.Text = cliente.Dni;
                    break;
                case Documento.RUC:
                    litTipoDocumento.Text = "RUC";
                    if (cliente != null) txtNroDocumento.Text = cliente.Ruc;
                    break;
            }
        }

        protected void BtnRegistrarClick(object sender, EventArgs e)
        {
            // Administrators cannot place orders and are sent back to this page; the one-argument
            // Redirect ends the request here.
            if (User.IsInRole("Administrador")) Response.Redirect("Carrito.aspx");

            // An IdCliente of 0 means no client is linked, so the user is sent to register
            // instead.
            if (IdCliente != 0)
            {
                try
                {
                    var pedido = new Pedido
                    {
                        Cliente = new Business.Entity.Cliente { IdCliente = IdCliente },
                        Departamento = new Departamento { IdDepartamento = IdDepartamento },
                        Fecha = DateTime.Now,
                        Estado = Convert.ToByte(Estado.PorConfirmar),
                        Descripcion = txtComentarios.Text,
                        Cuenta = new Cuenta { IdCuenta = Convert.ToInt32(ddlCuenta.SelectedValue) },
                        NroOperacion = txtNumeroOperacion.Text,
                        FechaOperacion = GetCurrentDatetime(txtFechaOperacion.Text),
                        Documento = (byte)Enum.Parse(typeof(Documento), ddlDocumento.SelectedValue),
                        Detalle = new DetallePedidoCollection()
                    };

                    if (chkEnviar.Checked)
                    {
                        // The district is loaded to copy its freight into CostoDistrito, while
                        // CostoTotal is parsed from the displayed net total, so it already holds
                        // the freight and additional cost from CalcularMontos.
                        var distrito = Singleton<DistritoManager>.Instancia.Obtener(Convert.ToInt32(ddlDistrito.SelectedValue));
                        // With no matching quantity tier the additional cost is stored as 0.
                        var parametro = ObtenerParametro();
                        var envio = new Envio
                        {
                            Distrito = distrito,
                            Direccion = txtDireccion.Text,
                            Comentario = txtReferencia.Text,
                            CostoTotal = CurrencyToDecimal(litTotalNeto.Text),
                            CostoDistrito = distrito.Flete,
                            CostoAdicional = null != parametro ? parametro.CostoAdicional : 0M,
                            Estado = Convert.ToByte(Estado.PorConfirmar)
                        };
                        pedido.Envio = envio;
                    }

                    // Each cart item becomes one detail line at its cart price with no discount.
                    foreach (var producto in Carrito)
                    {
                        pedido.Detalle.Add(new DetallePedido
                        {
                            Producto = new Producto { IdProducto = producto.IdProducto },
                            Cantidad = producto.Cantidad,
                            Precio = producto.Precio,
                            Descuento = 0
                        });
                    }

                    var idPedido = Singleton<PedidoManager>.Instancia.Agregar(pedido);

                    // The session cart is cleared only after Agregar returns, so a failed store
                    // leaves it for another try.
                    Session.Remove("Carrito");

                    // EnviarCorreo swallows its own errors, so a mail problem does not stop the
                    // redirect.
                    EnviarCorreo(idPedido);

                    // The completion page receives the new order id in codigo.
                    Response.Redirect("Completado.aspx?codigo=" + idPedido);

                }
                catch (Exception)
                {
                    // A failure while building or storing the order only shows an alert and keeps
                    // the form as filled.
                    ClientScript.RegisterStartupScript(GetType(), "mostrar2", "alert('El Registro No pudo grabarse, por favor de nuevo o más tarde');", true);
                }
            }
            else
            {
                ClientScript.RegisterStartupScript(GetType(), "mostrar3", "alert('Primero debe registrarse como Cliente.'); window.location = 'Registrar.aspx';", true);
            }
        }

        private void LoadProvincias()
        {
            // Only active provinces of the base page's department are listed, and the first one's
            // districts are preloaded to match the default selection.
            IList<Provincia> list = Singleton<ProvinciaManager>.Instancia.ListarPorIdDepartamento(IdDepartamento, true);
            list = list.Where(p => p.Estado).ToList();
            BindControl<Provincia>.BindDropDownList(ddlProvincia, list);
            if (list.Count != 0)
            {
                LoadDistritos(list.First().IdProvincia);
            }
            else
            {
                // With no provinces there are no districts to load, so the district list is only
                // rebound.
                ddlDistrito.DataBind();
            }
        }

        private void LoadDistritos(int idProvincia)
        {
            IList<Distrito> list = Singleton<DistritoManager>.Instancia.ListarPorIdProvincia(idProvincia, true);
            // Only active districts are offered.
            list = list.Where(d => d.Estado).ToList();
            BindControl<Distrito>.BindDropDownList(ddlDistrito, list);
        }

        private void LoadDocumentos()
        {
            // Text and value of each item are both the enum name.
            ddlDocumento.DataSource = Enum.GetNames(typeof(Documento));
            ddlDocumento.DataBind();
        }

        private void LoadBancos()
        {
            IList<Banco> list = Singleton<BancoManager>.Instancia.Listar();
            BindControl<Banco>.BindDropDownList(ddlBanco, list);
            // The currency label is cleared first so it stays empty when there are no banks;
            // otherwise LoadCuentas sets it from the first bank's first account.
            litMoneda.Text = string.Empty;
            if (list.Count == 0) return;
            LoadCuentas(list.First().IdBanco);
        }

        private void LoadCuentas(int idBanco)
        {
            IList<Cuenta> list = Singleton<CuentaManager>.Instancia.ListarPorIdBanco(idBanco);
            ddlCuenta.DataTextField = "Numero";
            ddlCuenta.DataValueField = "IdCuenta";
            ddlCuenta.DataSource = list;
            ddlCuenta.DataBind();
            if (list.Count == 0) return;
            // The label shows the first account's currency, matching the account a freshly bound
            // list selects.
            litMoneda.Text = list.First().Moneda;
        }

        private void LoadCliente()
        {
            var cliente = Singleton<ClienteManager>.Instancia.Obtener(IdCliente);
            // Without a client record the name and document number stay blank.
            if (cliente == null) return;
            litCliente.Text = string.Format("{0}, {1}", cliente.Apellidos.ToUpper(), cliente.Nombre);
            // The document number defaults to the client's DNI.
            txtNroDocumento.Text = cliente.Dni;
        }

        private void LoadCarrito()
        {
            BindControl<Producto>.BindGrid(gvProductos, Carrito);
            CalcularMontos();
            upRegistro.Update();
            // Registering is offered only while the cart has items.
            btnRegistrar.Visible = Carrito.Count != 0;
        }

        private void CalcularMontos()
        {
            // The gross total is the sum of quantity times price, e.g. 2 × 10.00 plus 1 × 5.00
            // gives 25.00, shown in the current culture's currency format.
            var totalBruto = Carrito.Sum(p => p.Cantidad * p.Precio);
            litTotal.Text = totalBruto.ToString("C");

            // With no district selected, freight and net total are left as they were.
            if (string.IsNullOrEmpty(ddlDistrito.SelectedValue)) return;

            var idDistrito = Convert.ToInt32(ddlDistrito.SelectedValue);
            var distrito = Singleton<DistritoManager>.Instancia.Obtener(idDistrito);

            if (chkEnviar.Checked)
            {
                var parametro = ObtenerParametro();
                if (parametro != null)
                {
                    // Freight is the district fee plus the tier's additional cost: a fee of 8.00
                    // and an extra 2.00 give 10.00 freight, turning the 25.00 cart into a 35.00
                    // net total.
                    var totalFlete = (distrito.Flete + parametro.CostoAdicional);
                    totalBruto += totalFlete;
                    litFlete.Text = totalFlete.ToString("C");
                }
                else
                {
                    // With no matching tier no freight is added and the label shows a fixed zero
                    // amount.
                    litFlete.Text = "S/.0.00";
                }
            }

            litTotalNeto.Text = totalBruto.ToString("C");

            // The rates control is reloaded for the selected district.
            ucTarifas.CargarTarifas(Convert.ToInt32(ddlDistrito.SelectedValue));
        }

        private Parametro ObtenerParametro()
        {
            // Tiers are chosen by total units, not by item lines: quantities 3 and 2 count as 5.
            var cantidad = Carrito.Sum(p => p.Cantidad);
            var archivo = Server.MapPath(ConfigurationManager.AppSettings["Parametros"]);
            ParametroCollection parametros = Singleton<ParametroManager>.Instancia.Listar(archivo);

            // Bounds are inclusive, so 5 matches a tier of 1 to 5; the first match in list order
            // wins, and null means no tier.
            return parametros.FirstOrDefault(p => p.CantidadMinima <= cantidad && cantidad <= p.CantidadMaxima);
        }

        private void EnviarCorreo(int idPedido)
        {
            try
            {
                #region Leer Template

                // The order is read back from the store so the mail shows the saved bank, account,
                // department and shipping data.
                var pedido = Singleton<PedidoManager>.Instancia.Obtener(idPedido);
                var cliente = Singleton<ClienteManager>.Instancia.Obtener(pedido.Cliente.IdCliente);

                var file = Request.MapPath("~/Templates/Confirmation.htm");
                var sr = new StreamReader(file);
                var message = sr.ReadToEnd();

                //Datos adicionales
                message = message.Replace("#MES#", DateTime.Now.ToString("MMMM"));
                message = message.Replace("#ANIO#", DateTime.Now.Year.ToString());
                // User-typed values are HTML-encoded before they go into the HTML template.
                message = message.Replace("#CLIENTE#", HttpUtility.HtmlEncode(cliente.NombreCompleto));
                // The order code is padded to five digits, e.g. id 42 becomes 00042.
                message = message.Replace("#CODIGO#", pedido.IdPedido.ToString().PadLeft(5, '0'));
                message = message.Replace("#EMAIL#", ConfigurationManager.AppSettings["Email"]);

                //Resumen de Pedido
                message = message.Replace("#FECHA#", pedido.Fecha.ToString("dd/MM/yyyy"));
                message = message.Replace("#DEPARTAMENTO#", pedido.Departamento.Nombre);
                message = message.Replace("#BANCO#", pedido.Banco.Nombre);
                message = message.Replace("#CUENTA#", pedido.Cuenta.Numero);
                message = message.Replace("#OPERACION#", HttpUtility.HtmlEncode(pedido.NroOperacion));
                message = message.Replace("#FECHA_VOUCHE#", pedido.FechaOperacion.ToString("dd/MM/yyyy"));

                if (pedido.Envio != null)
                {
                    // #VISIBLE# switches the template's shipping section on or off.
                    message = message.Replace("#VISIBLE#", "true");
                    message = message.Replace("#PROVINCIA#", pedido.Envio.Distrito.Provincia.Nombre);
                    message = message.Replace("#DISTRITO#", pedido.Envio.Distrito.Nombre);
                    message = message.Replace("#DIRECCION#", HttpUtility.HtmlEncode(pedido.Envio.Direccion));
                    message = message.Replace("#REFERENCIA#", HttpUtility.HtmlEncode(pedido.Envio.Comentario));
                    // Freight and totals come from the page literals set by CalcularMontos, not
                    // from the stored order.
                    message = message.Replace("#DESCRIPCION_FLETE#", litFlete.Text + " por envio a domicilio.");
                    message = message.Replace("#TOTAL_ENVIO#", CurrencyToDecimal(litFlete.Text).ToString("C"));
                }
                else
                {
                    message = message.Replace("#VISIBLE#", "false");
                    message = message.Replace("#TOTAL_ENVIO#", 0.ToString("C"));
                }

                message = message.Replace("#TOTAL_BRUTO#", litTotal.Text);
                message = message.Replace("#TOTAL_NETO#", litTotalNeto.Text);

                //Detalle
                var detalle = string.Empty;
                foreach (var item in pedido.Detalle)
                {
                    // One table row per detail line, with the line total computed as quantity
                    // times price.
                    detalle += string.Format("<tr style=\"height: 30px;\"><td align=\"center\" style=\"width: 100px;\">{0}</td><td>{1}</td><td align=\"center\" style=\"width: 100px;\">{2}</td><td style=\"width: 100px;\">{3}</td><td style=\"width: 100px;\">{4}</td></tr>", item.IdProducto, item.Producto.Nombre, item.Cantidad, item.Precio.ToString("C"), (item.Cantidad * item.Precio).ToString("C"));
                }
                message = message.Replace("#DETALLE#", detalle);

                //Documento
                message = message.Replace("#DOCUMENTO#", Enum.GetName(typeof(Documento), pedido.Documento));
                #endregion

                // Any error, such as a missing template or a mail failure, is swallowed by the
                // empty catch; the reader is disposed only when no exception occurs.
                SendEmail(cliente.Email, ConfigurationManager.AppSettings["WebSite"] + " - Confirmacion de Pedido", message);
                sr.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }
}
