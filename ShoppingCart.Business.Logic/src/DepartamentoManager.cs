/*
 * Forwards Departamento list, lookup, insert, update and delete calls to the DepartamentoData
 * instance from Singleton<DepartamentoData>.Instancia and returns its results untouched. Each
 * catch rethrows with a bare throw, so exceptions reach the caller with their original stack
 * trace.
 */
using System;
using System.Collections.Generic;
using ShoppingCart.Business.Entity;
using ShoppingCart.DataAccess;

namespace ShoppingCart.Business.Logic
{
    [Serializable]
    public class DepartamentoManager : Singleton<DepartamentoManager>
    {
        /// <summary>
        /// The mostrarTodo flag is passed through as given; nothing here filters the list, so
        /// DepartamentoData.Listar alone decides what the flag includes.
        /// </summary>
        public IList<Departamento> Listar(bool mostrarTodo)
        {
            try
            {
                return Singleton<DepartamentoData>.Instancia.Listar(mostrarTodo);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public Departamento Obtener(int idDepartamento)
        {
            try
            {
                return Singleton<DepartamentoData>.Instancia.Obtener(idDepartamento);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int Agregar(Departamento departamento)
        {
            try
            {
                return Singleton<DepartamentoData>.Instancia.Agregar(departamento);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Modificar(Departamento departamento)
        {
            try
            {
                return Singleton<DepartamentoData>.Instancia.Modificar(departamento);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes by id only and returns the bool from DepartamentoData.Eliminar without
        /// inspecting it.
        /// </summary>
        public bool Eliminar(int idDepartamento)
        {
            try
            {
                return Singleton<DepartamentoData>.Instancia.Eliminar(idDepartamento);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
