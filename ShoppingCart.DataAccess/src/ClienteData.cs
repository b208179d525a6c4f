/*
 * Reads and writes client records through stored procedures, running each one on an Enterprise
 * Library Database object that each instance creates from the default configuration. Every read
 * runs one procedure and builds Cliente objects with the same by-name column mapping. In that
 * mapping, nullable text columns become null, a NULL birth date becomes DateTime.MinValue, and the
 * district comes from one DistritoData.Obtener call per row. Every write fills one parameter per
 * column, runs the procedure with ExecuteNonQuery and throws a plain Exception when it reports
 * exactly zero affected rows. Agregar and Modificar turn DateTime.MinValue back into a database
 * null, so a client that is read and saved again keeps an unset birth date unset.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using ShoppingCart.Business.Entity;
using System;
using ShoppingCart.Business.Entity.Collections;

namespace ShoppingCart.DataAccess
{
    /// <summary>
    /// The only field is BaseDatos, and every method builds its own DbCommand, so the methods share
    /// no other state and can be called in any order.
    /// </summary>
    public class ClienteData : Singleton<ClienteData>
    {
        /// <summary>
        /// Built when the instance is constructed, from the default database named in Enterprise
        /// Library's configuration, so a missing or bad configuration fails here, before any method
        /// can run.
        /// </summary>
        private readonly Database BaseDatos = DatabaseFactory.CreateDatabase();

        /// <summary>
        /// Returns every row that SelectAllCliente yields, in the procedure's order. No rows give
        /// an empty list, never null.
        /// </summary>
        public IList<Cliente> Listar()
        {
            var lista = new List<Cliente>();

            // The procedure takes no parameters, and every row it returns is loaded into the list
            // before the method returns; there is no paging.
            DbCommand objCommand = BaseDatos.GetStoredProcCommand("SelectAllCliente");

            // The using block disposes the reader even when mapping a row throws partway through
            // the loop.
            using (IDataReader objDataReader = BaseDatos.ExecuteReader(objCommand))
            {
                while (objDataReader.Read())
                {
                    // Columns are found by name with GetOrdinal, so the procedure may return them
                    // in any order. IdCliente, UserID, Dni, Nombre and Apellidos have no IsDBNull
                    // check, so a NULL in any of them makes the row throw. The other text columns
                    // map NULL to null, and FechaNacimiento maps NULL to new DateTime(). A NULL
                    // IdDistrito is passed as 0, and each row makes its own DistritoData.Obtener
                    // call while this reader is still open, so 50 rows mean 50 district lookups.
                    lista.Add(new Cliente
                                  {
                                      IdCliente = objDataReader.GetInt32(objDataReader.GetOrdinal("IdCliente")),
                                      UserID = objDataReader.GetGuid(objDataReader.GetOrdinal("UserID")),
                                      Dni = objDataReader.GetString(objDataReader.GetOrdinal("Dni")),
                                      Nombre = objDataReader.GetString(objDataReader.GetOrdinal("Nombre")),
                                      Apellidos = objDataReader.GetString(objDataReader.GetOrdinal("Apellidos")),
                                      Ruc = objDataReader.IsDBNull(objDataReader.GetOrdinal("Ruc")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Ruc")),
                                      RazonSocial = objDataReader.IsDBNull(objDataReader.GetOrdinal("RazonSocial")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("RazonSocial")),
                                      Direccion = objDataReader.IsDBNull(objDataReader.GetOrdinal("Direccion")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Direccion")),
                                      Email = objDataReader.IsDBNull(objDataReader.GetOrdinal("Email")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Email")),
                                      Telefono = objDataReader.IsDBNull(objDataReader.GetOrdinal("Telefono")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Telefono")),
                                      Celular = objDataReader.IsDBNull(objDataReader.GetOrdinal("Celular")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Celular")),
                                      FechaNacimiento = objDataReader.IsDBNull(objDataReader.GetOrdinal("FechaNacimiento")) ? new DateTime() : objDataReader.GetDateTime(objDataReader.GetOrdinal("FechaNacimiento")),
                                      Sexo = objDataReader.IsDBNull(objDataReader.GetOrdinal("Sexo")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Sexo")),
                                      Ocupacion = objDataReader.IsDBNull(objDataReader.GetOrdinal("Ocupacion")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Ocupacion")),
                                      Foto = objDataReader.IsDBNull(objDataReader.GetOrdinal("Foto")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Foto")),
                                      Distrito = Singleton<DistritoData>.Instancia.Obtener(objDataReader.IsDBNull(objDataReader.GetOrdinal("IdDistrito")) ? 0 : objDataReader.GetInt32(objDataReader.GetOrdinal("IdDistrito")))
                                  });
                }
            }
            objCommand.Dispose();

            return lista;
        }

        /// <summary>
        /// Looks up one client by id through SelectCliente. Only the first row is read, so any
        /// further rows are ignored, and an empty result leaves cliente null.
        /// </summary>
        public Cliente Obtener(int idCliente)
        {
            Cliente cliente = null;

            //use database
            DbCommand objCommand = BaseDatos.GetStoredProcCommand("SelectCliente");
            // The parameter name must match the procedure's IdCliente parameter exactly, because
            // the procedure binds its input by that name.
            BaseDatos.AddInParameter(objCommand, "IdCliente", DbType.Int32, idCliente);

            using (IDataReader objDataReader = BaseDatos.ExecuteReader(objCommand))
            {
                // As in Listar, a NULL email maps to null.
                if (objDataReader.Read())
                    cliente = new Cliente
                                  {
                                      IdCliente = objDataReader.GetInt32(objDataReader.GetOrdinal("IdCliente")),
                                      UserID = objDataReader.GetGuid(objDataReader.GetOrdinal("UserID")),
                                      Dni = objDataReader.GetString(objDataReader.GetOrdinal("Dni")),
                                      Nombre = objDataReader.GetString(objDataReader.GetOrdinal("Nombre")),
                                      Apellidos = objDataReader.GetString(objDataReader.GetOrdinal("Apellidos")),
                                      Ruc = objDataReader.IsDBNull(objDataReader.GetOrdinal("Ruc")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Ruc")),
                                      Direccion = objDataReader.IsDBNull(objDataReader.GetOrdinal("Direccion")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Direccion")),
                                      Email = objDataReader.IsDBNull(objDataReader.GetOrdinal("Email")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Email")),
                                      Telefono = objDataReader.IsDBNull(objDataReader.GetOrdinal("Telefono")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Telefono")),
                                      Celular = objDataReader.IsDBNull(objDataReader.GetOrdinal("Celular")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Celular")),
                                      FechaNacimiento = objDataReader.IsDBNull(objDataReader.GetOrdinal("FechaNacimiento")) ? new DateTime() : objDataReader.GetDateTime(objDataReader.GetOrdinal("FechaNacimiento")),
                                      Sexo = objDataReader.IsDBNull(objDataReader.GetOrdinal("Sexo")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Sexo")),
                                      Ocupacion = objDataReader.IsDBNull(objDataReader.GetOrdinal("Ocupacion")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Ocupacion")),
                                      Foto = objDataReader.IsDBNull(objDataReader.GetOrdinal("Foto")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Foto")),
                                      RazonSocial = objDataReader.IsDBNull(objDataReader.GetOrdinal("RazonSocial")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("RazonSocial")),
                                      Distrito = Singleton<DistritoData>.Instancia.Obtener(objDataReader.IsDBNull(objDataReader.GetOrdinal("IdDistrito")) ? 0 : objDataReader.GetInt32(objDataReader.GetOrdinal("IdDistrito")))
                                  };
            }

            objCommand.Dispose();

            // Null means no row matched. A found client always has Distrito assigned from
            // DistritoData.Obtener, using 0 as the id when the column was NULL.
            return cliente;
        }

        /// <summary>
        /// Works like Obtener, but keyed by the Dni string through SelectClientePorDni. If several
        /// rows match, only the first row the procedure returns is used, and no match returns null.
        /// </summary>
        public Cliente ObtenerPorDni(string dni)
        {
            Cliente cliente = null;

            //use database
            DbCommand objCommand = BaseDatos.GetStoredProcCommand("SelectClientePorDni");
            // dni is sent unchanged, with no trimming or case change here, so what counts as a
            // match is decided entirely by SelectClientePorDni.
            BaseDatos.AddInParameter(objCommand, "Dni", DbType.String, dni);

            using (IDataReader objDataReader = BaseDatos.ExecuteReader(objCommand))
            {
                // Same mapping as Obtener.
                if (objDataReader.Read())
                    cliente = new Cliente
                                  {
                                      IdCliente = objDataReader.GetInt32(objDataReader.GetOrdinal("IdCliente")),
                                      UserID = objDataReader.GetGuid(objDataReader.GetOrdinal("UserID")),
                                      Dni = objDataReader.GetString(objDataReader.GetOrdinal("Dni")),
                                      Nombre = objDataReader.GetString(objDataReader.GetOrdinal("Nombre")),
                                      Apellidos = objDataReader.GetString(objDataReader.GetOrdinal("Apellidos")),
                                      Ruc = objDataReader.IsDBNull(objDataReader.GetOrdinal("Ruc")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Ruc")),
                                      Direccion = objDataReader.IsDBNull(objDataReader.GetOrdinal("Direccion")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Direccion")),
                                      Email = objDataReader.IsDBNull(objDataReader.GetOrdinal("Email")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Email")),
                                      Telefono = objDataReader.IsDBNull(objDataReader.GetOrdinal("Telefono")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Telefono")),
                                      Celular = objDataReader.IsDBNull(objDataReader.GetOrdinal("Celular")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Celular")),
                                      FechaNacimiento = objDataReader.IsDBNull(objDataReader.GetOrdinal("FechaNacimiento")) ? new DateTime() : objDataReader.GetDateTime(objDataReader.GetOrdinal("FechaNacimiento")),
                                      Sexo = objDataReader.IsDBNull(objDataReader.GetOrdinal("Sexo")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Sexo")),
                                      Ocupacion = objDataReader.IsDBNull(objDataReader.GetOrdinal("Ocupacion")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Ocupacion")),
                                      Foto = objDataReader.IsDBNull(objDataReader.GetOrdinal("Foto")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Foto")),
                                      RazonSocial = objDataReader.IsDBNull(objDataReader.GetOrdinal("RazonSocial")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("RazonSocial")),
                                      Distrito = Singleton<DistritoData>.Instancia.Obtener(objDataReader.IsDBNull(objDataReader.GetOrdinal("IdDistrito")) ? 0 : objDataReader.GetInt32(objDataReader.GetOrdinal("IdDistrito")))
                                  };
            }

            objCommand.Dispose();

            return cliente;
        }

        /// <summary>
        /// Finds a client by Ruc through SelectClientePorRuc, with the same first-row-or-null rule
        /// and the same column mapping as Obtener.
        /// </summary>
        public Cliente ObtenerPorRuc(string ruc)
        {
            Cliente cliente = null;

            //use database
            DbCommand objCommand = BaseDatos.GetStoredProcCommand("SelectClientePorRuc");
            // A null ruc is still added as a parameter and sent as a database null; what that
            // matches is up to the procedure.
            BaseDatos.AddInParameter(objCommand, "Ruc", DbType.String, ruc);

            using (IDataReader objDataReader = BaseDatos.ExecuteReader(objCommand))
            {
                if (objDataReader.Read())
                    cliente = new Cliente
                                  {
                                      IdCliente = objDataReader.GetInt32(objDataReader.GetOrdinal("IdCliente")),
                                      UserID = objDataReader.GetGuid(objDataReader.GetOrdinal("UserID")),
                                      Dni = objDataReader.GetString(objDataReader.GetOrdinal("Dni")),
                                      Nombre = objDataReader.GetString(objDataReader.GetOrdinal("Nombre")),
                                      Apellidos = objDataReader.GetString(objDataReader.GetOrdinal("Apellidos")),
                                      Ruc = objDataReader.IsDBNull(objDataReader.GetOrdinal("Ruc")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Ruc")),
                                      Direccion = objDataReader.IsDBNull(objDataReader.GetOrdinal("Direccion")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Direccion")),
                                      Email = objDataReader.IsDBNull(objDataReader.GetOrdinal("Email")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Email")),
                                      Telefono = objDataReader.IsDBNull(objDataReader.GetOrdinal("Telefono")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Telefono")),
                                      Celular = objDataReader.IsDBNull(objDataReader.GetOrdinal("Celular")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Celular")),
                                      FechaNacimiento = objDataReader.IsDBNull(objDataReader.GetOrdinal("FechaNacimiento")) ? new DateTime() : objDataReader.GetDateTime(objDataReader.GetOrdinal("FechaNacimiento")),
                                      Sexo = objDataReader.IsDBNull(objDataReader.GetOrdinal("Sexo")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Sexo")),
                                      Ocupacion = objDataReader.IsDBNull(objDataReader.GetOrdinal("Ocupacion")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Ocupacion")),
                                      Foto = objDataReader.IsDBNull(objDataReader.GetOrdinal("Foto")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Foto")),
                                      RazonSocial = objDataReader.IsDBNull(objDataReader.GetOrdinal("RazonSocial")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("RazonSocial")),
                                      Distrito = Singleton<DistritoData>.Instancia.Obtener(objDataReader.IsDBNull(objDataReader.GetOrdinal("IdDistrito")) ? 0 : objDataReader.GetInt32(objDataReader.GetOrdinal("IdDistrito")))
                                  };
            }

            objCommand.Dispose();

            return cliente;
        }

        /// <summary>
        /// Finds the client tied to a Guid through SelectClientePorGuid. The input parameter is
        /// named GuidID, but the mapped column is UserID, and only the procedure connects the two,
        /// so renaming either side means updating the procedure to match.
        /// </summary>
        public Cliente ObtenerPorGuid(Guid guid)
        {
            Cliente cliente = null;

            //use database
            DbCommand objCommand = BaseDatos.GetStoredProcCommand("SelectClientePorGuid");
            BaseDatos.AddInParameter(objCommand, "GuidID", DbType.Guid, guid);

            using (IDataReader objDataReader = BaseDatos.ExecuteReader(objCommand))
            {
                // Guid.Empty is sent like any other value; when nothing matches, the method
                // returns null.
                if (objDataReader.Read())
                    cliente = new Cliente
                                  {
                                      IdCliente = objDataReader.GetInt32(objDataReader.GetOrdinal("IdCliente")),
                                      UserID = objDataReader.GetGuid(objDataReader.GetOrdinal("UserID")),
                                      Dni = objDataReader.GetString(objDataReader.GetOrdinal("Dni")),
                                      Nombre = objDataReader.GetString(objDataReader.GetOrdinal("Nombre")),
                                      Apellidos = objDataReader.GetString(objDataReader.GetOrdinal("Apellidos")),
                                      Ruc = objDataReader.IsDBNull(objDataReader.GetOrdinal("Ruc")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Ruc")),
                                      Direccion = objDataReader.IsDBNull(objDataReader.GetOrdinal("Direccion")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Direccion")),
                                      Email = objDataReader.IsDBNull(objDataReader.GetOrdinal("Email")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Email")),
                                      Telefono = objDataReader.IsDBNull(objDataReader.GetOrdinal("Telefono")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Telefono")),
                                      Celular = objDataReader.IsDBNull(objDataReader.GetOrdinal("Celular")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Celular")),
                                      FechaNacimiento = objDataReader.IsDBNull(objDataReader.GetOrdinal("FechaNacimiento")) ? new DateTime() : objDataReader.GetDateTime(objDataReader.GetOrdinal("FechaNacimiento")),
                                      Sexo = objDataReader.IsDBNull(objDataReader.GetOrdinal("Sexo")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Sexo")),
                                      Ocupacion = objDataReader.IsDBNull(objDataReader.GetOrdinal("Ocupacion")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Ocupacion")),
                                      Foto = objDataReader.IsDBNull(objDataReader.GetOrdinal("Foto")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Foto")),
                                      RazonSocial = objDataReader.IsDBNull(objDataReader.GetOrdinal("RazonSocial")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("RazonSocial")),
                                      Distrito = Singleton<DistritoData>.Instancia.Obtener(objDataReader.IsDBNull(objDataReader.GetOrdinal("IdDistrito")) ? 0 : objDataReader.GetInt32(objDataReader.GetOrdinal("IdDistrito")))
                                  };
            }

            objCommand.Dispose();

            return cliente;
        }

        /// <summary>
        /// Inserts a client through InsertCliente and returns the IdCliente that the procedure
        /// writes to its output parameter. Only a count of exactly 0 raises the exception, so any
        /// other value ExecuteNonQuery reports, including a negative one, is accepted.
        /// </summary>
        public int Agregar(Cliente cliente)
        {
            DbCommand objCommand = BaseDatos.GetStoredProcCommand("InsertCliente");
            // The size is 4, the byte width of an Int32. The parameter's value can be read only
            // after ExecuteNonQuery has run.
            BaseDatos.AddOutParameter(objCommand, "IdCliente", DbType.Int32, 4);
            BaseDatos.AddInParameter(objCommand, "UserID", DbType.Guid, cliente.UserID);
            BaseDatos.AddInParameter(objCommand, "Dni", DbType.String, cliente.Dni);
            BaseDatos.AddInParameter(objCommand, "Nombre", DbType.String, cliente.Nombre);
            BaseDatos.AddInParameter(objCommand, "Apellidos", DbType.String, cliente.Apellidos);
            BaseDatos.AddInParameter(objCommand, "Ruc", DbType.String, cliente.Ruc);
            BaseDatos.AddInParameter(objCommand, "RazonSocial", DbType.String, cliente.RazonSocial);
            // A missing Distrito is sent as a null IdDistrito instead of being dereferenced. When
            // that row is read back, the NULL becomes 0 for DistritoData.Obtener.
            BaseDatos.AddInParameter(objCommand, "IdDistrito", DbType.Int32, cliente.Distrito == null ? null : (int?)cliente.Distrito.IdDistrito);
            BaseDatos.AddInParameter(objCommand, "Direccion", DbType.String, cliente.Direccion);
            BaseDatos.AddInParameter(objCommand, "Email", DbType.String, cliente.Email);
            BaseDatos.AddInParameter(objCommand, "Telefono", DbType.String, cliente.Telefono);
            BaseDatos.AddInParameter(objCommand, "Celular", DbType.String, cliente.Celular);
            // An unset birth date (DateTime.MinValue, which a SQL datetime column rejects) is sent
            // as a database null, which the reads map back to DateTime.MinValue.
            BaseDatos.AddInParameter(objCommand, "FechaNacimiento", DbType.DateTime, cliente.FechaNacimiento == new DateTime() ? null : (DateTime?)cliente.FechaNacimiento);
            BaseDatos.AddInParameter(objCommand, "Sexo", DbType.String, cliente.Sexo);
            BaseDatos.AddInParameter(objCommand, "Ocupacion", DbType.String, cliente.Ocupacion);
            BaseDatos.AddInParameter(objCommand, "Foto", DbType.String, cliente.Foto);

            int rowsAffected = BaseDatos.ExecuteNonQuery(objCommand);
            if (rowsAffected == 0)
                throw new Exception("Error al Agregar Cliente.");

            // The cast needs the procedure to have set IdCliente, because a DBNull output makes it
            // throw InvalidCastException. If the procedure sets IdCliente to 17, Agregar returns
            // 17.
            int result = (int)BaseDatos.GetParameterValue(objCommand, "IdCliente");
            objCommand.Dispose();
            return result;
        }

        /// <summary>
        /// Sends every column of the client to UpdateCliente, with IdCliente choosing the row.
        /// Properties left null on the entity go to the procedure as nulls, not as "leave
        /// unchanged". It returns true or throws and never returns false.
        /// </summary>
        public bool Modificar(Cliente cliente)
        {
            DbCommand objCommand = BaseDatos.GetStoredProcCommand("UpdateCliente");
            // An id that matches no row gives 0 affected rows and so raises the exception below.
            BaseDatos.AddInParameter(objCommand, "IdCliente", DbType.Int32, cliente.IdCliente);
            BaseDatos.AddInParameter(objCommand, "UserID", DbType.Guid, cliente.UserID);
            BaseDatos.AddInParameter(objCommand, "Dni", DbType.String, cliente.Dni);
            BaseDatos.AddInParameter(objCommand, "Nombre", DbType.String, cliente.Nombre);
            BaseDatos.AddInParameter(objCommand, "Apellidos", DbType.String, cliente.Apellidos);
            BaseDatos.AddInParameter(objCommand, "Ruc", DbType.String, cliente.Ruc);
            BaseDatos.AddInParameter(objCommand, "RazonSocial", DbType.String, cliente.RazonSocial);
            BaseDatos.AddInParameter(objCommand, "IdDistrito", DbType.Int32, cliente.Distrito.IdDistrito);
            BaseDatos.AddInParameter(objCommand, "Direccion", DbType.String, cliente.Direccion);
            BaseDatos.AddInParameter(objCommand, "Email", DbType.String, cliente.Email);
            BaseDatos.AddInParameter(objCommand, "Telefono", DbType.String, cliente.Telefono);
            BaseDatos.AddInParameter(objCommand, "Celular", DbType.String, cliente.Celular);
            // The same MinValue-to-null conversion as in Agregar, so a client read with a NULL
            // birth date is written back with NULL rather than with DateTime.MinValue.
            BaseDatos.AddInParameter(objCommand, "FechaNacimiento", DbType.DateTime, cliente.FechaNacimiento == new DateTime() ? null : (DateTime?)cliente.FechaNacimiento);
            BaseDatos.AddInParameter(objCommand, "Sexo", DbType.String, cliente.Sexo);
            BaseDatos.AddInParameter(objCommand, "Ocupacion", DbType.String, cliente.Ocupacion);
            BaseDatos.AddInParameter(objCommand, "Foto", DbType.String, cliente.Foto);

            int rowsAffected = BaseDatos.ExecuteNonQuery(objCommand);
            if (rowsAffected == 0)
                throw new Exception("Error al Modificar Cliente.");

            objCommand.Dispose();
            return true;
        }

        /// <summary>
        /// Deletes one client by id through DeleteCliente. An id that matches no row throws, so
        /// true is the only value the method returns.
        /// </summary>
        public bool Eliminar(int idCliente)
        {
            DbCommand objCommand = BaseDatos.GetStoredProcCommand("DeleteCliente");
            BaseDatos.AddInParameter(objCommand, "IdCliente", DbType.Int32, idCliente);

            int rowsAffected = BaseDatos.ExecuteNonQuery(objCommand);
            if (rowsAffected == 0)
                throw new Exception("Error al Eliminar Cliente.");

            objCommand.Dispose();
            return true;
        }

        /// <summary>
        /// Deletes the clients of one district through DeleteClienteByIdDistrito. Any nonzero count
        /// passes, but a district with no clients gives 0 rows and throws, so callers must expect
        /// that exception.
        /// </summary>
        public void EliminarPorIdDistrito(int idDistrito)
        {
            DbCommand objCommand = BaseDatos.GetStoredProcCommand("DeleteClienteByIdDistrito");
            BaseDatos.AddInParameter(objCommand, "IdDistrito", DbType.Int32, idDistrito);

            int rowsAffected = BaseDatos.ExecuteNonQuery(objCommand);
            if (rowsAffected == 0)
                throw new Exception("Error al Eliminar Cliente.");

            objCommand.Dispose();
        }

        /// <summary>
        /// Lists the clients of one district through SelectClienteByIdDistrito, with the same
        /// column mapping as Listar. No matching rows give an empty list.
        /// </summary>
        public IList<Cliente> ListarPorIdDistrito(int idDistrito)
        {
            var lista = new List<Cliente>();

            DbCommand objCommand = BaseDatos.GetStoredProcCommand("SelectClienteByIdDistrito");
            BaseDatos.AddInParameter(objCommand, "IdDistrito", DbType.Int32, idDistrito);

            using (IDataReader objDataReader = BaseDatos.ExecuteReader(objCommand))
            {
                while (objDataReader.Read())
                {
                    // Distrito is still fetched per row through DistritoData.Obtener, so n rows
                    // that all carry idDistrito mean n calls with that same id.
                    lista.Add(new Cliente
                                  {
                                      IdCliente = objDataReader.GetInt32(objDataReader.GetOrdinal("IdCliente")),
                                      UserID = objDataReader.GetGuid(objDataReader.GetOrdinal("UserID")),
                                      Dni = objDataReader.GetString(objDataReader.GetOrdinal("Dni")),
                                      Nombre = objDataReader.GetString(objDataReader.GetOrdinal("Nombre")),
                                      Apellidos = objDataReader.GetString(objDataReader.GetOrdinal("Apellidos")),
                                      Ruc = objDataReader.IsDBNull(objDataReader.GetOrdinal("Ruc")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Ruc")),
                                      Direccion = objDataReader.IsDBNull(objDataReader.GetOrdinal("Direccion")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Direccion")),
                                      Email = objDataReader.IsDBNull(objDataReader.GetOrdinal("Email")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Email")),
                                      Telefono = objDataReader.IsDBNull(objDataReader.GetOrdinal("Telefono")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Telefono")),
                                      Celular = objDataReader.IsDBNull(objDataReader.GetOrdinal("Celular")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Celular")),
                                      FechaNacimiento = objDataReader.IsDBNull(objDataReader.GetOrdinal("FechaNacimiento")) ? new DateTime() : objDataReader.GetDateTime(objDataReader.GetOrdinal("FechaNacimiento")),
                                      Sexo = objDataReader.IsDBNull(objDataReader.GetOrdinal("Sexo")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Sexo")),
                                      Ocupacion = objDataReader.IsDBNull(objDataReader.GetOrdinal("Ocupacion")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Ocupacion")),
                                      Foto = objDataReader.IsDBNull(objDataReader.GetOrdinal("Foto")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("Foto")),
                                      RazonSocial = objDataReader.IsDBNull(objDataReader.GetOrdinal("RazonSocial")) ? null : objDataReader.GetString(objDataReader.GetOrdinal("RazonSocial")),
                                      Distrito = Singleton<DistritoData>.Instancia.Obtener(objDataReader.IsDBNull(objDataReader.GetOrdinal("IdDistrito")) ? 0 : objDataReader.GetInt32(objDataReader.GetOrdinal("IdDistrito")))
                                  });
                }
            }
            objCommand.Dispose();

            return lista;
        }

    }
}
