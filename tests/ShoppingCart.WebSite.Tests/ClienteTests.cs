/*
 * Customer-facing pages are exercised over HTTP: profile editing with district cascade and photo
 * upload, password change, the purchase and in-progress order lists with their totals, the contact
 * form and password recovery mail. NuevoCliente seeds a signed-in-able account plus its Cliente
 * row, NuevoPedido seeds orders with fixed lines totalling 69.00 and an optional shipment, and
 * Ingresar signs a fresh Navegador in. Unico supplies per-call unique text from the clock and a
 * shared counter, so tests that run at the same time do not clash on names, DNIs or mail markers.
 * Mails are found by that marker with Navegador.LeerCorreo.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Xunit;

namespace ShoppingCart.WebSite.Tests
{
    /// <summary>
    /// The customer's area (profile, purchases, orders in progress) and the site's e-mail (contact,
    /// password recovery), over HTTP. Customers and orders are made in the
    /// database with unique values; the mails are read from the stand-in server's folder.
    /// </summary>
    public class ClienteTests
    {
        /// <summary>
        /// The password every seeded customer gets; sign-in, the password change test and the
        /// recovery mail check all compare against it.
        /// </summary>
        private const string Clave = "secreta1";
        private const string Tienda = "ventas@shoppingcart.localhost";
        /// <summary>
        /// District and department ids used throughout: seeded customers and shipments live in
        /// Miraflores, and the profile test moves the customer to Wanchaq in department Cusco,
        /// whose first province is ProvinciaCusco.
        /// </summary>
        private const int Miraflores = 150122, Wanchaq = 80108, Cusco = 8, ProvinciaCusco = 801;
        /// <summary>
        /// Expected totals are formatted with this culture's currency format so they match the text
        /// the pages show.
        /// </summary>
        private static readonly CultureInfo Peru = new CultureInfo("es-PE");
        /// <summary>
        /// Shared by all calls to Unico and changed only through Interlocked, so parallel tests
        /// still get distinct values.
        /// </summary>
        private static int contador;

        [Fact]
        public void PerfilGuardaDatosDistritoYFotoYLosMuestraDeNuevo()
        {
            // Checks that the profile saves personal data, district and photo, shows them again on
            // a new request, and refuses a non-image as the photo.
            var c = NuevoCliente();
            // As Registrar.aspx's first step leaves a customer: no district yet.
            Navegador.Consultar("UPDATE Cliente SET IdDistrito = NULL WHERE IdCliente = @p0", c.Id);
            var navegador = Ingresar(c);
            navegador.Abrir("Cliente/Default.aspx");
            Assert.Equal(c.Dni, Valor(navegador, "txtNumeroDocumento"));
            // Cusco must be among the department options before it can be chosen.
            Assert.NotNull(navegador.Buscar("ContentPlaceHolder1_ddlDepartamento").SelectSingleNode(".//option[@value='" + Cusco + "']"));

            // The district cascade: another department brings its provinces, then their districts.
            navegador.Enviar(new Dictionary<string, string> { { "ContentPlaceHolder1_ddlDepartamento", Cusco.ToString() } }, evento: "ContentPlaceHolder1_ddlDepartamento");
            Assert.Equal(ProvinciaCusco.ToString(), Elegido(navegador, "ContentPlaceHolder1_ddlProvincia"));
            // The bytes uploaded as yo.png.
            var png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
            var correo = c.Usuario + "@nuevo.localhost";
            // Posts every profile field with Wanchaq as district, and attaches the file as a tuple
            // of field name, file name and bytes.
            navegador.Enviar(new Dictionary<string, string> {
                { "txtNombres", "Rosa" }, { "txtApellidos", "Mamani Huamán" }, { "txtEmail", correo }, { "txtRuc", "20123456789" },
                { "txtTelefono", "054-223344" }, { "txtCelular", "987654321" }, { "txtDireccion", "Jr. Sol 12" },
                { "txtFechaNacimiento", "15/08/1990" }, { "rblSexo", "F" }, { "txtOcupacion", "Ingeniera" },
                { "ContentPlaceHolder1_ddlDistrito", Wanchaq.ToString() } }, "btnGuardar", archivos: Tuple.Create("fuFoto", "yo.png", png));
            Assert.Contains("se grabaron satisfactoriamente", navegador.Html);

            navegador.Abrir("Cliente/Default.aspx");
            Assert.Equal("Rosa", Valor(navegador, "txtNombres"));
            Assert.Equal("Mamani Huamán", Valor(navegador, "txtApellidos"));
            Assert.Equal("15/08/1990", Valor(navegador, "txtFechaNacimiento"));
            Assert.Equal("Ingeniera", Valor(navegador, "txtOcupacion"));
            // F is shown by the second radio item being checked.
            Assert.Equal("checked", navegador.Buscar("rblSexo_1").GetAttributeValue("checked", ""));
            Assert.Equal(Cusco.ToString(), Elegido(navegador, "ContentPlaceHolder1_ddlDepartamento"));
            Assert.Equal(Wanchaq.ToString(), Elegido(navegador, "ContentPlaceHolder1_ddlDistrito"));
            // The photo is stored under the user name with the upload's extension, not under the
            // uploaded file name.
            Assert.Equal("F|" + c.Usuario + ".png|" + Wanchaq, Navegador.Consultar("SELECT CONCAT_WS('|', Sexo, Foto, IdDistrito) FROM Cliente WHERE IdCliente = @p0", c.Id));
            // The sign-in account takes the new address too (the one password recovery writes to).
            Assert.Equal(correo, Navegador.Consultar("SELECT Email FROM Usuarios WHERE UserName = @p0", c.Usuario));

            var foto = navegador.Buscar("imgFoto").GetAttributeValue("src", "");
            Assert.EndsWith("Images/Fotos/" + c.Usuario + ".png", foto);
            // The image src is relative, so it is resolved against the page address before being
            // opened.
            navegador.Abrir(new Uri(new Uri(navegador.Url), foto).ToString());

            // A file that is not an image is not stored as the photo.
            navegador.Abrir("Cliente/Default.aspx");
            // A one-byte file with a .txt name still lets the rest of the profile save, but Foto
            // keeps the earlier image.
            navegador.Enviar(null, "btnGuardar", archivos: Tuple.Create("fuFoto", "datos.txt", new byte[] { 65 }));
            Assert.Contains("se grabaron satisfactoriamente", navegador.Html);
            Assert.Equal(c.Usuario + ".png", Navegador.Consultar("SELECT Foto FROM Cliente WHERE IdCliente = @p0", c.Id));
        }

        [Fact]
        public void PerfilCambiaContrasenia()
        {
            var c = NuevoCliente();
            var navegador = Ingresar(c);
            navegador.Abrir("Cliente/Default.aspx");
            // A wrong current password leaves the stored password unchanged.
            navegador.Enviar(new Dictionary<string, string> { { "CurrentPassword", "otra-clave" }, { "NewPassword", "nueva123" }, { "ConfirmNewPassword", "nueva123" } }, "ChangePasswordPushButton");
            Assert.Equal(Clave, Navegador.Consultar("SELECT Password FROM Usuarios WHERE UserName = @p0", c.Usuario));
            navegador.Enviar(new Dictionary<string, string> { { "CurrentPassword", Clave }, { "NewPassword", "nueva123" }, { "ConfirmNewPassword", "nueva123" } }, "ChangePasswordPushButton");
            Assert.Contains("Su contraseña ha sido cambiada.", navegador.Html);
            Assert.Equal("nueva123", Navegador.Consultar("SELECT Password FROM Usuarios WHERE UserName = @p0", c.Usuario));
        }

        [Fact]
        public void ComprasListaSoloLosPedidosValidosDelClienteConFleteEnElTotal()
        {
            var c = NuevoCliente();
            // Only state 1 orders of this customer should list: one with shipment costs 12.00 and
            // 5.00, one without a shipment. States 0 and 2 and another customer's valid order are
            // decoys.
            var valido = NuevoPedido(c.Id, 1, 12.00m, 5.00m);
            var sinEnvio = NuevoPedido(c.Id, 1);
            NuevoPedido(c.Id, 0);
            NuevoPedido(c.Id, 2);
            NuevoPedido(NuevoCliente().Id, 1);

            var navegador = Ingresar(c);
            navegador.Abrir("Cliente/Compras.aspx");
            // Both sides are sorted because the grid's row order is not fixed.
            Assert.Equal(new[] { valido, sinEnvio }.OrderBy(i => i), Pedidos(navegador).OrderBy(i => i));

            // Lines 2 x 18.50 + 1 x 32.00 = 69.00, plus the district's 12.00 and the extra 5.00.
            Seleccionar(navegador, valido);
            Assert.Equal("Miraflores", Valor(navegador, "txtDistrito"));
            Assert.Equal(69m.ToString("C", Peru), navegador.Texto("total"));
            // The shipping amount is district plus additional cost: 12.00 + 5.00 = 17.00, so the
            // net is 69.00 + 17.00 = 86.00.
            Assert.Equal(17m.ToString("C", Peru), navegador.Texto("envio"));
            Assert.Equal(86m.ToString("C", Peru), navegador.Texto("totalNeto"));

            Seleccionar(navegador, sinEnvio);
            // With no shipment the district box is not rendered, and Buscar throws when an id is
            // missing.
            Assert.Throws<InvalidOperationException>(() => navegador.Buscar("txtDistrito"));
            // Without a shipment the net total is just the lines, 69.00.
            Assert.Equal(69m.ToString("C", Peru), navegador.Texto("totalNeto"));
        }

        [Fact]
        public void PedidosListaLosProcesandoYEnviadosDelClienteNoLosDeOtro()
        {
            var c = NuevoCliente();
            // Only states 2 and 3 list here; the state 1 and state 0 orders and another customer's
            // state 2 order must not appear.
            var procesando = NuevoPedido(c.Id, 2, 10.00m, 0m);
            // Both the order and its shipment have state 3; net total 69.00 + 12.00 + 12.00 =
            // 93.00.
            var enviado = NuevoPedido(c.Id, 3, 12.00m, 12.00m, 3);
            NuevoPedido(c.Id, 1);
            NuevoPedido(c.Id, 0);
            NuevoPedido(NuevoCliente().Id, 2);

            var navegador = Ingresar(c);
            navegador.Abrir("Cliente/Pedidos.aspx");
            Assert.Equal(new[] { procesando, enviado }.OrderBy(i => i), Pedidos(navegador).OrderBy(i => i));

            Seleccionar(navegador, enviado);
            Assert.Equal("Enviado", Valor(navegador, "txtEstado"));
            // Documento 0 is shown as DNI.
            Assert.Equal("DNI", navegador.Texto("documento"));
            Assert.Equal(93m.ToString("C", Peru), navegador.Texto("totalNeto"));
        }

        [Fact]
        public void ContactoLlegaALaTiendaConElTextoCodificado()
        {
            // The unique marker goes into subject and message, so LeerCorreo finds this test's
            // mail among others.
            var marca = Unico();
            var navegador = new Navegador();
            navegador.Abrir("Contacto.aspx");
            navegador.Enviar(new Dictionary<string, string> {
                { "txtNombre", "Luis \"Lucho\" Perez" }, { "txtEmail", "luis@correo.localhost" }, { "txtAsunto", "Consulta " + marca },
                { "txtMensaje", "Cafe organico a < 30 soles & descafeinado > 20? " + marca } }, "btnEnviar");
            Assert.Contains("Gracias por estar en contacto", navegador.Html);

            var correo = Navegador.LeerCorreo(marca);
            Assert.Contains("To: " + Tienda, correo);
            // Quotes, angle brackets and ampersands entered on the form arrive HTML-encoded in the
            // mail.
            Assert.Contains("Luis &quot;Lucho&quot; Perez", correo);
            Assert.Contains("Cafe organico a &lt; 30 soles &amp; descafeinado &gt; 20? " + marca, correo);
        }

        [Fact]
        public void RecuperarEnviaLaContraseniaAlCorreoDelClientePorSuDni()
        {
            var c = NuevoCliente();
            var navegador = new Navegador();
            navegador.Abrir("Recuperar.aspx");
            // The box takes eight characters, the length of the DNIs NuevoCliente makes.
            Assert.Equal("8", navegador.Buscar("txtUsername").GetAttributeValue("maxlength", ""));
            // Recovery is asked by DNI, which differs from the user name, and the mail goes to the
            // account's address.
            navegador.Enviar(new Dictionary<string, string> { { "txtUsername", c.Dni } }, "btnRecuperar");
            Assert.Contains("La Contraseña fue enviada a su Correo.", navegador.Html);

            var correo = Navegador.LeerCorreo(c.Dni);
            Assert.Contains("To: " + c.Usuario + "@correo.localhost", correo);
            // The greeting joins the seeded first name with the surname, which NuevoCliente sets
            // to the user name.
            Assert.Contains("Ana " + c.Usuario, correo);
            Assert.Contains("<strong>" + Clave + "</strong>", correo);

            navegador.Abrir("Recuperar.aspx");
            // A DNI no seeded customer has gets the not-found message.
            navegador.Enviar(new Dictionary<string, string> { { "txtUsername", "00000001" } }, "btnRecuperar");
            Assert.Contains("El Número de DNI Ingresado no existe", navegador.Html);
        }

        /// <summary>
        /// What a test needs of a seeded customer: the Cliente id, the sign-in name and the DNI.
        /// </summary>
        private class Cliente
        {
            public int Id;
            public string Usuario, Dni;
        }

        private static string Unico()
        {
            // Time to the millisecond plus an atomic counter, so two calls in the same millisecond
            // still differ.
            return DateTime.Now.ToString("HHmmssfff") + Interlocked.Increment(ref contador);
        }

        /// <summary>
        /// A customer as the site keeps it: sign-in account (user name other than the DNI) with role
        /// Cliente, and its Cliente row in Miraflores.
        /// </summary>
        private static Cliente NuevoCliente()
        {
            // The DNI is an eight-digit number from 10000000 to 99999998, since Next excludes its
            // upper bound; the random source is seeded from a new Guid instead of the clock.
            var c = new Cliente { Usuario = "cli" + Unico(), Dni = new Random(Guid.NewGuid().GetHashCode()).Next(10000000, 99999999).ToString() };
            // One Guid links the sign-in account and the Cliente row through UserId/UserID.
            var guid = Guid.NewGuid().ToString();
            Navegador.Consultar("INSERT INTO Usuarios (UserId, UserName, Password, Email, CreationDate, LastLoginDate) VALUES (@p0, @p1, @p2, @p3, NOW(), NOW())",
                guid, c.Usuario, Clave, c.Usuario + "@correo.localhost");
            Navegador.Consultar("INSERT INTO UsuariosRoles (UserName, RoleName) VALUES (@p0, 'Cliente')", c.Usuario);
            // LAST_INSERT_ID returns the new IdCliente; surname and e-mail reuse the user name.
            c.Id = Convert.ToInt32(Navegador.Consultar("INSERT INTO Cliente (UserID, Dni, Nombre, Apellidos, IdDistrito, Direccion, Email, FechaNacimiento, Sexo) " +
                "VALUES (@p0, @p1, 'Ana', @p2, @p3, 'Av. Larco 100', @p4, '1985-03-20', 'M'); SELECT LAST_INSERT_ID()",
                guid, c.Dni, c.Usuario, Miraflores, c.Usuario + "@correo.localhost"));
            return c;
        }

        /// <summary>
        /// An order in Lima with lines 2 x 18.50 and 1 x 32.00, and a shipment to Miraflores when its
        /// costs are given.
        /// </summary>
        private static int NuevoPedido(int idCliente, byte estado, decimal? costoDistrito = null, decimal costoAdicional = 0, byte estadoEnvio = 0)
        {
            // Every order is in department 15 with Documento 0, and gets a unique operation
            // number.
            var id = Convert.ToInt32(Navegador.Consultar("INSERT INTO Pedido (IdCliente, IdDepartamento, Documento, Fecha, IdCuenta, NroOperacion, FechaOperacion, Estado) " +
                "VALUES (@p0, 15, 0, NOW(), 1, @p1, NOW(), @p2); SELECT LAST_INSERT_ID()", idCliente, "OP-" + Unico(), estado));
            Navegador.Consultar("INSERT INTO DetallePedido (IdPedido, IdProducto, Cantidad, Precio, Descuento) VALUES (@p0, 1, 2, 18.50, 0), (@p0, 2, 1, 32.00, 0)", id);
            // A shipment is added only when a district cost is given; CostoTotal is 69 plus both
            // costs, for example 69 + 12 + 5 = 86.
            if (costoDistrito != null)
                Navegador.Consultar("INSERT INTO Envio (IdPedido, CostoTotal, CostoDistrito, CostoAdicional, FechaEnvio, IdDistrito, Direccion, Comentario, Estado) " +
                    "VALUES (@p0, @p1, @p2, @p3, NOW(), @p4, 'Av. Larco 100', 'Frente al parque', @p5)", id, 69m + costoDistrito + costoAdicional, costoDistrito, costoAdicional, Miraflores, estadoEnvio);
            return id;
        }

        private static Navegador Ingresar(Cliente c)
        {
            var navegador = new Navegador();
            navegador.Ingresar(c.Usuario, Clave);
            // A successful sign-in lands on a Default.aspx page; anything else fails here instead
            // of in later steps.
            Assert.EndsWith("/Default.aspx", navegador.Url);
            return navegador;
        }

        private static string Valor(Navegador navegador, string id)
        {
            // Field values are decoded from HTML entities so accented and quoted text compares as
            // typed.
            return HtmlAgilityPack.HtmlEntity.DeEntitize(navegador.Buscar(id).GetAttributeValue("value", ""));
        }

        private static string Elegido(Navegador navegador, string id)
        {
            var lista = navegador.Buscar(id);
            // When no option is marked selected, the first option counts as the chosen one.
            return (lista.SelectSingleNode(".//option[@selected]") ?? lista.SelectSingleNode(".//option")).GetAttributeValue("value", "");
        }

        /// <summary>
        /// The order ids of the orders grid (its second cell).
        /// </summary>
        private static IEnumerable<int> Pedidos(Navegador navegador)
        {
            // The order id is in the second cell of each row; int.Parse throws if any row's cell
            // is not a number.
            return navegador.Buscar("gvPedidos").SelectNodes(".//tr/td[2]").Select(td => int.Parse(td.InnerText.Trim()));
        }

        /// <summary>
        /// Clicks the Select link of the grid row of an order.
        /// </summary>
        private static void Seleccionar(Navegador navegador, int idPedido)
        {
            // The row index among the listed ids; the grid's Select command takes that index.
            var fila = Pedidos(navegador).ToList().IndexOf(idPedido);
            // Posts the grid's Select command for that row, so the page shows that order's
            // details.
            navegador.Enviar(evento: "ContentPlaceHolder1_gvPedidos", argumento: "Select$" + fila);
        }
    }
}
