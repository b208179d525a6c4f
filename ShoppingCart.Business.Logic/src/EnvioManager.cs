/*
 * Forwards Envio lookup, insert, update and delete to the EnvioData instance from
 * Singleton<EnvioData>.Instancia and rethrows any exception unchanged. Lookups and deletes take an
 * idPedido rather than an Envio id, so an Envio is addressed through its Pedido.
 */
using System;
using ShoppingCart.Business.Entity;
using ShoppingCart.DataAccess;

namespace ShoppingCart.Business.Logic
{
    [Serializable]
    public class EnvioManager : Singleton<EnvioManager>
    {
        /// <summary>
        /// The key is idPedido; no separate Envio identifier is used anywhere in this class.
        /// </summary>
        public Envio Obtener(int idPedido)
        {
            try
            {
                return Singleton<EnvioData>.Instancia.Obtener(idPedido);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the int from EnvioData.Agregar as given.
        /// </summary>
        public int Agregar(Envio envio)
        {
            try
            {
                return Singleton<EnvioData>.Instancia.Agregar(envio);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Modificar(Envio envio)
        {
            try
            {
                return Singleton<EnvioData>.Instancia.Modificar(envio);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Eliminar(int idPedido)
        {
            try
            {
                return Singleton<EnvioData>.Instancia.Eliminar(idPedido);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
