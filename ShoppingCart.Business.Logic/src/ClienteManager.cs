/*
 * Forwards Cliente queries and changes to the ClienteData instance from
 * Singleton<ClienteData>.Instancia and adds no logic of its own. A Cliente can be fetched by
 * numeric id, by dni or ruc string, or by Guid, and can be listed or deleted in bulk by
 * idDistrito. Every method rethrows any exception with a bare throw, so the original stack trace
 * is kept.
 */
using System;
using System.Collections.Generic;
using ShoppingCart.Business.Entity;
using ShoppingCart.DataAccess;

namespace ShoppingCart.Business.Logic
{
    [Serializable]
    public class ClienteManager : Singleton<ClienteManager>
    {
        public IList<Cliente> Listar()
        {
            try
            {
                return Singleton<ClienteData>.Instancia.Listar();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public Cliente Obtener(int idCliente)
        {
            try
            {
                return Singleton<ClienteData>.Instancia.Obtener(idCliente);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The dni string goes to ClienteData unchanged, with no trimming or null check here, so
        /// how null or empty input behaves depends on ClienteData.ObtenerPorDni.
        /// </summary>
        public Cliente ObtenerPorDni(string dni)
        {
            try
            {
                return Singleton<ClienteData>.Instancia.ObtenerPorDni(dni);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Works the same way as ObtenerPorDni but is keyed by the ruc string.
        /// </summary>
        public Cliente ObtenerPorRuc(string ruc)
        {
            try
            {
                return Singleton<ClienteData>.Instancia.ObtenerPorRuc(ruc);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Guid is a value type, so a null key cannot reach this call, but Guid.Empty can.
        /// </summary>
        public Cliente ObtenerPorGuid(Guid guid)
        {
            try
            {
                return Singleton<ClienteData>.Instancia.ObtenerPorGuid(guid);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public IList<Cliente> ListarPorIdDistrito(int idDistrito)
        {
            try
            {
                return Singleton<ClienteData>.Instancia.ListarPorIdDistrito(idDistrito);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int Agregar(Cliente cliente)
        {
            try
            {
                return Singleton<ClienteData>.Instancia.Agregar(cliente);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Modificar(Cliente cliente)
        {
            try
            {
                return Singleton<ClienteData>.Instancia.Modificar(cliente);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Eliminar(int idCliente)
        {
            try
            {
                return Singleton<ClienteData>.Instancia.Eliminar(idCliente);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Bulk delete by idDistrito; unlike Eliminar it returns nothing, so callers get no success
        /// flag.
        /// </summary>
        public void EliminarPorIdDistrito(int idDistrito)
        {
            try
            {
                Singleton<ClienteData>.Instancia.EliminarPorIdDistrito(idDistrito);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
