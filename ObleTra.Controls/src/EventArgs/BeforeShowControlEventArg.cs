using System.Windows.Forms;

namespace ObleTra.Controls.EventArgs
{
    /// <summary>
    /// Raised before an editor is placed over a cell, so a subscriber can fill it (for example
    /// bind a list) for that cell.
    /// </summary>
    public class BeforeShowControlEventArg : System.EventArgs
    {
        #region Constructor

        public BeforeShowControlEventArg(Control control, DataGridViewCell cell)
        {
            this.control = control;
            this.cell = cell;
        }

        #endregion

        #region Properties

        private Control control;
        public Control Control
        {
            get { return control; }
        }

        private DataGridViewCell cell;
        public DataGridViewCell Cell
        {
            get { return cell; }
        }

        #endregion
    }
}
