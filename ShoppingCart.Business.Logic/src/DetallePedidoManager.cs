/*
 * Forwards DetallePedido operations to the DetallePedidoData instance from
 * Singleton<DetallePedidoData>.Instancia. A single DetallePedido is addressed by the pair idPedido
 * and idProducto. The list and bulk-delete methods take either id alone, so the same data can be
 * reached from the Pedido side or the Producto side. Exceptions from the data layer are rethrown
 * unchanged with a bare throw.
 */
using System;
using System.Collections.Generic;
using ShoppingCart.Business.Entity;
using ShoppingCart.DataAccess;

namespace ShoppingCart.Business.Logic
{
    [Serializable]
    public class DetallePedidoManager : Singleton<DetallePedidoManager>
    {
        /// <summary>
        /// Both ids are needed to name one row, in the order idPedido then idProducto. Both are
        /// plain ints, so a swapped call still compiles.
        /// </summary>
        public DetallePedido Obtener(int idPedido, int idProducto)
        {
            try
            {
                return Singleton<DetallePedidoData>.Instancia.Obtener(idPedido, idProducto);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public IList<DetallePedido> ListarPorIdPedido(int idPedido)
        {
            try
            {
                return Singleton<DetallePedidoData>.Instancia.ListarPorIdPedido(idPedido);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public IList<DetallePedido> ListarPorIdProducto(int idProducto)
        {
            try
            {
                return Singleton<DetallePedidoData>.Instancia.ListarPorIdProducto(idProducto);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int Agregar(DetallePedido detallePedido)
        {
            try
            {
                return Singleton<DetallePedidoData>.Instancia.Agregar(detallePedido);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Modificar(DetallePedido detallePedido)
        {
            try
            {
                return Singleton<DetallePedidoData>.Instancia.Modificar(detallePedido);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes the same key pair, in the same order, as Obtener.
        /// </summary>
        public bool Eliminar(int idPedido, int idProducto)
        {
            try
            {
                return Singleton<DetallePedidoData>.Instancia.Eliminar(idPedido, idProducto);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Bulk delete keyed by idPedido alone; unlike Eliminar, it returns nothing.
        /// </summary>
        public void EliminarPorIdPedido(int idPedido)
        {
            try
            {
                Singleton<DetallePedidoData>.Instancia.EliminarPorIdPedido(idPedido);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Works the same way as EliminarPorIdPedido but is keyed by idProducto.
        /// </summary>
        public void EliminarPorIdProducto(int idProducto)
        {
            try
            {
                Singleton<DetallePedidoData>.Instancia.EliminarPorIdProducto(idProducto);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
