/*
 * Reads and writes bank rows and their accounts through stored procedures on the Enterprise
 * Library Database held in BaseDatos. Reads open a data reader and map each row into a Banco, and
 * Obtener also fills Cuentas through CuentaData.Instancia.ListarPorIdBanco. Agregar and Modificar
 * open their own connection and run every statement for the bank and its accounts under one
 * transaction. They commit only after all statements succeed, and on any exception they roll back
 * and rethrow. Writes treat zero affected rows as a failure and throw, while Eliminar runs a
 * single DeleteBanco call outside any transaction.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Collections;

#endregion

namespace ShoppingCart.DataAccess
{
    public class BancoData : Singleton<BancoData>
    {
        /// <summary>
        /// Created without a name, so DatabaseFactory resolves the default database from
        /// configuration; each instance of this class builds its own Database when it is
        /// constructed.
        /// </summary>
        private readonly Database BaseDatos = DatabaseFactory.CreateDatabase();
	      
        /// <summary>
        /// Returns every bank from SelectAllBanco, one Banco per row in reader order; an empty
        /// result gives an empty list, not null. Cuentas is left unset here, unlike in Obtener.
        /// </summary>
        public IList<Banco> Listar()
        {
            var varCollection = new List<Banco>();
            var varDbCommand = BaseDatos.GetStoredProcCommand("SelectAllBanco");
				
            using (var varDataReader = BaseDatos.ExecuteReader(varDbCommand))
            {			  
                while (varDataReader.Read()) 
                {
                    // A NULL Descripcion becomes null, but IdBanco and Nombre are read without a
                    // NULL check, so a NULL in either makes the reader throw.
                    varCollection.Add(new Banco
                    {
                        IdBanco = varDataReader.GetInt32(varDataReader.GetOrdinal("IdBanco")),
                        Nombre = varDataReader.GetString(varDataReader.GetOrdinal("Nombre")),
                        Descripcion = (varDataReader.IsDBNull(varDataReader.GetOrdinal("Descripcion"))) ? null : varDataReader.GetString(varDataReader.GetOrdinal("Descripcion"))
                    });
                }
            }
            varDbCommand.Dispose();
            return varCollection;		
        }

        /// <summary>
        /// Returns null when SelectBanco yields no row. If it yields several rows, each overwrites
        /// varBanco and the last one read wins. IdBanco is copied from the argument, not read from
        /// the row.
        /// </summary>
        public Banco Obtener(int idBanco)
        {
            Banco varBanco = null;
            var varDbCommand = BaseDatos.GetStoredProcCommand("SelectBanco");
            BaseDatos.AddInParameter(varDbCommand, "IdBanco", System.Data.DbType.Int32, idBanco);
				
            using (var varDataReader = BaseDatos.ExecuteReader(varDbCommand))
            {			  
                while (varDataReader.Read()) 
                {
                    // Cuentas is loaded by a separate query through CuentaData while this reader
                    // is still open.
                    varBanco = new Banco
                    {
                        IdBanco = idBanco,
                        Nombre = varDataReader.GetString(varDataReader.GetOrdinal("Nombre")),
                        Descripcion = (varDataReader.IsDBNull(varDataReader.GetOrdinal("Descripcion"))) ? null : varDataReader.GetString(varDataReader.GetOrdinal("Descripcion")),
                        Cuentas = CuentaData.Instancia.ListarPorIdBanco(idBanco)      
                    };
                }
            }
            varDbCommand.Dispose();
            return varBanco;
        }

        /// <summary>
        /// Inserts the bank and reads its new id from the IdBanco output parameter. It then inserts
        /// each account in banco.Cuentas under that id, all in one transaction, and returns the new
        /// bank id.
        /// </summary>
        public int Agregar(Banco banco)
        {
            using (var varConnection = BaseDatos.CreateConnection())
            {
                varConnection.Open();
                using (var varTransaction = varConnection.BeginTransaction())
                {
                    try
                    {
                        var varDbCommand = BaseDatos.GetStoredProcCommand("InsertBanco");
                        // A 4-byte output parameter for the Int32 id that InsertBanco sets; its
                        // value can only be read after ExecuteNonQuery returns.
                        BaseDatos.AddOutParameter(varDbCommand, "IdBanco", System.Data.DbType.Int32, 4);
                        BaseDatos.AddInParameter(varDbCommand, "Nombre", System.Data.DbType.String, banco.Nombre);
                        BaseDatos.AddInParameter(varDbCommand, "Descripcion", System.Data.DbType.String, banco.Descripcion);
                        var registros = BaseDatos.ExecuteNonQuery(varDbCommand, varTransaction);
                        if (registros == 0)
                            throw new Exception("Error al Agregar Banco.");
                        
                        // The cast expects the procedure to have set the output; this id links
                        // every account inserted below to the new bank.
                        var idBanco = (int)BaseDatos.GetParameterValue(varDbCommand, "IdBanco");

                        // One InsertCuenta command is built with empty parameters and reused, and
                        // its values are reset for each account; its IdCuenta output is never
                        // read.
                        var varDbCommandCuenta = BaseDatos.GetStoredProcCommand("InsertCuenta");
                        BaseDatos.AddOutParameter(varDbCommandCuenta, "IdCuenta", System.Data.DbType.Int32, 4);
                        BaseDatos.AddInParameter(varDbCommandCuenta, "IdBanco", System.Data.DbType.Int32);
                        BaseDatos.AddInParameter(varDbCommandCuenta, "Numero", System.Data.DbType.String);
                        BaseDatos.AddInParameter(varDbCommandCuenta, "Tipo", System.Data.DbType.Byte);
                        // With an empty Cuentas no account is inserted and the bank alone is
                        // committed; a null Cuentas throws here, and the whole insert rolls back.
                        foreach (var cuenta in banco.Cuentas)
                        {
                            BaseDatos.SetParameterValue(varDbCommandCuenta, "IdBanco", idBanco);
                            BaseDatos.SetParameterValue(varDbCommandCuenta, "Numero",cuenta.Numero);
                            BaseDatos.SetParameterValue(varDbCommandCuenta, "Tipo", cuenta.Tipo);
                            registros = BaseDatos.ExecuteNonQuery(varDbCommandCuenta, varTransaction);
                            if (registros == 0)
                                throw new Exception("Error al Agregar Cuenta.");
                        }
                        // Commit comes only after the bank and every account have been written, so
                        // a failing account leaves no bank row behind.
                        varTransaction.Commit();
                        varDbCommandCuenta.Dispose();
                        varDbCommand.Dispose();
                        return idBanco;
                    }
                    catch (Exception)
                    {
                        // Undoes the bank and any accounts already inserted, then rethrows the
                        // original exception to the caller.
                        varTransaction.Rollback();
                        throw;
                    }
                }
            }           
        }

        /// <summary>
        /// Updates the bank, deletes stored accounts whose number is not in banco.Cuentas, updates
        /// the ones kept and inserts the new ones.
        /// </summary>
        public bool Modificar(Banco banco)
        {
            using (var varConnection = BaseDatos.CreateConnection())
            {
                varConnection.Open();
                using (var varTransaction = varConnection.BeginTransaction())
                {
                    try
                    {
                        var varDbCommand = BaseDatos.GetStoredProcCommand("UpdateBanco");
                        BaseDatos.AddInParameter(varDbCommand, "IdBanco", System.Data.DbType.Int32, banco.IdBanco);
                        BaseDatos.AddInParameter(varDbCommand, "Nombre", System.Data.DbType.String, banco.Nombre);
                        BaseDatos.AddInParameter(varDbCommand, "Descripcion", System.Data.DbType.String, banco.Descripcion);
                        var registros = BaseDatos.ExecuteNonQuery(varDbCommand, varTransaction);
                        if (registros == 0)
                            throw new Exception("Error al Agregar Banco.");

                        // Holds the bank's stored accounts with only IdCuenta and Numero filled;
                        // these decide which accounts are deleted, updated or inserted.
                        var listaCuenta = new CuentaCollection();
                        var varDbCommandCuenta = BaseDatos.GetStoredProcCommand("SelectCuentaByIdBanco");
                        BaseDatos.AddInParameter(varDbCommandCuenta, "IdBanco", System.Data.DbType.Int32, banco.IdBanco);
                        using (var varDataReader = BaseDatos.ExecuteReader(varDbCommandCuenta))
                        {
                            while (varDataReader.Read())
                            {
                                listaCuenta.Add(new Cuenta
                                {
                                    IdCuenta = varDataReader.GetInt32(varDataReader.GetOrdinal("IdCuenta")),
                                    Numero = varDataReader.GetString(varDataReader.GetOrdinal("Numero"))
                                });
                            }
                        }

                        varDbCommandCuenta = BaseDatos.GetStoredProcCommand("DeleteCuenta");
                        BaseDatos.AddInParameter(varDbCommandCuenta, "IdCuenta", System.Data.DbType.Int32);
                        // Example: the stored accounts are A (id 7) and B (id 8), and the incoming
                        // accounts are B and C. A is not in banco.Cuentas, so id 7 is deleted,
                        // while B is skipped here. The delete's affected-row count is not checked.
                        foreach (var cuenta in listaCuenta)
                        {
                            var exists = banco.Cuentas.Any(p => p.Numero == cuenta.Numero);
                            if (exists)
                                continue;

                            BaseDatos.SetParameterValue(varDbCommandCuenta, "IdCuenta", cuenta.IdCuenta);
                            BaseDatos.ExecuteNonQuery(varDbCommandCuenta, varTransaction);
                        }

                        varDbCommandCuenta = BaseDatos.GetStoredProcCommand("InsertCuenta");
                        BaseDatos.AddOutParameter(varDbCommandCuenta, "IdCuenta", System.Data.DbType.Int32, 4);
                        BaseDatos.AddInParameter(varDbCommandCuenta, "IdBanco", System.Data.DbType.Int32);
                        BaseDatos.AddInParameter(varDbCommandCuenta, "Numero", System.Data.DbType.String);
                        BaseDatos.AddInParameter(varDbCommandCuenta, "Tipo", System.Data.DbType.Byte);
                        var varDbCommandModificar = BaseDatos.GetStoredProcCommand("UpdateCuenta");
                        BaseDatos.AddInParameter(varDbCommandModificar, "IdCuenta", System.Data.DbType.Int32);
                        BaseDatos.AddInParameter(varDbCommandModificar, "IdBanco", System.Data.DbType.Int32);
                        BaseDatos.AddInParameter(varDbCommandModificar, "Numero", System.Data.DbType.String);
                        BaseDatos.AddInParameter(varDbCommandModificar, "Tipo", System.Data.DbType.Byte);
                        // A kept account is updated under its stored id; a new one is inserted.
                        foreach (var cuenta in banco.Cuentas)
                        {
                            // Matching is by Numero only. Continuing the example, B finds stored
                            // id 8 and goes to UpdateCuenta, while C finds nothing and goes to
                            // InsertCuenta. If stored numbers repeat, the first match is used.
                            var guardada = listaCuenta.FirstOrDefault(p => p.Numero == cuenta.Numero);
                            var varDbCommandGuardar = guardada == null ? varDbCommandCuenta : varDbCommandModificar;
                            // Only UpdateCuenta has IdCuenta as an input; on InsertCuenta that
                            // parameter is an output, so it is left alone.
                            if (guardada != null)
                                BaseDatos.SetParameterValue(varDbCommandGuardar, "IdCuenta", guardada.IdCuenta);
                            BaseDatos.SetParameterValue(varDbCommandGuardar, "IdBanco", banco.IdBanco);
                            BaseDatos.SetParameterValue(varDbCommandGuardar, "Numero", cuenta.Numero);
                            BaseDatos.SetParameterValue(varDbCommandGuardar, "Tipo", cuenta.Tipo);
                            registros = BaseDatos.ExecuteNonQuery(varDbCommandGuardar, varTransaction);
                            if (registros == 0)
                                throw new Exception(guardada == null ? "Error al Agregar Cuenta." : "Error al Modificar Cuenta.");
                        }
                        // Committed only after the bank update, the deletions and every insert or
                        // update have succeeded; any exception above rolls all of them back and is
                        // rethrown.
                        varTransaction.Commit();
                        varDbCommandCuenta.Dispose();
                        varDbCommand.Dispose();
                        return true;
                    }
                    catch (Exception)
                    {
                        varTransaction.Rollback();
                        throw;
                    }
                }
            }           
        }

        /// <summary>
        /// Runs without a transaction and returns true. It throws when no row is deleted, for
        /// example when idBanco does not exist.
        /// </summary>
        public bool Eliminar(int idBanco)
        {
            var varDbCommand = BaseDatos.GetStoredProcCommand("DeleteBanco");
            BaseDatos.AddInParameter(varDbCommand, "IdBanco", System.Data.DbType.Int32, idBanco);
            var registros = BaseDatos.ExecuteNonQuery(varDbCommand);
            if (registros == 0)
                throw new Exception("Error al Eliminar Banco.");
            varDbCommand.Dispose();
            return true;
        }
	}
}
