/*
 * Reads and writes department rows through stored procedures and maps each result row to a
 * Departamento entity. Every method builds a stored-procedure command, binds its parameters by
 * name and runs it through the BaseDatos field. Write methods treat zero affected rows as failure
 * and throw, so a caller gets an exception instead of a false result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using ShoppingCart.Business.Entity;
using System.Data.Common;
using System.Data;

namespace ShoppingCart.DataAccess
{
    /// <summary>
    /// PedidoData reaches this class through Singleton&lt;DepartamentoData&gt;.Instancia to resolve
    /// the department of each order it reads.
    /// </summary>
    public class DepartamentoData : Singleton<DepartamentoData>
    {
        /// <summary>
        /// Built by DatabaseFactory.CreateDatabase() from the default database configuration when
        /// the instance is constructed; every command in the class runs against it.
        /// </summary>
        private readonly Database BaseDatos = DatabaseFactory.CreateDatabase();

        /// <summary>
        /// Passes mostrarTodo through as MostrarTodo, so the procedure decides which departments
        /// come back; an empty result gives an empty list, never null.
        /// </summary>
        public IList<Departamento> Listar(bool mostrarTodo)
        {
            IList<Departamento> lista = new List<Departamento>();
            DbCommand cmd = BaseDatos.GetStoredProcCommand("SelectAllDepartamento");
            BaseDatos.AddInParameter(cmd, "MostrarTodo", DbType.Boolean, mostrarTodo);
            using (IDataReader rd = BaseDatos.ExecuteReader(cmd))
            {
                while (rd.Read())
                {
                    // Columns are found by name, so their order in the result set does not matter;
                    // a NULL in any of the three makes its typed getter throw.
                    lista.Add(new Departamento()
                    {
                        IdDepartamento = rd.GetInt32(rd.GetOrdinal("IdDepartamento")),
                        Nombre = rd.GetString(rd.GetOrdinal("Nombre")),
                        Estado = rd.GetBoolean(rd.GetOrdinal("Estado"))
                    });
                }
            }
            cmd.Dispose();
            return lista;
        }


        /// <summary>
        /// Returns null when no row comes back; with several rows the loop overwrites departamento
        /// each time and the last row wins.
        /// </summary>
        public Departamento Obtener(int idDepartamento)
        {
            Departamento departamento = null;
            DbCommand cmd = BaseDatos.GetStoredProcCommand("SelectDepartamento");
            BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32, idDepartamento);
            using (IDataReader rd = BaseDatos.ExecuteReader(cmd))
            {
                while (rd.Read())
                {
                    departamento = new Departamento()
                    {
                        IdDepartamento = rd.GetInt32(rd.GetOrdinal("IdDepartamento")),
                        Nombre = rd.GetString(rd.GetOrdinal("Nombre")),
                        Estado = rd.GetBoolean(rd.GetOrdinal("Estado"))
                    };
                }
            }
            cmd.Dispose();
            return departamento;
        }

        /// <summary>
        /// The key is sent from the entity as an input parameter. Returns 1 on success, and zero
        /// affected rows throws.
        /// </summary>
        public int Agregar(Departamento departamento)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("InsertDepartamento");
            BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32, departamento.IdDepartamento);
            BaseDatos.AddInParameter(cmd, "Nombre", DbType.String, departamento.Nombre);
            BaseDatos.AddInParameter(cmd, "Estado", DbType.Boolean, departamento.Estado);
            int fila = BaseDatos.ExecuteNonQuery(cmd);

            if (fila == 0) throw new Exception("Error al Agregar Departamento.");
            cmd.Dispose();
            return 1;
        }

        public bool Modificar(Departamento departamento)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("UpdateDepartamento");
            BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32, departamento.IdDepartamento);
            BaseDatos.AddInParameter(cmd, "Nombre", DbType.String, departamento.Nombre);
            BaseDatos.AddInParameter(cmd, "Estado", DbType.Boolean, departamento.Estado);
            int fila = BaseDatos.ExecuteNonQuery(cmd);

            if (fila == 0) throw new Exception("Error al Modificar Departamento.");
            cmd.Dispose();
            return true;
        }

        /// <summary>
        /// Deleting the same id twice throws on the second call, because nothing is affected.
        /// </summary>
        public bool Eliminar(int idDepartamento)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("DeleteDepartamento");
            BaseDatos.AddInParameter(cmd, "IdDepartamento", DbType.Int32, idDepartamento);
            int fila = BaseDatos.ExecuteNonQuery(cmd);

            if (fila == 0) throw new Exception("Error al Eliminar Departamento.");
            cmd.Dispose();
            return true;
        }

    }
}
