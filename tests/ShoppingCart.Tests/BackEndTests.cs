/*
 * Exercises the business managers directly against the test database, the same way the site calls
 * them. Each test builds its own rows, such as customers, banks and orders, through the helper
 * methods. Names and numbers carry a per-run tag, so rows left by earlier runs do not clash with
 * new ones. The checks read rows back through the same managers. They cover the account ids a bank
 * keeps, what an order reads back, filtering and deletion, rollback of a failing order, and
 * culture-independent reading of parameters.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Collections;
using ShoppingCart.Business.Entity.Enums;
using ShoppingCart.Business.Logic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShoppingCart.Tests
{
    /// <summary>
    /// Back-end jobs through the managers, as the site calls them, against the MariaDB test
    /// database that scripts/test.sh creates and loads with the project's SQL script.
    /// </summary>
    public class BackEndTests
    {
        /// <summary>
        /// Eight hex characters of a fresh GUID, fixed for the whole run; appended to bank names,
        /// account numbers and order operation numbers so each run writes distinct values.
        /// </summary>
        private static readonly string Marca = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Picks the department with the most ProductoDepartamento entries, so tests that take
        /// First() of its products find at least one whenever any department has products; First()
        /// throws if no department exists.
        /// </summary>
        private static Departamento PrimerDepartamento()
        {
            return DepartamentoManager.Instancia.Listar(false).OrderByDescending(d => ProductoDepartamentoManager.Instancia.ListarPorIdDepartamento(d.IdDepartamento).Count).First();
        }

        /// <summary>
        /// First province of the department, then that province's first district; either First()
        /// throws if the seeded data has none.
        /// </summary>
        private static Distrito PrimerDistrito(int idDepartamento)
        {
            var provincia = ProvinciaManager.Instancia.ListarPorIdDepartamento(idDepartamento, true).First();
            return DistritoManager.Instancia.ListarPorIdProvincia(provincia.IdProvincia, true).First();
        }

        private static Cliente NuevoCliente(string sufijo)
        {
            // Derives an eight-digit document number from the hash of tag plus suffix, e.g. a hash
            // of -123456789 gives 123456789 % 100000000 = 23456789, printed "23456789"; the RUC
            // wraps it as "20" + dni + "1", eleven characters.
            var dni = (Math.Abs((Marca + sufijo).GetHashCode()) % 100000000).ToString("00000000");
            var cliente = new Cliente
            {
                UserID = Guid.NewGuid(), Dni = dni, Nombre = "Ana", Apellidos = "Rojas " + sufijo,
                Ruc = "20" + dni + "1", RazonSocial = "Rojas SAC", Email = "ana@example.com",
                Distrito = PrimerDistrito(PrimerDepartamento().IdDepartamento), Direccion = "Av. Sol 123",
                FechaNacimiento = new DateTime(1990, 5, 1), Sexo = "F"
            };
            // Agregar returns the new key, which is written back so orders built from this object
            // point at the stored customer.
            cliente.IdCliente = ClienteManager.Instancia.Agregar(cliente);
            return cliente;
        }

        private static Cuenta NuevaCuenta(string sufijo)
        {
            // A bank with a single Soles account numbered tag plus suffix, unique per run and per
            // caller.
            var banco = new Banco { Nombre = "Banco " + Marca + sufijo, Cuentas = new CuentaCollection { new Cuenta { Numero = Marca + sufijo, Tipo = (byte)Moneda.Soles } } };
            var idBanco = BancoManager.Instancia.Agregar(banco);
            // Reads the bank back so the returned account carries its database id; Single() also
            // asserts that exactly one account was stored.
            return BancoManager.Instancia.Obtener(idBanco).Cuentas.Single();
        }

        private static Pedido NuevoPedido(Cliente cliente, Cuenta cuenta, Departamento departamento, params Producto[] productos)
        {
            // The order starts in PorConfirmar; each product becomes one line of quantity 2 at the
            // product's own price, and no delivery is attached.
            var pedido = new Pedido
            {
                Cliente = cliente, Departamento = departamento, Fecha = DateTime.Now,
                Estado = (byte)Estado.PorConfirmar, Cuenta = cuenta, NroOperacion = "OP-" + Marca,
                FechaOperacion = DateTime.Today, Documento = (byte)Documento.DNI, Detalle = new DetallePedidoCollection()
            };
            foreach (var producto in productos)
                pedido.Detalle.Add(new DetallePedido { Producto = producto, Cantidad = 2, Precio = producto.Precio });
            return pedido;
        }

        /// <summary>
        /// An account that an order already uses keeps its IdCuenta when the bank is modified, a
        /// removed account disappears, and a new one is added.
        /// </summary>
        [Fact]
        public void BancoModificadoConservaLaCuentaUsadaQuitaLaBorradaYAgregaLaNueva()
        {
            var banco = new Banco
            {
                Nombre = "Banco " + Marca, Descripcion = "Prueba",
                Cuentas = new CuentaCollection { new Cuenta { Numero = Marca + "-1", Tipo = (byte)Moneda.Soles }, new Cuenta { Numero = Marca + "-2", Tipo = (byte)Moneda.Dolares } }
            };
            banco.IdBanco = BancoManager.Instancia.Agregar(banco);
            var guardado = BancoManager.Instancia.Obtener(banco.IdBanco);
            Assert.Equal(2, guardado.Cuentas.Count);
            var usada = guardado.Cuentas.Single(c => c.Numero == Marca + "-1");
            Assert.Equal("Soles", usada.Moneda);

            var departamento = PrimerDepartamento();
            var producto = ProductoDepartamentoManager.Instancia.ListarPorIdDepartamento(departamento.IdDepartamento).First();
            // Placing an order on account -1 is what makes it a used account before the bank is
            // modified.
            PedidoManager.Instancia.Agregar(NuevoPedido(NuevoCliente("b"), usada, departamento, producto));

            guardado.Nombre = "Banco " + Marca + " modificado";
            guardado.Cuentas.RemoveAll(c => c.Numero == Marca + "-2");
            // After -2 is removed only -1 is left, so Single() reaches it; its currency changes
            // from Soles to Euros.
            guardado.Cuentas.Single().Tipo = (byte)Moneda.Euros;
            guardado.Cuentas.Add(new Cuenta { Numero = Marca + "-3", Tipo = (byte)Moneda.Dolares });
            Assert.True(BancoManager.Instancia.Modificar(guardado));

            var modificado = BancoManager.Instancia.Obtener(banco.IdBanco);
            Assert.Equal("Banco " + Marca + " modificado", modificado.Nombre);
            // Numbers are sorted because the order of Cuentas after reading is not relied on.
            Assert.Equal(new[] { Marca + "-1", Marca + "-3" }, modificado.Cuentas.Select(c => c.Numero).OrderBy(n => n));
            var conservada = modificado.Cuentas.Single(c => c.Numero == Marca + "-1");
            // Same IdCuenta proves the used account was updated in place rather than deleted and
            // inserted again.
            Assert.Equal(usada.IdCuenta, conservada.IdCuenta);
            Assert.Equal("Euros", conservada.Moneda);
        }

        [Fact]
        public void PedidoConLineasYEnvioSeLeeCambiaDeEstadoSeBuscaSeModificaSinEnvioYSeElimina()
        {
            var departamento = PrimerDepartamento();
            var productos = ProductoDepartamentoManager.Instancia.ListarPorIdDepartamento(departamento.IdDepartamento).Take(2).ToArray();
            var cliente = NuevoCliente("p");
            var cuenta = NuevaCuenta("p");
            var distrito = PrimerDistrito(departamento.IdDepartamento);
            var pedido = NuevoPedido(cliente, cuenta, departamento, productos);
            // Attaches a delivery to the first district of the same department, with an extra cost
            // of 5 that is checked after reading.
            pedido.Envio = new Envio { Distrito = distrito, Direccion = "Jr. Luna 45", CostoDistrito = distrito.Flete, CostoAdicional = 5m, CostoTotal = 100m, Estado = (byte)Estado.PorConfirmar };

            var idPedido = PedidoManager.Instancia.Agregar(pedido);

            var leido = PedidoManager.Instancia.Obtener(idPedido);
            Assert.Equal(productos.Select(p => p.IdProducto).OrderBy(i => i), leido.Detalle.Select(d => d.IdProducto).OrderBy(i => i));
            Assert.Equal(productos[0].Nombre, leido.Detalle.Single(d => d.IdProducto == productos[0].IdProducto).Producto.Nombre);
            Assert.Equal(distrito.IdDistrito, leido.Envio.Distrito.IdDistrito);
            Assert.Equal(5m, leido.Envio.CostoAdicional);
            Assert.Equal(cuenta.IdCuenta, leido.Cuenta.IdCuenta);
            // The bank is compared through the account's Banco, which NuevaCuenta got from
            // BancoManager.Obtener.
            Assert.Equal(cuenta.Banco.IdBanco, leido.Banco.IdBanco);
            Assert.Equal("DNI", leido.NombreDocumento);
            Assert.Equal("PorConfirmar", leido.NombreEstado);

            PedidoManager.Instancia.ModificarEstado(idPedido, (byte)Estado.Procesando, "admin");
            // ListarPorIdCliente filters by state, so after the change the order shows under
            // Procesando and not under Valido.
            Assert.Single(PedidoManager.Instancia.ListarPorIdCliente(cliente.IdCliente, (byte)Estado.Procesando));
            Assert.Empty(PedidoManager.Instancia.ListarPorIdCliente(cliente.IdCliente, (byte)Estado.Valido));
            Assert.Contains(PedidoManager.Instancia.Buscar(departamento.IdDepartamento, cliente.IdCliente, (byte)Estado.Procesando), p => p.IdPedido == idPedido);
            // A customer id of 0 still finds the order, so 0 searches across all customers of the
            // department.
            Assert.Contains(PedidoManager.Instancia.Buscar(departamento.IdDepartamento, 0, (byte)Estado.Procesando), p => p.IdPedido == idPedido);
            Assert.DoesNotContain(PedidoManager.Instancia.Buscar(departamento.IdDepartamento, 0, (byte)Estado.Enviado), p => p.IdPedido == idPedido);

            // Removing the delivery and the first product's line in one Modificar; the read-back
            // checks that both changes were stored.
            leido.Envio = null;
            leido.Detalle.RemoveAll(d => d.IdProducto == productos[0].IdProducto);
            Assert.True(PedidoManager.Instancia.Modificar(leido));
            var modificado = PedidoManager.Instancia.Obtener(idPedido);
            Assert.Null(modificado.Envio);
            Assert.Equal(productos.Length - 1, modificado.Detalle.Count);
            // An order placed without delivery can be modified again, and so can one left without lines.
            Assert.True(PedidoManager.Instancia.Modificar(modificado));
            modificado.Detalle.Clear();
            Assert.True(PedidoManager.Instancia.Modificar(modificado));
            Assert.True(PedidoManager.Instancia.Modificar(modificado));
            Assert.Empty(PedidoManager.Instancia.Obtener(idPedido).Detalle);

            Assert.True(PedidoManager.Instancia.Eliminar(idPedido));
            Assert.Null(PedidoManager.Instancia.Obtener(idPedido));
            // Deleting the order also leaves no lines behind for its id.
            Assert.Empty(DetallePedidoManager.Instancia.ListarPorIdPedido(idPedido));
        }

        /// <summary>
        /// The second line names product -1; Agregar must throw, and no order at all may remain for
        /// the customer, so the header and the valid first line are not kept either.
        /// </summary>
        [Fact]
        public void PedidoConUnaLineaFallidaNoGuardaNada()
        {
            var departamento = PrimerDepartamento();
            var cliente = NuevoCliente("f");
            var producto = ProductoDepartamentoManager.Instancia.ListarPorIdDepartamento(departamento.IdDepartamento).First();
            var pedido = NuevoPedido(cliente, NuevaCuenta("f"), departamento, producto, new Producto { IdProducto = -1 });

            Assert.ThrowsAny<Exception>(() => PedidoManager.Instancia.Agregar(pedido));
            // A null state lists the customer's orders in any state.
            Assert.Empty(PedidoManager.Instancia.ListarPorIdCliente(cliente.IdCliente, null));
        }

        [Fact]
        public void ProvinciaSinDistritosSeEliminaTrasBorrarSusDistritos()
        {
            // The id is set by hand as 900000000 plus a hashed offset below 100000000, which stays
            // below int.MaxValue.
            var provincia = new Provincia { IdProvincia = 900000000 + Math.Abs(Marca.GetHashCode()) % 100000000, Departamento = PrimerDepartamento(), Nombre = "Provincia " + Marca, Estado = true };
            ProvinciaManager.Instancia.Agregar(provincia);
            // Districts are removed first; the province is then expected to delete and report
            // true.
            DistritoManager.Instancia.EliminarPorIdProvincia(provincia.IdProvincia);
            Assert.True(ProvinciaManager.Instancia.Eliminar(provincia.IdProvincia));
        }

        [Fact]
        public void ParametrosConCostoFraccionarioSeLeenIgualConComaDecimal()
        {
            // A per-run temporary folder, passed with a trailing separator as the manager's folder
            // argument.
            var carpeta = Path.Combine(Path.GetTempPath(), "parametros-" + Marca) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(carpeta);
            ParametroManager.Instancia.Guardar(carpeta, new ParametroCollection { new Parametro { IdParametro = "1", CantidadMinima = 1, CantidadMaxima = 5, CostoAdicional = 2.5m } });
            var cultura = Thread.CurrentThread.CurrentCulture;
            // es-ES writes decimals with a comma, so the 2.5 saved just before must still read
            // back as 2.5 under that culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
            try
            {
                Assert.Equal(2.5m, ParametroManager.Instancia.Listar(carpeta).Single().CostoAdicional);
            }
            finally
            {
                // Restores the thread culture and removes the folder even when the assertion
                // fails, so later tests run in the original culture.
                Thread.CurrentThread.CurrentCulture = cultura;
                Directory.Delete(carpeta, true);
            }
        }

        [Fact]
        public void SinFilaAfectadaLanzaSuMensaje()
        {
            // Id -1 matches no row; each call must throw with the message the manager uses when no
            // row is affected.
            Assert.Equal("Error al Eliminar Pedido.", Assert.ThrowsAny<Exception>(() => PedidoManager.Instancia.Eliminar(-1)).Message);
            Assert.Equal("Error al Modificar Estado de Pedido.", Assert.ThrowsAny<Exception>(() => PedidoManager.Instancia.ModificarEstado(-1, 1, "admin")).Message);
            Assert.Equal("Error al Agregar Banco.", Assert.ThrowsAny<Exception>(() => BancoManager.Instancia.Modificar(new Banco { IdBanco = -1, Nombre = "x", Cuentas = new CuentaCollection() })).Message);
        }
    }
}
