/*
 * Runs an admin form that creates or edits a customer order: customer, bank payment, status, an
 * optional shipment and a grid of product lines. On the first request the lookup lists are bound,
 * and the query string's Accion picks between an empty order and one loaded from storage.
 * Department, province and district lists cascade, each choice rebinding the next and finally
 * recomputing totals. The order lines live in session state across postbacks and are edited
 * through ListView commands. Every change to lines or shipment goes through CalcularMontos, and
 * saving builds the order from the controls and that same session list.
 */
#region Directivas

using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Configuration;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using ShoppingCart.Business.Logic;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Collections;
using Enums = ShoppingCart.Business.Entity.Enums;

using ShoppingCart.WebSite.Code;

#endregion

namespace ShoppingCart.WebSite.Admin
{
    public class Pedido : BasePage
    {
        #region Atributos
        
        protected Literal litAccion;

        protected UpdatePanel upCuentas;

        protected DropDownList ddlCliente;

        protected DropDownList ddlDepartamento;
        
        protected TextBox txtFecha;

        protected DropDownList ddlDocumento;

        protected TextBox txtNroOperacion;

        protected TextBox txtFechaOperacion;

        protected DropDownList ddlBanco;

        protected DropDownList ddlCuenta;

        protected Literal litMoneda;

        protected DropDownList ddlEstado;

        protected Literal litAutorizador;

        protected TextBox txtDescripcion;

        protected CheckBox chkEnviar;

        /// <summary>
        /// Holds the shipment fields; its visibility follows chkEnviar, and CargarPedido sets it
        /// directly when loading an order.
        /// </summary>
        protected Panel panEnvio;

        protected DropDownList ddlProvincia;

        protected DropDownList ddlDistrito;

        protected TextBox txtDireccion;

        protected TextBox txtReferencia;

        protected TextBox txtFechaEnvio;

        protected DropDownList ddlEstadoEnvio;

        protected Literal litFlete;

        protected ListView lvDetalle;

        protected Literal litTotal;

        /// <summary>
        /// Shows the same shipping cost as litFlete; on save its text is parsed back into
        /// Envio.CostoTotal, so it must hold what was last computed or loaded.
        /// </summary>
        protected Literal litEnvio;

        protected Literal litTotalNeto;

        protected ObjectDataSource ProductoODS;

        protected Literal litMensaje;

        protected Button btnGuardar;

        protected Button btnCancelar;

        #endregion

        #region Metodos de eventos

        /// <summary>
        /// Later postbacks return early so that user selections and the session line list are not
        /// overwritten by a rebind.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.Page.IsPostBack) return;

            // The session list must exist before the loaders run, because CargarDepartamentos
            // cascades down to CalcularMontos, which sums it.
            _detalle = new DetallePedidoCollection();

            CargarClientes();
            CargarEstados();
            CargarDepartamentos();
            CargarDocumentos();
            CargarBancos();
            CargarAccion();
        }

        /// <summary>
        /// Rebinding provinces also rebinds districts for the first province and recomputes totals,
        /// so the shipping cost tracks the new district.
        /// </summary>
        protected void DdlDepartamentoSeletedIndexChange(object sender, EventArgs e)
        {
            Int32 idDepartamento = Convert.ToInt32(this.ddlDepartamento.SelectedValue);
            this.CargarProvincias(idDepartamento);
        }

        protected void DdlBancoSelectedIndexChange(object sender, EventArgs e)
        {
            Int32 idBanco = Convert.ToInt32(this.ddlBanco.SelectedValue);
            this.CargarCuentas(idBanco);
        }

        protected void DdlCuentaSeletedIndexChange(object sender, EventArgs e)
        {
            Int32 idCuenta = Convert.ToInt32(this.ddlCuenta.SelectedValue);
            // The currency literal follows the chosen account, not the bank.
            Cuenta cuenta = Singleton<CuentaManager>.Instancia.Obtener(idCuenta);
            this.litMoneda.Text = cuenta.Moneda;
        }

        protected void DdlProvinciaSelectedIndexChanged(object sender, EventArgs e)
        {
            Int32 idProvincia = Convert.ToInt32(this.ddlProvincia.SelectedValue);
            this.CargarDistritos(idProvincia);
        }

