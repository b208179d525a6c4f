namespace ShoppingCart.Business.Entity.Enums
{
    /// <summary>
    /// Representa los estados de un pedido y de su envio.
    /// </summary>
    public enum Estado : byte
    {
        PorConfirmar = 0,
        Valido = 1,
        Procesando = 2,
        Enviado = 3
    }
}
