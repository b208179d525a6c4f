/*
 * Base page for the site's pages, holding per-user state in Session along with shared helpers.
 * Step, IdCliente, IdDepartamento and Carrito wrap Session keys and return empty, 0 or a new list
 * when unset. AddProducto and RemoveProducto change the cart by reading the list, changing it and
 * assigning it back, and the setter stores the list and raises UpdateCarrito. Other helpers set a
 * default title, build message markup, parse dates, strip HTML, send mail and save images.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Logic;
using System.Web.Security;
using System.Text.RegularExpressions;
using System.Web;
using System.Net.Mail;
using System.Text;
using System.Diagnostics;
using System.Globalization;
using System.Drawing;
using System.IO;

namespace ShoppingCart.WebSite.Code
{
    public class BasePage : System.Web.UI.Page
    {
        protected enum MessageType { errormsg, success, info, warning }
        protected string Step
        {
            get
            {
                return Session["Step"] == null ?
                    string.Empty : Session["Step"].ToString();
            }
            set
            {
                Session["Step"] = value;
            }
        }
        protected int IdCliente
        {
            get
            {
                // For a signed-in user in the Cliente role, the customer id is looked up once from
                // the membership user's key and then cached in Session.
                if (User.Identity.IsAuthenticated)
                {
                    // Validar Session de Cliente
                    if (User.IsInRole("Cliente") && Session["IdCliente"] == null)
                    {
                        var user = Membership.GetUser();
                        var cliente = ClienteManager.Instancia.ObtenerPorGuid((Guid)user.ProviderUserKey);
                        Session["IdCliente"] = cliente.IdCliente;
                    }
                }

                // A value of 0 means no customer. Anonymous users and signed-in users outside the
                // Cliente role get 0 unless a value was set directly.
                return Session["IdCliente"] == null ? 0 : Convert.ToInt32(Session["IdCliente"]);
            }
            set
            {
                Session["IdCliente"] = value;
            }
        }
        protected int IdDepartamento
        {
            get
            {
                return Session["IdDepartamento"] == null ? 0 : Convert.ToInt32(Session["IdDepartamento"]);
            }
            set
            {
                Session["IdDepartamento"] = value;
            }
        }
        protected List<Producto> Carrito
        {
            get
            {
                // An unset cart returns a new empty list that is not stored. Changes to it are
                // kept only when the list is assigned back through the setter.
                return Session["Carrito"] == null ?
                    new List<Producto>() : (List<Producto>)Session["Carrito"];
            }
            set
            {
                Session["Carrito"] = value;
                // Every assignment notifies UpdateCarrito subscribers, even when the contents are
                // unchanged.
                InvokeUpdateCarrito(EventArgs.Empty);
            }
        }

        protected BaseMasterPage MasterPage
        {
            get { return Master as BaseMasterPage; }
        }

        public event EventHandler UpdateCarrito;
        protected void InvokeUpdateCarrito(EventArgs e)
        {
            if (UpdateCarrito != null)
                UpdateCarrito(this, e);
        }

        protected void AddProducto(Producto producto)
        {
            // Almacenar producto en el carrito
            var collection = Carrito;
            var itemProducto = (from p in collection
                                where p.IdProducto == producto.IdProducto
                                select p).FirstOrDefault();

            // Validar si existe en la lista
            if (itemProducto != null)
                itemProducto.Cantidad = producto.Cantidad;
            else
                collection.Add(producto);

            // Assigning the list back stores it on the first add and raises UpdateCarrito.
            Carrito = collection;
        }
        protected void RemoveProducto(int idProducto)
        {
            // Quitar producto del carrito
            var collection = Carrito;
            collection.RemoveAll(p => p.IdProducto == idProducto);

            Carrito = collection;
        }

        protected override void OnInit(EventArgs e)
        {
            // Only a missing title or one of the two default titles is replaced, using the page
            // name and the WebSite app setting.
            if (string.IsNullOrEmpty(Title) || string.Compare(Title, "Untitled Page") == 0
                || string.Compare(Title, "Sin Titulo") == 0)
            {
                Title = GetNamePage() + " | " + ConfigurationManager.AppSettings["WebSite"];
            }
            base.OnInit(e);
        }

        protected string GetNamePage()
        {
            // For /Admin/Fletes.aspx?x=1 the split gives an empty part, Admin and Fletes.aspx?x=1,
            // and cutting the query and the extension leaves Fletes. With a trailing slash, as in
            // /Cliente/, the part before the empty last one is used, giving Cliente. For / the
            // result is empty.
            var paths = HttpContext.Current.Request.RawUrl.Split('/');
            var name = paths[paths.GetUpperBound(0)] == "" ?
                paths[paths.GetUpperBound(0) - 1] : paths[paths.GetUpperBound(0)];
            paths = name.Split('?');
            name = paths[0];
            paths = name.Split('.');
            name = paths[0];
            if (name.Length == 0)
                return name;

            return name.Substring(0, 1).ToUpperInvariant() + name.Substring(1, name.Length - 1);
        }

        protected string GetMessage(string content, MessageType type)
        {
            // The enum member name becomes a CSS class, for example message success.
            return string.Format("<div class=\"message {0}\"><p>{1}</p></div>", type, content);
        }

        protected DateTime GetCurrentDatetime(string datetime)
        {
            System.IFormatProvider culture = new CultureInfo("es-ES", true);
            // Spanish culture reads dates day first, so 05/03 is 5 March. NoCurrentDateDefault
            // gives a time-only string the date 1/1/0001 instead of today.
            return DateTime.Parse(datetime, culture, DateTimeStyles.NoCurrentDateDefault);
        }

        protected string RemoveHtmlTags(string content, int length)
        {
            // Every span from a < to the next > is removed, tags with attributes included.
            var clean = Regex.Replace(content, @"\<[^\>]*\>", "");
            // Cuts to length characters including the three-dot suffix. For example, length 10 on
            // a 20-character text gives 7 characters plus "...". A length of 3 or less, or one not
            // shorter than the text, returns the whole text.
            return length > 3 && length < clean.Length && (length - 3 < clean.Length) ?
                clean.Substring(0, length - 3) + "..." : clean;
        }

        protected bool SendEmail(string address, string subject, string body)
        {
            var send = false;
            using (var message = new MailMessage())
            {
                message.To.Add(address);
                message.Subject = subject;
                message.SubjectEncoding = Encoding.UTF8;
                message.Body = body;
                message.BodyEncoding = Encoding.UTF8;
                message.IsBodyHtml = true;
                message.Priority = MailPriority.Normal;

                try
                {
                    // The parameterless SmtpClient takes its host, port and credentials from the
                    // application's mail settings configuration.
                    var client = new SmtpClient() { EnableSsl = true };
                    client.Send(message);
                    send = true;
                }
                catch (SmtpException ex)
                {
                    Debug.Write(ex.Message);
                }
            }

            return send;
        }

        protected void SaveImage(string path, HttpPostedFile file)
        {
            // The saved image is half the uploaded size in each dimension, so 800 × 600 becomes
            // 400 × 300.
            using (var imagen = System.Drawing.Image.FromStream(file.InputStream))
            using (var thumbnail = imagen.GetThumbnailImage(imagen.Width / 2, imagen.Height / 2, null, IntPtr.Zero))
            {
                thumbnail.Save(path);
            }
        }

        protected bool IsImage(string fileName)
        {
            // Only image files go to the site's image folders, with the extensions the line and
            // product pages accept; any other upload is not stored.
            var extension = Path.GetExtension(fileName).ToLower();
            // The comparison runs on the lower-cased extension, so .JPG passes, while .jpeg and a
            // name with no extension do not.
            return extension == ".jpg" || extension == ".gif" || extension == ".bmp" || extension == ".png";
        }

        protected decimal CurrencyToDecimal(string value)
        {
            // Spaces are removed, and NumberStyles.Any accepts the current culture's currency
            // symbol, group separators and sign, so 1 234.50 reads as 1234.50 where the point is
            // the decimal separator. An empty string gives 0.
            return value.Length == 0 ? 0 : decimal.Parse(value.Replace(" ", ""), System.Globalization.NumberStyles.Any);
        }
    }
}
