/*
 * Shows and saves the signed-in customer's profile. The customer record is looked up by the
 * membership user's provider key, which is cast to Guid. On first load the department list is
 * bound and the lists cascade: each department or province picks the first item of the list below
 * it. LoadCliente then rebinds provinces and districts for the customer's own district before
 * selecting them. BtnGuardarClick reloads the record, copies the form into it and saves it,
 * keeping the membership email in step.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web.Security;
using AjaxControlToolkit;
using ShoppingCart.WebSite.Code;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Collections;
using ShoppingCart.Business.Logic;

namespace ShoppingCart.WebSite.Cliente
{
    public partial class Default : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip binding so the selections and edits the user made survive into the
            // event handlers.
            if (this.Page.IsPostBack) return;
            // Departments are bound before LoadCliente so the customer's department can be
            // selected there.
            LoadDepartamentos();
            LoadCliente();
        }

        #region eventos

        protected void DdlDepartamentoSelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebinding provinces also rebinds districts for the first province, so the district
            // list never stays on the old department.
            LoadProvincias(Convert.ToInt32(ddlDepartamento.SelectedValue));
        }

        protected void DdlProvinciaSelectedIndexChanged(object sender, EventArgs e)
        {
            LoadDistritos(Convert.ToInt32(ddlProvincia.SelectedValue));
        }

        protected void BtnGuardarClick(object sender, EventArgs e)
        {
            try
            {
                var user = Membership.GetUser();
                var cliente = Singleton<ClienteManager>.Instancia.ObtenerPorGuid((Guid)user.ProviderUserKey);
                cliente.Apellidos = txtApellidos.Text.Trim();
                cliente.Celular = txtCelular.Text.Trim();
                cliente.Direccion = txtDireccion.Text.Trim();
                cliente.Dni = txtNumeroDocumento.Text.Trim();
                cliente.Email = txtEmail.Text.Trim();
                // The membership account is updated only when the email changed, and before the
                // customer record is saved.
                if (user.Email != cliente.Email)
                {
                    user.Email = cliente.Email;
                    Membership.UpdateUser(user);
                }
                cliente.FechaNacimiento = GetCurrentDatetime(txtFechaNacimiento.Text.Trim());
                if (fuFoto.HasFile && IsImage(fuFoto.FileName))
                {
                    // The photo file is named by user name plus the upload's extension, e.g.
                    // user01 with foto.png gives user01.png, so a new upload with the same
                    // extension replaces the old file.
                    var foto = user.UserName + Path.GetExtension(fuFoto.FileName);
                    var fullpath = Server.MapPath(ConfigurationManager.AppSettings["Foto"]) + foto;
                    fuFoto.SaveAs(fullpath);
                    cliente.Foto = foto;
                }
                // Only the district id is set; the record keeps no other district data here.
                cliente.Distrito = new Distrito { IdDistrito = Convert.ToInt32(ddlDistrito.SelectedValue) };
                cliente.Nombre = txtNombres.Text.Trim();
                cliente.Ocupacion = txtOcupacion.Text.Trim();
                cliente.Ruc = txtRuc.Text.Trim();
                cliente.RazonSocial = txtRazonSocial.Text.Trim();
                // Stores the first character of the selected item's text, not its value.
                cliente.Sexo = rblSexo.SelectedItem.Text.Substring(0,1);
                cliente.Telefono = txtTelefono.Text.Trim();
                Singleton<ClienteManager>.Instancia.Modificar(cliente);
                ClientScript.RegisterStartupScript(this.GetType(), "mostrar", "alert('Sus datos de Perfil se grabaron satisfactoriamente.');", true);
            }
            catch (Exception)
            {
                // Any exception above ends here with one alert; an email change or photo already
                // written stays as it is.
                ClientScript.RegisterStartupScript(this.GetType(), "mostrar", "alert('El Registro no se pudo grabar, intente de nuevo o más tarde.');", true);
            }
        }

        #endregion

        #region metodos

        private void LoadCliente()
        {
            var user = Membership.GetUser();
            var cliente = Singleton<ClienteManager>.Instancia.ObtenerPorGuid((Guid)user.ProviderUserKey);

            txtApellidos.Text = cliente.Apellidos;
            txtCelular.Text = cliente.Celular;
            txtDireccion.Text = cliente.Direccion;           
            txtEmail.Text = cliente.Email;
            txtFechaNacimiento.Text = cliente.FechaNacimiento.ToString("dd/MM/yyyy");
            txtNombres.Text = cliente.Nombre;            
            txtNumeroDocumento.Text = cliente.Dni;
            txtRuc.Text = cliente.Ruc;
            txtRazonSocial.Text = cliente.RazonSocial;
            txtOcupacion.Text = cliente.Ocupacion;
            txtTelefono.Text = cliente.Telefono;
            rblSexo.SelectedValue = cliente.Sexo;

            // Without a district the three lists keep the first-item cascade from
            // LoadDepartamentos.
            if (cliente.Distrito == null) return;
            var distrito = Singleton<DistritoManager>.Instancia.Obtener(cliente.Distrito.IdDistrito);
            var provincia = Singleton<ProvinciaManager>.Instancia.Obtener(distrito.Provincia.IdProvincia);

            // Both lists are rebound for the customer's own department and province before the
            // selected values are set below, so those values are among the items.
            LoadProvincias(provincia.Departamento.IdDepartamento);
            LoadDistritos(provincia.IdProvincia);

            ddlDepartamento.SelectedValue = provincia.Departamento.IdDepartamento.ToString();
            ddlProvincia.SelectedValue = provincia.IdProvincia.ToString();
            ddlDistrito.SelectedValue = cliente.Distrito.IdDistrito.ToString();
            if (!string.IsNullOrEmpty(cliente.Foto)) imgFoto.ImageUrl = ConfigurationManager.AppSettings["Foto"] + cliente.Foto;
        }

        private void LoadDepartamentos()
        {
            var departamentos = Singleton<DepartamentoManager>.Instancia.Listar(true);
            BindControl<Departamento>.BindDropDownList(ddlDepartamento, departamentos);
            // An empty list stops the cascade, leaving the lower lists as they were.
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

        #endregion
    }
}
