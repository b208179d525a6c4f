/*
 * Exposes district lookups, listings by province, and add, change and delete operations, each
 * passing its arguments straight to DistritoData.Instancia and returning that call's result. No
 * state is kept here and no call order is required, and failures from the data layer reach the
 * caller unchanged.
 */
using ShoppingCart.Business.Entity;
using ShoppingCart.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ShoppingCart.Business.Logic
{
    [Serializable]
    public class DistritoManager : Singleton<DistritoManager>
    {
        public Distrito Obtener(int idDistrito)
        {
            try
            {
                return DistritoData.Instancia.Obtener(idDistrito);
            }
            catch (Exception)
            {
                // A bare throw rethrows the caught exception with its original stack trace, so
                // this block does not change how failures surface.
                throw;
            }
        }

        public IList<Distrito> ListarPorIdProvincia(int idProvincia)
        {
            try
            {
                return DistritoData.Instancia.ListarPorIdProvincia(idProvincia);
            }
            catch (Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// Filters in memory after loading every district of the province. With five districts of
        /// which two have Estado true, passing true returns those two, and a province with none
        /// yields an empty list.
        /// </summary>
        public IList<Distrito> ListarPorIdProvincia(int idProvincia, bool estado)
        {
            try
            {
                return DistritoData.Instancia.ListarPorIdProvincia(idProvincia).Where(p => p.Estado == estado).ToList();
            }
            catch (Exception)
            {
                throw;
            }

        }

        public int Agregar(Distrito distrito)
        {
            try
            {
                return DistritoData.Instancia.Agregar(distrito);
            }
            catch (Exception)
            {
                throw;
            }

        }

        public bool Modificar(Distrito distrito)
        {
            try
            {
                return DistritoData.Instancia.Modificar(distrito);
            }
            catch (Exception)
            {
                throw;
            }

        }

        public bool Eliminar(int idDistrito)
        {
            try
            {
                return DistritoData.Instancia.Eliminar(idDistrito);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Unlike Eliminar, this returns nothing, so callers cannot tell whether any district was
        /// removed.
        /// </summary>
        public void EliminarPorIdProvincia(int idProvincia)
        {
            try
            {
                DistritoData.Instancia.EliminarPorIdProvincia(idProvincia);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
