namespace ShoppingCart.Business.Entity
{
    /// <summary>
    /// Rango de cantidades con su costo adicional de envio, guardado en Parametros.xml.
    /// </summary>
    public class Parametro
    {
        public string IdParametro { get; set; }
        public int CantidadMinima { get; set; }
        public int CantidadMaxima { get; set; }
        public decimal CostoAdicional { get; set; }
    }
}
