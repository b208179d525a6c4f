namespace ShoppingCart.Business.Entity.Enums
{
    /// <summary>
    /// Representa los tipos de moneda disponibles.
    /// </summary>
    public enum Moneda : byte
    {
        /// <summary>
        /// Zero is the default value, so an unset currency reads as Soles.
        /// </summary>
        Soles = 0,
        Dolares = 1,
        Euros = 2
    }
}
