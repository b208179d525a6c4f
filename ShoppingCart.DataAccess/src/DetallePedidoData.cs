/*
 * Reads and writes order detail rows, keyed by order id and product id together, through stored
 * procedures on BaseDatos. Reads map each row into a DetallePedido and fill related objects by
 * calling ProductoData.Instancia.Obtener or PedidoData.Instancia.Obtener once per row, while the
 * reader is still open. Writes run single statements without a transaction and throw when no row
 * is affected.
 */
#region
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Collections;

#endregion

namespace ShoppingCart.DataAccess
{
	public class DetallePedidoData : Singleton<DetallePedidoData>
	{
        /// <summary>
        /// Uses the default configured database from DatabaseFactory, created once per instance of
        /// this class.
        /// </summary>
        private readonly Database BaseDatos = DatabaseFactory.CreateDatabase();
	      
		/// <summary>
		/// Returns null when no row matches the pair; if several rows match, the last one read
		/// wins. Producto and Pedido are fetched by the passed ids, each with its own query, for
		/// every row read.
		/// </summary>
		public DetallePedido Obtener(int idPedido,int idProducto)
		{
			DetallePedido varDetallePedido = null;
			var varDbCommand = BaseDatos.GetStoredProcCommand("SelectDetallePedido");
			BaseDatos.AddInParameter(varDbCommand, "IdPedido",System.Data.DbType.Int32, idPedido);
			BaseDatos.AddInParameter(varDbCommand, "IdProducto",System.Data.DbType.Int32, idProducto);
				
			using (var varDataReader = BaseDatos.ExecuteReader(varDbCommand))
			{			  
				while(varDataReader.Read()) 
				{
                    // A NULL Descuento reads as 0 instead of failing; Cantidad and Precio are read
                    // without a NULL check.
                    varDetallePedido = new DetallePedido
                    {
                        Cantidad = varDataReader.GetInt32(varDataReader.GetOrdinal("Cantidad")),
                        Precio = varDataReader.GetDecimal(varDataReader.GetOrdinal("Precio")),
                        Descuento = (varDataReader.IsDBNull(varDataReader.GetOrdinal("Descuento"))) ? 0 : varDataReader.GetDecimal(varDataReader.GetOrdinal("Descuento")),      
                        Producto = ProductoData.Instancia.Obtener(idProducto),
                        Pedido = PedidoData.Instancia.Obtener(idPedido) 
                    };
				}
			}
			varDbCommand.Dispose();
			return varDetallePedido;
		}

		/// <summary>
		/// Both Pedido and Producto must be set, because their ids form the key. The method returns
		/// 1 on every success, whatever the inserted row is.
		/// </summary>
		public int Agregar(DetallePedido detallePedido)
		{
			var varDbCommand = BaseDatos.GetStoredProcCommand("InsertDetallePedido");
			BaseDatos.AddInParameter(varDbCommand, "IdPedido",System.Data.DbType.Int32,  detallePedido.Pedido.IdPedido);
			BaseDatos.AddInParameter(varDbCommand, "IdProducto",System.Data.DbType.Int32,  detallePedido.Producto.IdProducto);
			BaseDatos.AddInParameter(varDbCommand, "Cantidad",System.Data.DbType.Int32,  detallePedido.Cantidad);
			// Precio is sent as Currency, while Descuento is sent as Decimal.
			BaseDatos.AddInParameter(varDbCommand, "Precio",System.Data.DbType.Currency,  detallePedido.Precio);
			BaseDatos.AddInParameter(varDbCommand, "Descuento",System.Data.DbType.Decimal,  detallePedido.Descuento);
			var registros = BaseDatos.ExecuteNonQuery(varDbCommand);
			if (registros == 0)
				throw new Exception("Error al Agregar DetallePedido.");
			varDbCommand.Dispose();
			return 1;
		}

		/// <summary>
		/// Finds the row by the Pedido and Producto ids and rewrites Cantidad, Precio and
		/// Descuento; throws if no row matches.
		/// </summary>
		public bool Modificar(DetallePedido detallePedido)
		{
			var varDbCommand = BaseDatos.GetStoredProcCommand("UpdateDetallePedido");
			BaseDatos.AddInParameter(varDbCommand, "IdPedido", System.Data.DbType.Int32,detallePedido.Pedido.IdPedido);
			BaseDatos.AddInParameter(varDbCommand, "IdProducto",System.Data.DbType.Int32, detallePedido.Producto.IdProducto);
			BaseDatos.AddInParameter(varDbCommand, "Cantidad", System.Data.DbType.Int32,detallePedido.Cantidad);
			BaseDatos.AddInParameter(varDbCommand, "Precio",System.Data.DbType.Currency, detallePedido.Precio);
			BaseDatos.AddInParameter(varDbCommand, "Descuento", System.Data.DbType.Decimal,detallePedido.Descuento);
			var registros = BaseDatos.ExecuteNonQuery(varDbCommand);
			if (registros == 0)
				throw new Exception("Error al Modificar DetallePedido.");
			varDbCommand.Dispose();
			return true;
		}

