/*
 * Order header: customer, Departamento, payment Cuenta and operation data, Envio and the
 * DetallePedido lines. Documento and Estado are kept as bytes and shown through their enum names.
 */
using System;
using ShoppingCart.Business.Entity.Collections;

namespace ShoppingCart.Business.Entity
{
    public class Pedido
    {
        public int IdPedido { get; set; }
        public Cliente Cliente { get; set; }
        public Departamento Departamento { get; set; }
        public byte Documento { get; set; }
        public DateTime Fecha { get; set; }
        public Cuenta Cuenta { get; set; }
        public string NroOperacion { get; set; }
        public DateTime FechaOperacion { get; set; }
        public string Descripcion { get; set; }
        public byte Estado { get; set; }
        public string Autorizador { get; set; }
        public Envio Envio { get; set; }
        public DetallePedidoCollection Detalle { get; set; }

        /// <summary>
        /// Banco de la cuenta del pedido.
        /// </summary>
        public Banco Banco
        {
            // Gives null when no Cuenta is set, so callers need not check Cuenta before reading
            // the bank.
            get { return Cuenta == null ? null : Cuenta.Banco; }
        }

        public string NombreDocumento
        {
            // Null when Documento has no name in Enums.Documento.
            get { return Enum.GetName(typeof(Enums.Documento), Documento); }
        }

        public string NombreEstado
        {
            get { return Enum.GetName(typeof(Enums.Estado), Estado); }
        }
    }
}
