/*
 * Stores price, stock and an active flag for each product and department pair. The values are read
 * back either as PrecioStock entries or as Producto objects that carry the per-department figures.
 * Single-row operations each run one stored procedure on the shared Database field and treat a
 * zero affected-row count as an error. The collection overload of Agregar instead opens its own
 * connection and transaction, so a batch of inserts either commits together or is rolled back.
 * Reads fill related objects by calling ProductoData, DepartamentoData and LineaData for each row,
 * so the extra queries grow with the size of each list.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Collections;

namespace ShoppingCart.DataAccess
{
    public class ProductoDepartamentoData : Singleton<ProductoDepartamentoData>
    {
        /// <summary>
        /// The default configured database, created once per instance and shared by all methods.
        /// </summary>
        private readonly Database BaseDatos = DatabaseFactory.CreateDatabase();

        /// <summary>
        /// The pair (idProducto, idDepartamento) is the key. Returns null when no row matches, and
        /// with several rows the last one wins. Producto and Departamento come from separate
        /// lookups that use the arguments, not the row.
        /// </summary>
        public PrecioStock Obtener(Int32 idProducto, Int32 idDepartamento)
        {
            PrecioStock productoDepartamento = null;
            DbCommand cmd = BaseDatos.GetStoredProcCommand("SelectProductoDepartamento");

            BaseDatos.AddInParameter(cmd, "IdProducto", DbType.Int32, idProducto);
            BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32, idDepartamento);

            using (IDataReader reader = BaseDatos.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    productoDepartamento = new PrecioStock();
                    productoDepartamento.Producto = ProductoData.Instancia.Obtener(idProducto);
                    productoDepartamento.Departamento = DepartamentoData.Instancia.Obtener(idDepartamento);
                    productoDepartamento.Stock = reader.GetInt32(reader.GetOrdinal("Stock"));
                    productoDepartamento.Precio = reader.GetDecimal(reader.GetOrdinal("Precio"));
                    productoDepartamento.Estado = reader.GetBoolean(reader.GetOrdinal("Estado"));
                }
            }
            cmd.Dispose();
            return productoDepartamento;
        }

        /// <summary>
        /// Reads the ids off Producto and Departamento, so both must be set. Returns 1 after a
        /// nonzero row count; zero rows throws.
        /// </summary>
        public Int32 Agregar(PrecioStock precioStock)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("InsertProductoDepartamento");

            BaseDatos.AddInParameter(cmd, "IdProducto", DbType.Int32, precioStock.Producto.IdProducto);
            BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32, precioStock.Departamento.IdDepartamento);
            BaseDatos.AddInParameter(cmd, "Stock", DbType.Int32, precioStock.Stock);
            BaseDatos.AddInParameter(cmd, "Precio", DbType.Currency, precioStock.Precio);
            BaseDatos.AddInParameter(cmd, "Estado", DbType.Boolean, precioStock.Estado);

            Int32 registros = BaseDatos.ExecuteNonQuery(cmd);

            if (registros == 0)
                throw new Exception("Error al Agregar ProductoDepartamento.");

            cmd.Dispose();

            return 1;
        }

        /// <summary>
        /// Runs all inserts on one connection inside one transaction. For example, with three items
        /// where the second insert affects zero rows, the exception rolls back the first insert and
        /// is rethrown, so nothing is stored. An empty collection commits an empty transaction and
        /// still returns 1.
        /// </summary>
        public Int32 Agregar(PrecioStockCollection coleccion)
        {
            using (DbConnection cn = BaseDatos.CreateConnection())
            {
                cn.Open();
                using (DbTransaction tran = cn.BeginTransaction())
                {
                    try
                    {
                        // One command is built once and reused. Its parameters are declared here
                        // without values and filled in for each item in the loop.
                        DbCommand cmd = BaseDatos.GetStoredProcCommand("InsertProductoDepartamento");

                        BaseDatos.AddInParameter(cmd, "IdProducto", DbType.Int32);
                        BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32);
                        BaseDatos.AddInParameter(cmd, "Stock", DbType.Int32);
                        BaseDatos.AddInParameter(cmd, "Precio", DbType.Currency);
                        BaseDatos.AddInParameter(cmd, "Estado", DbType.Boolean);

                        foreach (PrecioStock item in coleccion)
                        {
                            BaseDatos.SetParameterValue(cmd, "IdProducto", item.Producto.IdProducto);
                            BaseDatos.SetParameterValue(cmd, "IdDepartamento", item.Departamento.IdDepartamento);
                            BaseDatos.SetParameterValue(cmd, "Stock", item.Stock);
                            BaseDatos.SetParameterValue(cmd, "Precio", item.Precio);
                            BaseDatos.SetParameterValue(cmd, "Estado", item.Estado);

                            // Passing the transaction makes the call run on this method's
                            // connection. Without it, the insert would run outside the transaction
                            // and would survive a rollback.
                            Int32 registros = BaseDatos.ExecuteNonQuery(cmd, tran);

                            if (registros == 0)
                                throw new Exception("Error al Agregar ProductoDepartamento.");
                        }

                        tran.Commit();
                        cmd.Dispose();

                        return 1;
                    }
                    catch (Exception)
                    {
                        // The rollback undoes every insert made so far in this batch, then the
                        // original exception continues to the caller.
                        tran.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the row identified by the product and department ids and overwrites the other
        /// three values. Zero affected rows throws, so the method only ever returns true.
        /// </summary>
        public Boolean Modificar(PrecioStock productoDepartamento)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("UpdateProductoDepartamento");

            BaseDatos.AddInParameter(cmd, "IdProducto", DbType.Int32, productoDepartamento.Producto.IdProducto);
            BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32, productoDepartamento.Departamento.IdDepartamento);
            BaseDatos.AddInParameter(cmd, "Stock", DbType.Int32, productoDepartamento.Stock);
            BaseDatos.AddInParameter(cmd, "Precio", DbType.Currency, productoDepartamento.Precio);
            BaseDatos.AddInParameter(cmd, "Estado", DbType.Boolean, productoDepartamento.Estado);

            Int32 registros = BaseDatos.ExecuteNonQuery(cmd);

            if (registros == 0)
                throw new Exception("Error al Modificar ProductoDepartamento.");

            cmd.Dispose();

            return true;
        }

        /// <summary>
        /// Deletes one pair. A pair that does not exist raises an exception rather than returning
        /// false.
        /// </summary>
        public Boolean Eliminar(Int32 idProducto, Int32 idDepartamento)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("DeleteProductoDepartamento");

            BaseDatos.AddInParameter(cmd, "IdProducto", DbType.Int32, idProducto);
            BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32, idDepartamento);

            Int32 registros = BaseDatos.ExecuteNonQuery(cmd);

            if (registros == 0)
                throw new Exception("Error al Eliminar ProductoDepartamento.");

            cmd.Dispose();

            return true;
        }

        /// <summary>
        /// Removes every product entry for one department. Because zero deleted rows throws,
        /// calling this for a department with no entries fails, so callers clearing a department
        /// must expect or avoid that case.
        /// </summary>
        public void EliminarPorIdDepartamento(Int32 idDepartamento)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("DeleteProductoDepartamentoByIdDepartamento");

            BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32, idDepartamento);

            Int32 registros = BaseDatos.ExecuteNonQuery(cmd);

            if (registros == 0)
                throw new Exception("Error al Eliminar ProductoDepartamento.");

            cmd.Dispose();
        }

        /// <summary>
        /// Follows the same rule per product: a product with no department entries makes this
        /// throw.
        /// </summary>
        public void EliminarPorIdProducto(Int32 idProducto)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("DeleteProductoDepartamentoByIdProducto");

            BaseDatos.AddInParameter(cmd, "IdProducto", DbType.Int32, idProducto);

            Int32 registros = BaseDatos.ExecuteNonQuery(cmd);

            if (registros == 0)
                throw new Exception("Error al Eliminar ProductoDepartamento.");

            cmd.Dispose();
        }

        /// <summary>
        /// Returns products, not PrecioStock entries. Each Producto takes Stock, Precio and Estado
        /// from the pair row, so these are the department's values. The line is loaded for each row
        /// through LineaData, and an empty result gives an empty collection.
        /// </summary>
        public ProductoCollection ListarPorIdDepartamento(Int32 idDepartamento)
        {
            ProductoCollection lista = new ProductoCollection();
            DbCommand cmd = BaseDatos.GetStoredProcCommand("SelectProductoDepartamentoByIdDepartamento");

            BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32, idDepartamento);

            using (IDataReader reader = BaseDatos.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    lista.Add(new Producto {
                        IdProducto = reader.GetInt32(reader.GetOrdinal("IdProducto")),
                        Nombre = reader.GetString(reader.GetOrdinal("Nombre")),
                        Descripcion = reader.IsDBNull(reader.GetOrdinal("Descripcion")) ? null : reader.GetString(reader.GetOrdinal("Descripcion")),
                        Icono = reader.IsDBNull(reader.GetOrdinal("Icono")) ? null : reader.GetString(reader.GetOrdinal("Icono")),
                        Imagen = reader.IsDBNull(reader.GetOrdinal("Imagen")) ? null : reader.GetString(reader.GetOrdinal("Imagen")),
                        Stock = reader.GetInt32(reader.GetOrdinal("Stock")),
                        Precio = reader.GetDecimal(reader.GetOrdinal("Precio")),
                        Estado = reader.GetBoolean(reader.GetOrdinal("Estado")),
                        Linea = LineaData.Instancia.Obtener(reader.GetInt32(reader.GetOrdinal("IdLinea")))
                    });
                }
            }
            cmd.Dispose();
            return lista;
        }

        /// <summary>
        /// Each entry fetches the same product again and fetches the department twice, once for
        /// Departamento and once for IdDepartamento. IdDepartamento is read off the looked-up
        /// object, so a null lookup result would throw here. An empty result gives an empty
        /// collection.
        /// </summary>
        public PrecioStockCollection ListarPorIdProducto(Int32 idProducto)
        {
            PrecioStockCollection lista = new PrecioStockCollection();
            DbCommand cmd = BaseDatos.GetStoredProcCommand("SelectProductoDepartamentoByIdProducto");

            BaseDatos.AddInParameter(cmd, "IdProducto", DbType.Int32, idProducto);

            using (IDataReader reader = BaseDatos.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    lista.Add(new PrecioStock
                    {
                        Producto = ProductoData.Instancia.Obtener(idProducto),
                        Departamento = DepartamentoData.Instancia.Obtener(reader.GetInt32(reader.GetOrdinal("IdDepartamento"))),
                        Stock = reader.GetInt32(reader.GetOrdinal("Stock")),
                        Precio = reader.GetDecimal(reader.GetOrdinal("Precio")),
                        Estado = reader.GetBoolean(reader.GetOrdinal("Estado")),
                        IdDepartamento = DepartamentoData.Instancia.Obtener(reader.GetInt32(reader.GetOrdinal("IdDepartamento"))).IdDepartamento
                    });
                }
            }
            cmd.Dispose();
            return lista;
        }
    }
}
