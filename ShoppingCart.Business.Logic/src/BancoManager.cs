/*
 * Forwards Banco list, lookup, insert, update and delete requests to the BancoData instance
 * reached through Singleton<BancoData>.Instancia, and returns its results unchanged. Each method
 * wraps its one call in a catch that rethrows with a bare throw, so the data layer's exception and
 * stack trace reach the caller as raised.
 */
using System;
using System.Collections.Generic;
using ShoppingCart.Business.Entity;
using ShoppingCart.DataAccess;

namespace ShoppingCart.Business.Logic
{
    [Serializable]
    public class BancoManager : Singleton<BancoManager>
    {
        /// <summary>
        /// Returns whatever list BancoData.Listar produces; no filtering or ordering happens here.
        /// </summary>
        public IList<Banco> Listar()
        {
            try
            {
                return Singleton<BancoData>.Instancia.Listar();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public Banco Obtener(int idBanco)
        {
            try
            {
                return Singleton<BancoData>.Instancia.Obtener(idBanco);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The int from BancoData.Agregar is returned as given; this method adds no meaning to it.
        /// </summary>
        public int Agregar(Banco banco)
        {
            try
            {
                return Singleton<BancoData>.Instancia.Agregar(banco);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Modificar(Banco banco)
        {
            try
            {
                return Singleton<BancoData>.Instancia.Modificar(banco);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Eliminar(int idBanco)
        {
            try
            {
                return Singleton<BancoData>.Instancia.Eliminar(idBanco);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