        /// <summary>
        /// Districts carry their own freight, so a new district changes the shipping cost and net
        /// total.
        /// </summary>
        protected void DdlDistritoSelectedIndexChanged(object sender, EventArgs e)
        {
            this.CalcularMontos();
        }

        protected void ChkEnviarCheckedChanged(object sender, EventArgs e)
        {
            this.panEnvio.Visible = this.chkEnviar.Checked;
            this.CalcularMontos();
        }

        /// <summary>
        /// For Update and Delete the CommandArgument is read as a product id, which is how lines
        /// are keyed. Other command names are not handled here and fall to their own ListView
        /// events.
        /// </summary>
        protected void LvDetalleItemCommand(object sender, ListViewCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Insert":
                    this.AgregarDetalle(e.Item);
                    break;
                case "Update":
                    this.ModificarDetalle(Convert.ToInt32(e.CommandArgument), e.Item);
                    break;
                case "Delete":
                    this.EliminarDetalle(Convert.ToInt32(e.CommandArgument));
                    break;
            }
        }

        /// <summary>
        /// Both cancel modes leave the grid with no row in edit; rebinding through EnlazarDetalle
        /// also refreshes the totals.
        /// </summary>
        protected void LvDetalleItemCanceling(object sender, ListViewCancelEventArgs e)
        {
            switch (e.CancelMode)
            {
                case ListViewCancelMode.CancelingEdit:
                case ListViewCancelMode.CancelingInsert:
                    lvDetalle.EditIndex = -1;
                    break;
            }

            EnlazarDetalle();
        }

        /// <summary>
        /// Rebinds straight from the session list so the chosen row renders in its edit template;
        /// totals are not recomputed, since nothing has changed yet.
        /// </summary>
        protected void LvDetalleItemEditing(object sender, ListViewEditEventArgs e)
        {
            lvDetalle.EditIndex = e.NewEditIndex;
            BindControl<DetallePedido>.BindListView(this.lvDetalle, _detalle);
        }

        /// <summary>
        /// Line changes are made in LvDetalleItemCommand; this handler and the two below do nothing
        /// with the event.
        /// </summary>
        protected void LvDetalleItemDeleting(object sender, ListViewDeleteEventArgs e)
        {
        }

        protected void LvDetalleItemInserting(object sender, ListViewInsertEventArgs e)
        {

        }

        protected void LvDetalleItemUpdating(object sender, ListViewUpdateEventArgs e)
        {

        }

        /// <summary>
        /// The sender is the product dropdown inside a ListView row, so the price box is looked up
        /// in the same row through its parent. The price comes from the product and the currently
        /// selected department, so changing the department later does not reprice lines already
        /// entered.
        /// </summary>
        protected void DdlProductoSelectedIndexChange(object sender, EventArgs e)
        {
            DropDownList ddlProducto = (DropDownList)sender;
            Int32 idProducto = Convert.ToInt32(ddlProducto.SelectedValue);
            Int32 idDepartamento = Convert.ToInt32(ddlDepartamento.SelectedValue);
            PrecioStock precioStock = Singleton<ProductoDepartamentoManager>.Instancia.Obtener(idProducto, idDepartamento);

            TextBox txtPrecio = (TextBox)ddlProducto.Parent.FindControl("txtPrecio");

            txtPrecio.Text = precioStock.Precio.ToString();
        }

        protected void BtnGuardarClick(object sender, EventArgs e)
        {
            this.GuardarAccion();
        }

        #endregion 

        #region Metodos de ayuda
                                

        private void CargarAccion()
        {
            String accion = Request.QueryString.Get("Accion");
            if (String.IsNullOrEmpty(accion)) Response.Redirect("Pedidos.aspx", true);
            
            switch (accion)
            {
                case "I":
                    litAccion.Text = "INGRESAR";
                    this.EnlazarDetalle();
                    break;

                case "M":
                    // Editing relies on idPedido in the query string; GuardarAccion reads the same
                    // value again when saving.
                    Int32 idPedido = Convert.ToInt32(Request.QueryString.Get("idPedido"));
                    this.CargarPedido(idPedido);
                    litAccion.Text = "MODIFICAR";
                    break;
            }
        }

        private void CargarClientes()
        {
            IList<Business.Entity.Cliente> clientes = Singleton<ClienteManager>.Instancia.Listar();
            ddlCliente.DataTextField = "NombreCompleto";
            ddlCliente.DataValueField = "IdCliente";
            ddlCliente.DataSource = clientes;
            ddlCliente.DataBind();
        }

        /// <summary>
        /// Both status lists are bound to the enum member names, which is why saving converts the
        /// selected text back with Enum.Parse.
        /// </summary>
        private void CargarEstados()
        {
            this.ddlEstado.DataSource = Enum.GetNames(typeof(Enums.Estado));
            this.ddlEstado.DataBind();

            this.ddlEstadoEnvio.DataSource = Enum.GetNames(typeof(Enums.Estado));
            this.ddlEstadoEnvio.DataBind();
        }

        /// <summary>
        /// When there are no departments the cascade stops here and the province and district lists
        /// are left as they were.
        /// </summary>
        private void CargarDepartamentos()
        {
            IList<Departamento> departamentos = Singleton<DepartamentoManager>.Instancia.Listar(false);
            BindControl<Departamento>.BindDropDownList(ddlDepartamento, departamentos);

            if (departamentos.Count == 0) return;
            Int32 idDepartamento = departamentos.First().IdDepartamento;
            this.CargarProvincias(idDepartamento);
        }

        private void CargarProvincias(Int32 idDepartamento)
        {
            // The result of the province list drives the district list: the first province's
            // districts are loaded, and that call also recomputes totals.
            IList<Provincia> provincias = Singleton<ProvinciaManager>.Instancia.ListarPorIdDepartamento(idDepartamento, true);
            BindControl<Provincia>.BindDropDownList(ddlProvincia, provincias);

            if (provincias.Count == 0) return;
            Int32 idProvincia = provincias.First().IdProvincia;
            this.CargarDistritos(idProvincia);
        }

        private void CargarDistritos(Int32 idProvincia)
        {
            IList<Distrito> distritos = Singleton<DistritoManager>.Instancia.ListarPorIdProvincia(idProvincia, true);
            BindControl<Distrito>.BindDropDownList(ddlDistrito, distritos);
            // Every district rebind ends in a recompute, because the selected district (and its
            // freight) may have changed.
            this.CalcularMontos();
        }

        /// <summary>
        /// Like the statuses, documents are bound by enum name and parsed back on save.
        /// </summary>
        private void CargarDocumentos()
        {
            this.ddlDocumento.DataSource = Enum.GetNames(typeof(Enums.Documento));
            this.ddlDocumento.DataBind();
        }

        private void CargarBancos()
        {
            IList<Business.Entity.Banco> bancos = Singleton<BancoManager>.Instancia.Listar();
            BindControl<Business.Entity.Banco>.BindDropDownList(ddlBanco, bancos);

            if (bancos.Count == 0) return;
            Int32 intBanco = bancos.First().IdBanco;
            this.CargarCuentas(intBanco);
        }

        private void CargarCuentas(Int32 idBanco)
        {
            IList<Cuenta> cuentas = Singleton<CuentaManager>.Instancia.ListarPorIdBanco(idBanco);

            this.ddlCuenta.DataTextField = "Numero";
            this.ddlCuenta.DataValueField = "IdCuenta";
            this.ddlCuenta.DataSource = cuentas;
            this.ddlCuenta.DataBind();

            if (cuentas.Count == 0) return;
            // With no accounts the currency literal keeps whatever it showed before.
            this.litMoneda.Text = cuentas.First().Moneda;
        }

        /// <summary>
        /// A product already in the list is not added twice: its quantity, price and discount are
        /// overwritten with the new row's values instead. For example, adding product 7 twice with
        /// quantity 2 and then 5 leaves one line with quantity 5.
        /// </summary>
        private void AgregarDetalle(ListViewItem item)
        {
            Int32 idProducto = Convert.ToInt32(((DropDownList)item.FindControl("ddlProducto")).SelectedValue);
            // SingleOrDefault relies on the list holding at most one line per product, which this
            // method keeps.
            DetallePedido detalle = _detalle.Where(p => p.IdProducto == idProducto).SingleOrDefault();

            if (null == detalle)
            {
                // The product entity is fetched so the grid can show its details; the numeric
                // boxes are converted directly, so non-numeric text throws.
                DetallePedido nuevoDetalle = new DetallePedido()
                {
                    IdProducto = idProducto,
                    Producto = Singleton<ProductoManager>.Instancia.Obtener(idProducto),
                    Cantidad = Convert.ToInt32(((TextBox)item.FindControl("txtCantidad")).Text),
                    Precio = Convert.ToDecimal(((TextBox)item.FindControl("txtPrecio")).Text),
                    Descuento = Convert.ToDecimal(((TextBox)item.FindControl("txtDescuento")).Text)
                };

                _detalle.Add(nuevoDetalle);
            }
            else
            {
                detalle.Cantidad = Convert.ToInt32(((TextBox)item.FindControl("txtCantidad")).Text);
                detalle.Precio = Convert.ToDecimal(((TextBox)item.FindControl("txtPrecio")).Text);
                detalle.Descuento = Convert.ToDecimal(((TextBox)item.FindControl("txtDescuento")).Text);
            }
                      
            lvDetalle.EditIndex = -1;
            this.EnlazarDetalle();
        }

        private void ModificarDetalle(Int32 idProducto, ListViewItem item)
        {
            DetallePedido detalle = _detalle.Where(p => p.IdProducto == idProducto).SingleOrDefault();
            detalle.Cantidad = Convert.ToInt32(((TextBox)item.FindControl("txtCantidad")).Text);
            detalle.Precio = Convert.ToDecimal(((TextBox)item.FindControl("txtPrecio")).Text);
            detalle.Descuento = Convert.ToDecimal(((TextBox)item.FindControl("txtDescuento")).Text);
                       
            lvDetalle.EditIndex = -1;
            this.EnlazarDetalle();
        }

        private void EliminarDetalle(Int32 idProducto)
        {
            // Removes every line with that product id; an id not in the list leaves it unchanged.
            _detalle.RemoveAll(p => p.IdProducto == idProducto);            
            this.EnlazarDetalle();
        }

        /// <summary>
        /// Totals are computed before binding, so the amounts shown always match the list being
        /// displayed.
        /// </summary>
        private void EnlazarDetalle()
        {
            this.CalcularMontos();
            BindControl<DetallePedido>.BindListView(lvDetalle, _detalle);
        }

        /// <summary>
        /// Loading an order calls cascading loaders that recompute totals against whatever list is
        /// in session, so the amounts written at the end of this method are what finally show.
        /// </summary>
        private void CargarPedido(Int32 idPedido)
        {
            ShoppingCart.Business.Entity.Pedido pedido = Singleton<PedidoManager>.Instancia.Obtener(idPedido);

            this.ddlCliente.SelectedValue = pedido.Cliente.IdCliente.ToString();
            this.ddlDepartamento.SelectedValue = pedido.Departamento.IdDepartamento.ToString();
            // Binds provinces for the order's department; this also loads the first province's
            // districts and recomputes totals, which is overwritten below.
            this.CargarProvincias(pedido.Departamento.IdDepartamento);
            this.txtFecha.Text = pedido.Fecha.ToString("dd/MM/yyyy");
            this.ddlDocumento.SelectedValue = pedido.NombreDocumento;
            this.txtNroOperacion.Text = pedido.NroOperacion;
            this.txtFechaOperacion.Text = pedido.FechaOperacion.ToString("dd/MM/yyyy");
            this.ddlBanco.SelectedValue = pedido.Banco.IdBanco.ToString();
            // The accounts are bound for the order's bank before the account is selected, because
            // the value must exist in the list. The currency literal is then the order's account's.
            this.CargarCuentas(pedido.Banco.IdBanco);
            this.ddlCuenta.SelectedValue = pedido.Cuenta.IdCuenta.ToString();
            this.litMoneda.Text = pedido.Cuenta.Moneda;
            this.ddlEstado.Text = pedido.NombreEstado;
            this.litAutorizador.Text = pedido.Autorizador;
            this.txtDescripcion.Text = pedido.Descripcion;

            // Replaces the session list with the stored lines, so later edits and the save work on
            // the order's own lines.
            _detalle = pedido.Detalle;
            BindControl<DetallePedido>.BindListView(lvDetalle, _detalle);

            // Line totals are quantity times price; the discount is not part of this sum.
            Decimal total = _detalle.Sum(p => p.Cantidad * p.Precio);
            litTotal.Text = _detalle.Sum(d => d.Cantidad * d.Precio).ToString("C");

            if (pedido.Envio != null)
            {
                this.chkEnviar.Checked = true;
                this.panEnvio.Visible = true;

                // The province is selected before its districts are bound, and the district after,
                // because a selected value must exist in the list.
                this.ddlProvincia.SelectedValue = pedido.Envio.Distrito.Provincia.IdProvincia.ToString();
                // This rebind runs CalcularMontos with chkEnviar already checked, so freight is
                // recomputed from current parameters; the stored costs written next replace it.
                this.CargarDistritos(pedido.Envio.Distrito.Provincia.IdProvincia);
                this.ddlDistrito.SelectedValue = pedido.Envio.Distrito.IdDistrito.ToString();
                this.txtDireccion.Text = pedido.Envio.Direccion;
                this.txtReferencia.Text = pedido.Envio.Comentario;
                this.txtFechaEnvio.Text = pedido.Envio.FechaEnvio.HasValue ? pedido.Envio.FechaEnvio.Value.ToString("dd/MM/yyyy") : String.Empty;
                this.ddlEstadoEnvio.SelectedValue = pedido.Envio.NombreEstado;
                // The shipping cost shown for a saved order is what was stored, district cost plus
                // extra cost, not a fresh calculation.
                Decimal costoEnvio = pedido.Envio.CostoDistrito + pedido.Envio.CostoAdicional;
                this.litFlete.Text = costoEnvio.ToString("C");
                this.litEnvio.Text = costoEnvio.ToString("C");

                total = total + costoEnvio;
            }
            else
            {
                this.chkEnviar.Checked = false;
                this.panEnvio.Visible = false;
                this.litFlete.Text = "S/.0.00";
                this.litEnvio.Text = "S/. 0.00";
            }

            this.litTotalNeto.Text = total.ToString("C");    

        }

        private void CalcularMontos()
        {
            Decimal total = _detalle.Sum(p => p.Cantidad * p.Precio);

            this.litTotal.Text = _detalle.Sum(d => d.Cantidad * d.Precio).ToString("C");

            if (this.chkEnviar.Checked)
            {
                // Reads the selected district, so with shipment checked the district list must
                // hold a numeric value.
                Int32 idDistrito = Convert.ToInt32(this.ddlDistrito.SelectedValue);
                Distrito distrito = Singleton<DistritoManager>.Instancia.Obtener(idDistrito);
                Parametro parametro = this.ObtenerParametro();
                
                // When no parameter row covers the total quantity, no freight is added and the net
                // equals the line total.
                if (null != parametro)
                {
                    Decimal flete = distrito.Flete + parametro.CostoAdicional;

                    total = total + flete;

                    this.litFlete.Text = flete.ToString("C");
                    this.litEnvio.Text = flete.ToString("C");
                }
                else
                {
                    this.litFlete.Text = "S/.0.00";
                    this.litEnvio.Text = "S/.0.00";
                }
            }
            else
            {
                this.litFlete.Text = "S/.0.00";
                this.litEnvio.Text = "S/.0.00";
            }

            // The currency format follows the thread culture, while the zero texts above are fixed
            // strings.
            this.litTotalNeto.Text = total.ToString("C");
        }

        private void GuardarAccion()
        {
            // The action is read again from the query string instead of being kept from the first
            // request; an unrecognized value saves nothing.
            String accion = Request.QueryString.Get("Accion");
            switch (accion)
            {
                case "I":
                    this.InsertarPedido();
                    break;
                case "M":
                    this.ModificarPedido();
                    break;
            }
        }
               
        private void InsertarPedido()
        {
            // Customer, department and account are set only by id; the business layer is left to
            // resolve them. The authorizer is the signed-in user's name, not the value shown in
            // litAutorizador.
            ShoppingCart.Business.Entity.Pedido pedido = new ShoppingCart.Business.Entity.Pedido()
            {
                Cliente = new Business.Entity.Cliente() { IdCliente = Convert.ToInt32(this.ddlCliente.SelectedValue) },
                Departamento = new Departamento() { IdDepartamento = Convert.ToInt32(this.ddlDepartamento.SelectedValue) },
                Fecha = this.GetCurrentDatetime(this.txtFecha.Text),
                Documento = (Byte)Enum.Parse(typeof(Enums.Documento), this.ddlDocumento.SelectedValue),
                Cuenta = new Cuenta() { IdCuenta = Convert.ToInt32(this.ddlCuenta.SelectedValue) },
                NroOperacion = this.txtNroOperacion.Text,
                FechaOperacion = this.GetCurrentDatetime(this.txtFechaOperacion.Text),
                Descripcion = this.txtDescripcion.Text,
                Estado = (Byte)Enum.Parse(typeof(Enums.Estado), this.ddlEstado.SelectedValue),
                Autorizador = this.User.Identity.Name,
                Detalle = _detalle,
                Envio = null
            };

            if (this.chkEnviar.Checked)
            {
                // The district is fetched so its current freight can be stored as the district
                // cost.
                Distrito distrito = Singleton<DistritoManager>.Instancia.Obtener(Convert.ToInt32(this.ddlDistrito.SelectedValue));
                Parametro parametro = this.ObtenerParametro();

                pedido.Envio = new Envio()
                {
                    Distrito = distrito,
                    Direccion = this.txtDireccion.Text,
                    Comentario = this.txtReferencia.Text,
                    FechaEnvio = !string.IsNullOrEmpty(txtFechaEnvio.Text) ? this.GetCurrentDatetime(this.txtFechaEnvio.Text) : (DateTime?)null,
                    Estado = (Byte)Enum.Parse(typeof(Enums.Estado), this.ddlEstadoEnvio.SelectedValue),
                    CostoTotal = this.CurrencyToDecimal(litEnvio.Text),
                    CostoDistrito = distrito.Flete,
                    CostoAdicional = null != parametro ? parametro.CostoAdicional : 0M
                };
            }

            // Any exception from saving is caught and reported with an alert; on success a startup
            // script alerts and sends the browser back to the order list.
            try
            {
                Singleton<PedidoManager>.Instancia.Agregar(pedido);

                ClientScript.RegisterStartupScript(this.GetType(), "mostrar1", "alert('Registro grabado satisfactoriamente');window.location = 'Pedidos.aspx';", true);
            }
            catch
            {
                ClientScript.RegisterStartupScript(this.GetType(), "mostrar1", "alert('No se pudo Agregar Pedido, por favor intente de nuevo o más tarde.');", true);
            }            
        }

        /// <summary>
        /// Edits the stored order in place: nested customer, department and account objects keep
        /// their instances and only have their ids replaced.
        /// </summary>
        private void ModificarPedido()
        {
            Int32 idPedido = Convert.ToInt32(Request.QueryString.Get("idPedido"));
            ShoppingCart.Business.Entity.Pedido pedido = Singleton<PedidoManager>.Instancia.Obtener(idPedido);

            pedido.Cliente.IdCliente = Convert.ToInt32(this.ddlCliente.SelectedValue);
            pedido.Departamento.IdDepartamento = Convert.ToInt32(this.ddlDepartamento.SelectedValue);
            pedido.Fecha = this.GetCurrentDatetime(this.txtFecha.Text);
            pedido.Documento = (Byte)Enum.Parse(typeof(Enums.Documento), this.ddlDocumento.SelectedValue);
            pedido.Cuenta.IdCuenta = Convert.ToInt32(this.ddlCuenta.SelectedValue);
            pedido.NroOperacion = this.txtNroOperacion.Text;
            pedido.FechaOperacion = this.GetCurrentDatetime(this.txtFechaOperacion.Text);
            pedido.Descripcion = this.txtDescripcion.Text;
            pedido.Estado = (Byte)Enum.Parse(typeof(Enums.Estado), this.ddlEstado.SelectedValue);
            pedido.Autorizador = this.User.Identity.Name;
            // The session list, with any edits made on this page, becomes the order's lines.
            pedido.Detalle = _detalle;

            if (this.chkEnviar.Checked)
            {
                Distrito distrito = Singleton<DistritoManager>.Instancia.Obtener(Convert.ToInt32(this.ddlDistrito.SelectedValue));
                Parametro parametro = this.ObtenerParametro();

                // An order without a shipment gets a new one; an existing one is updated field by
                // field.
                if (null == pedido.Envio)
                {
                    pedido.Envio = new Envio()
                    {
                        Distrito = distrito,
                        Direccion = this.txtDireccion.Text,
                        Comentario = this.txtReferencia.Text,
                        FechaEnvio = !string.IsNullOrEmpty(this.txtFechaEnvio.Text) ? this.GetCurrentDatetime(this.txtFechaEnvio.Text) : (DateTime?)null,
                        Estado = (Byte)Enum.Parse(typeof(Enums.Estado), this.ddlEstadoEnvio.SelectedValue),
                        CostoTotal = this.CurrencyToDecimal(this.litEnvio.Text),
                        CostoDistrito = distrito.Flete,
                        CostoAdicional = null != parametro ? parametro.CostoAdicional : 0M
                    };
                }
                else
                {
                    // The loaded shipment's district object keeps its other fields; only its id is
                    // changed to the selected district.
                    pedido.Envio.Distrito.IdDistrito = Convert.ToInt32(this.ddlDistrito.SelectedValue);
                    pedido.Envio.Direccion = this.txtDireccion.Text;
                    pedido.Envio.Comentario = this.txtReferencia.Text;
                    pedido.Envio.FechaEnvio = !string.IsNullOrEmpty(this.txtFechaEnvio.Text) ? this.GetCurrentDatetime(this.txtFechaEnvio.Text) : (DateTime?)null;
                    pedido.Envio.Estado = (Byte)Enum.Parse(typeof(Enums.Estado), this.ddlEstadoEnvio.SelectedValue);
                    pedido.Envio.CostoTotal = this.CurrencyToDecimal(this.litEnvio.Text);
                    pedido.Envio.CostoDistrito = distrito.Flete;
                    pedido.Envio.CostoAdicional = null != parametro ? parametro.CostoAdicional : 0M;
                }                
            }
            else
            {
                // Unchecking shipment drops the shipment from the order being saved.
                pedido.Envio = null;
            }

            try
            {
                Singleton<PedidoManager>.Instancia.Modificar(pedido);
                
                ClientScript.RegisterStartupScript(this.GetType(), "mostrar2", "alert('Registro grabado satisfactoriamente');window.location = 'Pedidos.aspx';", true);
            }
            catch
            {
                ClientScript.RegisterStartupScript(this.GetType(), "mostrar1", "alert('No se pudo Modificar Pedido, por favor intente de nuevo o más tarde.');", true);
            }       
        }

        /// <summary>
        /// Total units are summed over all lines and matched against each parameter row's inclusive
        /// range; the first row found wins. For example, quantities 3 and 4 give 7, which matches a
        /// row with CantidadMinima 1 and CantidadMaxima 10. It returns null when no row covers the
        /// total.
        /// </summary>
        private Parametro ObtenerParametro()
        {
            Int32 cantidad = _detalle.Sum(p => p.Cantidad);

            // The parameter source is a path from the Parametros app setting, mapped to a server
            // file path and read on every call.
            String path = Server.MapPath(ConfigurationManager.AppSettings["Parametros"]);
            ParametroCollection parametros = Singleton<ParametroManager>.Instancia.Listar(path);

            return parametros.Where(p => p.CantidadMinima <= cantidad && p.CantidadMaxima >= cantidad).FirstOrDefault();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Static in declaration, but the list lives in the current user's session under one fixed
        /// key, so it survives postbacks and is shared by all open copies of this page in that
        /// session. It is null until Page_Load or CargarPedido sets it.
        /// </summary>
        private static DetallePedidoCollection _detalle
        {
            get { return (DetallePedidoCollection)HttpContext.Current.Session["Pedido.Detalle"]; }
            set { HttpContext.Current.Session["Pedido.Detalle"] = value; }
        }

        #endregion
    }
}
