/*
 * Password recovery: takes a username or DNI and finds the membership user and client record. It
 * fills the RecoveryPassword.htm template with the current month and year, the name, the DNI, the
 * stored password and the site email. The result is mailed to the user's address.
 */
using System;
using System.Web.Security;
using AjaxControlToolkit;
using ShoppingCart.WebSite.Code;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Logic;
using System.Configuration;
using System.IO;

namespace ShoppingCart.WebSite
{
    public partial class Recuperar : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void BtnEnviarClick(object sender, EventArgs e)
        {
            try
            {
                var user = Membership.GetUser(txtUsername.Text);
                var cliente = Singleton<ClienteManager>.Instancia.ObtenerPorDni(txtUsername.Text);
                // When no user has that name, the client found by DNI supplies the UserID; if that
                // client is null, the dereference throws into the catch.
                if (user == null) user = Membership.GetUser(cliente.UserID);
                var file = Request.MapPath("~/Templates/RecoveryPassword.htm");
                var sr = new StreamReader(file);
                var contenido = sr.ReadToEnd();
                contenido = contenido.Replace("#MES#", DateTime.Now.ToString("MMMM"));
                contenido = contenido.Replace("#ANIO#", DateTime.Now.Year.ToString());
                // The client's ToString supplies the name when a client exists; otherwise the
                // typed text is used.
                contenido = contenido.Replace("#NOMBRE#", cliente != null ? cliente.ToString() : txtUsername.Text);
                contenido = contenido.Replace("#DNI#", txtUsername.Text);
                contenido = contenido.Replace("#CONTRASENIA#", user.GetPassword());
                contenido = contenido.Replace("#EMAIL#", ConfigurationManager.AppSettings["Email"]);
                if (SendEmail(user.Email, ConfigurationManager.AppSettings["WebSite"] + " - Contraseña Recuperada", contenido))
                    ClientScript.RegisterStartupScript(this.GetType(), "mostrar1", "alert('La Contraseña fue enviada a su Correo.'); window.location = 'Default.aspx';", true);
                else
                    ClientScript.RegisterStartupScript(this.GetType(), "mostrar3", "alert('No se pudo enviar su Contraseña, por favor intente de nuevo o más tarde.');", true);
                sr.Dispose();
            }
            catch (Exception)
            {
                // Every exception, whether from the lookups, the template read or the password
                // read, ends here with the same not-found message.
                ClientScript.RegisterStartupScript(this.GetType(), "mostrar2", "alert('El Número de DNI Ingresado no existe, asegúrese de ingresar correctamente.');", true);                
            }
        }
    }
}
