/*
 * Maps shipment rows, keyed by order id, to and from Envio objects, with one stored procedure per
 * operation. Each method builds a command on the shared Database field, binds parameters by name
 * and executes it, then disposes the command after a successful run. Reads resolve the district
 * through DistritoData, so loading a shipment issues one more query for each row read. Writes read
 * ids off Pedido and Distrito, so both must be set.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using ShoppingCart.Business.Entity;

namespace ShoppingCart.DataAccess
{
    public class EnvioData : Singleton<EnvioData>
    {
        /// <summary>
        /// Created once per instance from the default configured database; every method here builds
        /// its commands against it.
        /// </summary>
        private readonly Database BaseDatos = DatabaseFactory.CreateDatabase();

        /// <summary>
        /// Returns null when no row matches. If several rows came back, each one overwrites the
        /// previous result, so the last row wins.
        /// </summary>
        public Envio Obtener(Int32 idPedido)
        {
            Envio envio = null;
            DbCommand cmd = BaseDatos.GetStoredProcCommand("SelectEnvio");

            BaseDatos.AddInParameter(cmd, "IdPedido", DbType.Int32, idPedido);

            using (IDataReader reader = BaseDatos.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    // The district lookup runs once per row while this reader is still open.
                    // Pedido gets only the order id, and that id comes from the argument rather
                    // than from the row. FechaEnvio and Comentario map DBNull to null; the other
                    // columns must be non-null, or the typed getters throw.
                    envio = new Envio
                    {
                        Pedido = new Pedido { IdPedido = idPedido },
                        CostoTotal = reader.GetDecimal(reader.GetOrdinal("CostoTotal")),
                        CostoDistrito = reader.GetDecimal(reader.GetOrdinal("CostoDistrito")),
                        CostoAdicional = reader.GetDecimal(reader.GetOrdinal("CostoAdicional")),
                        FechaEnvio = reader.IsDBNull(reader.GetOrdinal("FechaEnvio")) ? (DateTime?)null : reader.GetDateTime(reader.GetOrdinal("FechaEnvio")),
                        Distrito = DistritoData.Instancia.Obtener(reader.GetInt32(reader.GetOrdinal("IdDistrito"))),
                        Direccion = reader.GetString(reader.GetOrdinal("Direccion")),
                        Comentario = reader.IsDBNull(reader.GetOrdinal("Comentario")) ? null : reader.GetString(reader.GetOrdinal("Comentario")),
                        Estado = reader.GetByte(reader.GetOrdinal("Estado"))
                    };
                }
            }
            cmd.Dispose();
            return envio;
        }

        /// <summary>
        /// Both Pedido and Distrito must be non-null, because their ids are dereferenced while the
        /// parameters are bound. Returns 1 whenever the procedure reports a nonzero row count; zero
        /// rows raises an exception instead.
        /// </summary>
        public Int32 Agregar(Envio envio)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("InsertEnvio");

            BaseDatos.AddInParameter(cmd, "IdPedido", DbType.Int32, envio.Pedido.IdPedido);
            BaseDatos.AddInParameter(cmd, "CostoTotal", DbType.Currency, envio.CostoTotal);
            BaseDatos.AddInParameter(cmd, "CostoDistrito", DbType.Currency, envio.CostoDistrito);
            BaseDatos.AddInParameter(cmd, "CostoAdicional", DbType.Currency, envio.CostoAdicional);
            BaseDatos.AddInParameter(cmd, "FechaEnvio", DbType.DateTime, envio.FechaEnvio);
            BaseDatos.AddInParameter(cmd, "IdDistrito", DbType.Int32, envio.Distrito.IdDistrito);
            BaseDatos.AddInParameter(cmd, "Direccion", DbType.String, envio.Direccion);
            BaseDatos.AddInParameter(cmd, "Comentario", DbType.String, envio.Comentario);
            BaseDatos.AddInParameter(cmd, "Estado", DbType.Byte, envio.Estado);

            // Any count other than zero passes the check below, a negative count included.
            Int32 registros = BaseDatos.ExecuteNonQuery(cmd);

            if (registros == 0)
                throw new Exception("Error al Agregar Envio.");

            cmd.Dispose();

            return 1;
        }

        /// <summary>
        /// Binds the same nine parameters as Agregar, and IdPedido identifies the row to change. A
        /// zero count throws, so true is the only value ever returned.
        /// </summary>
        public Boolean Modificar(Envio envio)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("UpdateEnvio");

            BaseDatos.AddInParameter(cmd, "IdPedido", DbType.Int32, envio.Pedido.IdPedido);
            BaseDatos.AddInParameter(cmd, "CostoTotal", DbType.Currency, envio.CostoTotal);
            BaseDatos.AddInParameter(cmd, "CostoDistrito", DbType.Currency, envio.CostoDistrito);
            BaseDatos.AddInParameter(cmd, "CostoAdicional", DbType.Currency, envio.CostoAdicional);
            BaseDatos.AddInParameter(cmd, "FechaEnvio", DbType.DateTime, envio.FechaEnvio);
            BaseDatos.AddInParameter(cmd, "IdDistrito", DbType.Int32, envio.Distrito.IdDistrito);
            BaseDatos.AddInParameter(cmd, "Direccion", DbType.String, envio.Direccion);
            BaseDatos.AddInParameter(cmd, "Comentario", DbType.String, envio.Comentario);
            BaseDatos.AddInParameter(cmd, "Estado", DbType.Byte, envio.Estado);

            Int32 registros = BaseDatos.ExecuteNonQuery(cmd);

            if (registros == 0)
                throw new Exception("Error al Modificar Envio.");

            cmd.Dispose();

            return true;
        }

        /// <summary>
        /// A missing shipment surfaces as an exception rather than as false, because zero deleted
        /// rows throws.
        /// </summary>
        public Boolean Eliminar(Int32 idPedido)
        {
            DbCommand cmd = BaseDatos.GetStoredProcCommand("DeleteEnvio");

            BaseDatos.AddInParameter(cmd, "IdPedido", DbType.Int32, idPedido);

            Int32 registros = BaseDatos.ExecuteNonQuery(cmd);

            if (registros == 0)
                throw new Exception("Error al Eliminar Envio.");

            cmd.Dispose();

            return true;
        }
    }
}
