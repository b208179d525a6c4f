namespace ObleTra.Controls.EventArgs
{
    /// <summary>
    /// Raised with the cell an editor belongs to and the editor's text. Handle starts true; a
    /// subscriber sets it false to keep the value from being stored.
    /// </summary>
    public class EnterKeyPressEventArg : System.EventArgs
    {
        #region Constructor

        public EnterKeyPressEventArg(int rowIndex, int columnIndex, string text)
        {
            this.rowIndex = rowIndex;
            this.columnIndex = columnIndex;
            this.text = text;
            handle = true;
        }

        #endregion

        #region Properties

        private int rowIndex;
        public int RowIndex
        {
            get { return rowIndex; }
        }

        private int columnIndex;
        public int ColumnIndex
        {
            get { return columnIndex; }
        }

        private string text;
        public string Text
        {
            get { return text; }
        }

        private bool handle;
        public bool Handle
        {
            get { return handle; }
            set { handle = value; }
        }

        #endregion
    }
}
