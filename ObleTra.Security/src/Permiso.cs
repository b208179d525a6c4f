namespace ObleTra.Security
{
    /// <summary>
    /// Tipo de Acceso Mostrar/Crear/Editar/Eliminar
    /// </summary>
    public partial class Permiso
    {
        private AccesoType propTipoAcceso;
        /// <summary>
        /// tipo de Acceso
        /// </summary>
        public AccesoType TipoAcceso
        {
            get { return propTipoAcceso; }
            set { propTipoAcceso = value; }
        }

        private bool propEstado;
        /// <summary>
        /// estado del control
        /// </summary>
        public bool Estado
        {
            get { return propEstado; }
            set { propEstado = value; }
        }
    }

    /// <summary>
    /// LoadPermisos maps Crear, Editar and Eliminar to buttons; Mostrar shows none itself but, when
    /// Estado is true, still reveals Guardar and Cancelar.
    /// </summary>
    public enum AccesoType
    {
        Mostrar = 0,
        Crear = 1,
        Editar = 2,
        Eliminar = 3
    }
}
