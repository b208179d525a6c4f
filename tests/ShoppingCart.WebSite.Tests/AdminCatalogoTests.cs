/*
 * Drives the administration pages over HTTP as the seeded administrator, using Navegador to open
 * pages, post forms with chosen fields, buttons and uploaded files, and read the returned HTML.
 * Results are checked twice: in the rendered page and with SQL run straight against the database
 * through Navegador.Consultar and Navegador.Entero. Uploaded images are PNGs generated in memory
 * and then downloaded from the site, so their stored size can be compared. Grid rows are found by
 * their visible text and their buttons by id suffix, and Pulsar posts a row's button as a browser
 * would. Every test creates its own records tagged with Marca, and records left in the shop are
 * soft-deleted at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Http;
using HtmlAgilityPack;
using Xunit;

namespace ShoppingCart.WebSite.Tests
{
    /// <summary>
    /// Jobs 12 to 16 over HTTP as the seeded administrator: lines, products, prices, banks and
    /// customers (Admin/Lineas, Linea, Productos, Producto, Precios, Bancos, Banco, Clientes, Cliente).
    /// </summary>
    public class AdminCatalogoTests
    {
        /// <summary>
        /// The tail of the current tick count; the leading digits change slowly, so dropping them
        /// keeps a short tag that still differs between runs.
        /// </summary>
        private static readonly string Marca = DateTime.Now.Ticks.ToString().Substring(7);

        private static byte[] Png(int ancho, int alto)
        {
            // Draws a solid-colour bitmap of the given size and returns its PNG bytes, for use as
            // an upload.
            using (var imagen = new Bitmap(ancho, alto))
            using (var memoria = new MemoryStream())
            {
                using (var grafico = Graphics.FromImage(imagen)) grafico.Clear(Color.SteelBlue);
                imagen.Save(memoria, ImageFormat.Png);
                return memoria.ToArray();
            }
        }

        private static Size Descargar(string ruta)
        {
            // Strips "~/" so an app-relative path stored in the database resolves against the site
            // address. The image is then downloaded, decoded and measured, and .Result blocks
            // until the bytes arrive.
            using (var cliente = new HttpClient { BaseAddress = new Uri(Navegador.Sitio) })
            using (var imagen = Image.FromStream(new MemoryStream(cliente.GetByteArrayAsync(ruta.Replace("~/", "")).Result)))
                return imagen.Size;
        }

        /// <summary>
        /// The grid or list row holding the given cell text, or an input with that value.
        /// </summary>
        private static HtmlNode Fila(Navegador navegador, string texto)
        {
            // Matches a row whose cell text, after whitespace normalisation, equals the text, or a
            // row holding an input with that value. The assertion message names the text and the
            // page when nothing matches.
            var fila = navegador.Documento.DocumentNode.SelectSingleNode("//tr[td[normalize-space(.)='" + texto + "'] or .//input[@value='" + texto + "']]");
            Assert.True(fila != null, "Sin fila " + texto + " en " + navegador.Url);
            return fila;
        }

        private static HtmlNode Control(HtmlNode fila, string id)
        {
            // Server controls inside a row get ids with the control name after an underscore, so a
            // contains match on "_" + id finds the row's own control; the result is null when
            // there is none.
            return fila.SelectSingleNode(".//*[contains(@id,'_" + id + "')]");
        }

        /// <summary>
        /// Presses the button of a row (Editar, Eliminar, ...) as a browser does.
        /// </summary>
        private static void Pulsar(Navegador navegador, string texto, string boton, IDictionary<string, string> campos = null)
        {
            // Posts the form with the found control's id as the pressed button, plus any extra
            // fields.
            navegador.Enviar(campos, Control(Fila(navegador, texto), boton).Id);
        }

        private static object Valor(string sql, params object[] valores)
        {
            // Runs SQL with @p0, @p1 … bound to the given values, returning the single value read.
            return Navegador.Consultar(sql, valores);
        }

        /// <summary>
        /// Groups the form field name, file name and bytes of an upload in the shape Enviar takes.
        /// </summary>
        private static Tuple<string, string, byte[]> Archivo(string campo, string nombre, byte[] datos)
        {
            return Tuple.Create(campo, nombre, datos);
        }

        [Fact]
        public void LineaSeAgregaConImagenSeModificaYSeElimina()
        {
            var navegador = Navegador.Administrador();
            var nombre = "Linea " + Marca;
            navegador.Abrir("Admin/Linea.aspx?Accion=I");
            Assert.Contains("Línea: INGRESAR", navegador.Html);
            // Inserts the line with a 30 by 20 upload through fupImagen.
            navegador.Enviar(new Dictionary<string, string> { { "txtNombre", nombre }, { "txtDescripcion", "Tés y hierbas" } }, "btnGuardar", null, "",
                Archivo("fupImagen", "linea.png", Png(30, 20)));
            Assert.Contains("Registro grabado satisfactoriamente", navegador.Html);

            var id = Navegador.Entero("SELECT IdLinea FROM Linea WHERE Nombre = @p0", nombre);
            // The stored path is built from the new id, not from the uploaded file name.
            Assert.Equal("~/Images/Lineas/Linea" + id + ".png", Valor("SELECT Imagen FROM Linea WHERE IdLinea = @p0", id));
            // The downloaded image keeps the uploaded size, so the line image is stored unscaled.
            Assert.Equal(new Size(30, 20), Descargar("Images/Lineas/Linea" + id + ".png"));

            navegador.Abrir("Admin/Lineas.aspx");
            Assert.NotNull(Fila(navegador, nombre).SelectSingleNode(".//img[contains(@src,'Images/Lineas/Linea" + id + ".png')]"));
            // Editing leads to Linea.aspx with the id and Accion=M, and the form comes back filled
            // with the stored name.
            Pulsar(navegador, nombre, "btnEditar");
            Assert.Contains("Linea.aspx?idLinea=" + id + "&Accion=M", navegador.Url);
            Assert.Equal(nombre, navegador.Buscar("txtNombre").GetAttributeValue("value", ""));
            // The description is typed again: Navegador posts a textarea with the leading line break a browser drops.
            navegador.Enviar(new Dictionary<string, string> { { "txtNombre", nombre + " bis" }, { "txtDescripcion", "Tés y hierbas" } }, "btnGuardar");
            Assert.Contains("Registro grabado satisfactoriamente", navegador.Html);
            Assert.Equal(nombre + " bis", Valor("SELECT Nombre FROM Linea WHERE IdLinea = @p0", id));
            Assert.Equal("Tés y hierbas", Valor("SELECT Descripcion FROM Linea WHERE IdLinea = @p0", id));
            // No file was sent with the edit, and the stored image path is unchanged.
            Assert.Equal("~/Images/Lineas/Linea" + id + ".png", Valor("SELECT Imagen FROM Linea WHERE IdLinea = @p0", id));

            navegador.Abrir("Admin/Lineas.aspx");
            Pulsar(navegador, nombre + " bis", "btnEliminar");
            Assert.Contains("Linea fue eliminado satisfactoriamente.", navegador.Html);
            Assert.DoesNotContain(nombre, navegador.Html);
            // Deleting a line removes its row from the table.
            Assert.Equal(0, Navegador.Entero("SELECT COUNT(*) FROM Linea WHERE IdLinea = @p0", id));
        }

        [Fact]
        public void ProductoSeAgregaConImagenEIconoALaMitadSeModificaYSeElimina()
        {
            var navegador = Navegador.Administrador();
            var nombre = "Producto " + Marca;
            navegador.Abrir("Admin/Producto.aspx?Accion=I");
            // The upload is named foto.PNG; the upper-case extension is still accepted, and both
            // files are stored with ".png".
            navegador.Enviar(new Dictionary<string, string> { { "txtNombre", nombre }, { "txtDescripcion", "Grano entero" }, { "ddlIdLinea", "1" } },
                "btnGuardar", null, "", Archivo("fupImagen", "foto.PNG", Png(40, 30)));
            Assert.Contains("Registro grabado satisfactoriamente", navegador.Html);

            var id = Navegador.Entero("SELECT IdProducto FROM Producto WHERE Nombre = @p0", nombre);
            var icono = "~/Images/Productos/Icono" + id + ".png";
            var imagen = "~/Images/Productos/Imagen" + id + ".png";
            Assert.Equal(icono, Valor("SELECT Icono FROM Producto WHERE IdProducto = @p0", id));
            Assert.Equal(imagen, Valor("SELECT Imagen FROM Producto WHERE IdProducto = @p0", id));
            // A new product is stored with Estado 1.
            Assert.Equal(1, Navegador.Entero("SELECT Estado FROM Producto WHERE IdProducto = @p0", id));
            // The icon is half the uploaded size on both sides, 40 by 30 giving 20 by 15, and the
            // full image keeps 40 by 30.
            Assert.Equal(new Size(20, 15), Descargar(icono));
            Assert.Equal(new Size(40, 30), Descargar(imagen));

            navegador.Abrir("Admin/Productos.aspx");
            Assert.NotNull(Fila(navegador, nombre).SelectSingleNode(".//img[contains(@src,'Images/Productos/Icono" + id + ".png')]"));
            Pulsar(navegador, nombre, "btnEditar");
            Assert.Contains("Producto.aspx?IdProducto=" + id + "&Accion=M", navegador.Url);
            Assert.Equal("Grano entero", navegador.Texto("txtDescripcion"));
            // A null value leaves chkEstado out of the post, the way an unchecked box is sent, so
            // Estado must become 0.
            navegador.Enviar(new Dictionary<string, string> { { "txtNombre", nombre + " bis" }, { "txtDescripcion", "Grano entero" }, { "chkEstado", null } }, "btnGuardar", null, "",
                Archivo("fupImagen", "otra.png", Png(60, 40)));
            Assert.Contains("Registro grabado satisfactoriamente", navegador.Html);
            Assert.Equal(nombre + " bis", Valor("SELECT Nombre FROM Producto WHERE IdProducto = @p0", id));
            Assert.Equal(0, Navegador.Entero("SELECT Estado FROM Producto WHERE IdProducto = @p0", id));
            Assert.Equal("Grano entero", Valor("SELECT Descripcion FROM Producto WHERE IdProducto = @p0", id));
            // The new 60 by 40 upload replaces the icon at half size, 30 by 20, under the same
            // path.
            Assert.Equal(new Size(30, 20), Descargar(icono));

            navegador.Abrir("Admin/Productos.aspx");
            Pulsar(navegador, nombre + " bis", "btnEliminar");
            Assert.Contains("Producto fue eliminado satisfactoriamente.", navegador.Html);
            Assert.DoesNotContain(nombre, navegador.Html);
            navegador.Abrir("Admin/Precios.aspx");
            Assert.DoesNotContain(nombre, navegador.Html);
            // Deleting a product only sets Eliminado, and the product then disappears from both
            // the products and prices pages.
            Assert.Equal(1, Navegador.Entero("SELECT Eliminado FROM Producto WHERE IdProducto = @p0", id));
        }

        [Fact]
        public void ProductoConOtraExtensionSeGuardaSinImagen()
        {
            var navegador = Navegador.Administrador();
            var nombre = "Producto txt " + Marca;
            navegador.Abrir("Admin/Producto.aspx?Accion=I");
            navegador.Enviar(new Dictionary<string, string> { { "txtNombre", nombre }, { "ddlIdLinea", "1" } }, "btnGuardar", null, "",
                Archivo("fupImagen", "nota.txt", new byte[] { 65, 66 }));
            Assert.Contains("Registro grabado satisfactoriamente", navegador.Html);
            // CONCAT gives "" here only when both columns hold empty strings, so a .txt upload
            // stores no icon and no image.
            Assert.Equal("", Valor("SELECT CONCAT(Icono, Imagen) FROM Producto WHERE Nombre = @p0", nombre));
            // Soft-deletes the product so tests that browse the shop do not meet it.
            Valor("UPDATE Producto SET Eliminado = 1 WHERE Nombre = @p0", nombre);
        }

        [Fact]
        public void PreciosYStockSeGuardanEnCadaDepartamentoYElPrecioGeneralVaATodos()
        {
            var navegador = Navegador.Administrador();
            var nombre = "Producto precios " + Marca;
            navegador.Abrir("Admin/Producto.aspx?Accion=I");
            navegador.Enviar(new Dictionary<string, string> { { "txtNombre", nombre }, { "ddlIdLinea", "1" } }, "btnGuardar");
            var id = Navegador.Entero("SELECT IdProducto FROM Producto WHERE Nombre = @p0", nombre);

            navegador.Abrir("Admin/Precios.aspx");
            // Selecting the product is posted as a change of ddlProductos with no button, which
            // loads its grid.
            navegador.Enviar(new Dictionary<string, string> { { "ddlProductos", id.ToString() } }, null, "ddlProductos");
            // The code shown after "Código:" is the id padded to six digits, e.g. id 42 shows
            // "000042".
            Assert.Equal(id.ToString("000000"), navegador.Texto("upnActualizar").Split(new[] { "Código:" }, StringSplitOptions.None)[1].Trim().Substring(0, 6));
            Assert.Contains(nombre, navegador.Html);
            var filas = navegador.Documento.DocumentNode.SelectNodes("//table[contains(@id,'gvPrecios')]//tr[td]").ToList();
            // The grid has one row per department.
            Assert.Equal(Navegador.Entero("SELECT COUNT(*) FROM Departamento"), filas.Count);

            var campos = new Dictionary<string, string>();
            var esperado = new Dictionary<int, Tuple<int, decimal, bool>>();
            for (var i = 0; i < filas.Count; i++)
            {
                var departamento = int.Parse(filas[i].SelectSingleNode("td").InnerText.Trim());
                // Row i gets stock 10 + i, price 20.5 + i and an active state on even rows; e.g. i
                // = 1 gives stock 11, price "21.50" and the box left unchecked.
                esperado[departamento] = Tuple.Create(10 + i, 20.5m + i, i % 2 == 0);
                campos[Control(filas[i], "txtStock").GetAttributeValue("name", "")] = (10 + i).ToString();
                // Prices are written with a dot via the invariant culture, matching the "20.50"
                // the page shows on read-back.
                campos[Control(filas[i], "txtPrecio").GetAttributeValue("name", "")] = (20.5m + i).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                campos[Control(filas[i], "ckbEstado").GetAttributeValue("name", "")] = i % 2 == 0 ? "on" : null;
            }
            navegador.Enviar(campos, "btnGuardar");
            Assert.Contains("los precios se guardaron satisfactoriamente", navegador.Html);
            foreach (var item in esperado)
            {
                // Each department's row in ProductoDepartamento must hold exactly the stock, price
                // and state posted for it.
                Assert.Equal(item.Value.Item1, Navegador.Entero("SELECT Stock FROM ProductoDepartamento WHERE IdProducto = @p0 AND IdDepartamento = @p1", id, item.Key));
                Assert.Equal(item.Value.Item2, Convert.ToDecimal(Valor("SELECT Precio FROM ProductoDepartamento WHERE IdProducto = @p0 AND IdDepartamento = @p1", id, item.Key)));
                Assert.Equal(item.Value.Item3, Convert.ToBoolean(Valor("SELECT Estado FROM ProductoDepartamento WHERE IdProducto = @p0 AND IdDepartamento = @p1", id, item.Key)));
            }

            // Read back: the page shows what was stored.
            navegador.Abrir("Admin/Precios.aspx");
            navegador.Enviar(new Dictionary<string, string> { { "ddlProductos", id.ToString() } }, null, "ddlProductos");
            // The first grid row is expected to be the i = 0 department again, so the same row
            // order is relied on after reloading.
            var primera = navegador.Documento.DocumentNode.SelectNodes("//table[contains(@id,'gvPrecios')]//tr[td]")[0];
            Assert.Equal("20.50", Control(primera, "txtPrecio").GetAttributeValue("value", ""));
            Assert.Equal("10", Control(primera, "txtStock").GetAttributeValue("value", ""));

            // btnAsignar copies the general price into every row's price box on the page; nothing
            // is stored until btnGuardar.
            navegador.Enviar(new Dictionary<string, string> { { "txtPrecioGeneral", "33.90" } }, "btnAsignar");
            foreach (var fila in navegador.Documento.DocumentNode.SelectNodes("//table[contains(@id,'gvPrecios')]//tr[td]"))
                Assert.Equal("33.90", Control(fila, "txtPrecio").GetAttributeValue("value", ""));
            navegador.Enviar(null, "btnGuardar");
            // After saving, every department holds 33.90, while the stock sum still equals the
            // posted stocks, since only prices were overwritten.
            Assert.Equal(filas.Count, Navegador.Entero("SELECT COUNT(*) FROM ProductoDepartamento WHERE IdProducto = @p0 AND Precio = 33.90", id));
            // Out of the shop again, for the other tests that browse it.
            Assert.Equal(esperado.Values.Sum(v => v.Item1), Navegador.Entero("SELECT SUM(Stock) FROM ProductoDepartamento WHERE IdProducto = @p0", id));
            // Out of the shop again, for the other tests that browse it.
            Valor("UPDATE Producto SET Eliminado = 1 WHERE IdProducto = @p0", id);
        }

        [Fact]
        public void PrecioNoNumericoNoSeGuarda()
        {
            var navegador = Navegador.Administrador();
            navegador.Abrir("Admin/Precios.aspx");
            var fila = navegador.Documento.DocumentNode.SelectNodes("//table[contains(@id,'gvPrecios')]//tr[td]")[0];
            // Uses the first product in the list, which is the one whose grid the page shows on
            // first load, and the first department row.
            var id = int.Parse(navegador.Buscar("ddlProductos").SelectSingleNode(".//option").GetAttributeValue("value", ""));
            var departamento = int.Parse(fila.SelectSingleNode("td").InnerText.Trim());
            var antes = Valor("SELECT Precio FROM ProductoDepartamento WHERE IdProducto = @p0 AND IdDepartamento = @p1", id, departamento);
            navegador.Enviar(new Dictionary<string, string> { { Control(fila, "txtPrecio").GetAttributeValue("name", ""), "abc" } }, "btnGuardar");
            Assert.Contains("No se pudo Guardar los Precios", navegador.Html);
            // A non-numeric price makes the save fail with a message, and the stored price of that
            // row stays as it was.
            Assert.Equal(antes, Valor("SELECT Precio FROM ProductoDepartamento WHERE IdProducto = @p0 AND IdDepartamento = @p1", id, departamento));
        }

        [Fact]
        public void BancoSeAgregaConDosCuentasRechazaUnNumeroRepetidoYSeModifica()
        {
            var navegador = Navegador.Administrador();
            var nombre = "Banco " + Marca;
            string n1 = "111-" + Marca, n2 = "222-" + Marca, n3 = "333-" + Marca;
            navegador.Abrir("Admin/Banco.aspx?Accion=I");
            // Mono shows no insert row for an empty list until the next postback.
            if (navegador.Html.Contains("btnNuevaCuenta")) navegador.Enviar(null, Control(navegador.Documento.DocumentNode, "btnNuevaCuenta").Id);
            // Finds the grid's insert row by its "Agregar" text or value and maps its number box
            // and currency list to the posted values.
            var nuevaCuenta = new Func<string, string, Dictionary<string, string>>((numero, moneda) =>
            {
                var fila = Fila(navegador, "Agregar");
                return new Dictionary<string, string> { { Control(fila, "txtNumero").GetAttributeValue("name", ""), numero }, { Control(fila, "ddlMonedas").GetAttributeValue("name", ""), moneda } };
            });
            // The bank's own name and description travel with the first account's post, so they
            // survive the postback.
            var campos = nuevaCuenta(n1, "1");
            campos["txtNombre"] = nombre;
            campos["txtDescripcion"] = "Banco de prueba";
            Pulsar(navegador, "Agregar", "btnAgregar", campos);
            Pulsar(navegador, "Agregar", "btnAgregar", nuevaCuenta(n2, "0"));
            // Currency value "1" shows as Dolares and "0" as Soles; later "2" shows as Euros.
            Assert.Contains("Dolares", Fila(navegador, n1).InnerText);
            Assert.Contains("Soles", Fila(navegador, n2).InnerText);

            // Adding n1 again is refused with a message, and the existing n1 keeps its currency.
            Pulsar(navegador, "Agregar", "btnAgregar", nuevaCuenta(n1, "2"));
            Assert.Contains("Ya existe este número de cuenta.", navegador.Html);
            Assert.Contains("Dolares", Fila(navegador, n1).InnerText);

            navegador.Enviar(null, "btnGuardar");
            Assert.Contains("Registro grabado satisfactoriamente", navegador.Html);
            var id = Navegador.Entero("SELECT IdBanco FROM Banco WHERE Nombre = @p0", nombre);
            // Both accounts are stored only when the bank is saved, with Tipo equal to the posted
            // currency value.
            Assert.Equal(2, Navegador.Entero("SELECT COUNT(*) FROM Cuenta WHERE IdBanco = @p0", id));
            Assert.Equal(1, Navegador.Entero("SELECT Tipo FROM Cuenta WHERE IdBanco = @p0 AND Numero = @p1", id, n1));
            Assert.Equal(0, Navegador.Entero("SELECT Tipo FROM Cuenta WHERE IdBanco = @p0 AND Numero = @p1", id, n2));

            navegador.Abrir("Admin/Bancos.aspx");
            Pulsar(navegador, nombre, "btnEditar");
            Assert.Contains("Banco.aspx?idBanco=" + id + "&Accion=M", navegador.Url);
            // Another administrator opening a new bank meanwhile leaves these accounts alone.
            Navegador.Administrador().Abrir("Admin/Banco.aspx?Accion=I");
            // Editing n2 opens an edit row whose currency list still shows Soles selected.
            Pulsar(navegador, n2, "btnEditar");
            var edicion = Fila(navegador, n2);
            Assert.Equal("0", Control(edicion, "ddlMonedas").SelectSingleNode(".//option[@selected]").GetAttributeValue("value", ""));
            // Updating changes both the number, to n3, and the currency, to Euros.
            Pulsar(navegador, n2, "btnActualizar", new Dictionary<string, string>
            {
                { Control(edicion, "txtNumero").GetAttributeValue("name", ""), n3 }, { Control(edicion, "ddlMonedas").GetAttributeValue("name", ""), "2" }
            });
            Assert.Contains("Euros", Fila(navegador, n3).InnerText);
            Pulsar(navegador, n1, "btnEliminar");
            Assert.DoesNotContain(n1, navegador.Html);
            navegador.Enviar(new Dictionary<string, string> { { "txtDescripcion", "Modificado" } }, "btnGuardar");
            Assert.Contains("Registro grabado satisfactoriamente", navegador.Html);
            Assert.Equal("Modificado", Valor("SELECT Descripcion FROM Banco WHERE IdBanco = @p0", id));
            // After saving, only the edited account remains: n1 was deleted and n2 now carries
            // number n3 with Tipo 2.
            Assert.Equal(1, Navegador.Entero("SELECT COUNT(*) FROM Cuenta WHERE IdBanco = @p0", id));
            Assert.Equal(2, Navegador.Entero("SELECT Tipo FROM Cuenta WHERE IdBanco = @p0 AND Numero = @p1", id, n3));

            navegador.Abrir("Admin/Bancos.aspx");
            Pulsar(navegador, nombre, "btnEliminar");
            Assert.Contains("Banco fue eliminado satisfactoriamente.", navegador.Html);
            // Deleting the bank also removes its accounts.
            Assert.Equal(0, Navegador.Entero("SELECT COUNT(*) FROM Cuenta WHERE IdBanco = @p0", id));
        }

        [Fact]
        public void ClienteSeAgregaConCuentaDniYFotoSeModificaYSeElimina()
        {
            var navegador = Navegador.Administrador();
            // Eight-digit document number from the tick count, padded with zeros.
            var dni = (DateTime.Now.Ticks % 100000000).ToString("D8");
            navegador.Abrir("Admin/Cliente.aspx?Accion=I");
            // Choosing department 15 is posted as a change of ddlDepartamento, which fills the
            // district list; the first district must belong to that department.
            navegador.Enviar(new Dictionary<string, string> { { "ddlDepartamento", "15" } }, null, "ddlDepartamento");
            var distrito = navegador.Buscar("ddlDistrito").SelectSingleNode(".//option").GetAttributeValue("value", "");
            Assert.Equal(15, Navegador.Entero("SELECT p.IdDepartamento FROM Distrito d JOIN Provincia p ON p.IdProvincia = d.IdProvincia WHERE d.IdDistrito = @p0", distrito));
            // Clientes.aspx lists by surname, ten a page: this one sorts before the other tests' customers.
            var datos = new Dictionary<string, string>
            {
                { "txtNumeroDocumento", dni }, { "txtNombres", "Rosa" }, { "txtApellidos", "Aguilar " + Marca }, { "txtEmail", "rosa" + dni + "@correo.pe" },
                { "txtRuc", "10" + dni + "1" }, { "txtRazonSocial", "Rosa EIRL" }, { "txtTelefono", "054-123456" }, { "txtDireccion", "Av. Sol 100" },
                { "txtCelular", "987654321" }, { "txtFechaNacimiento", "" }, { "rblSexo", "F" }, { "txtOcupacion", "Docente" }
            };
            // A customer that can't be saved (no birth date) leaves no sign-in account behind.
            navegador.Enviar(datos, "btnGuardar");
            Assert.Contains("El Registro no se pudo grabar", navegador.Html);
            Assert.Null(Valor("SELECT UserName FROM Usuarios WHERE UserName = @p0", dni));
            // Birth dates are typed day first, 15/03/1990 being 15 March 1990 as the database
            // check below confirms.
            datos["txtFechaNacimiento"] = "15/03/1990";
            navegador.Enviar(datos, "btnGuardar", null, "", Archivo("fuFoto", "yo.png", Png(10, 10)));
            Assert.Contains("Registro grabado satisfactoriamente", navegador.Html);
            // The same document number again is refused.
            navegador.Abrir("Admin/Cliente.aspx?Accion=I");
            navegador.Enviar(datos, "btnGuardar");
            // A second customer with the same number fails when the sign-in user is created, and
            // the page says so.
            Assert.Contains("No se pudo crear el usuario del cliente con este número de documento.", navegador.Html);

            var id = Navegador.Entero("SELECT IdCliente FROM Cliente WHERE Dni = @p0", dni);
            Assert.Equal("F", Valor("SELECT Sexo FROM Cliente WHERE IdCliente = @p0", id));
            Assert.Equal(new DateTime(1990, 3, 15), Convert.ToDateTime(Valor("SELECT FechaNacimiento FROM Cliente WHERE IdCliente = @p0", id)));
            Assert.Equal(int.Parse(distrito), Navegador.Entero("SELECT IdDistrito FROM Cliente WHERE IdCliente = @p0", id));
            // The photo is stored as the document number plus ".png" and served from Images/Fotos.
            Assert.Equal(dni + ".png", Valor("SELECT Foto FROM Cliente WHERE IdCliente = @p0", id));
            Assert.Equal(new Size(10, 10), Descargar("Images/Fotos/" + dni + ".png"));
            // The sign-in account uses the document number as both user name and password, has the
            // Cliente role and is linked to the customer through UserId.
            Assert.Equal(dni, Valor("SELECT Password FROM Usuarios WHERE UserName = @p0", dni));
            Assert.Equal("Cliente", Valor("SELECT RoleName FROM UsuariosRoles WHERE UserName = @p0", dni));
            Assert.Equal(Valor("SELECT UserId FROM Usuarios WHERE UserName = @p0", dni).ToString(), Valor("SELECT UserID FROM Cliente WHERE IdCliente = @p0", id).ToString());

            var cliente = new Navegador();
            // A new browser signs in with that number as name and password and lands on
            // Default.aspx.
            cliente.Ingresar(dni, dni);
            Assert.Equal(new Uri(new Uri(Navegador.Sitio), "Default.aspx").ToString(), cliente.Url);

            navegador.Abrir("Admin/Clientes.aspx");
            Pulsar(navegador, dni, "btnEditar");
            Assert.Contains("Cliente.aspx?idCliente=" + id + "&Accion=M", navegador.Url);
            // The edit form shows the date back day first and preselects the stored district.
            Assert.Equal("15/03/1990", navegador.Buscar("txtFechaNacimiento").GetAttributeValue("value", ""));
            Assert.Equal(distrito, navegador.Buscar("ddlDistrito").SelectSingleNode(".//option[@selected]").GetAttributeValue("value", ""));
            Assert.EndsWith("Images/Fotos/" + dni + ".png", navegador.Buscar("imgFoto").GetAttributeValue("src", ""));
            // A photo that is not an image is not stored; a new document number keeps the sign-in account.
            var otroDni = "9" + dni.Substring(1);
            navegador.Enviar(new Dictionary<string, string> { { "txtNombres", "Rosa María" }, { "txtEmail", "nueva" + dni + "@correo.pe" }, { "txtNumeroDocumento", otroDni } },
                "btnGuardar", null, "", Archivo("fuFoto", "datos.txt", new byte[] { 65 }));
            Assert.Contains("Registro grabado satisfactoriamente", navegador.Html);
            Assert.Equal("Rosa María", Valor("SELECT Nombre FROM Cliente WHERE IdCliente = @p0", id));
            Assert.Equal("F", Valor("SELECT Sexo FROM Cliente WHERE IdCliente = @p0", id));
            // The Usuarios row is still found under the original number, now with the new email,
            // so changing the document number leaves the user name as it was.
            Assert.Equal("nueva" + dni + "@correo.pe", Valor("SELECT Email FROM Usuarios WHERE UserName = @p0", dni));
            // The .txt upload is ignored and the earlier photo file name stays.
            Assert.Equal(dni + ".png", Valor("SELECT Foto FROM Cliente WHERE IdCliente = @p0", id));
            // Reopening the page before a second edit shows that a later save still reaches the
            // same sign-in account.
            navegador.Abrir("Admin/Cliente.aspx?idCliente=" + id + "&Accion=M");
            navegador.Enviar(new Dictionary<string, string> { { "txtEmail", "otra" + dni + "@correo.pe" } }, "btnGuardar");
            Assert.Contains("Registro grabado satisfactoriamente", navegador.Html);
            Assert.Equal("otra" + dni + "@correo.pe", Valor("SELECT Email FROM Usuarios WHERE UserName = @p0", dni));

            navegador.Abrir("Admin/Clientes.aspx");
            // The list now shows the customer under the new document number, so the delete button
            // is found by that text.
            Pulsar(navegador, otroDni, "btnEliminar");
            Assert.Contains("Cliente fue eliminado satisfactoriamente.", navegador.Html);
            Assert.DoesNotContain(otroDni, navegador.Html);
        }
    }
}
