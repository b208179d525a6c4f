/*
 * Persists provinces, each belonging to a department, with one stored procedure per operation on
 * the shared Database field. Writes send the province id supplied by the caller, along with the
 * department id read from Departamento, and treat zero affected rows as an error. Reads resolve
 * the owning department through DepartamentoData for every row returned.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using ShoppingCart.Business.Entity;

namespace ShoppingCart.DataAccess
{
    public class ProvinciaData : Singleton<ProvinciaData>
    {
        /// <summary>
        /// Created once per instance from the default configured database.
        /// </summary>
        private readonly Database BaseDatos = DatabaseFactory.CreateDatabase();

        /// <summary>
        /// Returns null when nothing matches. If several rows arrive, the last one overwrites the
        /// others. The department is resolved from the row's IdDepartamento while this reader stays
        /// open.
        /// </summary>
        public Provincia Obtener(Int32 idProvincia)
        {
            Provincia provincia = null;
            DbCommand cmd = BaseDatos.GetStoredProcCommand("SelectProvincia");

            BaseDatos.AddInParameter(cmd, "IdProvincia", DbType.Int32, idProvincia);

            using (IDataReader reader = BaseDatos.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    provincia = new Provincia();
                    provincia.IdProvincia = reader.GetInt32(reader.GetOrdinal("IdProvincia"));

                    provincia.Departamento = DepartamentoData.Instancia.Obtener(reader.GetInt32(reader.GetOrdinal("IdDepartamento")));

                    provincia.Nombre = reader.GetString(reader.GetOrdinal("Nombre"));
                    provincia.Estado = reader.GetBoolean(reader.GetOrdinal("Estado"));
                }
            }
            cmd.Dispose();
            return provincia;
        }

        /// <summary>
        /// The caller supplies IdProvincia, and Departamento must be set. Returns 1 after a nonzero
        /// row count; zero rows throws.
        /// </summary>
        public Int32 Agregar(Provincia provincia)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("InsertProvincia");

            BaseDatos.AddInParameter(cmd, "IdProvincia", DbType.Int32, provincia.IdProvincia);

            BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32, provincia.Departamento.IdDepartamento);

            BaseDatos.AddInParameter(cmd, "Nombre", DbType.String, provincia.Nombre);
            BaseDatos.AddInParameter(cmd, "Estado", DbType.Boolean, provincia.Estado);

            Int32 registros = BaseDatos.ExecuteNonQuery(cmd);

            if (registros == 0)
                throw new Exception("Error al Agregar Provincia.");

            cmd.Dispose();

            return 1;
        }

        /// <summary>
        /// Identifies the row by IdProvincia and rewrites its department, name and flag. Zero
        /// affected rows throws, so true is the only value returned.
        /// </summary>
        public Boolean Modificar(Provincia provincia)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("UpdateProvincia");

            BaseDatos.AddInParameter(cmd, "IdProvincia", DbType.Int32, provincia.IdProvincia);

            BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32, provincia.Departamento.IdDepartamento);

            BaseDatos.AddInParameter(cmd, "Nombre", DbType.String, provincia.Nombre);
            BaseDatos.AddInParameter(cmd, "Estado", DbType.Boolean, provincia.Estado);

            Int32 registros = BaseDatos.ExecuteNonQuery(cmd);

            if (registros == 0)
                throw new Exception("Error al Modificar Provincia.");

            cmd.Dispose();

            return true;
        }

        /// <summary>
        /// Deleting a province that does not exist throws instead of returning false.
        /// </summary>
        public Boolean Eliminar(Int32 idProvincia)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("DeleteProvincia");

            BaseDatos.AddInParameter(cmd, "IdProvincia", DbType.Int32, idProvincia);

            Int32 registros = BaseDatos.ExecuteNonQuery(cmd);

            if (registros == 0)
                throw new Exception("Error al Eliminar Provincia.");

            cmd.Dispose();

            return true;
        }

        /// <summary>
        /// Removes all provinces of a department. A department without provinces makes this throw,
        /// because zero deleted rows is treated as failure.
        /// </summary>
        public void EliminarPorIdDepartamento(Int32 idDepartamento)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("DeleteProvinciaByIdDepartamento");

            BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32, idDepartamento);

            Int32 registros = BaseDatos.ExecuteNonQuery(cmd);

            if (registros == 0)
                throw new Exception("Error al Eliminar Provincia.");

            cmd.Dispose();
        }

        /// <summary>
        /// Each row looks up the same department again, using the argument rather than the row, so
        /// n rows mean n extra queries. No rows gives an empty list.
        /// </summary>
        public IList<Provincia> ListarPorIdDepartamento(Int32 idDepartamento)
        {
            List<Provincia> list = new List<Provincia>();
            DbCommand cmd = BaseDatos.GetStoredProcCommand("SelectProvinciaByIdDepartamento");

            BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32, idDepartamento);

            using (IDataReader reader = BaseDatos.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    list.Add(new Provincia {
                        Departamento = DepartamentoData.Instancia.Obtener(idDepartamento),
                        IdProvincia = reader.GetInt32(reader.GetOrdinal("IdProvincia")),
                        Nombre = reader.GetString(reader.GetOrdinal("Nombre")),
                        Estado = reader.GetBoolean(reader.GetOrdinal("Estado")),
                    });
                }
            }
            cmd.Dispose();
            return list;
        }
    }
}
