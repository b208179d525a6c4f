/*
 * Forwards Provincia operations to the ProvinciaData instance from
 * Singleton<ProvinciaData>.Instancia. It adds one overload that narrows a Departamento's
 * Provincias in memory by their Estado flag. Everything else returns the data layer's result
 * unchanged, and exceptions are rethrown with a bare throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ShoppingCart.Business.Entity;
using ShoppingCart.DataAccess;

namespace ShoppingCart.Business.Logic
{
    [Serializable]
    public class ProvinciaManager : Singleton<ProvinciaManager>
    {
        public Provincia Obtener(int idProvincia)
        {
            try
            {
                return Singleton<ProvinciaData>.Instancia.Obtener(idProvincia);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public IList<Provincia> ListarPorIdDepartamento(int idDepartamento)
        {
            try
            {
                return Singleton<ProvinciaData>.Instancia.ListarPorIdDepartamento(idDepartamento);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This filtering overload fetches the full list through the one-argument
        /// ListarPorIdDepartamento and keeps only the matches.
        /// </summary>
        public IList<Provincia> ListarPorIdDepartamento(int idDepartamento, bool estado)
        {
            try
            {
                // The single-argument call binds to the other overload, so this is not recursion.
                // With estado = true, only Provincias whose Estado is true remain, copied into a
                // new List. A null list from the data layer would make Where throw
                // ArgumentNullException.
                return ListarPorIdDepartamento(idDepartamento).Where(p => p.Estado == estado).ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int Agregar(Provincia provincia)
        {
            try
            {
                return Singleton<ProvinciaData>.Instancia.Agregar(provincia);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Modificar(Provincia provincia)
        {
            try
            {
                return Singleton<ProvinciaData>.Instancia.Modificar(provincia);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Eliminar(int idProvincia)
        {
            try
            {
                return Singleton<ProvinciaData>.Instancia.Eliminar(idProvincia);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void EliminarPorIdDepartamento(int idDepartamento)
        {
            try
            {
                Singleton<ProvinciaData>.Instancia.EliminarPorIdDepartamento(idDepartamento);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
