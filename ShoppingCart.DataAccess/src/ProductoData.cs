/*
 * Reads and writes product rows through stored procedures on BaseDatos. Every read maps the same
 * columns into a Producto, turning a NULL Descripcion, Icono or Imagen into null. It fills Linea
 * by calling LineaData.Instancia.Obtener with the row's IdLinea, which is one extra query per
 * product. Agregar returns the id that InsertProducto sets in its output parameter, while the
 * other writes return true or nothing. Each write is a single call without a transaction and
 * throws when it affects zero rows.
 */
#region

using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using ShoppingCart.Business.Entity;

#endregion

namespace ShoppingCart.DataAccess
{
	public class ProductoData : Singleton<ProductoData>
	{
        /// <summary>
        /// Built from the default configured database when the instance is created.
        /// </summary>
        private readonly Database BaseDatos = DatabaseFactory.CreateDatabase();

        /// <summary>
        /// Returns all products; an empty result gives an empty list. With N rows, N further Linea
        /// queries run while this reader is open.
        /// </summary>
        public IList<Producto> Listar()
        {
            var varCollection = new List<Producto>();
            var varDbCommand = BaseDatos.GetStoredProcCommand("SelectAllProducto");
				
            using (var varDataReader = BaseDatos.ExecuteReader(varDbCommand))
            {			  
                while (varDataReader.Read()) 
                {
                    // IdProducto, Nombre, Estado and IdLinea are read without a NULL check, so a
                    // NULL in any of them makes the reader throw.
                    varCollection.Add(new Producto
                    {
                        IdProducto = varDataReader.GetInt32(varDataReader.GetOrdinal("IdProducto")),
                        Nombre = varDataReader.GetString(varDataReader.GetOrdinal("Nombre")),
                        Descripcion = (varDataReader.IsDBNull(varDataReader.GetOrdinal("Descripcion"))) ? null : varDataReader.GetString(varDataReader.GetOrdinal("Descripcion")),
                        Icono = (varDataReader.IsDBNull(varDataReader.GetOrdinal("Icono"))) ? null : varDataReader.GetString(varDataReader.GetOrdinal("Icono")),
                        Imagen = (varDataReader.IsDBNull(varDataReader.GetOrdinal("Imagen"))) ? null : varDataReader.GetString(varDataReader.GetOrdinal("Imagen")),
                        Estado = varDataReader.GetBoolean(varDataReader.GetOrdinal("Estado")),
                        Linea = LineaData.Instancia.Obtener(varDataReader.GetInt32(varDataReader.GetOrdinal("IdLinea"))),
                    });
                }
            }
            varDbCommand.Dispose();
            return varCollection;		
        }

        /// <summary>
        /// Returns null if SelectProducto yields no row; if it yields several, the last one read is
        /// returned.
        /// </summary>
        public Producto Obtener(int idProducto)
        {
            Producto varProducto = null;
            var varDbCommand = BaseDatos.GetStoredProcCommand("SelectProducto");
            BaseDatos.AddInParameter(varDbCommand, "IdProducto", System.Data.DbType.Int32, idProducto);
				
            using (var varDataReader = BaseDatos.ExecuteReader(varDbCommand))
            {			  
                while (varDataReader.Read()) 
                {
                    varProducto = new Producto
                    {
                        IdProducto = varDataReader.GetInt32(varDataReader.GetOrdinal("IdProducto")),
                        Nombre = varDataReader.GetString(varDataReader.GetOrdinal("Nombre")),
                        Descripcion = (varDataReader.IsDBNull(varDataReader.GetOrdinal("Descripcion"))) ? null : varDataReader.GetString(varDataReader.GetOrdinal("Descripcion")),
                        Icono = (varDataReader.IsDBNull(varDataReader.GetOrdinal("Icono"))) ? null : varDataReader.GetString(varDataReader.GetOrdinal("Icono")),
                        Imagen = (varDataReader.IsDBNull(varDataReader.GetOrdinal("Imagen"))) ? null : varDataReader.GetString(varDataReader.GetOrdinal("Imagen")),
                        Estado = varDataReader.GetBoolean(varDataReader.GetOrdinal("Estado")),
                        Linea = LineaData.Instancia.Obtener(varDataReader.GetInt32(varDataReader.GetOrdinal("IdLinea"))),
                    };
                }
            }
            varDbCommand.Dispose();
            return varProducto;
        }

        /// <summary>
        /// producto.Linea must be set, because its IdLinea is sent. The new id comes back through
        /// the IdProducto output parameter after ExecuteNonQuery.
        /// </summary>
        public int Agregar(Producto producto)
        {
            var varDbCommand = BaseDatos.GetStoredProcCommand("InsertProducto");
            // Four bytes for the Int32 output that the procedure fills with the new product id.
            BaseDatos.AddOutParameter(varDbCommand, "IdProducto", System.Data.DbType.Int32, 4);
            BaseDatos.AddInParameter(varDbCommand, "Nombre", System.Data.DbType.String, producto.Nombre);
            BaseDatos.AddInParameter(varDbCommand, "Descripcion", System.Data.DbType.String, producto.Descripcion);
            BaseDatos.AddInParameter(varDbCommand, "IdLinea", System.Data.DbType.Int32, producto.Linea.IdLinea);
            BaseDatos.AddInParameter(varDbCommand, "Icono", System.Data.DbType.String, producto.Icono);
            BaseDatos.AddInParameter(varDbCommand, "Imagen", System.Data.DbType.String, producto.Imagen);
            BaseDatos.AddInParameter(varDbCommand, "Estado", System.Data.DbType.Boolean, producto.Estado);
            var registros = BaseDatos.ExecuteNonQuery(varDbCommand);
            if (registros == 0)
                throw new Exception("Error al Agregar Producto.");
            // Read only after the insert has run and its row count has been checked; the cast
            // expects the procedure to have set the value.
            var idProducto = (int)BaseDatos.GetParameterValue(varDbCommand, "IdProducto");
            varDbCommand.Dispose();
            return idProducto;
        }

