using System.Collections.Generic;
using System.Windows.Forms;

namespace ObleTra.Controls.DataGridView
{
    /// <summary>
    /// Column settings of one grid. Each added setting adds its own grid column; the indexer
    /// takes a grid column index, so columns added to the grid by other means give null.
    /// </summary>
    public class CustomColumnDataGridViewCollection
    {
        private readonly CustomDataGridView dataGridView;
        private readonly Dictionary<DataGridViewColumn, CustomColumnDataGridView> columns = new Dictionary<DataGridViewColumn, CustomColumnDataGridView>();

        #region Constructor

        public CustomColumnDataGridViewCollection(CustomDataGridView dataGridView)
        {
            this.dataGridView = dataGridView;
        }

        #endregion

        #region Properties

        public CustomColumnDataGridView this[int columnIndex]
        {
            get
            {
                if (columnIndex < 0 || columnIndex >= dataGridView.Columns.Count) return null;
                CustomColumnDataGridView column;
                return columns.TryGetValue(dataGridView.Columns[columnIndex], out column) ? column : null;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check box columns get a check box grid column so the stored true/false shows as a box;
        /// every other type shows its text.
        /// </summary>
        public void Add(CustomColumnDataGridView column)
        {
            DataGridViewColumn gridColumn;
            if (column.ControlType == Types.CustomControlType.CheckBox)
                gridColumn = new DataGridViewCheckBoxColumn();
            else
                gridColumn = new DataGridViewTextBoxColumn();
            gridColumn.HeaderText = column.HeaderText;
            gridColumn.Width = column.Width;
            gridColumn.Name = column.Name;
            gridColumn.ReadOnly = column.ReadOnly;
            dataGridView.Columns.Add(gridColumn);
            columns.Add(gridColumn, column);
        }

        #endregion
    }
}
