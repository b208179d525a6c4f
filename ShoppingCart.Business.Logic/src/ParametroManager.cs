/*
 * Reads and writes a ParametroCollection at a path the caller gives, through the ParametroData
 * instance from Singleton<ParametroData>.Instancia. Any failure is rethrown unchanged.
 */
using System;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Collections;
using ShoppingCart.DataAccess;

namespace ShoppingCart.Business.Logic
{
    public class ParametroManager : Singleton<ParametroManager>
    {
        public ParametroCollection Listar(string path)
        {
            try
            {
                return Singleton<ParametroData>.Instancia.Listar(path);
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// The path and parametros go to ParametroData.Guardar unchanged; nothing here checks
        /// either one for null.
        /// </summary>
        public void Guardar(string path, ParametroCollection parametros)
        {
            try
            {
                Singleton<ParametroData>.Instancia.Guardar(path, parametros);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
