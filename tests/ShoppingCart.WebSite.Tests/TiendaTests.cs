/*
 * Runs the shopper's flows end to end through Navegador and checks each outcome twice: on the page
 * (the master page's cart summary, labels, redirects) and in the tables the site writes. Every
 * test builds its own browser and, where needed, a fresh customer with a random user name and DNI,
 * so no test depends on another's rows. Expected sums are computed from Precio and the stored
 * Distrito freight rather than written as fixed numbers. The helpers at the end find cart rows and
 * product items by the product name read from the database.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ShoppingCart.WebSite.Tests
{
    /// <summary>
    /// The shopper's jobs on the started site: departments and products, the mini cart, the
    /// registration, signing in, and the order from Carrito.aspx. Each test makes its own
    /// customers; prices and freight are read from the database, the quantity bands are the ones
    /// of App_Data/Parametros.xml (1 to 10 units: 5.00 more).
    /// </summary>
    public class TiendaTests
    {
        /// <summary>
        /// Long enough for the site's password check, which "corta" fails in the registration test.
        /// </summary>
        private const string Clave = "secreto1";
        /// <summary>
        /// Ids of a department, a province and a district; they are posted as list values and
        /// matched against stored rows.
        /// </summary>
        private const int Lima = 15, ProvinciaLima = 1501, Miraflores = 150122;

        [Fact]
        public void AdministradorIngresaYLlegaAlPanel()
        {
            var navegador = new Navegador();
            navegador.Ingresar("admin", "admin123");
            // Url is the page after redirects, so this checks where the sign-in sent the
            // administrator.
            Assert.EndsWith("/Admin/Default.aspx", navegador.Url);
        }

        [Fact]
        public void CompradorEligeDepartamentoYAgregaProductosSinCantidadCero()
        {
            var navegador = EnLima();
            Assert.Contains("<strong>Seleccionar Productos</strong>", navegador.Html);

            // A zero quantity adds nothing: the summary stays at 0 units and a 0 total.
            Agregar(navegador, 1, "0");
            Assert.Equal(Tuple.Create(0, 0m), MiCarrito(navegador));

            Agregar(navegador, 1, "2");
            Assert.Contains("Producto Agregado al Carrito.", navegador.Html);
            Agregar(navegador, 2, "1");
            // Units count quantities, not lines: 2 + 1 = 3.
            Assert.Equal(Tuple.Create(3, 2 * Precio(1) + Precio(2)), MiCarrito(navegador));

            // Adding a product again replaces its quantity.
            Agregar(navegador, 2, "3");
            // 5 = 2 + 3, not the 6 that adding would give.
            Assert.Equal(Tuple.Create(5, 2 * Precio(1) + 3 * Precio(2)), MiCarrito(navegador));
        }

        [Fact]
        public void MiniCarritoCambiaCantidadYQuitaProducto()
        {
            var navegador = EnLima();
            Agregar(navegador, 1, "2");
            Agregar(navegador, 2, "1");

            var fila = Fila(navegador, "divMiCarrito", 1);
            // The quantity box's post name is read once and reused across the postbacks, while
            // rows are looked up again because Documento is replaced each time.
            var cantidad = fila.SelectSingleNode(".//input[@type='text']").GetAttributeValue("name", "");
            // 4 replaces 2, so the units go from 2 + 1 to 4 + 1 = 5.
            Imagen(navegador, fila, "Actualizar", cantidad, "4");
            Assert.Equal(Tuple.Create(5, 4 * Precio(1) + Precio(2)), MiCarrito(navegador));
            // An empty quantity is refused.
            Imagen(navegador, Fila(navegador, "divMiCarrito", 1), "Actualizar", cantidad, "");
            Assert.Equal(Tuple.Create(5, 4 * Precio(1) + Precio(2)), MiCarrito(navegador));

            Imagen(navegador, Fila(navegador, "divMiCarrito", 2), "Eliminar");
            // Removing product 2 leaves only product 1's four units, and its row is gone.
            Assert.Equal(Tuple.Create(4, 4 * Precio(1)), MiCarrito(navegador));
            Assert.Null(Fila(navegador, "divMiCarrito", 2));
        }

        [Fact]
        public void ClienteSeRegistraYCompletaSusDatos()
        {
            var navegador = new Navegador();
            navegador.Abrir("Registrar.aspx");
            // Each failed registration returns the same form, so the next Enviar posts it again
            // without an Abrir.
            navegador.Enviar(Registro("c" + Unico(), "corta"), "btnRegistrar");
            Assert.Contains("debe ingresar una contraseña de tamaño 6", navegador.Html);
            navegador.Enviar(Registro("admin", Clave), "btnRegistrar");
            Assert.Contains("ya existe un cliente con el mismo nombre de usuario", navegador.Html);
            // A blank user name gets the generic error, not a field message.
            navegador.Enviar(Registro(" ", Clave), "btnRegistrar");
            Assert.Contains("ERROR, no se pudo registrar el usuario, verifique sus datos.", navegador.Html);

            var dni = Dni();
            var usuario = NuevoCliente(navegador, dni);
            Assert.Contains("EXITO, sus datos han sido actualizados correctamente.", navegador.Html);
            Assert.Equal("Cliente", Navegador.Consultar("SELECT RoleName FROM UsuariosRoles WHERE UserName = @p0", usuario));
            var cliente = "FROM Cliente c JOIN Usuarios u ON u.UserId = c.UserID WHERE u.UserName = @p0";
            // CONCAT_WS joins the stored columns with '|', so one string compares the whole
            // customer row.
            Assert.Equal(dni + "|Ana María|Quispe|20123456789|Café SAC|150122|Av. Larco 123",
                Navegador.Consultar("SELECT CONCAT_WS('|', c.Dni, c.Nombre, c.Apellidos, c.Ruc, c.RazonSocial, c.IdDistrito, c.Direccion) " + cliente, usuario));

            // Back on the page the customer sees the stored data, district included.
            navegador.Abrir("Registrar.aspx");
            Assert.Equal(dni, navegador.Buscar("txtNumeroDocumento").GetAttributeValue("value", ""));
            Assert.Equal(Miraflores.ToString(), navegador.Buscar("ddlDistrito").SelectSingleNode(".//option[@selected]").GetAttributeValue("value", ""));
            // Only the e-mail is overridden; the other fields post as the page filled them.
            navegador.Enviar(new Dictionary<string, string> { { "txtEmail", "nuevo" + usuario + "@correo.localhost" } }, "btnActualizar");
            Assert.Equal("nuevo" + usuario + "@correo.localhost", Navegador.Consultar("SELECT c.Email " + cliente, usuario));
        }

        [Fact]
        public void DniDeOtroClienteSeRechaza()
        {
            var dni = Dni();
            NuevoCliente(new Navegador(), dni);
            var otro = new Navegador();
            // A different account registers the same DNI.
            var usuario = NuevoCliente(otro, dni);
            Assert.Contains("ERROR, ya existe un Cliente registrado con el mismo DNI.", otro.Html);
            Assert.Equal(1L, Navegador.Consultar("SELECT COUNT(*) FROM Cliente WHERE Dni = @p0", dni));
            // The second account exists, but its customer row keeps an empty DNI.
            Assert.Equal("", Navegador.Consultar("SELECT c.Dni FROM Cliente c JOIN Usuarios u ON u.UserId = c.UserID WHERE u.UserName = @p0", usuario));
        }

        [Fact]
        public void ClienteIngresaYCierraSesion()
        {
            var usuario = NuevoCliente(new Navegador(), Dni());
            // A second browser, so sign-in starts from no session.
            var navegador = new Navegador();

            navegador.Ingresar(usuario, "incorrecta");
            Assert.EndsWith("/Login.aspx", navegador.Url);
            Assert.Contains("Usuario o contraseña incorrectos.", navegador.Html);

            navegador.Ingresar(usuario, Clave);
            Assert.EndsWith("/Default.aspx", navegador.Url);
            Assert.Contains("Hola <span>" + usuario + "</span>", navegador.Html);
            Assert.Contains("Mis datos", navegador.Html);

            // The sign-out link posts back through __doPostBack, so Seguir replays it.
            navegador.Seguir(navegador.Documento.DocumentNode.SelectSingleNode("//a[.='Cerrar sesión']"));
            Assert.EndsWith("/Default.aspx", navegador.Url);
            Assert.Contains("Iniciar sesión", navegador.Html);
            Assert.DoesNotContain("Hola <span>" + usuario + "</span>", navegador.Html);
        }

        [Fact]
        public void PedidoConEnvioGuardaLineasYFleteYVaciaElCarrito()
        {
            var navegador = new Navegador();
            NuevoCliente(navegador, Dni());
            EnLima(navegador);
            Agregar(navegador, 1, "2");
            Agregar(navegador, 2, "1");
            // The expected goods total, built from the stored Lima prices.
            var bruto = 2 * Precio(1) + Precio(2);

            navegador.Abrir("Carrito.aspx");
            Assert.Contains("<strong>Realizar Pedido</strong>", navegador.Html);
            // Ticking the box is an AutoPostBack: the field value makes it checked, and evento
            // fires it.
            navegador.Enviar(new Dictionary<string, string> { { "chkEnviar", "on" } }, evento: "chkEnviar");
            navegador.Enviar(new Dictionary<string, string> { { "ddlProvincia", ProvinciaLima.ToString() } }, evento: "ddlProvincia");
            // The province's first district brings its freight (Lima, 10.00), where Cañete's was 25.00.
            Assert.Equal(10m + 5m, Monto(navegador.Texto("flete")));
            navegador.Enviar(new Dictionary<string, string> { { "ddlDistrito", Miraflores.ToString() } }, evento: "ddlDistrito");
            var flete = Convert.ToDecimal(Navegador.Consultar("SELECT Flete FROM Distrito WHERE IdDistrito = @p0", Miraflores));
            // After Miraflores is chosen, the label shows its stored freight plus the same 5.
            Assert.Equal(flete + 5m, Monto(navegador.Texto("flete")));
            Assert.Equal(bruto + flete + 5m, Monto(navegador.Texto("totalNeto")));
            // The freight table of the popup: each band's extra cost plus the district's freight.
            var tarifas = navegador.Buscar("gvTarifas").SelectNodes(".//td[3]").Select(td => Monto(td.InnerText)).ToList();
            Assert.Equal(new[] { flete + 5m, flete + 12m }, tarifas);

            var idPedido = Registrar(navegador, new Dictionary<string, string> {
                { "txtDireccion", "Av. Pardo 456" }, { "txtReferencia", "Frente al parque" },
                { "txtNumeroOperacion", "OP-" + Unico() }, { "txtFechaOperacion", "14/12/2026" } });

            // A placed order empties the cart and stores one DetallePedido row per product line.
            Assert.Equal(Tuple.Create(0, 0m), MiCarrito(navegador));
            Assert.Equal(2L, Navegador.Consultar("SELECT COUNT(*) FROM DetallePedido WHERE IdPedido = @p0", idPedido));
            // Envio keeps the district, its freight, the 5.00 extra, the total of goods + freight
            // + extra, the typed address and state 0.
            Assert.Equal(string.Format(CultureInfo.InvariantCulture, "{0}|{1:0.00}|5.00|{2:0.00}|Av. Pardo 456|0", Miraflores, flete, bruto + flete + 5m),
                Navegador.Consultar("SELECT CONCAT_WS('|', IdDistrito, CostoDistrito, CostoAdicional, CostoTotal, Direccion, Estado) FROM Envio WHERE IdPedido = @p0", idPedido));
            // The order belongs to Lima's department. With the document list untouched, Documento
            // is 0, where choosing RUC stores 1 in a later test; the typed date is read day first.
            Assert.Equal("15|0|0|2026-12-14", Navegador.Consultar("SELECT CONCAT_WS('|', IdDepartamento, Estado, Documento, DATE(FechaOperacion)) FROM Pedido WHERE IdPedido = @p0", idPedido));
        }

        [Fact]
        public void PedidoConEnvioFueraDeLosRangosDeCantidadNoCobraAdicional()
        {
            var navegador = new Navegador();
            NuevoCliente(navegador, Dni());
            EnLima(navegador);
            // 1001 units lies past every quantity band.
            Agregar(navegador, 1, "1001");
            navegador.Abrir("Carrito.aspx");
            navegador.Enviar(new Dictionary<string, string> { { "chkEnviar", "on" } }, evento: "chkEnviar");
            // No district or address is chosen, yet the order still gets an Envio row, with no
            // extra cost.
            var idPedido = Registrar(navegador, new Dictionary<string, string> { { "txtNumeroOperacion", "OP-" + Unico() }, { "txtFechaOperacion", "14/12/2026" } });
            Assert.Equal(0m, Navegador.Consultar("SELECT CostoAdicional FROM Envio WHERE IdPedido = @p0", idPedido));
        }

        [Fact]
        public void PedidoSinEnvioConLineasCambiadasYComprobanteRuc()
        {
            var navegador = new Navegador();
            var usuario = NuevoCliente(navegador, Dni());
            EnLima(navegador);
            Agregar(navegador, 1, "1");
            Agregar(navegador, 2, "1");

            navegador.Abrir("Carrito.aspx");
            var fila = Fila(navegador, "gvProductos", 1);
            // The grid's Actualizar link posts back with the row's quantity box set to 3; the
            // box's post name is read from the row.
            navegador.Seguir(fila.SelectSingleNode(".//a[.='Actualizar']"),
                new Dictionary<string, string> { { fila.SelectSingleNode(".//input[@type='text']").GetAttributeValue("name", ""), "3" } });
            navegador.Seguir(Fila(navegador, "gvProductos", 2).SelectSingleNode(".//a[.='Eliminar']"));
            // Only product 1 remains, with 3 units.
            Assert.Equal(3 * Precio(1), Monto(navegador.Texto("total")));
            Assert.Equal(Tuple.Create(3, 3 * Precio(1)), MiCarrito(navegador));

            navegador.Enviar(new Dictionary<string, string> { { "ddlDocumento", "RUC" } }, evento: "ddlDocumento");
            // Choosing RUC fills the document number with the RUC saved by NuevoCliente.
            Assert.Equal("20123456789", navegador.Buscar("txtNroDocumento").GetAttributeValue("value", ""));

            // A date that can't be read stops the order and keeps the cart.
            navegador.Enviar(new Dictionary<string, string> { { "txtNumeroOperacion", "OP-1" }, { "txtFechaOperacion", "" } }, evento: "btnRegistrar");
            Assert.Contains("El Registro No pudo grabarse", navegador.Html);
            Assert.Equal(Tuple.Create(3, 3 * Precio(1)), MiCarrito(navegador));

            var operacion = "OP-" + Unico();
            var idPedido = Registrar(navegador, new Dictionary<string, string> { { "txtNumeroOperacion", operacion }, { "txtFechaOperacion", "15/12/2026" } });
            // Without the checkbox, no Envio row is written.
            Assert.Equal(0L, Navegador.Consultar("SELECT COUNT(*) FROM Envio WHERE IdPedido = @p0", idPedido));
            // One line remains, and Documento is 1 for RUC.
            Assert.Equal("1|1|3", Navegador.Consultar("SELECT CONCAT_WS('|', p.Documento, d.IdProducto, d.Cantidad) FROM Pedido p JOIN DetallePedido d ON d.IdPedido = p.IdPedido WHERE p.IdPedido = @p0", idPedido));

            // The confirmation mail goes to the customer with the order's code, its line and no delivery.
            var correo = Navegador.LeerCorreo(operacion);
            Assert.Contains("To: " + usuario + "@correo.localhost", correo);
            // The code is the order id zero-padded to five digits, as on the completion page.
            Assert.Contains("<strong>" + idPedido.ToString("00000") + "</strong>", correo);
            Assert.Contains(Nombre(1) + "</td><td align=\"center\" style=\"width: 100px;\">3</td>", correo);
            Assert.Contains("class=\"envio-false\"", correo);
            // The total in the mail is formatted as es-PE currency.
            Assert.Contains((3 * Precio(1)).ToString("C", new CultureInfo("es-PE")), correo);
        }

        [Fact]
        public void SinSesionDeClienteNoSeRegistraElPedido()
        {
            // Orders are counted before both attempts and compared at the end, which holds only
            // because the tests run one at a time.
            var pedidos = Navegador.Consultar("SELECT COUNT(*) FROM Pedido");
            var visitante = EnLima();
            Agregar(visitante, 1, "1");
            visitante.Abrir("Carrito.aspx");
            visitante.Enviar(new Dictionary<string, string> { { "txtFechaOperacion", "14/12/2026" } }, evento: "btnRegistrar");
            Assert.Contains("alert('Primero debe registrarse como Cliente.'); window.location = 'Registrar.aspx';", visitante.Html);

            // An administrator is sent back to the cart.
            var administrador = new Navegador();
            administrador.Ingresar("admin", "admin123");
            EnLima(administrador);
            Agregar(administrador, 1, "1");
            administrador.Abrir("Carrito.aspx");
            administrador.Enviar(new Dictionary<string, string> { { "txtFechaOperacion", "14/12/2026" } }, evento: "btnRegistrar");
            // The administrator's attempt ends back on Carrito.aspx, and neither attempt added a
            // Pedido row.
            Assert.EndsWith("/Carrito.aspx", administrador.Url);
            Assert.Equal(pedidos, Navegador.Consultar("SELECT COUNT(*) FROM Pedido"));
        }

        [Fact]
        public void PaginasDeProductoConfirmacionYCompletado()
        {
            var navegador = new Navegador();
            navegador.Abrir("Producto.aspx");
            Assert.Contains("Nuestros productos", navegador.Html);
            navegador.Abrir("Confirmacion.aspx");
            Assert.Contains("Gracias por su pedido", navegador.Html);
            navegador.Abrir("Completado.aspx");
            // Without codigo, the page redirects to Default.aspx.
            Assert.EndsWith("/Default.aspx", navegador.Url);
            navegador.Abrir("Completado.aspx?codigo=42");
            Assert.Equal("00042", navegador.Texto("codigo"));
            // The button posts to Default.aspx (its script sets the form's action, as here).
            navegador.Documento.DocumentNode.SelectSingleNode("//form").SetAttributeValue("action", "Default.aspx");
            // Enviar reads the action from Documento, so the change made there takes effect.
            navegador.Enviar(boton: "btnRegresar");
            Assert.EndsWith("/Default.aspx", navegador.Url);
            Assert.Contains("Seleccionar Productos", navegador.Html);
        }

        // ----- helpers -----

        private static string Unico()
        {
            // Ten hex characters of a new GUID, giving user names and operation numbers that are
            // unlikely to clash between runs.
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private static string Dni()
        {
            // Seeded from a GUID so that quick successive calls don't share a seed; Next's upper
            // bound is exclusive, so the result always has eight digits, from 10000000 to
            // 99999998.
            return new Random(Guid.NewGuid().GetHashCode()).Next(10000000, 99999999).ToString();
        }

        private static decimal Precio(int idProducto)
        {
            // The product's price in Lima's department, the one EnLima selects.
            return Convert.ToDecimal(Navegador.Consultar("SELECT Precio FROM ProductoDepartamento WHERE IdProducto = @p0 AND IdDepartamento = @p1", idProducto, Lima));
        }

        private static decimal Monto(string texto)
        {
            // Drops everything but digits and dots, so a currency symbol and thousands commas go;
            // e.g. "S/ 1,015.00" gives 1015.00. The dot must be the decimal separator.
            return decimal.Parse(Regex.Replace(texto, "[^0-9.]", ""), CultureInfo.InvariantCulture);
        }

        private static Navegador EnLima(Navegador navegador = null)
        {
            navegador = navegador ?? new Navegador();
            // Choosing the department is an AutoPostBack on Default.aspx; afterwards the page
            // lists Lima's products.
            navegador.Abrir("Default.aspx");
            navegador.Enviar(new Dictionary<string, string> { { "ddlDepartamento", Lima.ToString() } }, evento: "ddlDepartamento");
            return navegador;
        }

        private static string Nombre(int idProducto)
        {
            return (string)Navegador.Consultar("SELECT Nombre FROM Producto WHERE IdProducto = @p0", idProducto);
        }

        private static void Agregar(Navegador navegador, int idProducto, string cantidad)
        {
            // The product's block is the div.item whose h3 is its name. Its text box gets the
            // quantity, and its submit button, passed by id, fires the post.
            var item = Con(navegador, "//div[@class='item']", "h3", idProducto);
            navegador.Enviar(new Dictionary<string, string> { { item.SelectSingleNode(".//input[@type='text']").GetAttributeValue("name", ""), cantidad } },
                item.SelectSingleNode(".//input[@type='submit']").Id);
        }

        /// <summary>
        /// Units and total of the master page's cart summary.
        /// </summary>
        private static Tuple<int, decimal> MiCarrito(Navegador navegador)
        {
            // The total is the text up to the next whitespace, parsed by Monto; a page without the
            // summary gives empty groups, and int.Parse throws.
            var resumen = Regex.Match(navegador.Html, @"Mi carrito: (\d+) productos \| Total: (\S+)");
            return Tuple.Create(int.Parse(resumen.Groups[1].Value), Monto(resumen.Groups[2].Value));
        }

        /// <summary>
        /// The row of a product in the mini cart or in the cart grid.
        /// </summary>
        private static HtmlAgilityPack.HtmlNode Fila(Navegador navegador, string lista, int idProducto)
        {
            // Matches any table row under an element whose id contains lista, so the prefixed grid
            // ids still match; returns null when no row names the product.
            return Con(navegador, "//*[contains(@id,'" + lista + "')]//tr", "td", idProducto);
        }

        /// <summary>
        /// The first of the nodes whose child (a cell, a title) holds the product's name.
        /// </summary>
        private static HtmlAgilityPack.HtmlNode Con(Navegador navegador, string nodos, string hijo, int idProducto)
        {
            // Returns null when nothing matches; a node is kept only if its first hijo child,
            // decoded and trimmed, equals the stored name.
            return (navegador.Documento.DocumentNode.SelectNodes(nodos) ?? Enumerable.Empty<HtmlAgilityPack.HtmlNode>()).FirstOrDefault(
                n => n.SelectSingleNode(hijo) != null && HtmlAgilityPack.HtmlEntity.DeEntitize(n.SelectSingleNode(hijo).InnerText).Trim() == Nombre(idProducto));
        }

        /// <summary>
        /// Clicks an image button of a row, as a browser posts it (its name with .x and .y).
        /// </summary>
        private static void Imagen(Navegador navegador, HtmlAgilityPack.HtmlNode fila, string texto, string campo = null, string valor = null)
        {
            var nombre = fila.SelectSingleNode(".//input[@alt='" + texto + "']").GetAttributeValue("name", "");
            // Image buttons post their click point as name.x and name.y instead of a value. Enviar
            // skips image inputs, so the pair is added here; any coordinates will do.
            var campos = new Dictionary<string, string> { { nombre + ".x", "5" }, { nombre + ".y", "5" } };
            // An optional extra field, such as the row's quantity box, goes along with the click.
            if (campo != null) campos[campo] = valor;
            navegador.Enviar(campos);
        }

        private static Dictionary<string, string> Registro(string usuario, string clave)
        {
            // The password and its confirmation are equal, and the e-mail is built from the user
            // name so each customer's mail can be found by it.
            return new Dictionary<string, string> {
                { "txtUserName", usuario }, { "txtPassword", clave }, { "txtConfirmPassword", clave },
                { "txtEmailRegistro", usuario + "@correo.localhost" }, { "txtNombreRegistro", "Ana" }, { "txtApellidosRegistro", "Quispe" } };
        }

        /// <summary>
        /// Registers a new customer on Registrar.aspx and completes the data with the given DNI and
        /// a district of Lima; the browser stays signed in as that customer.
        /// </summary>
        private static string NuevoCliente(Navegador navegador, string dni)
        {
            var usuario = "c" + Unico();
            navegador.Abrir("Registrar.aspx");
            // The data form is on the page returned after registering, so the next posts need no
            // Abrir.
            navegador.Enviar(Registro(usuario, Clave), "btnRegistrar");
            // The page's own department list, not the master page's.
            var departamento = "ContentPlaceHolder1_ddlDepartamento";
            // The full id makes Buscar match exactly instead of taking the first id ending in
            // _ddlDepartamento.
            navegador.Enviar(new Dictionary<string, string> { { departamento, Lima.ToString() } }, evento: departamento);
            // Each list's postback fills the next one, so department, province and district must
            // be posted in that order.
            navegador.Enviar(new Dictionary<string, string> { { "ddlProvincia", ProvinciaLima.ToString() } }, evento: "ddlProvincia");
            navegador.Enviar(new Dictionary<string, string> {
                { "txtNumeroDocumento", dni }, { "txtNombres", "Ana María" }, { "txtApellidos", "Quispe" }, { "txtRuc", "20123456789" },
                { "txtRazonSocial", "Café SAC" }, { "ddlDistrito", Miraflores.ToString() }, { "txtDireccion", "Av. Larco 123" } }, "btnActualizar");
            return usuario;
        }

        /// <summary>
        /// Places the order and returns its id, checking the completion page's 5-digit code.
        /// </summary>
        private static int Registrar(Navegador navegador, Dictionary<string, string> campos)
        {
            navegador.Enviar(campos, evento: "btnRegistrar");
            // A successful order ends on Completado.aspx?codigo=N; any other page fails the test
            // with its URL in the message.
            var codigo = Regex.Match(navegador.Url, @"Completado\.aspx\?codigo=(\d+)$");
            Assert.True(codigo.Success, navegador.Url);
            var idPedido = int.Parse(codigo.Groups[1].Value);
            Assert.Equal(idPedido.ToString("00000"), navegador.Texto("codigo"));
            return idPedido;
        }
    }
}
