/*
 * Drives a DataGridViewUC through key strokes: F2 opens the column's editor over the current cell,
 * Enter stores the editor's value and moves on, and Esc closes the editor without storing. Open
 * builds a fresh form and grid for each test. Its BeforeShowControl handler records every editor
 * in shown, and Edit clears shown before pressing F2, so a null afterwards means no editor was
 * opened.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ObleTra.Controls.DataGridView;
using ObleTra.Controls.EventArgs;
using ObleTra.Controls.Types;
using Xunit;

namespace ObleTra.Controls.Tests
{
    public class DataGridViewUCTests
    {
        private Form form;
        private DataGridViewUC grid;
        private Control shown;

        /// <summary>
        /// Columns: 0 Codigo (integers, ColumnNext 2), 1 Nota (read-only), 2 Categoria (list bound
        /// by the host in BeforeShowControl); two rows.
        /// </summary>
        private void Open(bool addNewRow)
        {
            DataTable categorias = new DataTable();
            categorias.Columns.Add("Id", typeof(int));
            categorias.Columns.Add("Nombre", typeof(string));
            categorias.Rows.Add(1, "Oficina");
            categorias.Rows.Add(2, "Limpieza");

            form = new Form { ClientSize = new Size(400, 200) };
            grid = new DataGridViewUC { Dock = DockStyle.Fill, AddNewRow = addNewRow };
            grid.CustomColumns.Add(new CustomColumnDataGridView { Name = "Codigo", ControlType = CustomControlType.TextBox, DataType = DataType.Enteros, ColumnNext = 2 });
            grid.CustomColumns.Add(new CustomColumnDataGridView { Name = "Nota", ControlType = CustomControlType.TextBox, ReadOnly = true });
            grid.CustomColumns.Add(new CustomColumnDataGridView { Name = "Categoria", ControlType = CustomControlType.DropDownList });
            grid.DataGridView.Rows.Add("7", "nota", "Oficina");
            // The Tag carries the list key of the category shown, 1 for "Oficina" in categorias,
            // which the list editor selects when it opens; row 1 has neither text nor key.
            grid.DataGridView.Rows[0].Cells[2].Tag = 1;
            grid.DataGridView.Rows.Add("8", "nota", null);
            grid.BeforeShowControl += (sender, e) =>
            {
                shown = e.Control;
                System.Windows.Forms.ComboBox lista = e.Control as System.Windows.Forms.ComboBox;
                // The same ComboBox may be shown many times, so it is bound to categorias only on
                // the first show and later shows reuse that binding.
                if (lista != null && lista.DataSource == null)
                {
                    lista.DisplayMember = "Nombre";
                    lista.ValueMember = "Id";
                    lista.DataSource = categorias;
                }
            };
            form.Controls.Add(grid);
            form.Show();
            // Lets pending messages run so the grid is laid out before cells are measured or
            // edited.
            Application.DoEvents();
        }

        private void Edit(int column, int row)
        {
            grid.DataGridView.CurrentCell = grid.DataGridView.Rows[row].Cells[column];
            grid.DataGridView.Focus();
            shown = null;
            Keyboard.Press(form, Keys.F2);
        }

        private DataGridViewCell Cell(int column, int row)
        {
            return grid.DataGridView.Rows[row].Cells[column];
        }

        private Point Current
        {
            // CurrentCellAddress holds the column in X and the row in Y, so new Point(2, 0) means
            // Categoria on row 0.
            get { return grid.DataGridView.CurrentCellAddress; }
        }

        [Fact]
        public void F2OpensTheColumnEditorOverTheCell()
        {
            Open(false);
            using (form)
            {
                Edit(0, 1);
                Assert.IsType<ObleTra.Controls.TextBox.CustomTextBox>(shown);
                Assert.True(shown.Visible);
                Assert.Same(shown, Keyboard.Focused(form));
                Assert.Equal("8", shown.Text);
                // The editor sits in the grid control's coordinates, so the cell rectangle, which
                // is relative to the inner DataGridView, is shifted by that view's Location before
                // comparing.
                Rectangle cell = grid.DataGridView.GetCellDisplayRectangle(0, 1, false);
                cell.Offset(grid.DataGridView.Location);
                Assert.Equal(cell.Location, shown.Location);
                Assert.Equal(cell.Width, shown.Width);
            }
        }

        [Fact]
        public void EnterStoresTheTextAndMovesByColumnNextThenToTheNextRow()
        {
            Open(false);
            using (form)
            {
                Edit(0, 0);
                // The x is refused by the Enteros column, so Enter stores "42".
                Keyboard.Type(form, "4x2");
                Keyboard.Press(form, Keys.Enter);
                Assert.Equal("42", Cell(0, 0).Value);
                // ColumnNext = 2 sends the move past the read-only Nota column to Categoria on the
                // same row.
                Assert.Equal(new Point(2, 0), Current);

                // The list editor of column 2 opened on its own; its key goes to the Tag.
                Assert.Same(shown, Keyboard.Focused(form));
                Assert.Equal(1, ((System.Windows.Forms.ComboBox)shown).SelectedValue);
                // Down moves the list from Oficina (key 1) to Limpieza (key 2). The cell gets the
                // display text as Value and the key as Tag, and because Categoria is the last
                // column the move goes to column 0 of the next row.
                Keyboard.Press(form, Keys.Down);
                Keyboard.Press(form, Keys.Enter);
                Assert.Equal("Limpieza", Cell(2, 0).Value);
                Assert.Equal(2, Cell(2, 0).Tag);
                Assert.Equal(new Point(0, 1), Current);
            }
        }

        [Theory]
        [InlineData(true, 3, 2)]
        [InlineData(false, 2, 1)]
        public void EnterOnTheLastCellAddsARowOnlyWithAddNewRow(bool addNewRow, int rows, int row)
        {
            // With AddNewRow, Enter on the last cell appends a third row and moves to (0, 2);
            // without it the count stays 2 and the current cell goes back to column 0 of row 1.
            Open(addNewRow);
            using (form)
            {
                // Row 1 has no category, so the key is set on the list directly before Enter.
                Edit(2, 1);
                ((System.Windows.Forms.ComboBox)shown).SelectedValue = 1;
                Keyboard.Press(form, Keys.Enter);
                Assert.Equal("Oficina", Cell(2, 1).Value);
                Assert.Equal(rows, grid.DataGridView.Rows.Count);
                Assert.Equal(new Point(0, row), Current);
            }
        }

        [Fact]
        public void EscClosesTheEditorAndKeepsTheValue()
        {
            Open(false);
            using (form)
            {
                Edit(0, 0);
                Keyboard.Type(form, "99");
                Keyboard.Press(form, Keys.Escape);
                // The typed "99" is dropped: the cell keeps "7" and the focus returns to the inner
                // DataGridView.
                Assert.False(shown.Visible);
                Assert.Equal("7", Cell(0, 0).Value);
                Assert.Same(grid.DataGridView, Keyboard.Focused(form));

                // Back in read-only mode: moving to another cell opens nothing.
                shown = null;
                grid.DataGridView.CurrentCell = Cell(2, 0);
                Assert.Null(shown);
            }
        }

        [Fact]
        public void EnterKeyPressSubscriberClearingHandleStopsTheStore()
        {
            Open(false);
            using (form)
            {
                EnterKeyPressEventArg seen = null;
                // Setting Handle to false cancels the Enter: the cell keeps "8" and the current
                // cell stays at (0, 1). The event still reported row 1, column 0 and the typed
                // "5".
                grid.EnterKeyPress += (sender, e) => { seen = e; e.Handle = false; };
                Edit(0, 1);
                Keyboard.Type(form, "5");
                Keyboard.Press(form, Keys.Enter);
                Assert.Equal(new[] { 1, 0 }, new[] { seen.RowIndex, seen.ColumnIndex });
                Assert.Equal("5", seen.Text);
                Assert.Equal("8", Cell(0, 1).Value);
                Assert.Equal(new Point(0, 1), Current);
            }
        }

        [Fact]
        public void ReadOnlyColumnOpensNothing()
        {
            Open(false);
            using (form)
            {
                // Nota is ReadOnly, so F2 raises no BeforeShowControl and the grid keeps the
                // focus.
                Edit(1, 0);
                Assert.Null(shown);
                Assert.Same(grid.DataGridView, Keyboard.Focused(form));
            }
        }
    }
}
