/*
 * Reads and writes bank account records through stored procedures, running them on an Enterprise
 * Library Database object that each instance creates. Reads map IdCuenta, Numero and Tipo by
 * column name. Obtener loads the full Banco through BancoData.Obtener, while ListarPorIdBanco
 * attaches a Banco that holds only the id it was asked for. Writes take the bank id from
 * cuenta.Banco, run ExecuteNonQuery and throw a plain Exception when zero rows are affected;
 * Agregar returns the new IdCuenta from an output parameter.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Collections;

namespace ShoppingCart.DataAccess
{
    public class CuentaData : Singleton<CuentaData>
    {
        private readonly Database BaseDatos = DatabaseFactory.CreateDatabase();

        /// <summary>
        /// Returns null when SelectCuenta yields no row. The loop keeps overwriting cuenta, so if
        /// several rows came back the last one would win, whereas ClienteData.Obtener keeps the
        /// first.
        /// </summary>
        public Cuenta Obtener(int idCuenta)
        {
            Cuenta cuenta = null;

            DbCommand objCommand = BaseDatos.GetStoredProcCommand("SelectCuenta");
            BaseDatos.AddInParameter(objCommand, "IdCuenta", DbType.Int32, idCuenta);

            using (IDataReader objDataReader = BaseDatos.ExecuteReader(objCommand))
            {
                while (objDataReader.Read())
                {
                    // Tipo is read with GetByte, so the column must come back as a single byte.
                    // IdBanco has no IsDBNull check, so a NULL there throws instead of producing a
                    // null Banco.
                    cuenta = new Cuenta
                                 {
                                     IdCuenta = objDataReader.GetInt32(objDataReader.GetOrdinal("IdCuenta")),
                                     Numero = objDataReader.GetString(objDataReader.GetOrdinal("Numero")),
                                     Tipo = objDataReader.GetByte(objDataReader.GetOrdinal("Tipo")),
                                     Banco = Singleton<BancoData>.Instancia.Obtener(objDataReader.GetInt32(objDataReader.GetOrdinal("IdBanco")))
                                 };
                }                
            }
            objCommand.Dispose();

            return cuenta;
        }

        /// <summary>
        /// cuenta.Banco must be set, because its IdBanco is read directly. The new id is read from
        /// the IdCuenta output parameter after the insert.
        /// </summary>
        public int Agregar(Cuenta cuenta)
        {
            DbCommand objCommand = BaseDatos.GetStoredProcCommand("InsertCuenta");
            BaseDatos.AddOutParameter(objCommand, "IdCuenta", DbType.Int32, 4);
            BaseDatos.AddInParameter(objCommand, "IdBanco", DbType.Int32, cuenta.Banco.IdBanco);
            BaseDatos.AddInParameter(objCommand, "Numero", DbType.String, cuenta.Numero);
            BaseDatos.AddInParameter(objCommand, "Tipo", DbType.Byte, cuenta.Tipo);

            int rowsAffected = BaseDatos.ExecuteNonQuery(objCommand);
            if (rowsAffected == 0)
                throw new Exception("Error al Agregar Cuenta.");

            // The cast needs the procedure to have set IdCuenta; a DBNull output throws
            // InvalidCastException.
            int result = (int) BaseDatos.GetParameterValue(objCommand, "IdCuenta");
            objCommand.Dispose();
            return result;
        }

        /// <summary>
        /// Returns true or throws. An IdCuenta that matches no row affects 0 rows and raises the
        /// exception.
        /// </summary>
        public bool Modificar(Cuenta cuenta)
        {
            DbCommand objCommand = BaseDatos.GetStoredProcCommand("UpdateCuenta");
            BaseDatos.AddInParameter(objCommand, "IdCuenta", DbType.Int32, cuenta.IdCuenta);
            BaseDatos.AddInParameter(objCommand, "IdBanco", DbType.Int32, cuenta.Banco.IdBanco);
            BaseDatos.AddInParameter(objCommand, "Numero", DbType.String, cuenta.Numero);
            BaseDatos.AddInParameter(objCommand, "Tipo", DbType.Byte, cuenta.Tipo);

            int rowsAffected = BaseDatos.ExecuteNonQuery(objCommand);
            if (rowsAffected == 0)
                throw new Exception("Error al Modificar Cuenta.");

            objCommand.Dispose();
            return true;
        }

        public bool Eliminar(int idCuenta)
        {
            DbCommand objCommand = BaseDatos.GetStoredProcCommand("DeleteCuenta");
            BaseDatos.AddInParameter(objCommand, "IdCuenta", DbType.Int32, idCuenta);

            int rowsAffected = BaseDatos.ExecuteNonQuery(objCommand);
            if (rowsAffected == 0)
                throw new Exception("Error al Eliminar Cuenta.");

            objCommand.Dispose();
            return true;
        }

        /// <summary>
        /// A bank with no accounts gives 0 affected rows and so throws, just like
        /// ClienteData.EliminarPorIdDistrito.
        /// </summary>
        public void EliminarPorIdBanco(int idBanco)
        {
            DbCommand objCommand = BaseDatos.GetStoredProcCommand("DeleteCuentaByIdBanco");
            BaseDatos.AddInParameter(objCommand, "IdBanco", DbType.Int32, idBanco);

            int rowsAffected = BaseDatos.ExecuteNonQuery(objCommand);
            if (rowsAffected == 0)
                throw new Exception("Error al Eliminar Cuenta.");

            objCommand.Dispose();
        }

        /// <summary>
        /// Returns a CuentaCollection, which is empty when the bank has no accounts.
        /// </summary>
        public CuentaCollection ListarPorIdBanco(int idBanco)
        {
            var list = new CuentaCollection();

            DbCommand objCommand = BaseDatos.GetStoredProcCommand("SelectCuentaByIdBanco");
            BaseDatos.AddInParameter(objCommand, "IdBanco", DbType.Int32, idBanco);

            using (IDataReader objDataReader = BaseDatos.ExecuteReader(objCommand))
            {
                while (objDataReader.Read())
                {
                    // Banco is a new object holding only IdBanco = idBanco, with no BancoData
                    // lookup, so its other properties keep their defaults, unlike the Banco that
                    // Obtener returns.
                    list.Add(new Cuenta
                                 {
                                     IdCuenta = objDataReader.GetInt32(objDataReader.GetOrdinal("IdCuenta")),
                                     Numero = objDataReader.GetString(objDataReader.GetOrdinal("Numero")),
                                     Tipo = objDataReader.GetByte(objDataReader.GetOrdinal("Tipo")),
                                     Banco = new Banco
                                                 {
                                                     IdBanco = idBanco
                                                 }
                                 });
                }
            }
            objCommand.Dispose();

            return list;
        }
    }
}
