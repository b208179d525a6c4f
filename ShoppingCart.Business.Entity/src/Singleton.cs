namespace ShoppingCart.Business.Entity
{
    /// <summary>
    /// Una sola instancia compartida por tipo, a traves de Instancia. El constructor publico de T
    /// sigue disponible para quien lo cree por su cuenta (ObjectDataSource).
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static readonly object Bloqueo = new object();
        private static T instancia;

        public static T Instancia
        {
            get
            {
                lock (Bloqueo)
                {
                    return instancia ?? (instancia = new T());
                }
            }
        }
    }
}
