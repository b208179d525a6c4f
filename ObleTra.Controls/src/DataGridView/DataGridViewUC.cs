/*
 * Wraps a read-only CustomDataGridView and lays one of seven hidden editor controls over the
 * current cell while editing. F2 on the grid switches mode to Edit and runs the CellEnter path.
 * That path looks up the column in customColumns, raises BeforeShowControl, loads the cell's value
 * into the matching editor and places the editor over the cell. In the editor, Escape drops the
 * edit and returns to ReadOnly. Return raises EnterKeyPress and, if Handle is set, ProcessKeyPress
 * writes the value back and moves to another cell. The handlers read the customColumns field
 * directly, so the CustomColumns property must be set or read before any cell event fires.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObleTra.Controls.ComboBox;
using ObleTra.Controls.Types;
using ObleTra.Controls.EventArgs;
using ObleTra.Controls.TextBox;

namespace ObleTra.Controls.DataGridView
{
    public partial class DataGridViewUC : UserControl
    {
        /// <summary>
        /// Raised when Return is pressed in an editor; the handler decides through Handle whether
        /// the edited value is written to the cell.
        /// </summary>
        public event EventHandler<EnterKeyPressEventArg> EnterKeyPress;
        /// <summary>
        /// Raised on every text change of textBox and maskedEdit, before anything is committed to
        /// the cell.
        /// </summary>
        public event EventHandler<EnterKeyPressEventArg> ControlTextChange;
        /// <summary>
        /// Raised from comboBox, findComboBox and multiColumnComboBox; the text carries
        /// SelectedValue, or SelectedItem when no value is set.
        /// </summary>
        public event EventHandler<EnterKeyPressEventArg> ComboBoxSelectedIndexChanged;
        /// <summary>
        /// Raised before an editor is positioned and filled, so a handler can prepare it, for
        /// example by loading a combo's items.
        /// </summary>
        public event EventHandler<BeforeShowControlEventArg> BeforeShowControl;

        private CustomDataGridView customDataGridView;
        private CustomTextBox textBox;
        private System.Windows.Forms.ComboBox findComboBox;
        private MaskedTextBox maskedEdit;
        private System.Windows.Forms.CheckBox checkBox;
        private System.Windows.Forms.ComboBox comboBox;
        private DateTimePicker dateTimePicker;
        private MultiColumnComboBox multiColumnComboBox;

        /// <summary>
        /// Read only in ProcessKeyPress, when Return is pressed on the last column of the last row.
        /// </summary>
        private bool addNewRow;
        /// <summary>
        /// ReadOnly stops CellEnter and Paint from showing editors; F2 sets Edit and Escape sets
        /// ReadOnly.
        /// </summary>
        private Mode mode;
        private CustomColumnDataGridViewCollection customColumns;

        public CustomDataGridView DataGridView { get { return customDataGridView; } }
        public CustomColumnDataGridViewCollection CustomColumns
        {
            get
            {
                // Created lazily and bound to this grid.
                customColumns = customColumns ?? new CustomColumnDataGridViewCollection(customDataGridView);
                return customColumns;
            }
            set { customColumns = value; }
        }
        public bool AddNewRow { get { return addNewRow; } set { addNewRow = value; } }
        public Mode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public DataGridViewUC()
        {
            InitializeComponent();
            // Cells change only through the overlay editors, and columns come only from the custom
            // collection, not from a bound data source.
            customDataGridView.ReadOnly = true;
            customDataGridView.AllowUserToAddRows = false;
            customDataGridView.AutoGenerateColumns = false;
        }

        /// <summary>
        /// Not wired to a KeyPress event; ControlKeyUp calls it with a synthesized Return
        /// character.
        /// </summary>
        private void ControlKeyPress(object sender, KeyPressEventArgs e)
        {
            var cell = customDataGridView.CurrentCell;
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                var eventArg = new EnterKeyPressEventArg(cell.RowIndex, cell.ColumnIndex, ((Control)sender).Text);
                if (EnterKeyPress != null) EnterKeyPress(sender, eventArg);
                // With no subscriber, whether the value is committed depends only on the
                // argument's own Handle value.
                if (eventArg.Handle) ProcessKeyPress(sender);
                e.Handled = true;
            }
        }

        private void OnControlTextChange(object sender, System.EventArgs e)
        {
            var cell = customDataGridView.CurrentCell;
            // Text can change while the grid has no current cell; no event is raised then.
            if (cell == null) return;
            if (ControlTextChange != null) ControlTextChange(sender, new EnterKeyPressEventArg(cell.RowIndex, cell.ColumnIndex, ((Control)sender).Text));
        }

        private void OnComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
        {
            var cell = customDataGridView.CurrentCell;
            var comboBox = (System.Windows.Forms.ComboBox)sender;
            if (cell == null) return;
            if (comboBox == null) return;
            // A bound combo reports its key through SelectedValue; an unbound one falls back to
            // the item's string. If neither is set, no event is raised.
            if (comboBox.SelectedValue != null)
            {
                if (ComboBoxSelectedIndexChanged != null) ComboBoxSelectedIndexChanged(sender, new EnterKeyPressEventArg(cell.RowIndex, cell.ColumnIndex, comboBox.SelectedValue.ToString()));
            }
            else if (comboBox.SelectedItem != null)
            {
                if (ComboBoxSelectedIndexChanged != null) ComboBoxSelectedIndexChanged(sender, new EnterKeyPressEventArg(cell.RowIndex, cell.ColumnIndex, comboBox.SelectedItem.ToString()));
            }
        }

        private void customDataGridView_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Hides every editor so that none stays drawn over a cell that has lost focus.
            textBox.Visible = false;
            maskedEdit.Visible = false;
            comboBox.Visible = false;
            findComboBox.Visible = false;
            checkBox.Visible = false;
            dateTimePicker.Visible = false;
            multiColumnComboBox.Visible = false;
        }

        private void ControlKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Discards the edit: the cell is not written, and ReadOnly stops Paint and
                // CellEnter from reopening an editor.
                mode = Mode.ReadOnly;
                ((Control)sender).Visible = false;
                customDataGridView.Focus();
            }
            else if (e.KeyCode == Keys.Return)
            {
                ControlKeyPress(sender, new KeyPressEventArgs(Convert.ToChar(Keys.Return)));
            }
        }

        private void ProcessKeyPress(object sender)
        {
            var cell = customDataGridView.CurrentCell;
            // The column is found by the current cell's index, so sender must be the editor that
            // ProcessCellEnter chose for that column type.
            var col = customColumns[cell.ColumnIndex];
            switch (col.ControlType)
            {
                case CustomControlType.TextBox:
                    cell.Value = ((CustomTextBox)sender).Text;
                    break;
                case CustomControlType.MaskedTextBox:
                    cell.Value = ((MaskedTextBox)sender).Text;
                    break;
                case CustomControlType.DropDownList:
                    // Lists keep their display text in Value and their key in Tag;
                    // ProcessCellEnter reselects the item from Tag.
                    cell.Value = ((System.Windows.Forms.ComboBox)sender).Text;
                    cell.Tag = ((System.Windows.Forms.ComboBox)sender).SelectedValue;
                    break;
                case CustomControlType.FindDropDownList:
                    cell.Value = ((System.Windows.Forms.ComboBox)sender).Text;
                    cell.Tag = ((System.Windows.Forms.ComboBox)sender).SelectedValue;
                    break;
                case CustomControlType.CheckBox:
                    cell.Value = ((System.Windows.Forms.CheckBox)sender).Checked;
                    break;
                case CustomControlType.DateTimePicker:
                    // Stored as a short-date string in the current culture; ProcessCellEnter
                    // parses it back with Convert.ToDateTime.
                    cell.Value = ((DateTimePicker)sender).Value.ToShortDateString();
                    break;
                case CustomControlType.MultiColumnComboBox:
                    cell.Value = ((MultiColumnComboBox)sender).Text;
                    cell.Tag = ((MultiColumnComboBox)sender).SelectedValue;
                    break;
            }

            switch (col.AdvanceType)
            {
                case ColumnAdvanceType.NextColumn:
                    // Example: ColumnNext 2 on column 3 of 6 gives column 5. From column 4 the
                    // target is 6, which is out of range, so the next row's first cell is used.
                    if (cell.ColumnIndex + col.ColumnNext < customDataGridView.Columns.Count)
                    {
                        customDataGridView.CurrentCell = customDataGridView.CurrentRow.Cells[cell.ColumnIndex + col.ColumnNext];
                    }
                    else if (cell.RowIndex < customDataGridView.Rows.Count - 1)
                    {
                        customDataGridView.CurrentCell = customDataGridView.Rows[cell.RowIndex + 1].Cells[0];
                    }
                    else
                    {
                        // On the last row, a new empty row is added only when addNewRow is set;
                        // otherwise the current row's first cell is used.
                        if (addNewRow)
                        {
                            customDataGridView.Rows.Add();
                            customDataGridView.CurrentCell = customDataGridView.Rows[customDataGridView.Rows.Count - 1].Cells[0];
                        }
                        else
                        {
                            customDataGridView.CurrentCell = customDataGridView.CurrentRow.Cells[0];
                        }
                    }
                    break;
                case ColumnAdvanceType.NextRow:
                    break;
                case ColumnAdvanceType.NextRowColumn:
                    break;
            }
            ((Control)sender).Visible = false;
            // Mode stays Edit, so moving CurrentCell above fires CellEnter and the next cell's
            // editor opens.
            customDataGridView.Focus();
        }

        private void customDataGridView_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            var column = customColumns[e.ColumnIndex];
            if (column == null) return;

            // F2 sets Edit before calling here; otherwise only Edit mode on a writable column
            // shows an editor.
            if (mode == Mode.ReadOnly || column.ReadOnly) return;
            ProcessCellEnter(column, e);
        }

        private void ProcessCellEnter(CustomColumnDataGridView col, DataGridViewCellEventArgs e)
        {
            var cell = customDataGridView.CurrentCell;
            switch (col.ControlType)
            {
                case CustomControlType.TextBox:
                    // Cleared first so that a BeforeShowControl handler sees an empty box.
                    textBox.Text = string.Empty;
                    if (BeforeShowControl != null) BeforeShowControl(this, new BeforeShowControlEventArg(textBox, cell));
                    ShowControl(textBox, cell);
                    // DataType and upper-case setting are applied before the cell text is loaded,
                    // so the text goes in under the column's rules.
                    textBox.DataType = col.DataType;
                    textBox.IsMayusculas = col.UpperCase;
                    textBox.Text = cell.Value == null ? string.Empty : cell.Value.ToString();
                    textBox.SelectAll();
                    break;
                case CustomControlType.DropDownList:
                    if (BeforeShowControl != null) BeforeShowControl(this, new BeforeShowControlEventArg(comboBox, cell));
                    ShowControl(comboBox, cell);
                    // The key kept in Tag by ProcessKeyPress reselects the item; cells without a
                    // Tag pass -1.
                    comboBox.SelectedValue = cell.Tag != null ? cell.Tag : -1;
                    break;
                case CustomControlType.FindDropDownList:
                    if (BeforeShowControl != null) BeforeShowControl(this, new BeforeShowControlEventArg(findComboBox, cell));
                    ShowControl(findComboBox, cell);
                    findComboBox.SelectedValue = cell.Tag != null ? cell.Tag : -1;
                    // Set after SelectedValue so that the box shows the cell's own text.
                    findComboBox.Text = cell.Value == null ? string.Empty : cell.Value.ToString();
                    break;
                case CustomControlType.CheckBox:
                    if (BeforeShowControl != null) BeforeShowControl(this, new BeforeShowControlEventArg(checkBox, cell));
                    ShowControl(checkBox, cell);
                    // An empty cell shows unchecked.
                    checkBox.Checked = cell.Value == null ? false : Convert.ToBoolean(cell.Value);
                    break;
                case CustomControlType.MaskedTextBox:
                    if (BeforeShowControl != null) BeforeShowControl(this, new BeforeShowControlEventArg(maskedEdit, cell));
                    ShowControl(maskedEdit, cell);
                    // The mask is set before the text, so the value is fitted to this column's
                    // mask.
                    maskedEdit.Mask = col.Mask;
                    maskedEdit.Text = cell.Value == null ? string.Empty : cell.Value.ToString();
                    break;
                case CustomControlType.DateTimePicker:
                    if (BeforeShowControl != null) BeforeShowControl(this, new BeforeShowControlEventArg(dateTimePicker, cell));
                    ShowControl(dateTimePicker, cell);
                    // An empty cell opens on the current date and time.
                    dateTimePicker.Value = cell.Value == null ? DateTime.Now : Convert.ToDateTime(cell.Value);
                    break;
                case CustomControlType.MultiColumnComboBox:
                    if (BeforeShowControl != null) BeforeShowControl(this, new BeforeShowControlEventArg(multiColumnComboBox, cell));
                    ShowControl(multiColumnComboBox, cell);
                    multiColumnComboBox.SelectedValue = cell.Tag != null ? cell.Tag : -1;
                    break;
            }
        }

        private void ShowControl(Control ctl, DataGridViewCell cell)
        {
            // The rectangle is relative to the grid; adding the grid's Left and Top puts the
            // editor in this control's coordinates.
            Rectangle displayRectangle = customDataGridView.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
            ctl.Left = displayRectangle.Left + customDataGridView.Left;
            ctl.Top = displayRectangle.Top + customDataGridView.Top;
            ctl.Width = displayRectangle.Width;
            ctl.Height = displayRectangle.Height;
            // The grid is added last in InitializeComponent and sits lowest in the z-order; this
            // keeps the chosen editor above the other controls.
            ctl.BringToFront();
            ctl.Visible = true;
            ctl.Focus();
        }

        private void customDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            var cell = customDataGridView.CurrentCell;
            // F2 is the only key that enters edit mode; it reuses the CellEnter path for the
            // current cell.
            if (e.KeyCode == Keys.F2 && cell != null)
            {
                mode = Mode.Edit;
                customDataGridView_CellEnter(sender, new DataGridViewCellEventArgs(cell.ColumnIndex, cell.RowIndex));
            }
        }

        /// <summary>
        /// Runs on every repaint and moves the open editor back over the current cell, so it
        /// follows scrolling and resizing.
        /// </summary>
        private void customDataGridView_Paint(object sender, PaintEventArgs e)
        {
            var cell = customDataGridView.CurrentCell;
            if (cell != null)
            {
                var col = customColumns[cell.ColumnIndex];
                // The same ReadOnly and column checks as CellEnter, so Paint never shows an editor
                // that CellEnter would not.
                if (mode == Mode.ReadOnly || col.ReadOnly) return;

                switch (col.ControlType)
                {
                    case CustomControlType.TextBox:
                        ShowControl(textBox, cell);
                        break;
                    case CustomControlType.DropDownList:
                        ShowControl(comboBox, cell);
                        break;
                    case CustomControlType.FindDropDownList:
                        ShowControl(findComboBox, cell);
                        break;
                    case CustomControlType.CheckBox:
                        ShowControl(checkBox, cell);
                        break;
                    case CustomControlType.MaskedTextBox:
                        ShowControl(maskedEdit, cell);
                        break;
                    case CustomControlType.DateTimePicker:
                        ShowControl(dateTimePicker, cell);
                        break;
                    case CustomControlType.MultiColumnComboBox:
                        ShowControl(multiColumnComboBox, cell);
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
