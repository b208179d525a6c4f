namespace ObleTra.Security
{
    /// <summary>
    /// Permiso del usuario sobre un formulario
    /// </summary>
    public partial class Permiso
    {
        private byte propFormularioID;
        /// <summary>
        /// formulario al que se aplica el permiso
        /// </summary>
        public byte FormularioID
        {
            get { return propFormularioID; }
            set { propFormularioID = value; }
        }

        private short propUserID;
        /// <summary>
        /// usuario al que se asigna el permiso
        /// </summary>
        public short UserID
        {
            get { return propUserID; }
            set { propUserID = value; }
        }
    }
}
