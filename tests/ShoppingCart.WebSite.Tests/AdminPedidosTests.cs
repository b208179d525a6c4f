/*
 * Admin pages are exercised end to end over HTTP as the seeded administrator: orders are searched,
 * re-stated, added, edited and deleted, district freight and quantity bands are saved, provinces
 * are switched off and on, administrators are managed, and a customer is turned away from admin
 * pages. Each test seeds its rows straight into the database through Navegador's static query
 * helpers, drives the pages with a Navegador instance, then checks both the HTML and the tables.
 * Marca and the clientes counter keep seeded names, DNIs and operation numbers apart between runs.
 * Tests that change shared rows restore them in a finally block, and the order tests delete their
 * customer with all its orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;
using Xunit;

namespace ShoppingCart.WebSite.Tests
{
    /// <summary>
    /// Jobs 17 to 20 over HTTP as the seeded administrator: orders, freight and quantity bands,
    /// ubigeo and administrators (Admin/Pedidos, Pedido, Fletes, Ubigeo, Administradores).
    /// </summary>
    public class AdminPedidosTests
    {
        /// <summary>
        /// Drops the first eight digits of the tick count, keeping the fast-changing tail, so each
        /// run gets a different mark for its seeded values.
        /// </summary>
        private static readonly string Marca = DateTime.Now.Ticks.ToString().Substring(8);
        /// <summary>
        /// Bumped before each use in NuevoCliente, so customers created in the same run get
        /// different DNIs.
        /// </summary>
        private static int clientes;

        /// <summary>
        /// Turns alternating name/value arguments into a field map; for example ("a", "1", "b",
        /// "2") gives a→1, b→2. A repeated name keeps its last value, and an odd count throws when
        /// the last name has no value.
        /// </summary>
        private static Dictionary<string, string> Campos(params string[] pares)
        {
            var campos = new Dictionary<string, string>();
            // Steps by two so each even index is a field name and the next index is its value.
            for (int i = 0; i < pares.Length; i += 2) campos[pares[i]] = pares[i + 1];
            return campos;
        }

        /// <summary>
        /// The index-th form field whose name ends with "$" + id (fields inside grids and lists,
        /// whose client ids Mono ends with a row suffix).
        /// </summary>
        private static HtmlNode Campo(Navegador navegador, string id, int indice = 0)
        {
            // Matching on the end of the name finds a control whatever row prefix the grid put
            // before it, and the index picks among rows that share the same control.
            var nodos = navegador.Documento.DocumentNode.SelectNodes("//*[@name]").Where(n => n.GetAttributeValue("name", "").EndsWith("$" + id)).ToList();
            // Fails the test with the field id and page address instead of throwing an index error
            // further on.
            Assert.True(nodos.Count > indice, "Sin " + id + " en " + navegador.Url);
            return nodos[indice];
        }

        /// <summary>
        /// Returns the full posted name of such a field, which is the key the server expects in the
        /// form data.
        /// </summary>
        private static string Nombre(Navegador navegador, string id, int indice = 0)
        {
            return Campo(navegador, id, indice).GetAttributeValue("name", "");
        }

        /// <summary>
        /// The table row holding a cell with the given text.
        /// </summary>
        private static HtmlNode Fila(Navegador navegador, string texto)
        {
            // Matches on whitespace-normalized cell text, so an id or product name finds its row
            // even when the cell has padding; it returns null when no row matches.
            return navegador.Documento.DocumentNode.SelectSingleNode("//tr[td[normalize-space(.)='" + texto + "']]");
        }

        /// <summary>
        /// Follows the link of a row with the given text.
        /// </summary>
        private static void Enlace(Navegador navegador, HtmlNode fila, string texto)
        {
            // Finds the link inside the given row whose trimmed text is the label, so "Eliminar"
            // in one row never clicks another row's link.
            navegador.Seguir(fila.SelectSingleNode(".//a[normalize-space(.)='" + texto + "']"));
        }

        /// <summary>
        /// Presses a button inside a row by the end of its name, optionally posting extra fields
        /// with it.
        /// </summary>
        private static void Boton(Navegador navegador, HtmlNode fila, string id, Dictionary<string, string> campos = null)
        {
            // XPath substring is 1-based, so starting at length minus id length keeps the last id
            // length plus one characters. For a 30-character name and "btnEditar" (9), that is
            // characters 21 to 30, "$btnEditar", which the test compares against "$" + id.
            navegador.Enviar(campos, fila.SelectSingleNode(".//input[substring(@name, string-length(@name) - " + id.Length + ")='$" + id + "']").Id);
        }

        /// <summary>
        /// Reads the value of the option the server marked as selected in a drop-down list.
        /// </summary>
        private static string Seleccion(Navegador navegador, string id)
        {
            return navegador.Buscar(id).SelectSingleNode(".//option[@selected]").GetAttributeValue("value", "");
        }

        /// <summary>
        /// Seeds a customer with a DNI made of 9, the run mark and the counter, and returns the new
        /// IdCliente.
        /// </summary>
        private static int NuevoCliente()
        {
            return Navegador.Entero("INSERT INTO Cliente (UserID, Dni, Nombre, Apellidos, Email) VALUES (UUID(), @p0, @p1, 'Pedidos', 'pedidos@test.localhost'); SELECT LAST_INSERT_ID();",
                "9" + Marca + ++clientes, "Cliente " + Marca);
        }

        /// <summary>
        /// Seeds an order for the customer in the given department and state, with one line of
        /// product 1 at 18.50, and returns the order id.
        /// </summary>
        private static int NuevoPedido(int idCliente, int idDepartamento, int estado)
        {
            // The same operation number prefix is used for every order of a run; these orders are
            // found by id, not by that number.
            return Navegador.Entero("INSERT INTO Pedido (IdCliente, IdDepartamento, Documento, Fecha, IdCuenta, NroOperacion, FechaOperacion, Estado) " +
                "VALUES (@p0, @p1, 0, NOW(), 1, @p2, NOW(), @p3); " +
                "INSERT INTO DetallePedido (IdPedido, IdProducto, Cantidad, Precio, Descuento) VALUES (LAST_INSERT_ID(), 1, 1, 18.50, 0); SELECT LAST_INSERT_ID();",
                idCliente, idDepartamento, "S" + Marca, estado);
        }

        /// <summary>
        /// Removes everything a test made for a customer: detail lines and shipments first, then
        /// the orders they point at, then the customer. This keeps orphaned rows out of later runs.
        /// </summary>
        private static void BorrarCliente(int idCliente)
        {
            Navegador.Consultar("DELETE d FROM DetallePedido d JOIN Pedido p ON p.IdPedido = d.IdPedido WHERE p.IdCliente = @p0; " +
                "DELETE e FROM Envio e JOIN Pedido p ON p.IdPedido = e.IdPedido WHERE p.IdCliente = @p0; " +
                "DELETE FROM Pedido WHERE IdCliente = @p0; DELETE FROM Cliente WHERE IdCliente = @p0;", idCliente);
        }

        /// <summary>
        /// Chooses the three filters of Pedidos.aspx one by one (each reloads the grid) and returns
        /// the order ids listed (the first cell of each row).
        /// </summary>
        private static List<string> Buscar(Navegador navegador, int idDepartamento, int idCliente, string estado)
        {
            // Passing the list name as the third argument makes the post look like the list's own
            // change event, the way an auto-postback list reloads the page.
            navegador.Enviar(Campos("ddlDepartamento", idDepartamento.ToString()), null, "ddlDepartamento");
            navegador.Enviar(Campos("ddlCliente", idCliente.ToString()), null, "ddlCliente");
            navegador.Enviar(Campos("ddlEstado", estado), null, "ddlEstado");
            // Only data rows carry the per-row state list, so header and pager rows are skipped;
            // HtmlAgilityPack returns null when nothing matches, which becomes an empty list.
            var filas = navegador.Documento.DocumentNode.SelectNodes("//table[contains(@id,'gvPedidos')]//tr[td/select]") ?? Enumerable.Empty<HtmlNode>();
            // The first cell holds the order id as text, which the tests compare with the ids they
            // seeded.
            return filas.Select(f => f.SelectSingleNode("td").InnerText.Trim()).ToList();
        }

        /// <summary>
        /// Checks that the order search filters by department, customer and state, that a row's
        /// state list saves the state, and that an order can be deleted.
        /// </summary>
        [Fact]
        public void PedidosSeBuscanPorDepartamentoClienteYEstadoCambianDeEstadoYSeEliminan()
        {
            // Created before the try so the finally block always has a customer to clean up.
            var idCliente = NuevoCliente();
            try
            {
                // Three orders differ in one filter each: the target is department 15, state 1;
                // the others move either the department to 8 or the state to 0.
                var buscado = NuevoPedido(idCliente, 15, 1).ToString();
                var otroDepartamento = NuevoPedido(idCliente, 8, 1).ToString();
                var otroEstado = NuevoPedido(idCliente, 15, 0).ToString();
                var navegador = Navegador.Administrador();
                // The order page without an action goes back to the list.
                navegador.Abrir("Admin/Pedido.aspx");
                Assert.EndsWith("/Admin/Pedidos.aspx", navegador.Url);

                // With every filter set, only the target order is listed; the asserts here show
                // that state 1 is listed as "Valido".
                Assert.Equal(new[] { buscado }, Buscar(navegador, 15, idCliente, "Valido"));
                // Customer 0 lists every customer of the department, so other seeded orders may
                // appear; only the two decoys must be absent.
                var todos = Buscar(navegador, 15, 0, "Valido");
                Assert.Contains(buscado, todos);
                Assert.DoesNotContain(otroDepartamento, todos);
                Assert.DoesNotContain(otroEstado, todos);
                // State 0 is listed as "PorConfirmar", so only the order seeded with that state
                // shows.
                Assert.Equal(new[] { otroEstado }, Buscar(navegador, 15, idCliente, "PorConfirmar"));

                // The state list of the row saves on change, as admin, and the grid reloads.
                Buscar(navegador, 15, idCliente, "Valido");
                // The row's list is both the changed field and the event source, so choosing 2 in
                // the only listed row saves that order.
                navegador.Enviar(Campos(Nombre(navegador, "ddlEstadoPedido"), "2"), null, Nombre(navegador, "ddlEstadoPedido"));
                Assert.Contains("El Estado del Pedido fue Modificado.", navegador.Html);
                Assert.Equal(2, Navegador.Entero("SELECT Estado FROM Pedido WHERE IdPedido = @p0", buscado));
                // The save records the signed-in administrator's user name as the authorizer.
                Assert.Equal("admin", Navegador.Consultar("SELECT Autorizador FROM Pedido WHERE IdPedido = @p0", buscado));
                // After the change the order leaves the "Valido" list, and the next search finds
                // it under "Procesando" (state 2).
                Assert.DoesNotContain(buscado, Buscar(navegador, 15, idCliente, "Valido"));

                Assert.Equal(new[] { buscado }, Buscar(navegador, 15, idCliente, "Procesando"));
                Enlace(navegador, Fila(navegador, buscado), "Eliminar");
                Assert.Contains("Pedido fue eliminado satisfactoriamente.", navegador.Html);
                // Deleting through the page also removes the order's detail lines, which the
                // second count checks.
                Assert.Equal(0, Navegador.Entero("SELECT COUNT(*) FROM Pedido WHERE IdPedido = @p0", buscado));
                Assert.Equal(0, Navegador.Entero("SELECT COUNT(*) FROM DetallePedido WHERE IdPedido = @p0", buscado));
            }
            finally
            {
                // Runs even when an assert fails, so the seeded customer and any orders left over
                // are removed.
                BorrarCliente(idCliente);
            }
        }

        /// <summary>
        /// Builds an order through the page with two product lines and a shipment, checks every
        /// saved value, then edits a quantity, drops the shipment and deletes the order.
        /// </summary>
        [Fact]
        public void PedidoSeAgregaConDosLineasYEnvioSeModificaYSeElimina()
        {
            // The order made by the page is attached to this customer, so the finally cleanup
            // removes it even if the test stops halfway.
            var idCliente = NuevoCliente();
            try
            {
                // The operation number is the only key the test has for finding the order the page
                // saved.
                var operacion = "OP" + Marca;
                var navegador = Navegador.Administrador();
                navegador.Abrir("Admin/Pedido.aspx?Accion=I");
                Assert.Contains("INGRESAR PEDIDO", navegador.Html);
                // An order with no lines yet: Mono's ListView shows its empty template, whose button shows the insert row.
                navegador.Enviar(null, Campo(navegador, "btnNuevoDetalle").Id);
                // The insert row offers the products priced in the order's department: Arequipa has no price for the second.
                var productos = new Func<string[]>(() => Campo(navegador, "ddlProducto").SelectNodes("option").Select(o => o.GetAttributeValue("value", "")).ToArray());
                // Department 4 offers only product 1; sorting in the next check is needed because
                // option order is not fixed.
                navegador.Enviar(Campos("ddlDepartamento", "4"), null, "ddlDepartamento");
                Assert.Equal(new[] { "1" }, productos());
                navegador.Enviar(Campos("ddlDepartamento", "15"), null, "ddlDepartamento");
                Assert.Equal(new[] { "1", "2" }, productos().OrderBy(p => p));

                // Choosing a product fills its price in the department.
                var elegir = new Action<string>(producto => navegador.Enviar(Campos(Nombre(navegador, "ddlProducto"), producto), null, Nombre(navegador, "ddlProducto")));
                // Choosing a product fills its price for department 15: 32.00 for product 2 and
                // 18.50 for product 1.
                elegir("2");
                Assert.Equal("32.00", Campo(navegador, "txtPrecio").GetAttributeValue("value", ""));
                elegir("1");
                Assert.Equal("18.50", Campo(navegador, "txtPrecio").GetAttributeValue("value", ""));
                // Lines: 2 × 18.50 = 37.00, then 3 × 32.00 = 96.00, so the order total shown is
                // 133.00.
                navegador.Enviar(Campos(Nombre(navegador, "txtCantidad"), "2"), Campo(navegador, "btnAgregar").Id);
                elegir("2");
                navegador.Enviar(Campos(Nombre(navegador, "txtCantidad"), "3"), Campo(navegador, "btnAgregar").Id);
                Assert.NotNull(Fila(navegador, "Café de Quillabamba 500 g"));
                Assert.NotNull(Fila(navegador, "Café de Chanchamayo 250 g"));
                Assert.Contains("S/133.00", navegador.Html);

                // Ticking the shipping box and then choosing province and district, each as its
                // own event, fills the cascading lists before the final save.
                navegador.Enviar(Campos("chkEnviar", "on"), null, "chkEnviar");
                navegador.Enviar(Campos("ddlProvincia", "1501"), null, "ddlProvincia");
                navegador.Enviar(Campos("ddlDistrito", "150122"), null, "ddlDistrito");
                // Dates are typed day first; the Fecha check below reads the first value back as
                // the tenth day of the month.
                navegador.Enviar(Campos("ddlCliente", idCliente.ToString(), "txtFecha", "10/12/2026", "txtNroOperacion", operacion,
                    "txtFechaOperacion", "11/12/2026", "txtDescripcion", "Entrega en la mañana", "txtDireccion", "Av. Larco 345",
                    "txtReferencia", "Frente al parque", "txtFechaEnvio", "12/12/2026"), "btnGuardar");
                Assert.Contains("Registro grabado satisfactoriamente", navegador.Html);

                // Looks the order up by its unique operation number, since the page does not
                // return the new id.
                var id = Navegador.Entero("SELECT IdPedido FROM Pedido WHERE NroOperacion = @p0", operacion);
                Assert.Equal(idCliente, Navegador.Entero("SELECT IdCliente FROM Pedido WHERE IdPedido = @p0", id));
                Assert.Equal(15, Navegador.Entero("SELECT IdDepartamento FROM Pedido WHERE IdPedido = @p0", id));
                Assert.Equal("admin", Navegador.Consultar("SELECT Autorizador FROM Pedido WHERE IdPedido = @p0", id));
                Assert.Equal(new DateTime(2026, 12, 10), Navegador.Consultar("SELECT Fecha FROM Pedido WHERE IdPedido = @p0", id));
                Assert.Equal(2, Navegador.Entero("SELECT COUNT(*) FROM DetallePedido WHERE IdPedido = @p0", id));
                // The detail sum matches the total shown on the page: 37.00 + 96.00 = 133.
                Assert.Equal(133m, Navegador.Consultar("SELECT SUM(Cantidad * Precio) FROM DetallePedido WHERE IdPedido = @p0", id));
                Assert.Equal(150122, Navegador.Entero("SELECT IdDistrito FROM Envio WHERE IdPedido = @p0", id));
                // The shipment copies the district's current freight into CostoDistrito at save
                // time.
                Assert.Equal(Navegador.Consultar("SELECT Flete FROM Distrito WHERE IdDistrito = 150122"), Navegador.Consultar("SELECT CostoDistrito FROM Envio WHERE IdPedido = @p0", id));
                // In MySQL an = inside the select list is a comparison that yields 1 when true, so
                // this checks that CostoTotal equals the district cost plus the additional cost.
                Assert.Equal(1, Navegador.Entero("SELECT CostoTotal = CostoDistrito + CostoAdicional FROM Envio WHERE IdPedido = @p0", id));
                Assert.Equal("Av. Larco 345", Navegador.Consultar("SELECT Direccion FROM Envio WHERE IdPedido = @p0", id));

                // Modifying: the shipment of an order outside the first department shows its own provinces.
                navegador.Abrir("Admin/Pedido.aspx?idPedido=" + id + "&Accion=M");
                Assert.Contains("MODIFICAR PEDIDO", navegador.Html);
                Assert.Equal("1501", Seleccion(navegador, "ddlProvincia"));
                Assert.Equal("150122", Seleccion(navegador, "ddlDistrito"));
                // The Quillabamba row holds product 2 (the 32.00 line), as the quantity check for
                // IdProducto 2 below shows.
                Boton(navegador, Fila(navegador, "Café de Quillabamba 500 g"), "btnEditar");
                navegador.Enviar(Campos(Nombre(navegador, "txtCantidad"), "5"), Campo(navegador, "btnActualizar").Id);
                // With 5 of product 2, the lines are 5 × 32.00 = 160.00 plus 37.00, for a total of
                // 197.00.
                Assert.Contains("S/197.00", navegador.Html);
                // Posting the check box with a null value, as its own event, unticks it so the
                // save drops the shipment.
                navegador.Enviar(Campos("chkEnviar", null), null, "chkEnviar");
                navegador.Enviar(Campos("txtNroOperacion", operacion + "M", "ddlEstado", "Valido", "txtDescripcion", "Sin envío"), "btnGuardar");
                Assert.Contains("Registro grabado satisfactoriamente", navegador.Html);
                // Setting "Valido" in the state list stores Estado 1, alongside the changed
                // operation number.
                Assert.Equal(1, Navegador.Entero("SELECT COUNT(*) FROM Pedido WHERE IdPedido = @p0 AND NroOperacion = @p1 AND Estado = 1", id, operacion + "M"));
                Assert.Equal(5, Navegador.Entero("SELECT Cantidad FROM DetallePedido WHERE IdPedido = @p0 AND IdProducto = 2", id));
                // Editing one line leaves both detail rows in place.
                Assert.Equal(2, Navegador.Entero("SELECT COUNT(*) FROM DetallePedido WHERE IdPedido = @p0", id));
                Assert.Equal(0, Navegador.Entero("SELECT COUNT(*) FROM Envio WHERE IdPedido = @p0", id));

                navegador.Abrir("Admin/Pedidos.aspx");
                Assert.Equal(new[] { id.ToString() }, Buscar(navegador, 15, idCliente, "Valido"));
                // The row's Editar link leads to the order page in modify mode for that id.
                Enlace(navegador, Fila(navegador, id.ToString()), "Editar");
                Assert.EndsWith("Pedido.aspx?idPedido=" + id + "&Accion=M", navegador.Url);
                navegador.Abrir("Admin/Pedidos.aspx");
                // Reopening the list resets its filters, so the search is repeated before the row
                // can be found.
                Buscar(navegador, 15, idCliente, "Valido");
                Enlace(navegador, Fila(navegador, id.ToString()), "Eliminar");
                Assert.Equal(0, Navegador.Entero("SELECT COUNT(*) FROM Pedido WHERE IdPedido = @p0", id));
            }
            finally
            {
                BorrarCliente(idCliente);
            }
        }

        /// <summary>
        /// Saves one district's freight from the Fletes page and checks that a neighbouring
        /// district keeps its own.
        /// </summary>
        [Fact]
        public void FleteDeDistritoSeGuarda()
        {
            // Both current freights are read first: one is restored in finally, the other is
            // compared after the save.
            var anterior = Navegador.Consultar("SELECT Flete FROM Distrito WHERE IdDistrito = 150122");
            var vecino = Navegador.Consultar("SELECT Flete FROM Distrito WHERE IdDistrito = 150131");
            try
            {
                var navegador = Navegador.Administrador();
                navegador.Abrir("Admin/Fletes.aspx");
                navegador.Enviar(Campos("ddlDepartamento", "15"), null, "ddlDepartamento");
                navegador.Enviar(Campos("ddlProvincia", "1501"), null, "ddlProvincia");
                // The freight box is the first input in the row whose cell shows the district id.
                var campo = Fila(navegador, "150122").SelectSingleNode(".//input").GetAttributeValue("name", "");
                // Only the field for that district is posted with the grid's save button.
                navegador.Enviar(Campos(campo, "14.75"), "btnGuardarDistrtitos");
                Assert.Contains("Costos por Fletes registrados satisfactoriamente.", navegador.Html);
                Assert.Equal(14.75m, Navegador.Consultar("SELECT Flete FROM Distrito WHERE IdDistrito = 150122"));
                // The neighbouring district in the same province keeps its freight.
                Assert.Equal(vecino, Navegador.Consultar("SELECT Flete FROM Distrito WHERE IdDistrito = 150131"));
            }
            finally
            {
                // Puts the earlier freight back so later tests, and the order test's shipment
                // cost, see the seeded value.
                Navegador.Consultar("UPDATE Distrito SET Flete = @p0 WHERE IdDistrito = 150122", anterior);
            }
        }

        /// <summary>
        /// Adds a quantity band with a unique id, edits its maximum and cost, then removes it,
        /// reopening the page after each step to see what was stored.
        /// </summary>
        [Fact]
        public void RangoDeCantidadSeAgregaCambiaYQuitaDeParametros()
        {
            // Marca keeps the band id unique per run.
            var id = "T" + Marca;
            var navegador = Navegador.Administrador();
            navegador.Abrir("Admin/Fletes.aspx");
            navegador.Enviar(Campos(Nombre(navegador, "IdParametroTextBox"), id, Nombre(navegador, "CantidadMinimaTextBox"), "5000000",
                Nombre(navegador, "CantidadMaximaTextBox"), "5000001", Nombre(navegador, "CostoAdicionalTextBox"), "7.25"), Campo(navegador, "btnAgregar").Id);

            // Every fresh request reads the file again.
            navegador.Abrir("Admin/Fletes.aspx");
            var fila = Fila(navegador, id);
            // The first four cells are id, minimum, maximum and additional cost, in that order.
            Assert.Equal(new[] { id, "5000000", "5000001", "7.25" }, fila.SelectNodes("td").Take(4).Select(td => td.InnerText.Trim()));
            Boton(navegador, fila, "btnEditar");
            // Only the maximum and the cost are changed; the minimum keeps 5000000, as the next
            // check shows.
            navegador.Enviar(Campos(Nombre(navegador, "CantidadMaximaTextBox"), "5000009", Nombre(navegador, "CostoAdicionalTextBox"), "8.50"), Campo(navegador, "btnActualizar").Id);

            navegador.Abrir("Admin/Fletes.aspx");
            fila = Fila(navegador, id);
            Assert.Equal(new[] { id, "5000000", "5000009", "8.50" }, fila.SelectNodes("td").Take(4).Select(td => td.InnerText.Trim()));
            // Counts every row that has a delete button before removal, so the later count can
            // show that exactly one row went.
            var otros = navegador.Documento.DocumentNode.SelectNodes("//tr[td/input[contains(@name,'btnEliminar')]]").Count;
            Boton(navegador, fila, "btnEliminar");

            navegador.Abrir("Admin/Fletes.aspx");
            Assert.Null(Fila(navegador, id));
            // When the last row is removed, SelectNodes returns null, which counts as zero.
            Assert.Equal(otros - 1, navegador.Documento.DocumentNode.SelectNodes("//tr[td/input[contains(@name,'btnEliminar')]]")?.Count ?? 0);
        }

        /// <summary>
        /// Switches off province 1505 of department 15, checks that a sibling province stays on,
        /// then switches it back on.
        /// </summary>
        [Fact]
        public void ProvinciaSeDeshabilitaYSeHabilitaDeNuevo()
        {
            try
            {
                var navegador = Navegador.Administrador();
                navegador.Abrir("Admin/Ubigeo.aspx");
                // The Ver provincias link of department 15's row opens its list of provinces.
                Enlace(navegador, Fila(navegador, "15"), "Ver provincias");
                Assert.NotNull(Fila(navegador, "1501"));
                // Takes the posted name of the check box in province 1505's row.
                var casilla = Fila(navegador, "1505").SelectSingleNode(".//input[@type='checkbox']").GetAttributeValue("name", "");
                // A null value leaves the box unticked, so saving stores Estado 0 for that
                // province only.
                navegador.Enviar(Campos(casilla, null), "btnGuardarProvincias");
                Assert.Contains("Estado de provincias actualizados satisfactoriamente.", navegador.Html);
                Assert.Equal(0, Navegador.Entero("SELECT Estado FROM Provincia WHERE IdProvincia = 1505"));
                Assert.Equal(1, Navegador.Entero("SELECT Estado FROM Provincia WHERE IdProvincia = 1501"));

                // Posting "on" ticks it again and the save restores Estado 1.
                navegador.Enviar(Campos(casilla, "on"), "btnGuardarProvincias");
                Assert.Equal(1, Navegador.Entero("SELECT Estado FROM Provincia WHERE IdProvincia = 1505"));
            }
            finally
            {
                // Re-enables the province even when an assert fails partway.
                Navegador.Consultar("UPDATE Provincia SET Estado = 1 WHERE IdProvincia = 1505");
            }
        }

        /// <summary>
        /// Adds an administrator, refuses a second one with the same name, updates e-mail and
        /// password separately, then deletes it.
        /// </summary>
        [Fact]
        public void AdministradorSeAgregaNoSeRepiteCambiaContraseniaYSeElimina()
        {
            var usuario = "adm" + Marca;
            var navegador = Navegador.Administrador();
            navegador.Abrir("Admin/Administradores.aspx");
            // The new account gets the Administrador role, as the UsuariosRoles count checks.
            navegador.Enviar(Campos(Nombre(navegador, "txtUsername"), usuario, Nombre(navegador, "txtPassword"), "clave123",
                Nombre(navegador, "txtEmail"), usuario + "@test.localhost"), Campo(navegador, "btnAgregar").Id);
            Assert.NotNull(Fila(navegador, usuario));
            Assert.Equal(1, Navegador.Entero("SELECT COUNT(*) FROM UsuariosRoles WHERE UserName = @p0 AND RoleName = 'Administrador'", usuario));

            // A second add with the same user name is refused, and the stored password stays the
            // first one.
            navegador.Enviar(Campos(Nombre(navegador, "txtUsername"), usuario, Nombre(navegador, "txtPassword"), "otra1234",
                Nombre(navegador, "txtEmail"), "otro@test.localhost"), Campo(navegador, "btnAgregar").Id);
            Assert.Contains("El nombre del usuario existe.", navegador.Html);
            Assert.Equal(1, Navegador.Entero("SELECT COUNT(*) FROM Usuarios WHERE UserName = @p0 AND Password = 'clave123'", usuario));

            // An empty password keeps the current one; only the e-mail changes.
            Boton(navegador, Fila(navegador, usuario), "btnEditar");
            navegador.Enviar(Campos(Nombre(navegador, "txtEmail"), "nuevo" + usuario + "@test.localhost"), Campo(navegador, "btnActualizar").Id);
            Assert.Equal(1, Navegador.Entero("SELECT COUNT(*) FROM Usuarios WHERE UserName = @p0 AND Password = 'clave123' AND Email = @p1", usuario, "nuevo" + usuario + "@test.localhost"));

            Boton(navegador, Fila(navegador, usuario), "btnEditar");
            // Posting only a new password changes it; a fresh Navegador signs in with it, with a
            // session of its own.
            navegador.Enviar(Campos(Nombre(navegador, "txtPassword"), "cambiada9"), Campo(navegador, "btnActualizar").Id);
            var nuevo = new Navegador();
            nuevo.Ingresar(usuario, "cambiada9");
            Assert.EndsWith("/Admin/Default.aspx", nuevo.Url);

            // Deleting removes both the account and its role row.
            Boton(navegador, Fila(navegador, usuario), "btnEliminar");
            Assert.Null(Fila(navegador, usuario));
            Assert.Equal(0, Navegador.Entero("SELECT COUNT(*) FROM Usuarios WHERE UserName = @p0", usuario));
            Assert.Equal(0, Navegador.Entero("SELECT COUNT(*) FROM UsuariosRoles WHERE UserName = @p0", usuario));
        }

        /// <summary>
        /// Checks that a signed-in customer is sent to the login page by each admin page.
        /// </summary>
        [Fact]
        public void ClienteQueAbreUnaPaginaDeAdministracionVaALogin()
        {
            var usuario = "cli" + Marca;
            // Seeds a plain customer account: a user row and the Cliente role, with no Cliente
            // table row.
            Navegador.Consultar("INSERT INTO Usuarios (UserId, UserName, Password, Email, CreationDate, LastLoginDate) VALUES (UUID(), @p0, 'clave123', @p1, NOW(), NOW()); " +
                "INSERT INTO UsuariosRoles (UserName, RoleName) VALUES (@p0, 'Cliente');", usuario, usuario + "@test.localhost");
            try
            {
                var navegador = new Navegador();
                navegador.Ingresar(usuario, "clave123");
                // The sign-in itself must succeed, so the later redirects come from the missing
                // role and not from a failed login.
                Assert.DoesNotContain("Login.aspx", navegador.Url);
                foreach (var pagina in new[] { "Admin/Pedidos.aspx", "Admin/Fletes.aspx", "Admin/Administradores.aspx" })
                {
                    navegador.Abrir(pagina);
                    // Each admin page sends the customer to login with a ReturnUrl back to it.
                    Assert.Contains("/Login.aspx?ReturnUrl=", navegador.Url);
                }
            }
            finally
            {
                // Removes the role row before the user row it refers to.
                Navegador.Consultar("DELETE FROM UsuariosRoles WHERE UserName = @p0; DELETE FROM Usuarios WHERE UserName = @p0;", usuario);
            }
        }
    }
}
