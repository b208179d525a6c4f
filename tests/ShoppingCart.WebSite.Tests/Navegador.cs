/*
 * Lets the tests act on the site as an anonymous user or a signed-in one, then check the outcome
 * directly in the test database and the mail folder. Leer records every response as Url, Html and
 * Documento. Enviar, Buscar, Texto and Nombre therefore always work on the last page fetched, so
 * they need an Abrir or an earlier post first. xunit runs the tests one at a time because they all
 * share one site and one database, and one test counts Pedido rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using HtmlAgilityPack;
using MySqlConnector;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ShoppingCart.WebSite.Tests
{
    /// <summary>
    /// Drives the started site as a browser does: it keeps cookies, reads the form of the page it
    /// is on and posts it back with its fields, the values a user types and the control that fires.
    /// The site's address and its database come from scripts/test.sh.
    /// </summary>
    public class Navegador
    {
        /// <summary>
        /// Each setting is read from its environment variable, falling back to the built-in
        /// default.
        /// </summary>
        public static readonly string Sitio = Environment.GetEnvironmentVariable("SHOPPINGCART_URL") ?? "http://127.0.0.1:8081/";
        public static readonly string BaseDatos = Environment.GetEnvironmentVariable("SHOPPINGCART_DB") ?? "ShoppingCartTest";
        public static readonly string Correo = Environment.GetEnvironmentVariable("SHOPPINGCART_MAIL") ?? "/tmp/shoppingcart-mail";

        /// <summary>
        /// The cookie container carries session and sign-in cookies between requests, so each
        /// Navegador is one browser session and a new one starts signed out.
        /// </summary>
        private readonly HttpClient cliente = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Sitio) };

        public string Url { get; private set; }
        public string Html { get; private set; }
        /// <summary>
        /// Leer replaces Url and Html on every response but Documento only on a 200, so after a
        /// failure Documento still holds the previous page.
        /// </summary>
        public HtmlDocument Documento { get; private set; }

        /// <summary>
        /// ruta is resolved against Sitio; after any redirects, the final page becomes the current
        /// one.
        /// </summary>
        public string Abrir(string ruta)
        {
            return Leer(cliente.GetAsync(ruta).Result);
        }

        /// <summary>
        /// Posts the page's form. campos overrides or adds fields (a text typed, a list chosen);
        /// boton is the name of the submit control that fires, or evento the __EVENTTARGET of a
        /// link or an AutoPostBack control; archivos are file uploads (field name, file name, bytes).
        /// </summary>
        public string Enviar(IDictionary<string, string> campos = null, string boton = null, string evento = null, string argumento = "", params Tuple<string, string, byte[]>[] archivos)
        {
            var form = Documento.DocumentNode.SelectSingleNode("//form");
            var valores = new List<KeyValuePair<string, string>>();
            foreach (var nodo in form.SelectNodes(".//input|.//select|.//textarea") ?? Enumerable.Empty<HtmlNode>())
            {
                var nombre = nodo.GetAttributeValue("name", null);
                var tipo = nodo.GetAttributeValue("type", "text").ToLowerInvariant();
                // Skips what a browser leaves out: unnamed or disabled controls, and buttons,
                // image and file inputs, which reach the post only through boton, campos or
                // archivos.
                if (nombre == null || nodo.Attributes["disabled"] != null || tipo == "submit" || tipo == "image" || tipo == "file" || tipo == "button") continue;
                // Unchecked boxes and radios post nothing; a checked one without a value posts
                // "on".
                if ((tipo == "checkbox" || tipo == "radio") && nodo.Attributes["checked"] == null) continue;
                string valor;
                if (nodo.Name == "select")
                {
                    // Takes the marked option, else the first; a select with no options posts
                    // nothing.
                    var opcion = nodo.SelectSingleNode(".//option[@selected]") ?? nodo.SelectSingleNode(".//option");
                    if (opcion == null) continue;
                    valor = HtmlEntity.DeEntitize(opcion.GetAttributeValue("value", opcion.InnerText));
                }
                else if (nodo.Name == "textarea") valor = HtmlEntity.DeEntitize(nodo.InnerText).TrimStart('\r').TrimStart('\n');
                else valor = HtmlEntity.DeEntitize(nodo.GetAttributeValue("value", tipo == "checkbox" || tipo == "radio" ? "on" : ""));
                valores.Add(new KeyValuePair<string, string>(nombre, valor));
            }
            // Caller fields win: the key goes through Nombre, every existing value with that name
            // is dropped, and a null value leaves the field out.
            foreach (var campo in campos ?? new Dictionary<string, string>())
            {
                var nombre = Nombre(campo.Key);
                valores.RemoveAll(v => v.Key == nombre);
                if (campo.Value != null) valores.Add(new KeyValuePair<string, string>(nombre, campo.Value));
            }
            // Nombre turns a server id such as "ddlProvincia" into the $-separated name the
            // control posts under.
            if (evento != null)
            {
                valores.RemoveAll(v => v.Key == "__EVENTTARGET" || v.Key == "__EVENTARGUMENT");
                valores.Add(new KeyValuePair<string, string>("__EVENTTARGET", Nombre(evento)));
                valores.Add(new KeyValuePair<string, string>("__EVENTARGUMENT", argumento));
            }
            if (boton != null)
            {
                var nodo = Buscar(boton);
                // The clicked button's name=value pair tells the page which button fired.
                valores.Add(new KeyValuePair<string, string>(nodo.GetAttributeValue("name", ""), HtmlEntity.DeEntitize(nodo.GetAttributeValue("value", ""))));
            }

            // A form without an action posts back to the current Url, and a relative action is
            // resolved against it.
            var accion = new Uri(new Uri(Url), HtmlEntity.DeEntitize(form.GetAttributeValue("action", Url)));
            HttpContent contenido;
            // Any upload switches the whole post to multipart, with each field becoming its own
            // part.
            if (archivos.Length == 0)
                contenido = new FormUrlEncodedContent(valores);
            else
            {
                var multipart = new MultipartFormDataContent();
                foreach (var valor in valores) multipart.Add(new StringContent(valor.Value), valor.Key);
                foreach (var archivo in archivos) multipart.Add(new ByteArrayContent(archivo.Item3), Nombre(archivo.Item1), archivo.Item2);
                contenido = multipart;
            }
            return Leer(cliente.PostAsync(accion, contenido).Result);
        }

        /// <summary>
        /// The element whose id ends with the given server id (ASP.NET prefixes ids of controls
        /// inside naming containers).
        /// </summary>
        public HtmlNode Buscar(string id)
        {
            var nodos = Documento.DocumentNode.SelectNodes("//*[@id]") ?? Enumerable.Empty<HtmlNode>();
            // Tries the exact id first, then the first id ending in "_" + id, so "ddlDistrito"
            // finds "ContentPlaceHolder1_ddlDistrito"; when two ids share that ending, the earlier
            // one in the page wins.
            var nodo = nodos.FirstOrDefault(n => n.Id == id) ?? nodos.FirstOrDefault(n => n.Id.EndsWith("_" + id));
            if (nodo == null) throw new InvalidOperationException("No se encontro " + id + " en " + Url);
            return nodo;
        }

        public string Texto(string id)
        {
            return HtmlEntity.DeEntitize(Buscar(id).InnerText).Trim();
        }

        public string Nombre(string id)
        {
            // A name holding $ is already a post name. Otherwise the name attribute is used, or
            // the id with _ turned into $, e.g. id "logLogin_LoginButton" without a name gives
            // "logLogin$LoginButton".
            if (id.Contains("$")) return id;
            var nodo = Buscar(id);
            return nodo.GetAttributeValue("name", null) ?? nodo.Id.Replace('_', '$');
        }

        /// <summary>
        /// Signs in through Login.aspx.
        /// </summary>
        public string Ingresar(string usuario, string contrasenia)
        {
            Abrir("Login.aspx");
            return Enviar(new Dictionary<string, string> { { "logLogin$UserName", usuario }, { "logLogin$Password", contrasenia } }, "logLogin_LoginButton");
        }

        /// <summary>
        /// Follows a link that posts back (href "javascript:__doPostBack('target','argument')") as a
        /// browser does, with the fields given.
        /// </summary>
        public string Seguir(HtmlNode enlace, IDictionary<string, string> campos = null)
        {
            // Entities are decoded first so that &#39; quotes match; a link without this call
            // yields an empty target and argument.
            var partes = Regex.Match(HtmlEntity.DeEntitize(enlace.GetAttributeValue("href", "")), @"__doPostBack\('([^']*)','([^']*)'\)");
            return Enviar(campos, null, partes.Groups[1].Value, partes.Groups[2].Value);
        }

        /// <summary>
        /// A browser signed in as the seeded administrator.
        /// </summary>
        public static Navegador Administrador()
        {
            var navegador = new Navegador();
            navegador.Ingresar("admin", "admin123");
            return navegador;
        }

        public static int Entero(string sql, params object[] valores)
        {
            return Convert.ToInt32(Consultar(sql, valores));
        }

        public static object Consultar(string sql, params object[] valores)
        {
            // Every query opens its own connection, so nothing is shared between calls.
            using (var conexion = new MySqlConnection("Server=127.0.0.1;Database=" + BaseDatos + ";User ID=shoppingcart;Password=shoppingcart"))
            {
                conexion.Open();
                using (var comando = new MySqlCommand(sql, conexion))
                {
                    // Arguments bind in order to @p0, @p1 and so on; the result is the first
                    // column of the first row.
                    for (int i = 0; i < valores.Length; i++) comando.Parameters.AddWithValue("@p" + i, valores[i]);
                    return comando.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// The stored mail holding the text, headers and decoded body (the site sends its HTML body as
        /// base64 or quoted-printable UTF-8).
        /// </summary>
        public static string LeerCorreo(string texto)
        {
            // Polls up to 20 times, 500 ms apart (about ten seconds), so a mail written just after
            // the request is still found; a missing folder counts as empty.
            for (var intento = 0; intento < 20; intento++)
            {
                foreach (var archivo in Directory.Exists(Correo) ? Directory.GetFiles(Correo, "*.eml") : new string[0])
                {
                    var crudo = File.ReadAllText(archivo, Encoding.UTF8);
                    // Headers end at the first blank line; a file without one has an empty body.
                    var partes = crudo.Split(new[] { "\r\n\r\n" }, 2, StringSplitOptions.None);
                    var cuerpo = partes.Length < 2 ? "" : partes[1];
                    // Only the headers decide the decoding. Quoted-printable drops soft line
                    // breaks, turns each =XX into one byte and every other character into a single
                    // byte, then reads the bytes as UTF-8.
                    if (Regex.IsMatch(partes[0], @"Content-Transfer-Encoding:\s*base64", RegexOptions.IgnoreCase))
                        cuerpo = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(cuerpo, @"\s", "")));
                    else if (Regex.IsMatch(partes[0], @"Content-Transfer-Encoding:\s*quoted-printable", RegexOptions.IgnoreCase))
                        cuerpo = Encoding.UTF8.GetString(Regex.Replace(cuerpo, @"=\r\n|=([0-9A-F]{2})|(.)", m => m.Groups[1].Success ? ((char)Convert.ToByte(m.Groups[1].Value, 16)).ToString() : m.Groups[2].Value, RegexOptions.Singleline)
                            .Select(ch => (byte)ch).ToArray());
                    // The first matching file wins, so texto should belong to one mail only, such
                    // as a fresh operation number.
                    if (cuerpo.Contains(texto) || partes[0].Contains(texto)) return partes[0] + "\r\n\r\n" + cuerpo;
                }
                Thread.Sleep(500);
            }
            throw new InvalidOperationException("No llego el correo con " + texto + " a " + Correo);
        }

        private string Leer(HttpResponseMessage respuesta)
        {
            // The request's URI is the one reached after redirects, so Url names the page that
            // answered.
            Url = respuesta.RequestMessage.RequestUri.ToString();
            Html = respuesta.Content.ReadAsStringAsync().Result;
            // Any status other than 200 throws with the code, URL and body, so a server error
            // shows its page in the failure.
            if (respuesta.StatusCode != HttpStatusCode.OK)
                throw new InvalidOperationException((int)respuesta.StatusCode + " en " + Url + ":\n" + Html);
            Documento = new HtmlDocument();
            Documento.LoadHtml(Html);
            return Html;
        }
    }
}
