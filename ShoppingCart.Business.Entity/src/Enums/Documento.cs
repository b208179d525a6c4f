namespace ShoppingCart.Business.Entity.Enums
{
    /// <summary>
    /// Representa los tipos de documento de un pedido.
    /// </summary>
    public enum Documento : byte
    {
        DNI = 0,
        RUC = 1
    }
}
