/*
 * Forwards Pedido reads and writes to the PedidoData instance from
 * Singleton<PedidoData>.Instancia. It adds two pieces of its own: an optional in-memory filter by
 * estado on a client's Pedidos, and a value-to-name map of the Estado enum built without data
 * access. Search and report queries pass their criteria straight to PedidoData. Exceptions are
 * rethrown with a bare throw, so the original stack trace is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Enums;
using ShoppingCart.DataAccess;

namespace ShoppingCart.Business.Logic
{
    [Serializable]
    public class PedidoManager : Singleton<PedidoManager>
    {
        public Pedido Obtener(int idPedido)
        {
            try
            {
                return Singleton<PedidoData>.Instancia.Obtener(idPedido);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Passing null for estado returns the data layer's list itself; any non-null value narrows
        /// that list after the fetch.
        /// </summary>
        public IList<Pedido> ListarPorIdCliente(int idCliente, byte? estado)
        {
            try
            {
                IList<Pedido> lista = Singleton<PedidoData>.Instancia.ListarPorIdCliente(idCliente);
                // Filtering runs in memory after all of the client's Pedidos are loaded. With
                // estado = 2, only Pedidos whose Estado equals 2 remain, in a new List. If the
                // data layer returned null, Where throws ArgumentNullException, but only on this
                // filtered path.
                if (estado != null) lista = lista.Where(p => p.Estado == estado).ToList();
                return lista;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public IList<Pedido> ListarPorIdDepartamento(int idDepartamento)
        {
            try
            {
                return Singleton<PedidoData>.Instancia.ListarPorIdDepartamento(idDepartamento);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Here estado is a plain byte and is handed to PedidoData.Buscar, so it is used there
        /// rather than filtered in memory as in ListarPorIdCliente.
        /// </summary>
        public IList<Pedido> Buscar(int idDepartamento, int idCliente, byte estado)
        {
            try
            {
                return Singleton<PedidoData>.Instancia.Buscar(idDepartamento, idCliente, estado);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// All six arguments, including the date strings and top, pass through unchanged; this
        /// method neither parses the dates nor bounds top.
        /// </summary>
        public IList<Pedido> Reporte(int idDepartamento, int idCliente, byte estado, string fechaMin, string fechaMax, int top)
        {
            try
            {
                return Singleton<PedidoData>.Instancia.Reporte(idDepartamento, idCliente, estado, fechaMin, fechaMax, top);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public IDictionary<byte, string> ListarEstados()
        {
            var estados = new Dictionary<byte, string>();
            // Unboxing each value to byte requires Estado's underlying type to be byte, and Add
            // throws if two Estado members share a value.
            foreach (byte item in Enum.GetValues(typeof(Estado)))
            {
                estados.Add(item, Enum.GetName(typeof(Estado), item));
            }
            return estados;
        }

        public int Agregar(Pedido pedido)
        {
            try
            {
                return Singleton<PedidoData>.Instancia.Agregar(pedido);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Modificar(Pedido pedido)
        {
            try
            {
                return Singleton<PedidoData>.Instancia.Modificar(pedido);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the new estado and the autorizador string in one call and returns nothing, so
        /// success is not reported back.
        /// </summary>
        public void ModificarEstado(int idPedido, byte estado, string autorizador)
        {
            try
            {
                Singleton<PedidoData>.Instancia.ModificarEstado(idPedido, estado, autorizador);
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
                return Singleton<PedidoData>.Instancia.Eliminar(idPedido);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void EliminarPorIdCliente(int idCliente)
        {
            try
            {
                Singleton<PedidoData>.Instancia.EliminarPorIdCliente(idCliente);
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
                Singleton<PedidoData>.Instancia.EliminarPorIdDepartamento(idDepartamento);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
