using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace ObleTra.Security
{
    partial class ActionBar
    {
        #region Código generado por el Diseñador de componentes

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido del método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionBar));
            this.TsBarra = new System.Windows.Forms.ToolStrip();
            this.TsbNuevo = new System.Windows.Forms.ToolStripButton();
            this.TsbEditar = new System.Windows.Forms.ToolStripButton();
            this.TsbEliminar = new System.Windows.Forms.ToolStripButton();
            this.tss1 = new System.Windows.Forms.ToolStripSeparator();
            this.TsbGuardar = new System.Windows.Forms.ToolStripButton();
            this.TsbCancelar = new System.Windows.Forms.ToolStripButton();
            this.tss2 = new System.Windows.Forms.ToolStripSeparator();
            this.lblValor = new System.Windows.Forms.ToolStripLabel();
            this.lblTexto = new System.Windows.Forms.ToolStripLabel();

            this.TsBarra.SuspendLayout();
            this.SuspendLayout();
            //
            // TsBarra
            //
            this.TsBarra.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsbNuevo,
            this.TsbEditar,
            this.TsbEliminar,
            this.tss1,
            this.TsbGuardar,
            this.TsbCancelar,
            this.tss2,
            this.lblValor,
            this.lblTexto});
            this.TsBarra.Location = new System.Drawing.Point(0, 0);
            this.TsBarra.Name = "TsBarra";
            this.TsBarra.Size = new System.Drawing.Size(561, 25);
            this.TsBarra.TabIndex = 3;
            this.TsBarra.Text = "Barra de Menu";
            //
            // TsbNuevo
            //
            this.TsbNuevo.Image = (System.Drawing.Image)(resources.GetObject("TsbNuevo.Image"));
            this.TsbNuevo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbNuevo.Name = "TsbNuevo";
            this.TsbNuevo.Size = new System.Drawing.Size(62, 22);
            this.TsbNuevo.Text = "&Nuevo";
            this.TsbNuevo.Click += new System.EventHandler(this.TsbNuevo_Click);
            //
            // TsbEditar
            //
            this.TsbEditar.Image = (System.Drawing.Image)(resources.GetObject("TsbEditar.Image"));
            this.TsbEditar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbEditar.Name = "TsbEditar";
            this.TsbEditar.Size = new System.Drawing.Size(57, 22);
            this.TsbEditar.Text = "E&ditar";
            this.TsbEditar.Click += new System.EventHandler(this.TsbEditar_Click);
            //
            // TsbEliminar
            //
            this.TsbEliminar.Image = (System.Drawing.Image)(resources.GetObject("TsbEliminar.Image"));
            this.TsbEliminar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbEliminar.Name = "TsbEliminar";
            this.TsbEliminar.Size = new System.Drawing.Size(70, 22);
            this.TsbEliminar.Text = "&Eliminar";
            this.TsbEliminar.Click += new System.EventHandler(this.TsbEliminar_Click);
            //
            // tss1
            //
            this.tss1.Name = "tss1";
            this.tss1.Size = new System.Drawing.Size(6, 25);
            //
            // TsbGuardar
            //
            this.TsbGuardar.Image = (System.Drawing.Image)(resources.GetObject("TsbGuardar.Image"));
            this.TsbGuardar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbGuardar.Name = "TsbGuardar";
            this.TsbGuardar.Size = new System.Drawing.Size(69, 22);
            this.TsbGuardar.Text = "&Guardar";
            this.TsbGuardar.Click += new System.EventHandler(this.TsbGuardar_Click);
            //
            // TsbCancelar
            //
            this.TsbCancelar.Image = ((System.Drawing.Image)(resources.GetObject("TsbCancelar.Image")));
            this.TsbCancelar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbCancelar.Name = "TsbCancelar";
            this.TsbCancelar.Size = new System.Drawing.Size(73, 22);
            this.TsbCancelar.Text = "&Cancelar";
            this.TsbCancelar.Click += new System.EventHandler(this.TsbCancelar_Click);
            //
            // tss2
            //
            this.tss2.Name = "tss2";
            this.tss2.Size = new System.Drawing.Size(6, 25);
            //
            // lblValor
            //
            this.lblValor.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblValor.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblValor.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
            this.lblValor.Name = "lblValor";
            this.lblValor.Size = new System.Drawing.Size(0, 22);
            //
            // lblTexto
            //
            this.lblTexto.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblTexto.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTexto.Name = "lblTexto";
            this.lblTexto.Size = new System.Drawing.Size(0, 22);
            //
            // ActionBar
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TsBarra);
            this.Name = "ActionBar";
            this.Size = new System.Drawing.Size(561, 25);
            this.Load += new System.EventHandler(this.ActionBar_Load);
            this.TsBarra.ResumeLayout(false);
            this.TsBarra.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.ToolStrip TsBarra;
        internal System.Windows.Forms.ToolStripButton TsbNuevo;
        internal System.Windows.Forms.ToolStripButton TsbEditar;
        internal System.Windows.Forms.ToolStripButton TsbEliminar;
        internal System.Windows.Forms.ToolStripSeparator tss1;
        public System.Windows.Forms.ToolStripButton TsbGuardar;
        public System.Windows.Forms.ToolStripButton TsbCancelar;
        private System.Windows.Forms.ToolStripSeparator tss2;
        private System.Windows.Forms.ToolStripLabel lblValor;
        private System.Windows.Forms.ToolStripLabel lblTexto;

        #region EventMetodos

        #region Delegados

        public delegate void DelegadoNuevoEventHandler(object sender, EventArgs e);
        public delegate void DelegadoEditarEventHandler(object sender, EventArgs e);
        public delegate void DelegadoEliminarEventHandler(object sender, EventArgs e);
        public delegate void DelegadoGuardarEventHandler(object sender, EventArgs e);
        public delegate void DelegadoCancelarEventHandler(object sender, EventArgs e);
        #endregion

        #region Eventos

        public event DelegadoNuevoEventHandler EventoNuevo;
        public event DelegadoEditarEventHandler EventoEditar;
        public event DelegadoEliminarEventHandler EventoEliminar;
        public event DelegadoGuardarEventHandler EventoGuardar;
        public event DelegadoCancelarEventHandler EventoCancelar;

        #endregion

        #region Metodos
        /// <summary>
        /// llama al metodo cuando se da un click en nuevo
        /// </summary>
        public virtual void OnEventoNuevo(Object sender, EventArgs e)
        {
            if (EventoNuevo != null)
                EventoNuevo(this, e);
        }

        /// <summary>
        /// llama al metodo cuando se da un click en editar
        /// </summary>
        public virtual void OnEventoEditar(object sender, EventArgs e)
        {
            if (EventoEditar != null)
                EventoEditar(this, e);
        }

        /// <summary>
        /// llama al metodo cuando se da un click en eliminar
        /// </summary>
        public virtual void OnEventoEliminar(object sender, EventArgs e)
        {
            if (EventoEliminar != null)
                EventoEliminar(this, e);
        }

        /// <summary>
        /// llama al metodo cuando se da un click en guardar
        /// </summary>
        public virtual void OnEventoGuardar(object sender, EventArgs e)
        {
            if (EventoGuardar != null)
                EventoGuardar(this, e);
        }

        /// <summary>
        /// llama al metodo cuando se da un click en cancelar
        /// </summary>
        public virtual void OnEventoCancelar(Object sender, EventArgs e)
        {
            if (EventoCancelar != null)
                EventoCancelar(this, e);
        }
        #endregion
        #endregion
    }
}
