using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObleTra.Controls.ComboBox
{
    /// <summary>
    /// ComboBox whose drop-down list shows every column of the bound rows side by side. The box
    /// itself shows DisplayMember as usual. Items added without a data source show their text.
    /// </summary>
    [ToolboxItem(true)]
    public class MultiColumnComboBox : System.Windows.Forms.ComboBox
    {
        /// <summary>Space left between two columns of the list</summary>
        private const int ColumnPadding = 8;

        /// <summary>Width of each column of the list, worked out when the list opens</summary>
        private readonly List<int> columnWidths = new List<int>();

        #region Constructor

        public MultiColumnComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Height of the box (and of each list row), in pixels.
        /// </summary>
        public int ComboBoxHeight
        {
            get { return ItemHeight; }
            set { ItemHeight = value; }
        }

        #endregion

        #region Overrides

        protected override void OnDataSourceChanged(System.EventArgs e)
        {
            base.OnDataSourceChanged(e);
            FitDropDownWidth();
        }

        protected override void OnDropDown(System.EventArgs e)
        {
            // Measured again on every open, since rows can change after binding.
            FitDropDownWidth();
            base.OnDropDown(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object item = Items[e.Index];
                string[] values = GetColumnTexts(item);
                // The box shows only the display text; the list row shows every column.
                bool inBox = (e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit;
                if (inBox || values.Length < 2)
                {
                    TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
                else
                {
                    if (columnWidths.Count != values.Length) MeasureColumns();
                    int left = e.Bounds.Left;
                    for (int i = 0; i < values.Length; i++)
                    {
                        Rectangle bounds = new Rectangle(left, e.Bounds.Top, columnWidths[i], e.Bounds.Height);
                        TextRenderer.DrawText(e.Graphics, values[i], e.Font, bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                        left += columnWidths[i];
                        // A line between columns, not after the last one.
                        if (i < values.Length - 1)
                        {
                            using (Pen pen = new Pen(SystemColors.ControlLight))
                            {
                                e.Graphics.DrawLine(pen, left - ColumnPadding / 2, e.Bounds.Top, left - ColumnPadding / 2, e.Bounds.Bottom);
                            }
                        }
                    }
                }
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        #endregion

        #region Private members

        /// <summary>Texts of every column of a bound row, or its item text when unbound</summary>
        private string[] GetColumnTexts(object item)
        {
            PropertyDescriptorCollection properties = DataManager != null ? DataManager.GetItemProperties() : null;
            if (properties == null || properties.Count == 0) return new string[] { GetItemText(item) };
            string[] values = new string[properties.Count];
            for (int i = 0; i < properties.Count; i++)
            {
                object value = properties[i].GetValue(item);
                values[i] = value == null ? string.Empty : Convert.ToString(value);
            }
            return values;
        }

        /// <summary>The list is as wide as its columns, and never narrower than the box</summary>
        private void FitDropDownWidth()
        {
            MeasureColumns();
            int width = SystemInformation.VerticalScrollBarWidth;
            foreach (int columnWidth in columnWidths) width += columnWidth;
            DropDownWidth = Math.Max(width, Width);
        }

        /// <summary>Each column takes the width of its widest text plus the padding</summary>
        private void MeasureColumns()
        {
            columnWidths.Clear();
            foreach (object item in Items)
            {
                string[] values = GetColumnTexts(item);
                for (int i = 0; i < values.Length; i++)
                {
                    int width = TextRenderer.MeasureText(values[i], Font).Width + ColumnPadding;
                    if (i == columnWidths.Count) columnWidths.Add(width);
                    else if (width > columnWidths[i]) columnWidths[i] = width;
                }
            }
        }

        #endregion
    }
}
