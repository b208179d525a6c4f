/*
 * Serves one customer form in two modes, chosen by the Accion query value. With I, it creates a
 * membership user and then the customer; with M, it loads the customer named by idCliente and
 * saves the edits. The department, province and district lists cascade: each load fills its list
 * and, if the list has items, loads the next level for the first item, and each selection handler
 * restarts the chain from the level that changed. Saving reads Accion again on the postback, so
 * the query string must keep it; any other value shows and saves nothing.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web.Security;
using System.Web.UI.WebControls;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Logic;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite.Admin
{
    public partial class Cliente : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists are filled before CargarAccion, so CargarCliente can refill and reselect
            // them for a stored customer.
            if (Page.IsPostBack) return;
            LoadDepartamentos();
            CargarAccion();
        }

        protected void DdlDepartamentoSelectedIndexChanged(object sender, EventArgs e)
        {
            LoadProvincias(Convert.ToInt32(ddlDepartamento.SelectedValue));
        }

        protected void DdlProvinciaSelectedIndexChanged(object sender, EventArgs e)
        {
            LoadDistritos(Convert.ToInt32(ddlProvincia.SelectedValue));
        }

        protected void BtnGuardarClick(object sender, EventArgs e)
        {
            GuardarAccion();
        }

        private void LoadDepartamentos()
        {
            var departamentos = Singleton<DepartamentoManager>.Instancia.Listar(true);
            BindControl<Departamento>.BindDropDownList(ddlDepartamento, departamentos);
            if (departamentos.Count == 0) return;
            LoadProvincias(departamentos.First().IdDepartamento);
        }

        private void LoadProvincias(int idDepartamento)
        {
            var provincias = Singleton<ProvinciaManager>.Instancia.ListarPorIdDepartamento(idDepartamento);
            BindControl<Provincia>.BindDropDownList(ddlProvincia, provincias);
            if (provincias.Count == 0) return;
            LoadDistritos(provincias.First().IdProvincia);
        }

        private void LoadDistritos(int idProvincia)
        {
            var distritos = Singleton<DistritoManager>.Instancia.ListarPorIdProvincia(idProvincia);
            BindControl<Distrito>.BindDropDownList(ddlDistrito, distritos);
        }

        private void CargarAccion()
        {
            var accion = Request.QueryString.Get("Accion");
            if (string.IsNullOrEmpty(accion)) Response.Redirect("Clientes.aspx", true);
            switch (accion)
            {
                case "I":
                    litAccion.Text = "INGRESAR";
                    break;
                case "M":
                    // A missing idCliente converts to 0 and is passed to Obtener as is;
                    // non-numeric text throws a FormatException.
                    var idCliente = Convert.ToInt32(Request.QueryString.Get("idCliente"));
                    CargarCliente(idCliente);
                    litAccion.Text = "MODIFICAR";
                    break;
            }
        }

        private void CargarCliente(int idCliente)
        {
            var cliente = Singleton<ClienteManager>.Instancia.Obtener(idCliente);
            var user = Membership.GetUser(cliente.Dni);

            txtApellidos.Text = cliente.Apellidos;
            txtCelular.Text = cliente.Celular;
            txtDireccion.Text = cliente.Direccion;
            txtEmail.Text = cliente.Email;
            // The date is shown as day, month, year, e.g. 5 March 1990 becomes "05/03/1990".
            txtFechaNacimiento.Text = cliente.FechaNacimiento.ToString("dd/MM/yyyy");
            txtNombres.Text = cliente.Nombre;
            txtNumeroDocumento.Text = cliente.Dni;
            txtRuc.Text = cliente.Ruc;
            txtRazonSocial.Text = cliente.RazonSocial;
            txtOcupacion.Text = cliente.Ocupacion;
            txtTelefono.Text = cliente.Telefono;
            // Saving stores the first letter of the selected item's text, so this reselects only
            // an item whose value is that same letter.
            rblSexo.SelectedValue = cliente.Sexo;

            // With no district stored, the lists keep the first department's defaults, and this
            // return also skips showing the photo.
            if (cliente.Distrito == null) return;
            var distrito = Singleton<DistritoManager>.Instancia.Obtener(cliente.Distrito.IdDistrito);
            var provincia = Singleton<ProvinciaManager>.Instancia.Obtener(distrito.Provincia.IdProvincia);
            // The ids are walked up from district to province to department. The province and
            // district lists are then refilled for that department and province, so the saved ids
            // exist as items before they are selected below. LoadProvincias first loads districts
            // for its first province, and the second call replaces them with the client's
            // province.
            LoadProvincias(provincia.Departamento.IdDepartamento);
            LoadDistritos(provincia.IdProvincia);

            ddlDepartamento.SelectedValue = provincia.Departamento.IdDepartamento.ToString();
            ddlProvincia.SelectedValue = provincia.IdProvincia.ToString();
            ddlDistrito.SelectedValue = cliente.Distrito.IdDistrito.ToString();

            // The image URL is the "Foto" app setting with the stored file name appended.
            if (!string.IsNullOrEmpty(cliente.Foto)) imgFoto.ImageUrl = ConfigurationManager.AppSettings["Foto"] + cliente.Foto;
        }

        private void GuardarAccion()
        {
            var accion = Request.QueryString.Get("Accion");
            switch (accion)
            {
                case "I":
                    InsertarCliente();
                    break;
                case "M":
                    ModificarCliente();
                    break;
            }
        }

        private void InsertarCliente()
        {
            var username = txtNumeroDocumento.Text;
            var password = txtNumeroDocumento.Text;
            var email = txtEmail.Text;
            MembershipCreateStatus estado;
            // No password question or answer is set, and the user is approved at once. On failure,
            // estado gives the reason and no user is returned.
            var user = Membership.CreateUser(username, password, email, null, null, true, out estado);
            if (estado != MembershipCreateStatus.Success)
            {
                // A document number already used as a user name, or one the provider refuses.
                ClientScript.RegisterStartupScript(GetType(), "mostrar",
                                   "alert('No se pudo crear el usuario del cliente con este número de documento.');", true);
                return;
            }
            Roles.AddUserToRole(username, "Cliente");

            try
            {
                // Distrito carries only the selected id. Sexo takes the first character of the
                // item's display text, not its value. If ProviderUserKey is not a Guid, the cast
                // throws and control goes to the catch below.
                var cliente = new Business.Entity.Cliente
                                  {
                                      Apellidos = txtApellidos.Text.Trim(),
                                      Celular = txtCelular.Text.Trim(),
                                      Direccion = txtDireccion.Text.Trim(),
                                      Dni = txtNumeroDocumento.Text.Trim(),
                                      Email = txtEmail.Text.Trim(),
                                      FechaNacimiento = GetCurrentDatetime(txtFechaNacimiento.Text.Trim()),
                                      Foto = string.Empty,
                                      Distrito = new Distrito { IdDistrito = Convert.ToInt32(ddlDistrito.SelectedValue) },
                                      Nombre = txtNombres.Text.Trim(),
                                      Ocupacion = txtOcupacion.Text.Trim(),
                                      Ruc = txtRuc.Text.Trim(),
                                      RazonSocial = txtRazonSocial.Text.Trim(),
                                      Sexo = rblSexo.SelectedItem.Text.Substring(0, 1),
                                      Telefono = txtTelefono.Text.Trim(),
                                      UserID = (Guid)user.ProviderUserKey
                                  };
                if (fuFoto.HasFile && IsImage(fuFoto.FileName))
                {
                    // The file is named from the user name plus the uploaded extension, e.g. user
                    // 12345678 uploading foto.png saves 12345678.png in the folder mapped from the
                    // "Foto" setting. Only that name is stored, and a later upload with the same
                    // extension overwrites it.
                    var path = Server.MapPath(ConfigurationManager.AppSettings["Foto"]) + user.UserName +
                               Path.GetExtension(fuFoto.FileName);
                    fuFoto.SaveAs(path);
                    cliente.Foto = user.UserName + Path.GetExtension(fuFoto.FileName);
                }
                Singleton<ClienteManager>.Instancia.Agregar(cliente);
                // The startup script runs in the browser after render: it shows the alert and then
                // navigates to Clientes.aspx.
                ClientScript.RegisterStartupScript(GetType(), "mostrar1",
                                   "alert('Registro grabado satisfactoriamente');" +
                                   "window.location = 'Clientes.aspx';",
                                   true);
            }
            catch
            {
                // Without its customer the new user is removed, so the same number can be saved again.
                Membership.DeleteUser(username);
                ClientScript.RegisterStartupScript(GetType(), "mostrar",
                                   "alert('El Registro no se pudo grabar, intente de nuevo o más tarde.');", true);
            }
        }

        private void ModificarCliente()
        {
            // The stored customer is reloaded and overwritten field by field, so anything not set
            // below keeps its stored value.
            var idCliente = Convert.ToInt32(Request.QueryString.Get("idCliente"));
            var cliente = Singleton<ClienteManager>.Instancia.Obtener(idCliente);
            // The user is found by the provider key kept in UserID, not by Dni, so changing the
            // document number does not change which user is linked.
            var user = Membership.GetUser(cliente.UserID);

            cliente.Apellidos = txtApellidos.Text.Trim();
            cliente.Celular = txtCelular.Text.Trim();
            cliente.Direccion = txtDireccion.Text.Trim();
            cliente.Dni = txtNumeroDocumento.Text.Trim();
            cliente.Email = txtEmail.Text.Trim();
            // The membership e-mail is written only when it differs from the form value.
            if (user.Email != cliente.Email)
            {
                user.Email = cliente.Email;
                Membership.UpdateUser(user);
            }
            cliente.FechaNacimiento = GetCurrentDatetime(txtFechaNacimiento.Text.Trim());
            // Without a newly uploaded image, the stored Foto name stays as it was.
            if (fuFoto.HasFile && IsImage(fuFoto.FileName))
            {
                var path = Server.MapPath(ConfigurationManager.AppSettings["Foto"]) + user.UserName +
                           Path.GetExtension(fuFoto.FileName);
                fuFoto.SaveAs(path);
                cliente.Foto = user.UserName + Path.GetExtension(fuFoto.FileName);
            }
            cliente.Distrito = new Distrito { IdDistrito = Convert.ToInt32(ddlDistrito.SelectedValue) };
            cliente.Nombre = txtNombres.Text.Trim();
            cliente.Ocupacion = txtOcupacion.Text.Trim();
            cliente.Ruc = txtRuc.Text.Trim();
            cliente.RazonSocial = txtRazonSocial.Text.Trim();
            cliente.Sexo = rblSexo.SelectedItem.Text.Substring(0, 1);
            cliente.Telefono = txtTelefono.Text.Trim();
            try
            {
                // Only this save is inside the try; an exception from the steps above leaves the
                // click handler unhandled.
                Singleton<ClienteManager>.Instancia.Modificar(cliente);
                ClientScript.RegisterStartupScript(GetType(), "mostrar2",
                                   "alert('Registro grabado satisfactoriamente');" +
                                   "window.location = 'Clientes.aspx';",
                                   true);
            }
            catch
            {
                ClientScript.RegisterStartupScript(GetType(), "mostrar",
                                   "alert('El Registro no se pudo grabar, intente de nuevo o más tarde.');", true);
            }
        }
    }
}
