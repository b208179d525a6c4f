using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObleTra.Security
{
    public partial class ActionBar : UserControl
    {
        #region public Fields

        /// <summary>Estado de descripcion de item Nuevo</summary>
        public bool VisibleNuevo
        {
            // The getter reflects actual display, so it reads false while the bar itself is not
            // shown, even after setting true.
            get { return TsbNuevo.Visible; }
            set { TsbNuevo.Visible = value; }
        }
        /// <summary>Estado de descripcion de item Editar</summary>
        public bool VisibleEditar
        {
            get { return TsbEditar.Visible; }
            set { TsbEditar.Visible = value; }
        }
        /// <summary>Estado de descripcion de item Eliminar</summary>
        public bool VisibleEliminar
        {
            get { return TsbEliminar.Visible; }
            set { TsbEliminar.Visible = value; }
        }
        /// <summary>Estado de descripcion de item Guardar</summary>
        public bool VisibleGuardar
        {
            get { return TsbGuardar.Visible; }
            set { TsbGuardar.Visible = value; }
        }
        /// <summary>Estado de descripcion de item Cancelar</summary>
        public bool VisibleCancelar
        {
            get { return TsbCancelar.Visible; }
            set { TsbCancelar.Visible = value; }
        }

        /// <summary>Cambia el texto de la Nuevo que se quiere representar</summary>
        public string TextNuevo
        {
            get { return TsbNuevo.Text; }
            // The default text marks an Alt shortcut with an ampersand; new text without one drops
            // the shortcut.
            set { TsbNuevo.Text = value; }
        }
        /// <summary>Cambia el texto de la Editar que se quiere representar</summary>
        public string TextEditar
        {
            get { return TsbEditar.Text; }
            set { TsbEditar.Text = value; }
        }
        /// <summary>Cambia el texto de la Guardar que se quiere representar</summary>
        public string TextGuardar
        {
            get { return TsbGuardar.Text; }
            set { TsbGuardar.Text = value; }
        }
        /// <summary>Cambia el texto de la Eliminar que se quiere representar</summary>
        public string TextEliminar
        {
            get { return TsbEliminar.Text; }
            set { TsbEliminar.Text = value; }
        }
        /// <summary>Cambia el texto de la Cancelar que se quiere representar</summary>
        public string TextCancelar
        {
            get { return TsbCancelar.Text; }
            set { TsbCancelar.Text = value; }
        }
        /// <summary>Cambia el texto del mensaje</summary>
        public string TextMensaje
        {
            // Right-aligned like lblValor but placed after it in the strip, so the message appears
            // to the left of the value.
            get { return lblTexto.Text; }
            set { lblTexto.Text = value; }
        }
        /// <summary>Cambia el texto del Valor</summary>
        public string TextValor
        {
            get { return lblValor.Text; }
            set { lblValor.Text = value; }
        }

        /// <summary>Estado de habilitado del item Nuevo</summary>
        public bool EnabledNuevo
        {
            // A disabled button raises no Click, so EventoNuevo is not raised while this is false.
            get { return TsbNuevo.Enabled; }
            set { TsbNuevo.Enabled = value; }
        }
        /// <summary>Estado de habilitado del item Editar</summary>
        public bool EnabledEditar
        {
            get { return TsbEditar.Enabled; }
            set { TsbEditar.Enabled = value; }
        }
        /// <summary>Estado de habilitado Eliminar</summary>
        public bool EnabledEliminar
        {
            get { return TsbEliminar.Enabled; }
            set { TsbEliminar.Enabled = value; }
        }
        /// <summary>Estado de habilitado del item Guardar</summary>
        public bool EnabledGuardar
        {
            get { return TsbGuardar.Enabled; }
            set { TsbGuardar.Enabled = value; }
        }
        /// <summary>Estado de habilitado del item Cancelar</summary>
        public bool EnabledCancelar
        {
            get { return TsbCancelar.Enabled; }
            set { TsbCancelar.Enabled = value; }
        }

        /// <summary>Cambia el icono del item nuevo</summary>
        public System.Drawing.Image ImageNuevo
        {
            // Setting null leaves the button with text only.
            get { return TsbNuevo.Image; }
            set { TsbNuevo.Image = value; }
        }
        /// <summary>Cambia el icono del item editar</summary>
        public System.Drawing.Image ImageEditar
        {
            get { return TsbEditar.Image; }
            set { TsbEditar.Image = value; }
        }
        /// <summary>Cambia el icono del item eliminar</summary>
        public System.Drawing.Image ImageEliminar
        {
            get { return TsbEliminar.Image; }
            set { TsbEliminar.Image = value; }
        }
        /// <summary>Cambia el icono del item guardar</summary>
        public System.Drawing.Image ImageGuardar
        {
            get { return TsbGuardar.Image; }
            set { TsbGuardar.Image = value; }
        }
        /// <summary>Cambia el icono del item cancelar</summary>
        public System.Drawing.Image ImageCancelar
        {
            get { return TsbCancelar.Image; }
            set { TsbCancelar.Image = value; }
        }

        /// <summary>lista de permisos asiganados al usuario en la ventana</summary>
        public List<Permiso> Permisos;
        #endregion

        #region Eventos

        private IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public ActionBar()
        {
            InitializeComponent();
            // Starts empty so LoadPermisos can run before a list is assigned; nothing here calls
            // LoadPermisos, so the caller must.
            Permisos = new List<Permiso>();
        }

        private void ActionBar_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
            }
        }

        private void TsbNuevo_Click(object sender, EventArgs e)
        {
            // Subscribers receive the ActionBar as sender, not the clicked button, because
            // OnEventoNuevo passes this.
            OnEventoNuevo(sender, e);
        }

        private void TsbEditar_Click(object sender, EventArgs e)
        {
            OnEventoEditar(sender, e);
        }

        private void TsbEliminar_Click(object sender, EventArgs e)
        {
            OnEventoEliminar(sender, e);
        }

        private void TsbGuardar_Click(object sender, EventArgs e)
        {
            OnEventoGuardar(sender, e);
        }

        private void TsbCancelar_Click(object sender, EventArgs e)
        {
            OnEventoCancelar(sender, e);
        }


        #endregion

        #region Metodos
        /// <summary>
        /// metodo que carga los controles dependiendo de los permisos del usuario.
        /// </summary>
        public void LoadPermisos()
        {
            // Everything starts hidden, so an empty list, or a null list whose exception is caught
            // below, leaves the bar with no buttons.
            VisibleNuevo = false;
            VisibleEditar = false;
            VisibleEliminar = false;
            VisibleGuardar = false;
            VisibleCancelar = false;

            try
            {
                // When several entries share a type, the last one decides that button's
                // visibility, because each assignment overwrites the previous one.
                foreach (var permiso in Permisos)
                {
                    switch (permiso.TipoAcceso)
                    {
                        // Mostrar controls no button here, yet it still counts in the Estado check
                        // below.
                        case AccesoType.Mostrar:
                            break;
                        case AccesoType.Crear:
                            VisibleNuevo = permiso.Estado;
                            break;
                        case AccesoType.Editar:
                            VisibleEditar = permiso.Estado;
                            break;
                        case AccesoType.Eliminar:
                            VisibleEliminar = permiso.Estado;
                            break;
                        default:
                            break;
                    }
                    // Any granted permission, including Mostrar, reveals Guardar and Cancelar;
                    // they stay hidden only when every entry has Estado false.
                    if (permiso.Estado)
                    {
                        VisibleGuardar = true;
                        VisibleCancelar = true;
                    }

                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user rather than rethrown, and the buttons keep whatever
                // visibility was set before the failure.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
