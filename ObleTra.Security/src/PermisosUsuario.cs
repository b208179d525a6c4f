/*
 * Lets an administrator view and change one user's rights for each form. A menu combo picks a
 * module, the forms grid lists that menu's forms, and the rights grid shows one checkbox row per
 * action for the current form. Assigning UsuarioID runs a chain of steps: LoadMenus, then the menu
 * handler (which builds the action rows and binds the forms), then CellEnter (which ticks rows
 * from stored rights and then from pending edits). Each toggle goes through AgregarPermiso into
 * the protected Permisos list. Data comes only from the three virtual loaders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObleTra.Security
{
    /// <summary>
    /// Derived classes supply menus, forms and stored rights by overriding the virtual loaders. The
    /// base versions load nothing.
    /// </summary>
    public class PermisosUsuario : UserControl
    {
        public short UsuarioID
        {
            get
            {
                return usuarioID;
            }
            set
            {
                usuarioID = value;
                // Assigning a user discards every pending change and reloads menus, forms and
                // rights for that user.
                Permisos = new List<Permiso>();
                PermisosUsuario_Load(this,EventArgs.Empty);
            }
        }

        public bool EnabledPermisos
        {
            get
            {
                return dgvPermisos.Enabled;
            }
            set
            {
                chkTodos.Enabled = value;
                dgvPermisos.Enabled = value;
            }
        }
        #region Declarations
        /// <summary>
        /// Stays 0 until assigned. AgregarPermiso stamps it on each new pending entry.
        /// </summary>
        private short usuarioID = 0;
        /// <summary>
        /// Static, so it is shared by every instance. It must be assigned before a menu is
        /// selected, because LoadPermisos loops over it.
        /// </summary>
        public static List<Byte> menusLectura;
        /// <summary>
        /// Holds edits made in this session, one entry per form and action. It is null until
        /// UsuarioID is first set, and CellEnter and AgregarPermiso both read it.
        /// </summary>
        protected List<Permiso> Permisos = null;
        /// <summary>
        /// Columns are addressed by index: 0 holds the numeric AccesoType, 1 its name, and 2 the
        /// Permitir checkbox.
        /// </summary>
        protected DataGridView dgvPermisos;
        protected DataGridViewTextBoxColumn OID;
        protected DataGridViewTextBoxColumn Valor;
        protected DataGridViewCheckBoxColumn OAcceso;
        protected BindingSource FormularioBindingSource;
        protected DataGridView dgvFormularios;
        private DataGridViewTextBoxColumn formularioIDDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn nombreDataGridViewTextBoxColumn;
        protected Panel panel2;
        protected Label label1;
        protected ComboBox cmbMenus;
        protected BindingSource MenusBindingSource;
        protected CheckBox chkTodos;
        protected Label Label14;
        protected Panel panel1;
        protected SplitContainer spcOpciones;
        #endregion
        public PermisosUsuario()
        {
            InitializeComponent();
            
        }

        #region Events

        /// <summary>
        /// Runs on the Load event and again from the UsuarioID setter, so it may run several times
        /// in the control's life.
        /// </summary>
        private void PermisosUsuario_Load(object sender, EventArgs e)
        {
            // Skipped in the designer so the subclass loaders never run at design time.
            if (!this.DesignMode)
            {
                // cmbMenus is bound to MenusBindingSource, so menus only appear if they land in
                // that source.
                LoadMenus();
                // Called directly so the forms and rights panes fill even if loading the menus
                // raised no selection change.
                cmbMenus_SelectedIndexChanged(sender, EventArgs.Empty);
            }
            
        }

        private void cmbMenus_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 means no menu is selected, for example when the list is empty. Both panes then
            // keep their old content.
            if (cmbMenus.SelectedIndex == -1)
                return;
            try
            {
                // SelectedValue is the MenuID through ValueMember. A value above 255 makes
                // Convert.ToByte throw, and the catch shows the message.
                byte menuID = Convert.ToByte(cmbMenus.SelectedValue);
                // The rows must exist before CellEnter writes checkbox values into them by index.
                LoadPermisos(menuID);
                FormularioBindingSource.DataSource = GetFormulariosByMenuID(menuID);
                if (FormularioBindingSource.Count != 0)
                {
                    // Changing the DataSource does not reliably raise CellEnter, so the rights
                    // pane is refreshed by hand for the current row.
                    dgvFormularios_CellEnter(sender, new DataGridViewCellEventArgs(0, FormularioBindingSource.Position));
                }
                else
                    dgvPermisos.Rows.Clear();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The form comes from FormularioBindingSource.Current, not from e.RowIndex. The manual
        /// call from the menu handler passes the position only to get past the -1 guard.
        /// </summary>
        private void dgvFormularios_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                try
                {
                    chkTodos.CheckedChanged -= new EventHandler(chkTodos_CheckedChanged);
                    chkTodos.Checked = false;
                    chkTodos.CheckedChanged += new EventHandler(chkTodos_CheckedChanged);

                    List<Permiso> permisosFormulario = null;
                    // Rows that no stored or pending right mentions stay false.
                    ClearPermisos();
                    Formulario formulario=FormularioBindingSource.Current as Formulario;
                    permisosFormulario= GetPermisosByUsuarioAndFormulario(UsuarioID, formulario.FormularioID);
                    if (permisosFormulario != null)
                    {
                        foreach (var p in permisosFormulario)
                        {
                            // Row index equals the TipoAcceso value, which matches the order
                            // LoadPermisos adds rows. A read-only menu has only row 0, so other
                            // actions are skipped.
                            if ((int)p.TipoAcceso < dgvPermisos.Rows.Count)
                                dgvPermisos.Rows[(int)p.TipoAcceso].Cells[2].Value = p.Estado;
                        }
                    }

                    //Si ya fue cambiado en el cliente, tomarlo de la lista permisos
                    permisosFormulario = Permisos.FindAll(p => p.FormularioID.Equals(formulario.FormularioID));

                    // Applied after the stored rights so edits made in this session override them.
                    if (permisosFormulario != null)
                    {
                        foreach (var p in permisosFormulario)
                        {
                            if ((int)p.TipoAcceso < dgvPermisos.Rows.Count)
                                dgvPermisos.Rows[(int)p.TipoAcceso].Cells[2].Value = p.Estado;
                        }
                    }
                
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
 
        }

        private void dgvPermisos_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only the checkbox column reacts. Header clicks carry RowIndex -1.
            if (e.ColumnIndex == 2 && e.RowIndex != -1)
            {
                bool valor = Convert.ToBoolean(dgvPermisos.Rows[e.RowIndex].Cells[2].Value);
                // The grid is ReadOnly, so the checkbox is toggled here instead of by the grid.
                // valor holds the old value.
                dgvPermisos.Rows[e.RowIndex].Cells[2].Value = !valor;
                // Row 0 (value 0, Mostrar) is a prerequisite. Unticking it clears every action.
                // Any other click forces it on.
                if ((e.RowIndex == 0 && valor))
                {
                    // With four rows, this records four false entries, so pending edits override
                    // the stored rights for every action.
                    for (int i = 0; i < dgvPermisos.Rows.Count; i++)
                    {
                        dgvPermisos.Rows[i].Cells[2].Value = false;
                        AgregarPermiso(i);
                    }
                }
                else
                {
                    // Example: clicking row 2 while unticked sets it true, forces row 0 true, and
                    // records both rows. Clicking row 0 while unticked also lands here and records
                    // row 0 twice, and the upsert absorbs the second call.
                    dgvPermisos.Rows[0].Cells[2].Value = true;
                    AgregarPermiso(0);
                    AgregarPermiso(e.RowIndex);
                }

                
            }

        }

        private void chkTodos_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < dgvPermisos.Rows.Count; i++)
            {
                dgvPermisos.Rows[i].Cells[2].Value = chkTodos.Checked;
                AgregarPermiso(i); 
            }
        }

        #endregion

        #region GC
        protected override void Dispose(bool disposing)
        {
            // components owns only the two BindingSources. base.Dispose disposes the child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Virtual Methods
        
        /// <summary>
        /// Empty here, so the combo stays empty and the menu handler returns at its -1 guard.
        /// </summary>
        protected virtual void LoadMenus()
        { }

        /// <summary>
        /// The result becomes the forms grid's data source. An empty list makes the menu handler
        /// clear the rights grid.
        /// </summary>
        protected virtual List<Formulario> GetFormulariosByMenuID(byte menuID)
        {
            List<Formulario> list = new List<Formulario>();
            return list;
        }
        /// <summary>
        /// May return null. The caller skips it.
        /// </summary>
        protected virtual List<Permiso> GetPermisosByUsuarioAndFormulario(short usuarioID, byte formularioID)
        {
            // The caller matches each entry to a row by TipoAcceso and puts its Estado in the
            // checkbox.
            List<Permiso> list = new List<Permiso>();
            return list;
        }
        
        #endregion

        #region Private Methods
        private void LoadPermisos(byte menuID)
        {
            // Clearing also drops the ticks. CellEnter refills them afterwards.
            dgvPermisos.Rows.Clear();
            //Si el menu es de solo lectura --> solo se permite Mostrar
            foreach(var item in menusLectura)
                if (item==menuID)
                {
                    // Only row 0 is added, so read-only menus offer just Mostrar.
                    dgvPermisos.Rows.Add(1);
                    dgvPermisos.Rows[0].Cells[0].Value = 0;
                    dgvPermisos.Rows[0].Cells[1].Value = AccesoType.Mostrar.ToString();
                    dgvPermisos.Rows[0].Cells[2].Value = false;
                    return;
                }
            // Example: a menu not in menusLectura gets rows 0 to 3, with column 0 holding 0, 1, 2,
            // 3 and column 1 the matching AccesoType names.
            dgvPermisos.Rows.Add(4);
            for (int i = 0; i < 4; i++)
            {
                dgvPermisos.Rows[i].Cells[0].Value =i;
                // Assumes AccesoType defines the values 0 to 3. Column 0 keeps the number that
                // AgregarPermiso parses back.
                dgvPermisos.Rows[i].Cells[1].Value = Enum.GetName(typeof(AccesoType),i);
                dgvPermisos.Rows[i].Cells[2].Value = false;
            }
        }

        

        /// <summary>
        /// Agregar en la lista de permisos, permiso por cada fila del Datagridview
        /// </summary>
        /// <param name="index">Fila del datagridview</param>
        private void AgregarPermiso(int index)
        {
            // The entry is filed under the form currently selected in the forms grid, so a current
            // Formulario is required.
            byte formularioID = (FormularioBindingSource.Current as Formulario).FormularioID;
            // Column 0 holds the int written by LoadPermisos. Enum.Parse accepts its digit string,
            // so "2" gives the AccesoType whose value is 2.
            AccesoType tipo = (AccesoType)Enum.Parse(typeof(AccesoType), dgvPermisos.Rows[index].Cells[0].Value.ToString());
            // Callers set the cell first, so this reads the new state.
            bool valor= Convert.ToBoolean(dgvPermisos.Rows[index].Cells[2].Value);
            // Upsert keyed by form and action, so the list holds at most one entry per pair.
            // Repeated clicks only update Estado.
            List<Permiso> listPermisos = Permisos.FindAll(p => p.FormularioID.Equals(formularioID));
            foreach (var p in listPermisos)
                if (tipo == p.TipoAcceso)
                {
                    p.Estado = valor;
                    return;
                }
            // UserID is the user current when the edit was made.
            Permisos.Add(new Permiso {Estado=valor,TipoAcceso=tipo,FormularioID=formularioID,UserID=usuarioID});
        }

        /// <summary>
        /// Resets the grid only. The pending list is left untouched.
        /// </summary>
        protected void ClearPermisos()
        {
            for (int i = 0; i < dgvPermisos.Rows.Count; i++)
            {
                dgvPermisos.Rows[i].Cells[2].Value = false;
            }
        }
        #endregion

        #region Inicializar componentes
        /// <summary>
        /// Passed to both BindingSources so that Dispose releases them.
        /// </summary>
        IContainer components;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dgvPermisos = new System.Windows.Forms.DataGridView();
            this.OID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Valor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OAcceso = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.FormularioBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dgvFormularios = new System.Windows.Forms.DataGridView();
            this.formularioIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nombreDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbMenus = new System.Windows.Forms.ComboBox();
            this.MenusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.chkTodos = new System.Windows.Forms.CheckBox();
            this.Label14 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.spcOpciones = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPermisos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FormularioBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFormularios)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MenusBindingSource)).BeginInit();
            this.panel1.SuspendLayout();
            this.spcOpciones.Panel1.SuspendLayout();
            this.spcOpciones.Panel2.SuspendLayout();
            this.spcOpciones.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvPermisos
            // 
            this.dgvPermisos.AllowUserToAddRows = false;
            this.dgvPermisos.AllowUserToDeleteRows = false;
            this.dgvPermisos.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvPermisos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPermisos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.OID,
            this.Valor,
            this.OAcceso});
            this.dgvPermisos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPermisos.Location = new System.Drawing.Point(0, 33);
            this.dgvPermisos.MultiSelect = false;
            this.dgvPermisos.Name = "dgvPermisos";
            this.dgvPermisos.ReadOnly = true;
            this.dgvPermisos.RowHeadersWidth = 20;
            this.dgvPermisos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPermisos.Size = new System.Drawing.Size(333, 166);
            this.dgvPermisos.TabIndex = 0;
            this.dgvPermisos.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPermisos_CellContentClick);
            // 
            // OID
            // 
            this.OID.HeaderText = "ID";
            this.OID.Name = "OID";
            this.OID.ReadOnly = true;
            this.OID.Width = 50;
            // 
            // Valor
            // 
            this.Valor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Valor.HeaderText = "Action";
            this.Valor.Name = "Valor";
            this.Valor.ReadOnly = true;
            // 
            // OAcceso
            // 
            this.OAcceso.HeaderText = "Permitir";
            this.OAcceso.Name = "OAcceso";
            this.OAcceso.ReadOnly = true;
            this.OAcceso.Width = 70;
            // 
            // FormularioBindingSource
            // 
            this.FormularioBindingSource.DataSource = typeof(ObleTra.Security.Formulario);
            // 
            // dgvFormularios
            // 
            this.dgvFormularios.AllowUserToAddRows = false;
            this.dgvFormularios.AllowUserToDeleteRows = false;
            this.dgvFormularios.AllowUserToResizeRows = false;
            this.dgvFormularios.AutoGenerateColumns = false;
            this.dgvFormularios.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvFormularios.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFormularios.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.formularioIDDataGridViewTextBoxColumn,
            this.nombreDataGridViewTextBoxColumn});
            this.dgvFormularios.DataSource = this.FormularioBindingSource;
            this.dgvFormularios.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvFormularios.Location = new System.Drawing.Point(0, 33);
            this.dgvFormularios.MultiSelect = false;
            this.dgvFormularios.Name = "dgvFormularios";
            this.dgvFormularios.ReadOnly = true;
            this.dgvFormularios.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFormularios.Size = new System.Drawing.Size(449, 166);
            this.dgvFormularios.TabIndex = 30;
            this.dgvFormularios.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFormularios_CellEnter);
            // 
            // formularioIDDataGridViewTextBoxColumn
            // 
            this.formularioIDDataGridViewTextBoxColumn.DataPropertyName = "FormularioID";
            this.formularioIDDataGridViewTextBoxColumn.HeaderText = "ID";
            this.formularioIDDataGridViewTextBoxColumn.Name = "formularioIDDataGridViewTextBoxColumn";
            this.formularioIDDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // nombreDataGridViewTextBoxColumn
            // 
            this.nombreDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nombreDataGridViewTextBoxColumn.DataPropertyName = "Nombre";
            this.nombreDataGridViewTextBoxColumn.HeaderText = "Formulario";
            this.nombreDataGridViewTextBoxColumn.Name = "nombreDataGridViewTextBoxColumn";
            this.nombreDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.cmbMenus);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(449, 33);
            this.panel2.TabIndex = 30;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 14);
            this.label1.TabIndex = 41;
            this.label1.Text = "Modulos:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmbMenus
            // 
            this.cmbMenus.DataSource = this.MenusBindingSource;
            this.cmbMenus.DisplayMember = "Nombre";
            this.cmbMenus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMenus.FormattingEnabled = true;
            this.cmbMenus.Location = new System.Drawing.Point(90, 7);
            this.cmbMenus.Name = "cmbMenus";
            this.cmbMenus.Size = new System.Drawing.Size(194, 21);
            this.cmbMenus.TabIndex = 0;
            this.cmbMenus.ValueMember = "MenuID";
            this.cmbMenus.SelectedIndexChanged += new System.EventHandler(this.cmbMenus_SelectedIndexChanged);
            // 
            // MenusBindingSource
            // 
            this.MenusBindingSource.DataSource = typeof(ObleTra.Security.Menus);
            // 
            // chkTodos
            // 
            this.chkTodos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkTodos.AutoSize = true;
            this.chkTodos.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkTodos.Location = new System.Drawing.Point(233, 10);
            this.chkTodos.Name = "chkTodos";
            this.chkTodos.Size = new System.Drawing.Size(56, 17);
            this.chkTodos.TabIndex = 41;
            this.chkTodos.Text = "Todos";
            this.chkTodos.UseVisualStyleBackColor = true;
            this.chkTodos.CheckedChanged += new System.EventHandler(this.chkTodos_CheckedChanged);
            // 
            // Label14
            // 
            this.Label14.AutoSize = true;
            this.Label14.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label14.Location = new System.Drawing.Point(3, 9);
            this.Label14.Name = "Label14";
            this.Label14.Size = new System.Drawing.Size(153, 14);
            this.Label14.TabIndex = 40;
            this.Label14.Text = "Acciones del formulario:";
            this.Label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkTodos);
            this.panel1.Controls.Add(this.Label14);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(333, 33);
            this.panel1.TabIndex = 41;
            // 
            // spcOpciones
            // 
            this.spcOpciones.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.spcOpciones.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcOpciones.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.spcOpciones.Location = new System.Drawing.Point(0, 0);
            this.spcOpciones.Name = "spcOpciones";
            // 
            // spcOpciones.Panel1
            // 
            this.spcOpciones.Panel1.AutoScroll = true;
            this.spcOpciones.Panel1.Controls.Add(this.dgvFormularios);
            this.spcOpciones.Panel1.Controls.Add(this.panel2);
            // 
            // spcOpciones.Panel2
            // 
            this.spcOpciones.Panel2.Controls.Add(this.dgvPermisos);
            this.spcOpciones.Panel2.Controls.Add(this.panel1);
            this.spcOpciones.Size = new System.Drawing.Size(790, 201);
            this.spcOpciones.SplitterDistance = 451;
            this.spcOpciones.TabIndex = 34;
            // 
            // PermisosUsuario
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.spcOpciones);
            this.Name = "PermisosUsuario";
            this.Size = new System.Drawing.Size(790, 201);
            this.Load += new System.EventHandler(this.PermisosUsuario_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPermisos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FormularioBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFormularios)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MenusBindingSource)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.spcOpciones.Panel1.ResumeLayout(false);
            this.spcOpciones.Panel2.ResumeLayout(false);
            this.spcOpciones.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
