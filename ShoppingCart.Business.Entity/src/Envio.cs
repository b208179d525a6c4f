/*
 * Shipping data of a Pedido: district, address, two cost parts, a nullable FechaEnvio and a byte
 * Estado.
 */
using System;

namespace ShoppingCart.Business.Entity
{
    public class Envio
    {
        public Pedido Pedido { get; set; }
        public decimal CostoTotal { get; set; }
        public decimal CostoDistrito { get; set; }
        public decimal CostoAdicional { get; set; }
        public DateTime? FechaEnvio { get; set; }
        public Distrito Distrito { get; set; }
        public string Direccion { get; set; }
        public string Comentario { get; set; }
        public byte Estado { get; set; }

        public string NombreEstado
        {
            // Enum.GetName returns null when the byte has no name in Enums.Estado.
            get { return Enum.GetName(typeof(Enums.Estado), Estado); }
        }
    }
}
