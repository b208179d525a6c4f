/*
 * Customer record with document numbers, names, an address with its Distrito, contact fields and a
 * Guid UserID; ToString shows the full name.
 */
using System;

namespace ShoppingCart.Business.Entity
{
    public class Cliente
    {
        public int IdCliente { get; set; }
        public Guid UserID { get; set; }
        public string Dni { get; set; }
        public string Nombre { get; set; }
        public string Apellidos { get; set; }
        public string Ruc { get; set; }
        public string RazonSocial { get; set; }
        public Distrito Distrito { get; set; }
        public string Direccion { get; set; }
        public string Email { get; set; }
        public string Telefono { get; set; }
        public string Celular { get; set; }
        public DateTime FechaNacimiento { get; set; }
        public string Sexo { get; set; }
        public string Ocupacion { get; set; }
        public string Foto { get; set; }

        public string NombreCompleto
        {
            // String concatenation treats null as empty, so a missing Apellidos leaves Nombre
            // followed by one trailing space.
            get { return Nombre + " " + Apellidos; }
        }

        public override string ToString()
        {
            return NombreCompleto;
        }
    }
}