        /// <summary>
        /// Rewrites every column of the product identified by IdProducto, including IdLinea, Icono,
        /// Imagen and Estado; throws when no row matches.
        /// </summary>
        public bool Modificar(Producto producto)
        {
            var varDbCommand = BaseDatos.GetStoredProcCommand("UpdateProducto");
            BaseDatos.AddInParameter(varDbCommand, "IdProducto", System.Data.DbType.Int32, producto.IdProducto);
            BaseDatos.AddInParameter(varDbCommand, "Nombre", System.Data.DbType.String, producto.Nombre);
            BaseDatos.AddInParameter(varDbCommand, "Descripcion", System.Data.DbType.String, producto.Descripcion);
            BaseDatos.AddInParameter(varDbCommand, "IdLinea", System.Data.DbType.Int32, producto.Linea.IdLinea);
            BaseDatos.AddInParameter(varDbCommand, "Icono", System.Data.DbType.String, producto.Icono);
            BaseDatos.AddInParameter(varDbCommand, "Imagen", System.Data.DbType.String, producto.Imagen);
            BaseDatos.AddInParameter(varDbCommand, "Estado", System.Data.DbType.Boolean, producto.Estado);
            var registros = BaseDatos.ExecuteNonQuery(varDbCommand);
            if (registros == 0)
                throw new Exception("Error al Modificar Producto.");
            varDbCommand.Dispose();
            return true;
        }

        /// <summary>
        /// Deletes one product by id; zero deleted rows, as happens for an unknown id, throws.
        /// </summary>
        public bool Eliminar(int idProducto)
        {
            var varDbCommand = BaseDatos.GetStoredProcCommand("DeleteProducto");
            BaseDatos.AddInParameter(varDbCommand, "IdProducto", System.Data.DbType.Int32, idProducto);
            var registros = BaseDatos.ExecuteNonQuery(varDbCommand);
            if (registros == 0)
                throw new Exception("Error al Eliminar Producto.");
            varDbCommand.Dispose();
            return true;
        }

        /// <summary>
        /// Deletes all products of a line in one call; a line without products affects zero rows
        /// and throws.
        /// </summary>
        public void EliminarPorIdLinea(int idLinea)
        {
            var varDbCommand = BaseDatos.GetStoredProcCommand("DeleteProductoByIdLinea");
            BaseDatos.AddInParameter(varDbCommand, "IdLinea", System.Data.DbType.Int32, idLinea);
            var registros = BaseDatos.ExecuteNonQuery(varDbCommand);
            if (registros == 0)
                throw new Exception("Error al Eliminar Producto.");
            varDbCommand.Dispose();
        }

        /// <summary>
        /// Uses the same mapping as Listar, limited to one line. Each product still loads its Linea
        /// with its own query, even though all of them share idLinea.
        /// </summary>
        public IList<Producto> ListarPorIdLinea(int idLinea)
        {
            var varCollection = new List<Producto>();
            var varDbCommand = BaseDatos.GetStoredProcCommand("SelectProductoByIdLinea");
            BaseDatos.AddInParameter(varDbCommand, "IdLinea", System.Data.DbType.Int32, idLinea);
				
            using (var varDataReader = BaseDatos.ExecuteReader(varDbCommand))
            {			  
                while (varDataReader.Read()) 
                {
                    varCollection.Add(new Producto
                    {
                        IdProducto = varDataReader.GetInt32(varDataReader.GetOrdinal("IdProducto")),
                        Nombre = varDataReader.GetString(varDataReader.GetOrdinal("Nombre")),
                        Descripcion = (varDataReader.IsDBNull(varDataReader.GetOrdinal("Descripcion"))) ? null : varDataReader.GetString(varDataReader.GetOrdinal("Descripcion")),
                        Icono = (varDataReader.IsDBNull(varDataReader.GetOrdinal("Icono"))) ? null : varDataReader.GetString(varDataReader.GetOrdinal("Icono")),
                        Imagen = (varDataReader.IsDBNull(varDataReader.GetOrdinal("Imagen"))) ? null : varDataReader.GetString(varDataReader.GetOrdinal("Imagen")),
                        Estado = varDataReader.GetBoolean(varDataReader.GetOrdinal("Estado")),
                        Linea = LineaData.Instancia.Obtener(varDataReader.GetInt32(varDataReader.GetOrdinal("IdLinea"))),
                    });
                }
            }
            varDbCommand.Dispose();
            return varCollection;
        }
	}
}
