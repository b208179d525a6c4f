/*
 * Demo window for the controls. A DataGridViewUC has one custom column per editor type: plain and
 * filtered text, mask, list, check box, date picker and multi-column list. Beside it, a
 * ListViewComboBox holds products grouped by line. The list editors get their data from two
 * in-memory DataTables the first time the grid shows them. The status label reports the last Enter
 * in the grid or the product picked.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ObleTra.Controls.ComboBox;
using ObleTra.Controls.DataGridView;
using ObleTra.Controls.EventArgs;
using ObleTra.Controls.Types;

namespace ObleTra.Controls.Example
{
    /// <summary>
    /// Host of the controls: a grid of order lines edited through DataGridViewUC (F2 edits,
    /// Enter stores and moves on, Esc cancels) and a ListViewComboBox of products by line.
    /// </summary>
    public class MainForm : Form
    {
        private readonly DataGridViewUC grid = new DataGridViewUC();
        private readonly ListViewComboBox productos = new ListViewComboBox();
        private readonly Label estado = new Label();
        /// <summary>
        /// These two in-memory tables are bound to the list editors by Grid_BeforeShowControl, with
        /// Id as the value column in both.
        /// </summary>
        private readonly DataTable categorias = new DataTable();
        private readonly DataTable proveedores = new DataTable();

        public MainForm()
        {
            Text = "ObleTra.Controls";
            ClientSize = new Size(760, 420);

            categorias.Columns.Add("Id", typeof(int));
            categorias.Columns.Add("Nombre", typeof(string));
            categorias.Rows.Add(1, "Oficina");
            categorias.Rows.Add(2, "Limpieza");
            proveedores.Columns.Add("Id", typeof(int));
            proveedores.Columns.Add("RazonSocial", typeof(string));
            proveedores.Columns.Add("Ruc", typeof(string));
            proveedores.Rows.Add(10, "Papeles SAC", "20100070970");
            proveedores.Rows.Add(11, "Limpio EIRL", "20512345678");

            grid.Location = new Point(10, 10);
            grid.Size = new Size(740, 200);
            grid.AddNewRow = true;
            // The seven values of the sample row below are matched to these columns by position,
            // so both lists must stay in the same order.
            grid.CustomColumns.Add(new CustomColumnDataGridView { HeaderText = "Codigo", Name = "Codigo", Width = 60, ControlType = CustomControlType.TextBox, DataType = DataType.Enteros });
            grid.CustomColumns.Add(new CustomColumnDataGridView { HeaderText = "Descripcion", Name = "Descripcion", Width = 120, ControlType = CustomControlType.TextBox, DataType = DataType.SoloTexto, UpperCase = true });
            // In this mask each 0 is a required digit, so the cell takes seven digits around a
            // fixed hyphen.
            grid.CustomColumns.Add(new CustomColumnDataGridView { HeaderText = "Telefono", Name = "Telefono", Width = 80, ControlType = CustomControlType.MaskedTextBox, Mask = "000-0000" });
            grid.CustomColumns.Add(new CustomColumnDataGridView { HeaderText = "Categoria", Name = "Categoria", Width = 90, ControlType = CustomControlType.DropDownList });
            grid.CustomColumns.Add(new CustomColumnDataGridView { HeaderText = "Activo", Name = "Activo", Width = 50, ControlType = CustomControlType.CheckBox });
            grid.CustomColumns.Add(new CustomColumnDataGridView { HeaderText = "Fecha", Name = "Fecha", Width = 90, ControlType = CustomControlType.DateTimePicker });
            grid.CustomColumns.Add(new CustomColumnDataGridView { HeaderText = "Proveedor", Name = "Proveedor", Width = 110, ControlType = CustomControlType.MultiColumnComboBox });
            grid.DataGridView.Rows.Add("1", "PAPEL BOND", "555-1234", "Oficina", true, "01/12/2026", "Papeles SAC");
            grid.BeforeShowControl += Grid_BeforeShowControl;
            grid.EnterKeyPress += Grid_EnterKeyPress;

            productos.Location = new Point(10, 230);
            productos.Width = 200;
            ListViewGroup oficina = productos.Groups.Add("Oficina", "Oficina");
            ListViewGroup limpieza = productos.Groups.Add("Limpieza", "Limpieza");
            // Tag holds each product's id, which the status label shows after a pick.
            productos.Items.Add(new ListViewItem("Papel bond", oficina) { Tag = 1 });
            productos.Items.Add(new ListViewItem("Lapicero", oficina) { Tag = 2 });
            productos.Items.Add(new ListViewItem("Detergente", limpieza) { Tag = 3 });

            // Mono's combo box sends no drop-down notification, so the host opens the list itself.
            Button abrir = new Button { Text = "Productos...", Location = new Point(220, 229), Width = 100 };
            abrir.Click += delegate { productos.ShowDropDown(); };

            estado.Location = new Point(10, 390);
            estado.AutoSize = true;
            estado.Text = "F2 edita la celda, Enter guarda y avanza, Esc cancela.";

            Controls.Add(grid);
            Controls.Add(productos);
            Controls.Add(abrir);
            Controls.Add(estado);
            // SetValue binds the combo box, so it needs the form's binding context first.
            productos.SetValue("Lapicero");
            // Subscribed after SetValue, so the preset selection does not overwrite the help text;
            // only later picks update the label. The ?. operator keeps the text readable when
            // nothing is selected.
            productos.SelectedIndexChanged += delegate { estado.Text = "Producto: " + productos.SelectedText + " (Tag " + productos.SelectedItem?.Tag + ")"; };
            Shown += delegate
            {
                // Runs once the form is first displayed.
                productos.AutoSizeItems();
                productos.ShowDropDown();
            };
        }

        private void Grid_BeforeShowControl(object sender, BeforeShowControlEventArg e)
        {
            // List editors are bound the first time they are shown.
            System.Windows.Forms.ComboBox lista = e.Control as System.Windows.Forms.ComboBox;
            // Only combo-box editors are handled, and only while they are unbound, so each list is
            // bound once and keeps its data afterwards.
            if (lista == null || lista.DataSource != null) return;
            // MultiColumnComboBox is a ComboBox too. The Proveedor editor gets the proveedores
            // table shown by RazonSocial; any other list gets categorias shown by Nombre.
            lista.DataSource = e.Control is MultiColumnComboBox ? proveedores : categorias;
            lista.DisplayMember = e.Control is MultiColumnComboBox ? "RazonSocial" : "Nombre";
            lista.ValueMember = "Id";
        }

        private void Grid_EnterKeyPress(object sender, EnterKeyPressEventArg e)
        {
            estado.Text = string.Format("Fila {0}, columna {1}: {2}", e.RowIndex, e.ColumnIndex, e.Text);
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for features such as
        /// the clipboard and common dialogs.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