		/// <summary>
		/// Deletes a single detail by its two-part key; an unknown pair affects zero rows and
		/// throws.
		/// </summary>
		public bool Eliminar(int idPedido,int idProducto)
		{
			var varDbCommand = BaseDatos.GetStoredProcCommand("DeleteDetallePedido");
			BaseDatos.AddInParameter(varDbCommand, "IdPedido",System.Data.DbType.Int32, idPedido);
			BaseDatos.AddInParameter(varDbCommand, "IdProducto",System.Data.DbType.Int32, idProducto);
			var registros = BaseDatos.ExecuteNonQuery(varDbCommand);
			if (registros == 0)
				throw new Exception("Error al Eliminar DetallePedido.");
			varDbCommand.Dispose();
			return true;
		}

		/// <summary>
		/// Removes every detail of the order in one call; an order with no details affects zero
		/// rows and so throws.
		/// </summary>
		public void EliminarPorIdPedido(int idPedido)
		{
			var varDbCommand = BaseDatos.GetStoredProcCommand("DeleteDetallePedidoByIdPedido");
			BaseDatos.AddInParameter(varDbCommand, "IdPedido",System.Data.DbType.Int32, idPedido);
			var registros = BaseDatos.ExecuteNonQuery(varDbCommand);
			if (registros == 0)
				throw new Exception("Error al Eliminar DetallePedido.");
			varDbCommand.Dispose();
		}

		/// <summary>
		/// Works like EliminarPorIdPedido but by product, so a product with no detail rows also
		/// makes it throw.
		/// </summary>
		public void EliminarPorIdProducto(int idProducto)
		{
			var varDbCommand = BaseDatos.GetStoredProcCommand("DeleteDetallePedidoByIdProducto");
			BaseDatos.AddInParameter(varDbCommand, "IdProducto",System.Data.DbType.Int32, idProducto);
			var registros = BaseDatos.ExecuteNonQuery(varDbCommand);
			if (registros == 0)
				throw new Exception("Error al Eliminar DetallePedido.");
			varDbCommand.Dispose();
		}
	  
		/// <summary>
		/// Each detail gets IdProducto and its Producto, which is loaded with one more query per
		/// row; Pedido is left unset. No rows gives an empty collection.
		/// </summary>
		public DetallePedidoCollection ListarPorIdPedido(int idPedido)
		{
			var varCollection = new DetallePedidoCollection();
			var varDbCommand = BaseDatos.GetStoredProcCommand("SelectDetallePedidoByIdPedido");
			BaseDatos.AddInParameter(varDbCommand, "IdPedido",System.Data.DbType.Int32, idPedido);
				
			using (var varDataReader = BaseDatos.ExecuteReader(varDbCommand))
			{			  
				while(varDataReader.Read()) 
				{
					varCollection.Add(new DetallePedido
					                      	{
					                      		Cantidad = varDataReader.GetInt32(varDataReader.GetOrdinal("Cantidad")),
					                      		Precio = varDataReader.GetDecimal(varDataReader.GetOrdinal("Precio")),
                                                Descuento = (varDataReader.IsDBNull(varDataReader.GetOrdinal("Descuento"))) ? 0 : varDataReader.GetDecimal(varDataReader.GetOrdinal("Descuento")),
                                                IdProducto = varDataReader.GetInt32(varDataReader.GetOrdinal("IdProducto")),
					                      		Producto = ProductoData.Instancia.Obtener(varDataReader.GetInt32(varDataReader.GetOrdinal("IdProducto"))),					                 									
					                      	});
				}
			}
			varDbCommand.Dispose();
			return varCollection;
		}

		/// <summary>
		/// Each detail gets its Pedido, loaded by IdPedido with one query per row; Producto and
		/// IdProducto are left unset. No rows gives an empty list.
		/// </summary>
		public IList<DetallePedido> ListarPorIdProducto(int idProducto)
		{
			var varCollection = new List<DetallePedido>();
			var varDbCommand = BaseDatos.GetStoredProcCommand("SelectDetallePedidoByIdProducto");
			BaseDatos.AddInParameter(varDbCommand, "IdProducto",System.Data.DbType.Int32, idProducto);
				
			using (var varDataReader = BaseDatos.ExecuteReader(varDbCommand))
			{			  
				while(varDataReader.Read()) 
				{
					varCollection.Add(new DetallePedido
					                      	{
					                      		Cantidad = varDataReader.GetInt32(varDataReader.GetOrdinal("Cantidad")),
					                      		Precio = varDataReader.GetDecimal(varDataReader.GetOrdinal("Precio")),
                                                Descuento = (varDataReader.IsDBNull(varDataReader.GetOrdinal("Descuento"))) ? 0 : varDataReader.GetDecimal(varDataReader.GetOrdinal("Descuento")),
                                                Pedido = PedidoData.Instancia.Obtener(varDataReader.GetInt32(varDataReader.GetOrdinal("IdPedido"))),					               
					                      	});
				}
			}
			varDbCommand.Dispose();
			return varCollection;
		}
	}
}
