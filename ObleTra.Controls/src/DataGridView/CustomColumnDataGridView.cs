/*
 * Holds the settings for one custom grid column: header text, width, editability, name, control
 * and data type, uppercase and mask options, plus a next-column number and advance type. The
 * properties only store and return values; nothing here checks or acts on them.
 */
namespace ObleTra.Controls.DataGridView
{
    public class CustomColumnDataGridView
    {
        #region Constructor

        /// <summary>
        /// Fields not set here keep language defaults, so ReadOnly and UpperCase start false, Name
        /// and Mask start null, and ControlType and DataType start at their enum's zero value.
        /// </summary>
        public CustomColumnDataGridView()
        {
            columnHeader = "Column";
            width = 100;
            // ColumnNext starts at 1, paired with the NextColumn advance type.
            columnNext = 1;
            advanceType = Types.ColumnAdvanceType.NextColumn;
        }

        #endregion

        #region Properties

        private string columnHeader;
        public string HeaderText
        {
            get { return columnHeader; }
            set { columnHeader = value; }
        }

        private int width;
        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        private bool readOnly;
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        /// <summary>
        /// The setter accepts any int, including zero or negatives.
        /// </summary>
        private int columnNext;
        public int ColumnNext
        {
            get { return columnNext; }
            set { columnNext = value; }
        }

        private Types.ColumnAdvanceType advanceType;
        public Types.ColumnAdvanceType AdvanceType
        {
            get { return advanceType; }
            set { advanceType = value; }
        }

        private string columnName;
        public string Name
        {
            get { return columnName; }
            set { columnName = value; }
        }

        private Types.CustomControlType controlType;
        public Types.CustomControlType ControlType
        {
            get { return controlType; }
            set { controlType = value; }
        }

        private Types.DataType dataType;
        public Types.DataType DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        private bool upperCase;
        public bool UpperCase
        {
            get { return upperCase; }
            set { upperCase = value; }
        }

        /// <summary>
        /// The setter stores any string unchanged.
        /// </summary>
        private string mask;
        public string Mask
        {
            get { return mask; }
            set { mask = value; }
        }
        #endregion
    }
}
