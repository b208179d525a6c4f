namespace ObleTra.Security
{
    /// <summary>
    /// Menu (modulo) que agrupa formularios
    /// </summary>
    public class Menus
    {
        private byte propMenuID;
        /// <summary>
        /// identificador del menu
        /// </summary>
        public byte MenuID
        {
            get { return propMenuID; }
            set { propMenuID = value; }
        }

        private string propNombre;
        /// <summary>
        /// nombre del menu
        /// </summary>
        public string Nombre
        {
            get { return propNombre; }
            set { propNombre = value; }
        }
    }
}
