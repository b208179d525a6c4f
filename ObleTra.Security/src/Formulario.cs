namespace ObleTra.Security
{
    /// <summary>
    /// Formulario (ventana) de un menu
    /// </summary>
    public class Formulario
    {
        private byte propFormularioID;
        /// <summary>
        /// identificador del formulario
        /// </summary>
        public byte FormularioID
        {
            get { return propFormularioID; }
            set { propFormularioID = value; }
        }

        private string propNombre;
        /// <summary>
        /// nombre del formulario
        /// </summary>
        public string Nombre
        {
            get { return propNombre; }
            set { propNombre = value; }
        }
    }
}
