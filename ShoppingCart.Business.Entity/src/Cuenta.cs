using System;

namespace ShoppingCart.Business.Entity
{
    public class Cuenta
    {
        public int IdCuenta { get; set; }
        public string Numero { get; set; }
        public byte Tipo { get; set; }
        public Banco Banco { get; set; }

        /// <summary>
        /// Nombre de la moneda de la cuenta, segun su Tipo.
        /// </summary>
        public string Moneda
        {
            get { return Enum.GetName(typeof(Enums.Moneda), Tipo); }
        }
    }
}
