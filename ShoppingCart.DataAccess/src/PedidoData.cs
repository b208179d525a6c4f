/*
 * Persists orders with their line items and optional shipping record through stored procedures,
 * and rebuilds orders from result rows. Reads map each row to a Pedido and resolve Cliente,
 * Departamento and Cuenta with one extra query each per row through the other data classes; only
 * Obtener also loads Envio and Detalle. Agregar and Modificar open their own connection and run
 * the order, detail and shipping commands in one transaction. They commit only when all of them
 * succeed, and otherwise roll back and rethrow. The remaining writes run a single command without
 * a transaction and throw when no row is affected.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ShoppingCart.Business.Entity;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;

namespace ShoppingCart.DataAccess
{
    /// <summary>
    /// The only state the class holds is the BaseDatos field, so each public method builds, runs
    /// and disposes its own commands.
    /// </summary>
    public class PedidoData : Singleton<PedidoData>
    {
        /// <summary>
        /// Created from the default database configuration at construction. The transactional
        /// methods ask it for a fresh connection, and the other methods let it execute commands
        /// directly.
        /// </summary>
        private readonly Database BaseDatos = DatabaseFactory.CreateDatabase();

        /// <summary>
        /// Returns null when SelectPedido yields no row; with several rows the last one wins. For a
        /// found order it runs five further lookups: client, department and account from the row's
        /// foreign keys, then shipping and line items keyed by the idPedido argument.
        /// </summary>
        public Pedido Obtener(int idPedido)
        {
            Pedido pedido = null;
            DbCommand cmd = BaseDatos.GetStoredProcCommand("SelectPedido");
            BaseDatos.AddInParameter(cmd, "IdPedido", DbType.Int32, idPedido);
            using (IDataReader rd = BaseDatos.ExecuteReader(cmd))
            {
                while (rd.Read())
                {
                    // Descripcion and Autorizador are the only columns checked for NULL, and a
                    // NULL there becomes a null string; a NULL in any other column makes its typed
                    // getter throw.
                    pedido = new Pedido()
                    {
                        IdPedido = rd.GetInt32(rd.GetOrdinal("IdPedido")),
                        Cliente = Singleton<ClienteData>.Instancia.Obtener(rd.GetInt32(rd.GetOrdinal("IdCliente"))),
                        Departamento = Singleton<DepartamentoData>.Instancia.Obtener(rd.GetInt32(rd.GetOrdinal("IdDepartamento"))),
                        Documento = rd.GetByte(rd.GetOrdinal("Documento")),
                        Fecha = rd.GetDateTime(rd.GetOrdinal("Fecha")),
                        Cuenta = Singleton<CuentaData>.Instancia.Obtener(rd.GetInt32(rd.GetOrdinal("IdCuenta"))),
                        NroOperacion = rd.GetString(rd.GetOrdinal("NroOperacion")),
                        FechaOperacion = rd.GetDateTime(rd.GetOrdinal("FechaOperacion")),
                        Descripcion = rd.IsDBNull(rd.GetOrdinal("Descripcion")) ? null : rd.GetString(rd.GetOrdinal("Descripcion")),
                        Estado = rd.GetByte(rd.GetOrdinal("Estado")),
                        Autorizador = rd.IsDBNull(rd.GetOrdinal("Autorizador")) ? null : rd.GetString(rd.GetOrdinal("Autorizador")),
                        Envio = Singleton<EnvioData>.Instancia.Obtener(idPedido),
                        Detalle = Singleton<DetallePedidoData>.Instancia.ListarPorIdPedido(idPedido)
                    };
                }
            }
            cmd.Dispose();
            return pedido;
        }

        /// <summary>
        /// Inserts the order, then each DetallePedido, then the Envio when present, and returns the
        /// key the database assigned. With three items and an Envio, InsertPedido runs once,
        /// InsertDetallePedido three times and InsertEnvio once. If the third detail insert fails,
        /// the order and the first two details are rolled back as well. Cliente, Departamento,
        /// Cuenta and Detalle are dereferenced without checks, so a null in any of them throws
        /// inside the try and is rolled back.
        /// </summary>
        public int Agregar(Pedido pedido)
        {


            // The connection is opened explicitly because BeginTransaction needs an open
            // connection. The using block closes it after the commit or the rollback.
            using (DbConnection cnx = BaseDatos.CreateConnection())
            {
                cnx.Open();
                using (DbTransaction trans = cnx.BeginTransaction())
                {
                    try
                    {
                        DbCommand cmdP = BaseDatos.GetStoredProcCommand("InsertPedido");
                        // Output parameter of size 4, matching Int32; the procedure fills it with
                        // the new key, which is read back after the insert.
                        BaseDatos.AddOutParameter(cmdP, "IdPedido", DbType.Int32, 4);
                        BaseDatos.AddInParameter(cmdP, "IdCliente", DbType.Int32, pedido.Cliente.IdCliente);
                        BaseDatos.AddInParameter(cmdP, "IdDepartamento", DbType.Int32, pedido.Departamento.IdDepartamento);
                        BaseDatos.AddInParameter(cmdP, "Documento", DbType.Byte, pedido.Documento);
                        BaseDatos.AddInParameter(cmdP, "Fecha", DbType.DateTime, pedido.Fecha);
                        BaseDatos.AddInParameter(cmdP, "IdCuenta", DbType.Int32, pedido.Cuenta.IdCuenta);
                        BaseDatos.AddInParameter(cmdP, "NroOperacion", DbType.String, pedido.NroOperacion);
                        BaseDatos.AddInParameter(cmdP, "FechaOperacion", DbType.DateTime, pedido.FechaOperacion);
                        BaseDatos.AddInParameter(cmdP, "Descripcion", DbType.String, pedido.Descripcion);
                        BaseDatos.AddInParameter(cmdP, "Estado", DbType.Byte, pedido.Estado);
                        BaseDatos.AddInParameter(cmdP, "Autorizador", DbType.String, pedido.Autorizador);
                        // Passing trans runs the command on the transaction's connection, so it
                        // joins the same unit of work as the detail and shipping inserts.
                        int fila = BaseDatos.ExecuteNonQuery(cmdP, trans);
                        
                        if (fila == 0) throw new Exception("Error al Agregar Pedido.");

                        // Unboxing assumes the procedure set the output; a DBNull here throws
                        // InvalidCastException, which the catch turns into a rollback.
                        int idPedidoNuevo = (Int32)BaseDatos.GetParameterValue(cmdP, "IdPedido");


                        // The detail command and its parameters are declared once without values.
                        // Each loop pass only replaces the values, so one command serves every
                        // item.
                        DbCommand cmdPD = BaseDatos.GetStoredProcCommand("InsertDetallePedido");
                        BaseDatos.AddInParameter(cmdPD, "IdPedido", DbType.Int32);
                        BaseDatos.AddInParameter(cmdPD, "IdProducto", DbType.Int32);
                        BaseDatos.AddInParameter(cmdPD, "Cantidad", DbType.Int32);
                        BaseDatos.AddInParameter(cmdPD, "Precio", DbType.Currency);
                        BaseDatos.AddInParameter(cmdPD, "Descuento", DbType.Decimal);

                        // An empty Detalle stores an order with no lines. Each item needs a
                        // non-null Producto, but only its IdProducto is sent; the price and the
                        // discount come from the item itself.
                        foreach (DetallePedido item in pedido.Detalle)
                        {
                            BaseDatos.SetParameterValue(cmdPD, "IdPedido", idPedidoNuevo);
                            BaseDatos.SetParameterValue(cmdPD, "IdProducto", item.Producto.IdProducto);
                            BaseDatos.SetParameterValue(cmdPD, "Cantidad", item.Cantidad);
                            BaseDatos.SetParameterValue(cmdPD, "Precio", item.Precio);
                            BaseDatos.SetParameterValue(cmdPD, "Descuento", item.Descuento);
                            fila = BaseDatos.ExecuteNonQuery(cmdPD, trans);

                            if (fila == 0) throw new Exception("Error al Agregar DetallePedido.");
                        }


                        // A null Envio skips shipping. When it is present, its Distrito must be
                        // non-null, and the row is keyed by the newly generated order id.
                        if (pedido.Envio != null)
                        {
                            DbCommand cmdE = BaseDatos.GetStoredProcCommand("InsertEnvio");
                            BaseDatos.AddInParameter(cmdE, "IdPedido", DbType.Int32, idPedidoNuevo);
                            BaseDatos.AddInParameter(cmdE, "CostoTotal", DbType.Currency, pedido.Envio.CostoTotal);
                            BaseDatos.AddInParameter(cmdE, "CostoDistrito", DbType.Currency, pedido.Envio.CostoDistrito);
                            BaseDatos.AddInParameter(cmdE, "CostoAdicional", DbType.Currency, pedido.Envio.CostoAdicional);
                            BaseDatos.AddInParameter(cmdE, "FechaEnvio", DbType.DateTime, pedido.Envio.FechaEnvio);
                            BaseDatos.AddInParameter(cmdE, "IdDistrito", DbType.Int32, pedido.Envio.Distrito.IdDistrito);
                            BaseDatos.AddInParameter(cmdE, "Direccion", DbType.String, pedido.Envio.Direccion);
                            BaseDatos.AddInParameter(cmdE, "Comentario", DbType.String, pedido.Envio.Comentario);
                            BaseDatos.AddInParameter(cmdE, "Estado", DbType.Byte, pedido.Envio.Estado);
                            fila = BaseDatos.ExecuteNonQuery(cmdE, trans);
                            if (fila == 0) throw new Exception("Error al Agregar Envio.");


                        }

                        // Reached only when every insert reported at least one affected row; the
                        // commands are disposed after the commit.
                        trans.Commit();
                        cmdP.Dispose();
                        cmdPD.Dispose();

                        return idPedidoNuevo;
                    }
                    catch (Exception)
                    {
                        // Any exception, including the explicit zero-row ones, undoes all inserts
                        // of this call; the bare throw keeps the original stack trace.
                        trans.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites an existing order in one transaction. It updates the order row, replaces all of
        /// its line items, and then inserts, updates or deletes its shipping row to match
        /// pedido.Envio. Returns true on commit; any failure rolls back and rethrows, so false is
        /// never returned.
        /// </summary>
        public bool Modificar(Pedido pedido)
        {
            using (DbConnection cnx = BaseDatos.CreateConnection())
            {
                cnx.Open();
                using (DbTransaction trans = cnx.BeginTransaction())
                {
                    try
                    {
                        DbCommand cmdP = BaseDatos.GetStoredProcCommand("UpdatePedido");
                        BaseDatos.AddInParameter(cmdP, "IdPedido", DbType.Int32, pedido.IdPedido);
                        BaseDatos.AddInParameter(cmdP, "IdCliente", DbType.Int32, pedido.Cliente.IdCliente);
                        BaseDatos.AddInParameter(cmdP, "IdDepartamento", DbType.Int32, pedido.Departamento.IdDepartamento);
                        BaseDatos.AddInParameter(cmdP, "Documento", DbType.Byte, pedido.Documento);
                        BaseDatos.AddInParameter(cmdP, "Fecha", DbType.DateTime, pedido.Fecha);
                        BaseDatos.AddInParameter(cmdP, "IdCuenta", DbType.Int32, pedido.Cuenta.IdCuenta);
                        BaseDatos.AddInParameter(cmdP, "NroOperacion", DbType.String, pedido.NroOperacion);
                        BaseDatos.AddInParameter(cmdP, "FechaOperacion", DbType.DateTime, pedido.FechaOperacion);
                        BaseDatos.AddInParameter(cmdP, "Descripcion", DbType.String, pedido.Descripcion);
                        BaseDatos.AddInParameter(cmdP, "Estado", DbType.Byte, pedido.Estado);
                        BaseDatos.AddInParameter(cmdP, "Autorizador", DbType.String, pedido.Autorizador);
                        int fila = BaseDatos.ExecuteNonQuery(cmdP, trans);

                        if (fila == 0) throw new Exception("Error al Modificar Pedido.");


                        // Line items are replaced as a whole: every existing row for the order is
                        // deleted, then pedido.Detalle is inserted again. An item dropped from the
                        // list disappears, and an empty list leaves the order with no lines. The
                        // row count of the delete is not checked.
                        DbCommand cmdPD;
                        cmdPD = BaseDatos.GetStoredProcCommand("DeleteDetallePedidoByIdPedido");
                        BaseDatos.AddInParameter(cmdPD, "IdPedido", DbType.Int32, pedido.IdPedido);
                        // An order that had no line items deletes nothing here.
                        BaseDatos.ExecuteNonQuery(cmdPD, trans);
                        
                        // From here cmdPD refers to the insert command, which is prepared once and
                        // reused for each item as in Agregar.
                        cmdPD = BaseDatos.GetStoredProcCommand("InsertDetallePedido");
                        BaseDatos.AddInParameter(cmdPD, "IdPedido", DbType.Int32);
                        BaseDatos.AddInParameter(cmdPD, "IdProducto", DbType.Int32);
                        BaseDatos.AddInParameter(cmdPD, "Cantidad", DbType.Int32);
                        BaseDatos.AddInParameter(cmdPD, "Precio", DbType.Currency);
                        BaseDatos.AddInParameter(cmdPD, "Descuento", DbType.Decimal);

                        foreach (DetallePedido item in pedido.Detalle)
                        {
                            // Items are bound to the existing pedido.IdPedido instead of a
                            // generated key.
                            BaseDatos.SetParameterValue(cmdPD, "IdPedido", pedido.IdPedido);
                            BaseDatos.SetParameterValue(cmdPD, "IdProducto", item.Producto.IdProducto);
                            BaseDatos.SetParameterValue(cmdPD, "Cantidad", item.Cantidad);
                            BaseDatos.SetParameterValue(cmdPD, "Precio", item.Precio);
                            BaseDatos.SetParameterValue(cmdPD, "Descuento", item.Descuento);
                            fila = BaseDatos.ExecuteNonQuery(cmdPD, trans);

                            if (fila == 0) throw new Exception("Error al Agregar DetallePedido.");
                        }


                        DbCommand cmdE;
                        // When pedido.Envio is set, its Pedido reference picks the procedure: a
                        // null Pedido leads to InsertEnvio and any other value to UpdateEnvio.
                        // Distrito must be non-null on both paths.
                        if (pedido.Envio != null)
                        {
                            if (pedido.Envio.Pedido == null)
                            {
                                cmdE = BaseDatos.GetStoredProcCommand("InsertEnvio");
                                BaseDatos.AddInParameter(cmdE, "IdPedido", DbType.Int32, pedido.IdPedido);
                                BaseDatos.AddInParameter(cmdE, "CostoTotal", DbType.Currency, pedido.Envio.CostoTotal);
                                BaseDatos.AddInParameter(cmdE, "CostoDistrito", DbType.Currency, pedido.Envio.CostoDistrito);
                                BaseDatos.AddInParameter(cmdE, "CostoAdicional", DbType.Currency, pedido.Envio.CostoAdicional);
                                BaseDatos.AddInParameter(cmdE, "FechaEnvio", DbType.DateTime, pedido.Envio.FechaEnvio);
                                BaseDatos.AddInParameter(cmdE, "IdDistrito", DbType.Int32, pedido.Envio.Distrito.IdDistrito);
                                BaseDatos.AddInParameter(cmdE, "Direccion", DbType.String, pedido.Envio.Direccion);
                                BaseDatos.AddInParameter(cmdE, "Comentario", DbType.String, pedido.Envio.Comentario);
                                BaseDatos.AddInParameter(cmdE, "Estado", DbType.Byte, pedido.Envio.Estado);
                                fila = BaseDatos.ExecuteNonQuery(cmdE, trans);
                                if (fila == 0) throw new Exception("Error al Agregar Envio.");
                            }
                            else
                            {
                                // Keyed by pedido.IdPedido. If the order has no shipping row yet,
                                // zero rows are affected, which throws and rolls back the whole
                                // modification, detail rewrite included.
                                cmdE = BaseDatos.GetStoredProcCommand("UpdateEnvio");
                                BaseDatos.AddInParameter(cmdE, "IdPedido", DbType.Int32, pedido.IdPedido);
                                BaseDatos.AddInParameter(cmdE, "CostoTotal", DbType.Currency, pedido.Envio.CostoTotal);
                                BaseDatos.AddInParameter(cmdE, "CostoDistrito", DbType.Currency, pedido.Envio.CostoDistrito);
                                BaseDatos.AddInParameter(cmdE, "CostoAdicional", DbType.Currency, pedido.Envio.CostoAdicional);
                                BaseDatos.AddInParameter(cmdE, "FechaEnvio", DbType.DateTime, pedido.Envio.FechaEnvio);
                                BaseDatos.AddInParameter(cmdE, "IdDistrito", DbType.Int32, pedido.Envio.Distrito.IdDistrito);
                                BaseDatos.AddInParameter(cmdE, "Direccion", DbType.String, pedido.Envio.Direccion);
                                BaseDatos.AddInParameter(cmdE, "Comentario", DbType.String, pedido.Envio.Comentario);
                                BaseDatos.AddInParameter(cmdE, "Estado", DbType.Byte, pedido.Envio.Estado);
                                fila = BaseDatos.ExecuteNonQuery(cmdE, trans);
                                if (fila == 0) throw new Exception("Error al Modificar Envio.");
                            }
                        }
                        else
                        {
                            // With no Envio the shipping row is deleted, if the order had one.
                            cmdE = BaseDatos.GetStoredProcCommand("DeleteEnvio");
                            BaseDatos.AddInParameter(cmdE, "IdPedido", DbType.Int32, pedido.IdPedido);
                            BaseDatos.ExecuteNonQuery(cmdE, trans);
                        }


                        // Reached only after the order update, the detail rewrite and the shipping
                        // step have all completed, so either all three apply or none of them does.
                        trans.Commit();
                        cmdP.Dispose();
                        cmdPD.Dispose();

                        return true;
                    }
                    catch (Exception)
                    {
                        // The rollback also restores the deleted details, so a failed reinsert
                        // never leaves the order without its previous lines.
                        trans.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Changes only the order's state and authorizer, outside any transaction and without
        /// touching details or shipping. Throws when no order has idPedido.
        /// </summary>
        public void ModificarEstado(int idPedido, byte estado, string autorizador)
        {
            DbCommand cmdPE = BaseDatos.GetStoredProcCommand("UpdateEstadoPedido");
            BaseDatos.AddInParameter(cmdPE, "IdPedido", DbType.Int32, idPedido);
            BaseDatos.AddInParameter(cmdPE, "Estado", DbType.Byte, estado);
            BaseDatos.AddInParameter(cmdPE, "Autorizador", DbType.String, autorizador);
            int fila = BaseDatos.ExecuteNonQuery(cmdPE);

            if (fila == 0) throw new Exception("Error al Modificar Estado de Pedido.");
            cmdPE.Dispose();
        }

        /// <summary>
        /// Deletes one order with a single command outside any transaction; DeletePedido alone
        /// determines what happens to its details and shipping. Deleting an id that does not exist
        /// throws.
        /// </summary>
        public bool Eliminar(int idPedido)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("DeletePedido");
            BaseDatos.AddInParameter(cmd, "IdPedido", DbType.Int32, idPedido);
            int fila = BaseDatos.ExecuteNonQuery(cmd);

            if (fila == 0) throw new Exception("Error al Eliminar Pedido.");
            cmd.Dispose();
            return true;
        }

        /// <summary>
        /// Zero affected rows throws, so calling this for a client with no orders raises an
        /// exception; callers must expect that case.
        /// </summary>
        public void EliminarPorIdCliente(int idCliente)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("DeletePedidoByIdCliente");
            BaseDatos.AddInParameter(cmd, "IdCliente", DbType.Int32, idCliente);
            int fila = BaseDatos.ExecuteNonQuery(cmd);

            if (fila == 0) throw new Exception("Error al Eliminar Pedido.");
            cmd.Dispose();
        }

        /// <summary>
        /// Same rule per department: at least one order must be deleted, or the method throws.
        /// </summary>
        public void EliminarPorIdDepartamento(int idDepartamento)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("DeletePedidoByIdDepartamento");
            BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32, idDepartamento);
            int fila = BaseDatos.ExecuteNonQuery(cmd);

            if (fila == 0) throw new Exception("Error al Eliminar Pedido.");
            cmd.Dispose();
        }


        /// <summary>
        /// Envio and Detalle are not set here. With N matching rows this makes 3N extra Obtener
        /// calls, and no match gives an empty list.
        /// </summary>
        public IList<Pedido> ListarPorIdCliente(int idCliente)
        {
            IList<Pedido> lista = new List<Pedido>();
            DbCommand cmd = BaseDatos.GetStoredProcCommand("SelectPedidoByIdCliente");
            BaseDatos.AddInParameter(cmd, "IdCliente", DbType.Int32, idCliente);
            using (IDataReader rd = BaseDatos.ExecuteReader(cmd))
            {
                while (rd.Read())
                {
                    // Same null handling as Obtener: only Descripcion and Autorizador may be NULL.
                    lista.Add(new Pedido()
                    {
                        IdPedido = rd.GetInt32(rd.GetOrdinal("IdPedido")),
                        Cliente = Singleton<ClienteData>.Instancia.Obtener(rd.GetInt32(rd.GetOrdinal("IdCliente"))),
                        Departamento = Singleton<DepartamentoData>.Instancia.Obtener(rd.GetInt32(rd.GetOrdinal("IdDepartamento"))),
                        Documento = rd.GetByte(rd.GetOrdinal("Documento")),
                        Fecha = rd.GetDateTime(rd.GetOrdinal("Fecha")),
                        Cuenta = Singleton<CuentaData>.Instancia.Obtener(rd.GetInt32(rd.GetOrdinal("IdCuenta"))),
                        NroOperacion = rd.GetString(rd.GetOrdinal("NroOperacion")),
                        FechaOperacion = rd.GetDateTime(rd.GetOrdinal("FechaOperacion")),
                        Descripcion = rd.IsDBNull(rd.GetOrdinal("Descripcion")) ? null : rd.GetString(rd.GetOrdinal("Descripcion")),
                        Estado = rd.GetByte(rd.GetOrdinal("Estado")),
                        Autorizador = rd.IsDBNull(rd.GetOrdinal("Autorizador")) ? null : rd.GetString(rd.GetOrdinal("Autorizador"))
                    });
                }
            }
            cmd.Dispose();
            return lista;
        }


        /// <summary>
        /// Uses the same mapping and per-row lookups as ListarPorIdCliente, filtered by department.
        /// </summary>
        public IList<Pedido> ListarPorIdDepartamento(int idDepartamento)
        {
            IList<Pedido> lista = new List<Pedido>();
            DbCommand cmd = BaseDatos.GetStoredProcCommand("SelectPedidoByIdDepartamento");
            BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32, idDepartamento);
            using (IDataReader rd = BaseDatos.ExecuteReader(cmd))
            {
                while (rd.Read())
                {
                    lista.Add(new Pedido()
                    {
                        IdPedido = rd.GetInt32(rd.GetOrdinal("IdPedido")),
                        Cliente = Singleton<ClienteData>.Instancia.Obtener(rd.GetInt32(rd.GetOrdinal("IdCliente"))),
                        Departamento = Singleton<DepartamentoData>.Instancia.Obtener(rd.GetInt32(rd.GetOrdinal("IdDepartamento"))),
                        Documento = rd.GetByte(rd.GetOrdinal("Documento")),
                        Fecha = rd.GetDateTime(rd.GetOrdinal("Fecha")),
                        Cuenta = Singleton<CuentaData>.Instancia.Obtener(rd.GetInt32(rd.GetOrdinal("IdCuenta"))),
                        NroOperacion = rd.GetString(rd.GetOrdinal("NroOperacion")),
                        FechaOperacion = rd.GetDateTime(rd.GetOrdinal("FechaOperacion")),
                        Descripcion = rd.IsDBNull(rd.GetOrdinal("Descripcion")) ? null : rd.GetString(rd.GetOrdinal("Descripcion")),
                        Estado = rd.GetByte(rd.GetOrdinal("Estado")),
                        Autorizador = rd.IsDBNull(rd.GetOrdinal("Autorizador")) ? null : rd.GetString(rd.GetOrdinal("Autorizador"))
                    });
                }
            }
            cmd.Dispose();
            return lista;
        }

        /// <summary>
        /// Passes department, client and state to SearchPedido unchanged, so the procedure defines
        /// how each filter applies. Rows are mapped as in ListarPorIdCliente.
        /// </summary>
        public IList<Pedido> Buscar(int idDepartamento, int idCliente, byte estado)
        {
            IList<Pedido> lista = new List<Pedido>();
            DbCommand cmd = BaseDatos.GetStoredProcCommand("SearchPedido");
            BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32, idDepartamento);
            BaseDatos.AddInParameter(cmd, "IdCliente", DbType.Int32, idCliente);
            BaseDatos.AddInParameter(cmd, "Estado", DbType.Byte, estado);
            using (IDataReader rd = BaseDatos.ExecuteReader(cmd))
            {
                while (rd.Read())
                {
                    lista.Add(new Pedido()
                    {
                        IdPedido = rd.GetInt32(rd.GetOrdinal("IdPedido")),
                        Cliente = Singleton<ClienteData>.Instancia.Obtener(rd.GetInt32(rd.GetOrdinal("IdCliente"))),
                        Departamento = Singleton<DepartamentoData>.Instancia.Obtener(rd.GetInt32(rd.GetOrdinal("IdDepartamento"))),
                        Documento = rd.GetByte(rd.GetOrdinal("Documento")),
                        Fecha = rd.GetDateTime(rd.GetOrdinal("Fecha")),
                        Cuenta = Singleton<CuentaData>.Instancia.Obtener(rd.GetInt32(rd.GetOrdinal("IdCuenta"))),
                        NroOperacion = rd.GetString(rd.GetOrdinal("NroOperacion")),
                        FechaOperacion = rd.GetDateTime(rd.GetOrdinal("FechaOperacion")),
                        Descripcion = rd.IsDBNull(rd.GetOrdinal("Descripcion")) ? null : rd.GetString(rd.GetOrdinal("Descripcion")),
                        Estado = rd.GetByte(rd.GetOrdinal("Estado")),
                        Autorizador = rd.IsDBNull(rd.GetOrdinal("Autorizador")) ? null : rd.GetString(rd.GetOrdinal("Autorizador"))
                    });
                }
            }
            cmd.Dispose();
            return lista;
        }

        /// <summary>
        /// Delegates to ListarPorIdCliente with idCliente, so the result is that client's order
        /// list, mapped the same way.
        /// </summary>
        public IList<Pedido> Reporte(int idDepartamento, int idCliente, byte estado, string fechaMin, string fechaMax, int top)
        {
            return ListarPorIdCliente(idCliente);
        }

    }
}
