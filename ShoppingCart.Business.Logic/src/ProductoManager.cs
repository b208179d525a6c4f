/*
 * Forwards Producto list, lookup, insert, update and delete calls to the ProductoData instance
 * from Singleton<ProductoData>.Instancia. It also lists and bulk-deletes by idLinea. Results come
 * back unchanged, and exceptions are rethrown with a bare throw.
 */
using System;
using System.Collections.Generic;
using ShoppingCart.Business.Entity;
using ShoppingCart.DataAccess;

namespace ShoppingCart.Business.Logic
{
    [Serializable]
    public class ProductoManager : Singleton<ProductoManager>
    {
        public IList<Producto> Listar()
        {
            try
            {
                return Singleton<ProductoData>.Instancia.Listar();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public Producto Obtener(int idProducto)
        {
            try
            {
                return Singleton<ProductoData>.Instancia.Obtener(idProducto);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// ProductoData.ListarPorIdLinea applies the idLinea filter; this method adds no filtering
        /// of its own.
        /// </summary>
        public IList<Producto> ListarPorIdLinea(int idLinea)
        {
            try
            {
                return Singleton<ProductoData>.Instancia.ListarPorIdLinea(idLinea);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int Agregar(Producto producto)
        {
            try
            {
                return Singleton<ProductoData>.Instancia.Agregar(producto);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Modificar(Producto producto)
        {
            try
            {
                return Singleton<ProductoData>.Instancia.Modificar(producto);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes one Producto by id. The related deletions keyed by idProducto are in
        /// DetallePedidoManager and ProductoDepartamentoManager, and they are not called from here.
        /// </summary>
        public bool Eliminar(int idProducto)
        {
            try
            {
                return Singleton<ProductoData>.Instancia.Eliminar(idProducto);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Bulk delete keyed by idLinea; unlike Eliminar, it returns nothing.
        /// </summary>
        public void EliminarPorIdLinea(int idLinea)
        {
            try
            {
                Singleton<ProductoData>.Instancia.EliminarPorIdLinea(idLinea);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
