/*
 * Forwards PrecioStock operations to the ProductoDepartamentoData instance from
 * Singleton<ProductoDepartamentoData>.Instancia. A PrecioStock is addressed by the pair idProducto
 * and idDepartamento. Listing by idDepartamento returns a ProductoCollection, while listing by
 * idProducto returns a PrecioStockCollection, so the two directions give different shapes. Inserts
 * come one at a time or as a whole collection, and exceptions are rethrown unchanged.
 */
using System;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Collections;
using ShoppingCart.DataAccess;

namespace ShoppingCart.Business.Logic
{
    [Serializable]
    public class ProductoDepartamentoManager : Singleton<ProductoDepartamentoManager>
    {
        /// <summary>
        /// The argument order is idProducto then idDepartamento; both are plain ints, so a swapped
        /// call still compiles.
        /// </summary>
        public PrecioStock Obtener(int idProducto, int idDepartamento)
        {
            try
            {
                return Singleton<ProductoDepartamentoData>.Instancia.Obtener(idProducto, idDepartamento);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public ProductoCollection ListarPorIdDepartamento(int idDepartamento)
        {
            try
            {
                return Singleton<ProductoDepartamentoData>.Instancia.ListarPorIdDepartamento(idDepartamento);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public PrecioStockCollection ListarPorIdProducto(int idProducto)
        {
            try
            {
                return Singleton<ProductoDepartamentoData>.Instancia.ListarPorIdProducto(idProducto);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This overloads the collection version below; the compiler chooses between them by the
        /// static argument type.
        /// </summary>
        public int Agregar(PrecioStock productoDepartamento)
        {
            try
            {
                return Singleton<ProductoDepartamentoData>.Instancia.Agregar(productoDepartamento);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Hands the whole collection to ProductoDepartamentoData.Agregar in one call and returns
        /// its int result unchanged.
        /// </summary>
        public int Agregar(PrecioStockCollection coleccion)
        {
            try
            {
                return Singleton<ProductoDepartamentoData>.Instancia.Agregar(coleccion);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Modificar(PrecioStock productoDepartamento)
        {
            try
            {
                return Singleton<ProductoDepartamentoData>.Instancia.Modificar(productoDepartamento);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Removes one PrecioStock by its key pair, in the same order as Obtener.
        /// </summary>
        public bool Eliminar(int idProducto, int idDepartamento)
        {
            try
            {
                return Singleton<ProductoDepartamentoData>.Instancia.Eliminar(idProducto, idDepartamento);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Each of the two bulk deletes takes one side of the key alone and returns nothing.
        /// </summary>
        public void EliminarPorIdDepartamento(int idDepartamento)
        {
            try
            {
                Singleton<ProductoDepartamentoData>.Instancia.EliminarPorIdDepartamento(idDepartamento);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void EliminarPorIdProducto(int idProducto)
        {
            try
            {
                Singleton<ProductoDepartamentoData>.Instancia.EliminarPorIdProducto(idProducto);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
