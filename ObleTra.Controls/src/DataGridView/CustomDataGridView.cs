namespace ObleTra.Controls.DataGridView
{
    /// <summary>
    /// The grid DataGridViewUC hosts. AddNewRow and Mode only keep the values given; the user
    /// control works from its own settings.
    /// </summary>
    public class CustomDataGridView : System.Windows.Forms.DataGridView
    {
        #region Properties

        private bool addNewRow;
        public bool AddNewRow
        {
            get { return addNewRow; }
            set { addNewRow = value; }
        }

        private Types.Mode mode;
        public Types.Mode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        #endregion
    }
}
