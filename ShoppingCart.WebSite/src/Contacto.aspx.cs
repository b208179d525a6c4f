using System;
using System.IO;
using System.Configuration;
using System.Web;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Logic;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite
{
    public partial class Contacto : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void BtnEnviarClick(object sender, EventArgs e)
        {
            try
            {
               
                // The date and time are filled as separate numbers, e.g. day 5, month 3.
                var file = Request.MapPath("~/Templates/ContactMessage.htm");
                var sr = new StreamReader(file);
                var message = sr.ReadToEnd();
                
                message = message.Replace(@"#DIA#", DateTime.Now.Day.ToString());
                message = message.Replace(@"#MES#", DateTime.Now.Month.ToString());
                message = message.Replace(@"#ANIO#", DateTime.Now.Year.ToString());
                message = message.Replace(@"#HORA#", DateTime.Now.ToLongTimeString());
                
                message = message.Replace(@"#NOMBRE#", HttpUtility.HtmlEncode(txtNombre.Text));
                message = message.Replace(@"#ASUNTO#", HttpUtility.HtmlEncode(txtAsunto.Text));
                message = message.Replace(@"#EMAIL#", HttpUtility.HtmlEncode(txtEmail.Text));
                message = message.Replace(@"#MENSAJE#", HttpUtility.HtmlEncode(txtMensaje.Text));

                // The message goes to the shop's own configured address, with the visitor's
                // subject used unencoded as the e-mail subject. A message the mail server did not
                // take shows the error alert.
                if (SendEmail(ConfigurationManager.AppSettings[@"Email"], txtAsunto.Text, message))
                    ClientScript.RegisterStartupScript(GetType(), "mostrar1", "alert('Gracias por estar en contacto con nosotros, le estaremos enviando alguna respuesta a su mensaje.'); window.location = 'Default.aspx';", true);
                else
                    ClientScript.RegisterStartupScript(GetType(), "mostrar2", "alert('Disculpe no se envio el Mensaje, por favor intente de nuevo o más tarde.');", true);

                // The reader is disposed only when no exception is thrown; otherwise the error
                // alert is shown by the catch below.
                sr.Dispose();
            }
            catch (Exception)
            {
                ClientScript.RegisterStartupScript(GetType(), "mostrar2", "alert('Disculpe no se envio el Mensaje, por favor intente de nuevo o más tarde.');", true);
            }
        }
    }
}
