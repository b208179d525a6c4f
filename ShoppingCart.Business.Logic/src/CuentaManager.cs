/*
 * Forwards Cuenta reads and writes to the CuentaData instance from
 * Singleton<CuentaData>.Instancia. It also builds a value-to-name map of the Moneda enum without
 * using the data layer. A Cuenta is fetched singly by id, or listed and deleted in bulk by
 * idBanco. Data-layer exceptions are rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Enums;
using ShoppingCart.DataAccess;

namespace ShoppingCart.Business.Logic
{
    [Serializable]
    public class CuentaManager : Singleton<CuentaManager>
    {
        public Cuenta Obtener(int idCuenta)
        {
            try
            {
                return Singleton<CuentaData>.Instancia.Obtener(idCuenta);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public IList<Cuenta> ListarPorIdBanco(int idBanco)
        {
            try
            {
                return Singleton<CuentaData>.Instancia.ListarPorIdBanco(idBanco);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Unlike the other methods, this one uses no data access and has no try block.
        /// </summary>
        public Dictionary<byte, string> ListarTiposMoneda()
        {
            var result = new Dictionary<byte, string>();
            // Unboxing each value to byte requires Moneda's underlying type to be byte.
            // Enum.GetValues yields values in ascending order, so a Moneda with members X = 1 and
            // Y = 2 gives {1: "X", 2: "Y"}.
            foreach (byte tipo in Enum.GetValues(typeof(Moneda)))
            {
                // Dictionary.Add throws on a repeated key, so this requires every Moneda member to
                // have a distinct value.
                result.Add(tipo, Enum.GetName(typeof(Moneda), tipo));
            }
            return result;
        }

        public int Agregar(Cuenta cuenta)
        {
            try
            {
                return Singleton<CuentaData>.Instancia.Agregar(cuenta);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Modificar(Cuenta cuenta)
        {
            try
            {
                return Singleton<CuentaData>.Instancia.Modificar(cuenta);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Eliminar(int idCuenta)
        {
            try
            {
                return Singleton<CuentaData>.Instancia.Eliminar(idCuenta);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void EliminarPorIdBanco(int idBanco)
        {
            try
            {
                Singleton<CuentaData>.Instancia.EliminarPorIdBanco(idBanco);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
