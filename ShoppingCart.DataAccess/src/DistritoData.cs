/*
 * Reads and writes district rows through stored procedures on an Enterprise Library Database, one
 * shared instance per DistritoData singleton. Each method builds a stored-procedure command, binds
 * parameters named after the columns, runs it and disposes the command. Reads fill the Provincia
 * property by calling the ProvinciaData singleton, so loading a district also queries its
 * province. Inserts, updates and single deletes throw when no row is affected; the bulk delete by
 * province does not check the count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using ShoppingCart.Business.Entity;
using System.Data.Common;
using ShoppingCart.Business.Entity.Collections;



namespace ShoppingCart.DataAccess
{
    public class DistritoData : Singleton<DistritoData>
    {
        /// <summary>
        /// Created once per DistritoData instance from the default database in configuration and
        /// reused by every method here.
        /// </summary>
        private readonly Database BaseDatos = DatabaseFactory.CreateDatabase();

        public Distrito Obtener(int idDistrito)
        {
            // Stays null when no row matches, so an unknown id gives callers null rather than an
            // exception.
            Distrito distrito = null;

            DbCommand dbCommand = BaseDatos.GetStoredProcCommand("SelectDistrito");

            BaseDatos.AddInParameter(dbCommand, "IdDistrito", DbType.Int32, idDistrito);

            using (IDataReader dr = BaseDatos.ExecuteReader(dbCommand))
            {
                // If the procedure returns several rows, each one overwrites distrito and the last
                // row is returned.
                while (dr.Read())
                {
                    distrito = new Distrito();
                    distrito.IdDistrito = dr.GetInt32(dr.GetOrdinal("IdDistrito"));
                    // Runs a second query through ProvinciaData while this reader is still open,
                    // so each district read costs one more round trip for its province.
                    distrito.Provincia = Singleton<ProvinciaData>.Instancia.Obtener(dr.GetInt32(dr.GetOrdinal("IdProvincia")));
                    distrito.Nombre = dr.GetString(dr.GetOrdinal("Nombre"));
                    // A NULL freight column becomes 0, so callers cannot tell a stored 0 from a
                    // missing value.
                    distrito.Flete = dr.IsDBNull(dr.GetOrdinal("Flete")) ? (decimal)0.0 : dr.GetDecimal(dr.GetOrdinal("Flete"));
                    distrito.Estado = dr.GetBoolean(dr.GetOrdinal("Estado"));
                }
            }
            dbCommand.Dispose();
            return distrito;
        }

        public int Agregar(Distrito distrito)
        {
            DbCommand dbCommand = BaseDatos.GetStoredProcCommand("InsertDistrito");

            BaseDatos.AddInParameter(dbCommand, "IdDistrito", DbType.Int32, distrito.IdDistrito);
            // distrito.Provincia must be set, because its IdProvincia is read directly.
            BaseDatos.AddInParameter(dbCommand, "IdProvincia", DbType.Int32, distrito.Provincia.IdProvincia);
            BaseDatos.AddInParameter(dbCommand, "Nombre", DbType.String, distrito.Nombre);
            BaseDatos.AddInParameter(dbCommand, "Flete", DbType.Decimal, distrito.Flete);
            BaseDatos.AddInParameter(dbCommand, "Estado", DbType.Boolean, distrito.Estado);

            // ExecuteNonQuery returns the number of affected rows; 0 means nothing was inserted.
            int registros = BaseDatos.ExecuteNonQuery(dbCommand);

            if (registros == 0)
                throw new Exception("Error al Agregar Distrito.");

            dbCommand.Dispose();
            // Returns the constant 1 on success, not a generated key; the id comes from the
            // caller's IdDistrito.
            return 1;
        }

        public bool Modificar(Distrito distrito)
        {
            DbCommand dbCommand = BaseDatos.GetStoredProcCommand("UpdateDistrito");

            BaseDatos.AddInParameter(dbCommand, "IdDistrito", DbType.Int32, distrito.IdDistrito);
            BaseDatos.AddInParameter(dbCommand, "IdProvincia", DbType.Int32, distrito.Provincia.IdProvincia);
            BaseDatos.AddInParameter(dbCommand, "Nombre", DbType.String, distrito.Nombre);
            BaseDatos.AddInParameter(dbCommand, "Flete", DbType.Decimal, distrito.Flete);
            BaseDatos.AddInParameter(dbCommand, "Estado", DbType.Boolean, distrito.Estado);

            int registros = BaseDatos.ExecuteNonQuery(dbCommand);

            // A count of 0, for example no district with that IdDistrito, raises an exception, so
            // this method returns true or throws.
            if (registros == 0)
                throw new Exception("Error al Modificar Distrito.");

            dbCommand.Dispose();
            return true;
        }

        public bool Eliminar(int idDistrito)
        {
            DbCommand dbCommand = BaseDatos.GetStoredProcCommand("DeleteDistrito");

            BaseDatos.AddInParameter(dbCommand, "IdDistrito", DbType.Int32, idDistrito);

            int registros = BaseDatos.ExecuteNonQuery(dbCommand);

            // Deleting an id that does not exist affects 0 rows and is reported as an exception,
            // not as false.
            if (registros == 0)
                throw new Exception("Error al Eliminar Distrito.");

            dbCommand.Dispose();
            return true;
        }

        /// <summary>
        /// A province with no districts deletes nothing and is no error.
        /// </summary>
        public void EliminarPorIdProvincia(int idProvincia)
        {

            DbCommand dbCommand = BaseDatos.GetStoredProcCommand("DeleteDistritoByIdProvincia");

            BaseDatos.AddInParameter(dbCommand, "IdProvincia", DbType.Int32, idProvincia);

            BaseDatos.ExecuteNonQuery(dbCommand);

            dbCommand.Dispose();
        }

        public IList<Distrito> ListarPorIdProvincia(int idProvincia)
        {

            // Returned empty, not null, when the province has no districts.
            List<Distrito> collection = new List<Distrito>();

            DbCommand dbCommand = BaseDatos.GetStoredProcCommand("SelectDistritoByIdProvincia");

            BaseDatos.AddInParameter(dbCommand, "IdProvincia", DbType.Int32, idProvincia);

            using (IDataReader dr = BaseDatos.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    // Province is fetched with the same idProvincia for every row, so a list of
                    // ten districts runs ten identical province queries.
                    collection.Add(new Distrito
                    {
                        Provincia = Singleton<ProvinciaData>.Instancia.Obtener(idProvincia),
                        IdDistrito = dr.GetInt32(dr.GetOrdinal("IdDistrito")),
                        Nombre = dr.GetString(dr.GetOrdinal("Nombre")),
                        Flete = dr.IsDBNull(dr.GetOrdinal("Flete")) ? (decimal)0.0 : dr.GetDecimal(dr.GetOrdinal("Flete")),
                        Estado = dr.GetBoolean(dr.GetOrdinal("Estado"))
                    });
                }
            }

            dbCommand.Dispose();
            return collection;
        }

    }
}
