/*
 * Forwards Linea list, lookup, insert, update and delete calls to the LineaData instance from
 * Singleton<LineaData>.Instancia and returns its results untouched. Each catch rethrows with a
 * bare throw, which keeps the data layer's exception and stack trace.
 */
using System;
using System.Collections.Generic;
using ShoppingCart.Business.Entity;
using ShoppingCart.DataAccess;

namespace ShoppingCart.Business.Logic
{
    [Serializable]
    public class LineaManager : Singleton<LineaManager>
    {
        /// <summary>
        /// No filtering or ordering is applied here.
        /// </summary>
        public IList<Linea> Listar()
        {
            try
            {
                return Singleton<LineaData>.Instancia.Listar();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public Linea Obtener(int idLinea)
        {
            try
            {
                return Singleton<LineaData>.Instancia.Obtener(idLinea);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int Agregar(Linea linea)
        {
            try
            {
                return Singleton<LineaData>.Instancia.Agregar(linea);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Modificar(Linea linea)
        {
            try
            {
                return Singleton<LineaData>.Instancia.Modificar(linea);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes a Linea by id only. ProductoManager.EliminarPorIdLinea handles the bulk delete
        /// keyed by idLinea, and this method does not call it.
        /// </summary>
        public bool Eliminar(int idLinea)
        {
            try
            {
                return Singleton<LineaData>.Instancia.Eliminar(idLinea);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
