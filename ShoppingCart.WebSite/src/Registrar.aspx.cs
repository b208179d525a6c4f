/*
 * Serves two forms on one page, a sign-up form for visitors and a profile editor for signed-in
 * customers, switched by MostrarLogin on the Cliente role. Sign-up creates the membership account,
 * adds it to Cliente, stores a customer record with empty document and address fields, signs the
 * user in and reloads the page. The editor fills its boxes from the customer whose id is in
 * IdCliente. Its department, province and district lists are chained, so each choice reloads the
 * lists below it. Saving first checks that the DNI is not held by another customer.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Configuration;
using AjaxControlToolkit;
using ShoppingCart.Business.Logic;
using ShoppingCart.Business.Entity;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite
{
    public partial class Registrar : BasePage
    {
        #region Controls

        protected UpdatePanel upCliente;
        protected Panel panIniciarSesion;
        protected System.Web.UI.WebControls.Login logIniciarSesion;
        protected TextBox txtUserName;
        protected RequiredFieldValidator UserNameRequired;
        protected TextBox txtPassword;
        protected RequiredFieldValidator PasswordRequired;
        protected TextBox txtConfirmPassword;
        protected RequiredFieldValidator ConfirmPasswordRequired;
        protected TextBox txtEmailRegistro;
        protected RequiredFieldValidator EmailRequired;
        protected RegularExpressionValidator RegularExpressionValidator2;
        protected TextBox txtNombreRegistro;
        protected RequiredFieldValidator NombreRegistroRequired;
        protected TextBox txtApellidosRegistro;
        protected RequiredFieldValidator ApellidosRegistroRequired;
        protected Button btnRegistrar;
        protected Panel panInformacion;
        protected System.Web.UI.WebControls.Image imgFoto;
        protected TextBox txtNumeroDocumento;
        protected MaskedEditExtender meeDNI;
        protected TextBoxWatermarkExtender tbwNumeroDocumento;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtNombres;
        protected TextBoxWatermarkExtender tbwNombres;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox txtApellidos;
        protected TextBoxWatermarkExtender tbwApellidos;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox txtEmail;
        protected TextBoxWatermarkExtender tbwEmail;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected TextBox txtRuc;
        protected MaskedEditExtender meeRUC;
        protected TextBoxWatermarkExtender tbwRuc;
        protected TextBox txtRazonSocial;
        protected TextBoxWatermarkExtender tbwRazonSocial;
        protected DropDownList ddlDepartamento;
        protected DropDownList ddlProvincia;
        protected DropDownList ddlDistrito;
        protected TextBox txtDireccion;
        protected TextBoxWatermarkExtender tbwDireccion;
        protected Button btnActualizar;

        #endregion

        #region EventHandlers

        /// <summary>
        /// Everything below runs only on the first request, so later postbacks never refill the
        /// lists and boxes over what the user has typed or chosen.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Comprobar si ya es postback
            if (Page.IsPostBack) 
                return;

            // Marks the registration stage as current on every first load, whether or not the user
            // is signed in.
            Step = "2";
            
            // Comprobar sesion de cliente
            if (User.IsInRole("Cliente"))
            {
                // Customers get the editor; anyone else, including anonymous visitors, gets the
                // sign-up panel.
                MostrarLogin(false);
                // The lists must be bound before CargarCliente, which selects the customer's
                // department, province and district in them.
                CargarDepartamentos();
                CargarCliente();
            }
            else
                MostrarLogin(true);
        }

        /// <summary>
        /// Reloading provinces also reloads the districts of the first province, so the district
        /// list follows the new department.
        /// </summary>
        protected void DdlDepartamentoSelectedIndexChanged(object sender, EventArgs e)
        {
            // Actualizar listado de Provincias según el departamento seleccionado, si hay alguna
            CargarProvincias(Convert.ToInt32(ddlDepartamento.SelectedValue));
        }

        /// <summary>
        /// Only the district list depends on the province, so nothing else is reloaded.
        /// </summary>
        protected void DdlProvinciaSelectedIndexChanged(object sender, EventArgs e)
        {
            // Actualizar listado de Distritos según la provincia seleccionada, si hay alguna
            CargarDistritos(Convert.ToInt32(ddlProvincia.SelectedValue));
        }

        /// <summary>
        /// A signed-in customer pressing register is ignored rather than creating a second account.
        /// </summary>
        protected void BtnRegistrarClick(object sender, EventArgs e)
        {
            // Verificar si el usuario es cliente (no hay uso)
            if (User.IsInRole("Cliente")) return;

            // User name and e-mail are trimmed, but the password is used exactly as typed, so
            // spaces count toward its length.
            string username = txtUserName.Text.Trim();
            string password = txtPassword.Text;
            string email = txtEmailRegistro.Text.Trim();

            // Comprobar si existe usuario a registrar
            var usuario = Membership.GetUser(username);

            // Comprobar si el password es de 6 o más caracteres
            if(password.Length < 6)
            {
                // For example, a 5-character password is refused here before any account is
                // created; 6 or more characters go on to the duplicate-name check.
                MostrarMensaje("ERROR, debe ingresar una contraseña de tamaño 6.");
                return;
            }

            // Comprobar si el usuario aún no existe
            if (usuario == null)
                // Registrar cliente
                AgregarCliente(username, password, email);
            else
                MostrarMensaje("ERROR, ya existe un cliente con el mismo nombre de usuario.");
        }

        /// <summary>
        /// Only customers may save. The DNI lookup lets a customer keep a DNI already stored as
        /// theirs while refusing one held by someone else. For example, if customer 7 enters a DNI
        /// and the lookup returns customer 7, the save proceeds; if it returns customer 9, only the
        /// message is shown and nothing is written.
        /// </summary>
        protected void BtnActualizarClick(object sender, EventArgs e)
        {
            // Verificar tipo de usuario
            if (!User.IsInRole("Cliente")) return;

            // Busca cliente en BD
            var cliente = Singleton<ClienteManager>.Instancia.ObtenerPorDni(txtNumeroDocumento.Text);

            // Comprobar si ya se encuentra el cliente registrado
            if (cliente == null)
                // Modificar Cliente actual
                ModificarCliente();
            else
            {
                // Comprobar si DNI pertenece a mismo cliente
                if (cliente.IdCliente == IdCliente)
                    // Actualizar datos de cliente actual
                    ModificarCliente();
                else
                    MostrarMensaje("ERROR, ya existe un Cliente registrado con el mismo DNI.");
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Starts the cascade at the top: all departments, then the first department's provinces,
        /// then through CargarProvincias the first province's districts, so the three lists agree
        /// with their default selections.
        /// </summary>
        private void CargarDepartamentos()
        {
            // Lista de departamentos disponibles
            var departamentos = Singleton<DepartamentoManager>.Instancia.Listar(true);

            // Establecer origen de datos
            BindControl<Departamento>.BindDropDownList(ddlDepartamento, departamentos);

            // Verificar la existencia de departamentos, por ende se cargan provincias
            if (departamentos.Count == 0) return;
            // With no departments the cascade stops, and the province and district lists are not
            // bound.
            CargarProvincias(departamentos.First().IdDepartamento);
        }

        /// <summary>
        /// Binds one department's provinces and, when there is at least one, the districts of the
        /// first province, which is the one the list shows selected by default.
        /// </summary>
        private void CargarProvincias(int idDepartamento)
        {
            // Lista de provincias disponibles
            var provincias = Singleton<ProvinciaManager>.Instancia.ListarPorIdDepartamento(idDepartamento);

            // Establecer origen de datos
            BindControl<Provincia>.BindDropDownList(ddlProvincia, provincias);

            // Verificar la existencia de provincias, por ende se cargan distritos
            if (provincias.Count == 0) return;
            CargarDistritos(provincias.First().IdProvincia);
        }

        /// <summary>
        /// The last link of the chain, called from both the province change and the cascade above.
        /// </summary>
        private void CargarDistritos(int idProvincia)
        {
            // Lista de distritos disponibles
            var distritos = Singleton<DistritoManager>.Instancia.ListarPorIdProvincia(idProvincia);

            // Establecer origen de datos
            BindControl<Distrito>.BindDropDownList(ddlDistrito, distritos);
        }

        /// <summary>
        /// An IdCliente of 0 is treated as no customer, and an id with no stored customer also
        /// leaves the form empty.
        /// </summary>
        private void CargarCliente()
        {
            // Verificar si hay Id´s en sesion
            if (IdCliente == 0) return;

            // Obtener el Cliente solicitado
            var cliente = Singleton<ClienteManager>.Instancia.Obtener(IdCliente);

            // Comprobar cliente a cargar
            if (cliente == null) return;

            // Cargar Cliente
            CargarCliente(cliente);
        }

        // Cargar Datos de cliente en UI
        private void CargarCliente(Business.Entity.Cliente cliente)
        {
            // Values are copied as stored. A freshly registered customer has empty DNI, RUC,
            // company name and address, so those boxes start blank. The photo is shown only when
            // Foto is set, as the Foto app setting followed by the file name.
            txtNumeroDocumento.Text = cliente.Dni;
            txtNombres.Text = cliente.Nombre;
            txtApellidos.Text = cliente.Apellidos;
            txtEmail.Text = cliente.Email;
            txtRuc.Text = cliente.Ruc;
            txtRazonSocial.Text = cliente.RazonSocial;
            txtDireccion.Text = cliente.Direccion;

            // Comprobar objeto para obtener el distrito seleccionado
            if (cliente.Distrito != null)
            {
                // The district is fetched to reach its province, and the province to reach its
                // department, because only the district id is taken from the customer.
                var distrito = Singleton<DistritoManager>.Instancia.Obtener(cliente.Distrito.IdDistrito);
                var provincia = Singleton<ProvinciaManager>.Instancia.Obtener(distrito.Provincia.IdProvincia);

                // The lists are rebound for the customer's department and province before the
                // selections are set, since each SelectedValue must already be in its list.
                CargarProvincias(provincia.Departamento.IdDepartamento);
                CargarDistritos(provincia.IdProvincia);

                ddlDepartamento.SelectedValue = provincia.Departamento.IdDepartamento.ToString();
                ddlProvincia.SelectedValue = provincia.IdProvincia.ToString();
                ddlDistrito.SelectedValue = cliente.Distrito.IdDistrito.ToString();
            }

            // Cargar Foto del cliente
            if (!string.IsNullOrEmpty(cliente.Foto))
                imgFoto.ImageUrl = ConfigurationManager.AppSettings["Foto"] + cliente.Foto;
        }

        // Agregar Cliente a la BD
        private void AgregarCliente(string username, string password, string email) {
            // Crear el  usuario en el proveedor de Membresía
            MembershipCreateStatus estado;
            // Creates the account approved, with no password question or answer. Failure is
            // reported through estado instead of an exception.
            MembershipUser usuario = Membership.CreateUser(username, password, email, null, null, true, out estado);

            // Comprobar si el proveedor rechazó el usuario
            if (estado != MembershipCreateStatus.Success)
            {
                // Every status other than Success gets this same message, and no role or customer
                // record is created.
                MostrarMensaje("ERROR, no se pudo registrar el usuario, verifique sus datos.");
                return;
            }

            // Permisos a nivel de cliente
            Roles.AddUserToRole(username, "Cliente");

            // Only the user key, names and e-mail come from the sign-up form. DNI, RUC, company
            // name, address and photo start empty, the birth date is the current time, sex is M
            // and there is no district, all left for the editor to complete.
            var oClienteEntity = new Business.Entity.Cliente()
            {
                UserID = (Guid)usuario.ProviderUserKey,
                Nombre = txtNombreRegistro.Text,
                Apellidos = txtApellidosRegistro.Text,
                Dni = string.Empty,
                Ruc = string.Empty,
                RazonSocial = string.Empty,
                Email = email,
                Direccion = string.Empty,
                Foto = string.Empty,
                FechaNacimiento = DateTime.Now,
                Sexo = "M",
                Distrito = null
            };

            // Agregar Cliente
            IdCliente = Singleton<ClienteManager>.Instancia.Agregar(oClienteEntity);

            MostrarMensaje("ERROR, ya existe un cliente con el mismo nombre de usuario.");
            // Signs the new user in with a non-persistent cookie and reloads this page. On that
            // next request the user is in the Cliente role, so Page_Load shows the editor.
            FormsAuthentication.SetAuthCookie(username, false);
            Response.Redirect("Registrar.aspx", true);
        }

        // Modifica Cliente en BD
        private void ModificarCliente()
        {
            // Starts from the stored customer so that fields the editor does not show, such as the
            // user key, photo, birth date and sex, keep their saved values.
            var cliente = Singleton<ClienteManager>.Instancia.Obtener(IdCliente);

            cliente.Dni = txtNumeroDocumento.Text;
            cliente.Nombre = txtNombres.Text;
            cliente.Apellidos = txtApellidos.Text;
            cliente.Email = txtEmail.Text;
            cliente.Ruc = txtRuc.Text;
            cliente.RazonSocial = txtRazonSocial.Text;
            // A Distrito carrying only the chosen id is enough to link the customer to that
            // district without loading it.
            cliente.Distrito = new Distrito
            {
                IdDistrito = Convert.ToInt32(ddlDistrito.SelectedValue)
            };
            cliente.Direccion = txtDireccion.Text;

            // Modificar ahora
            Singleton<ClienteManager>.Instancia.Modificar(cliente);

            // Shown only after Modificar returns, so a failing update never displays the success
            // alert.
            MostrarMensaje("EXITO, sus datos han sido actualizados correctamente.");
        }

        /// <summary>
        /// True shows the sign-up panel and hides the customer panel; false does the reverse, so
        /// exactly one of the two is visible.
        /// </summary>
        private void MostrarLogin(bool valor)
        {
            panIniciarSesion.Visible = valor;
            panInformacion.Visible = !valor;
        }

        private void MostrarMensaje(string mensaje)
        {
            // Registered on the update panel so the alert also runs after a partial postback. The
            // fixed key mostrar1 keeps only one such alert per request.
            ScriptManager.RegisterStartupScript(upCliente, this.GetType(), "mostrar1", "alert('" + mensaje + "');", true);
        }

        #endregion
    }
}
