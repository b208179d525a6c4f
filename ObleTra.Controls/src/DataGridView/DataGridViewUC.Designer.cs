namespace ObleTra.Controls.DataGridView
{
    partial class DataGridViewUC
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.findComboBox = new System.Windows.Forms.ComboBox();
            this.maskedEdit = new System.Windows.Forms.MaskedTextBox();
            this.checkBox = new System.Windows.Forms.CheckBox();
            this.comboBox = new System.Windows.Forms.ComboBox();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.multiColumnComboBox = new ObleTra.Controls.ComboBox.MultiColumnComboBox();
            this.textBox = new ObleTra.Controls.TextBox.CustomTextBox();
            this.customDataGridView = new ObleTra.Controls.DataGridView.CustomDataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.customDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // findComboBox
            // 
            this.findComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.findComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.findComboBox.FormattingEnabled = true;
            this.findComboBox.Location = new System.Drawing.Point(149, 48);
            this.findComboBox.Name = "findComboBox";
            this.findComboBox.Size = new System.Drawing.Size(106, 21);
            this.findComboBox.TabIndex = 10;
            this.findComboBox.Visible = false;
            this.findComboBox.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelectedIndexChanged);
            this.findComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ControlKeyUp);
            // 
            // maskedEdit
            // 
            this.maskedEdit.Location = new System.Drawing.Point(149, 22);
            this.maskedEdit.Name = "maskedEdit";
            this.maskedEdit.Size = new System.Drawing.Size(106, 20);
            this.maskedEdit.TabIndex = 7;
            this.maskedEdit.Visible = false;
            this.maskedEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ControlKeyUp);
            this.maskedEdit.TextChanged += new System.EventHandler(this.OnControlTextChange);
            // 
            // checkBox
            // 
            this.checkBox.BackColor = System.Drawing.SystemColors.Window;
            this.checkBox.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox.Location = new System.Drawing.Point(149, 102);
            this.checkBox.Name = "checkBox";
            this.checkBox.Size = new System.Drawing.Size(106, 20);
            this.checkBox.TabIndex = 9;
            this.checkBox.UseVisualStyleBackColor = false;
            this.checkBox.Visible = false;
            this.checkBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ControlKeyUp);
            // 
            // comboBox
            // 
            this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox.FormattingEnabled = true;
            this.comboBox.Location = new System.Drawing.Point(38, 48);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(105, 21);
            this.comboBox.TabIndex = 8;
            this.comboBox.Visible = false;
            this.comboBox.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelectedIndexChanged);
            this.comboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ControlKeyUp);
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker.Location = new System.Drawing.Point(150, 75);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(105, 20);
            this.dateTimePicker.TabIndex = 11;
            this.dateTimePicker.Visible = false;
            this.dateTimePicker.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ControlKeyUp);
            // 
            // multiColumnComboBox
            // 
            this.multiColumnComboBox.ComboBoxHeight = 16;
            this.multiColumnComboBox.DropDownHeight = 98;
            this.multiColumnComboBox.DropDownWidth = 121;
            this.multiColumnComboBox.FormattingEnabled = true;
            this.multiColumnComboBox.Location = new System.Drawing.Point(38, 75);
            this.multiColumnComboBox.Name = "multiColumnComboBox";
            this.multiColumnComboBox.Size = new System.Drawing.Size(106, 22);
            this.multiColumnComboBox.TabIndex = 12;
            this.multiColumnComboBox.Visible = false;
            this.multiColumnComboBox.SelectionChangeCommitted += new System.EventHandler(this.OnComboBoxSelectedIndexChanged);
            this.multiColumnComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ControlKeyUp);
            // 
            // textBox
            // 
            this.textBox.BackColorEnter = System.Drawing.SystemColors.Window;
            this.textBox.BackColorLeave = System.Drawing.SystemColors.Window;
            this.textBox.DataType = ObleTra.Controls.Types.DataType.Alfanumerico;
            this.textBox.ForeColorEnter = System.Drawing.SystemColors.WindowText;
            this.textBox.ForeColorLeave = System.Drawing.SystemColors.WindowText;
            this.textBox.IsMayusculas = false;
            this.textBox.Location = new System.Drawing.Point(38, 22);
            this.textBox.MaxValue = 0;
            this.textBox.Name = "textBox";
            this.textBox.NumberDecimals = 3;
            this.textBox.Size = new System.Drawing.Size(106, 20);
            this.textBox.TabIndex = 1;
            this.textBox.Visible = false;
            this.textBox.TextChanged += new System.EventHandler(this.OnControlTextChange);
            this.textBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ControlKeyUp);
            // 
            // customDataGridView
            // 
            this.customDataGridView.AddNewRow = false;
            this.customDataGridView.AllowUserToResizeRows = false;
            this.customDataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.customDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.customDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customDataGridView.Location = new System.Drawing.Point(0, 0);
            this.customDataGridView.Mode = ObleTra.Controls.Types.Mode.ReadOnly;
            this.customDataGridView.MultiSelect = false;
            this.customDataGridView.Name = "customDataGridView";
            this.customDataGridView.ReadOnly = true;
            this.customDataGridView.Size = new System.Drawing.Size(431, 150);
            this.customDataGridView.TabIndex = 0;
            this.customDataGridView.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.customDataGridView_CellLeave);
            this.customDataGridView.Paint += new System.Windows.Forms.PaintEventHandler(this.customDataGridView_Paint);
            this.customDataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.customDataGridView_KeyDown);
            this.customDataGridView.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.customDataGridView_CellEnter);
            // 
            // DataGridViewUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.multiColumnComboBox);
            this.Controls.Add(this.dateTimePicker);
            this.Controls.Add(this.findComboBox);
            this.Controls.Add(this.maskedEdit);
            this.Controls.Add(this.checkBox);
            this.Controls.Add(this.comboBox);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.customDataGridView);
            this.Name = "DataGridViewUC";
            this.Size = new System.Drawing.Size(431, 150);
            ((System.ComponentModel.ISupportInitialize)(this.customDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
