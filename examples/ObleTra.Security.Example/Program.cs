/*
 * Sample host for the security controls. A PermisosUsuario subclass serves two menus, their forms
 * and saved permissions from in-memory lists. An ActionBar built from a fixed permission list
 * reports each button event in a label and on the console.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ObleTra.Security.Example
{
    /// <summary>
    /// Editor de permisos con datos en memoria: el programa anfitrion solo da menus, formularios y permisos.
    /// </summary>
    public class PermisosUsuarioEjemplo : PermisosUsuario
    {
        private readonly List<Menus> menus = new List<Menus>
        {
            new Menus { MenuID = 1, Nombre = "Ventas" },
            new Menus { MenuID = 2, Nombre = "Reportes (solo lectura)" }
        };
        /// <summary>
        /// Keyed by MenuID. Each key must match a menu in the list above, since the indexer in
        /// GetFormulariosByMenuID throws KeyNotFoundException for any other id.
        /// </summary>
        private readonly Dictionary<byte, List<Formulario>> formularios = new Dictionary<byte, List<Formulario>>
        {
            { 1, new List<Formulario> { new Formulario { FormularioID = 1, Nombre = "Pedidos" }, new Formulario { FormularioID = 2, Nombre = "Clientes" } } },
            { 2, new List<Formulario> { new Formulario { FormularioID = 3, Nombre = "Ventas del mes" } } }
        };
        /// <summary>
        /// All saved entries belong to user 1, the user the form selects. Form 2 has none, so its
        /// lookup returns an empty list.
        /// </summary>
        private readonly List<Permiso> guardados = new List<Permiso>
        {
            new Permiso { UserID = 1, FormularioID = 1, TipoAcceso = AccesoType.Mostrar, Estado = true },
            new Permiso { UserID = 1, FormularioID = 1, TipoAcceso = AccesoType.Crear, Estado = true },
            new Permiso { UserID = 1, FormularioID = 3, TipoAcceso = AccesoType.Mostrar, Estado = true }
        };

        protected override void LoadMenus()
        {
            MenusBindingSource.DataSource = menus;
        }

        protected override List<Formulario> GetFormulariosByMenuID(byte menuID)
        {
            return formularios[menuID];
        }

        protected override List<Permiso> GetPermisosByUsuarioAndFormulario(short usuarioID, byte formularioID)
        {
            return guardados.FindAll(p => p.UserID == usuarioID && p.FormularioID == formularioID);
        }
    }

    public class FrmEjemplo : Form
    {
        private readonly ActionBar barra = new ActionBar { Dock = DockStyle.Top };
        private readonly Label lblEvento = new Label { Dock = DockStyle.Top, Height = 24, Text = "Pulse un boton de la barra" };

        public FrmEjemplo()
        {
            Text = "ObleTra.Security - ejemplo";
            ClientSize = new Size(800, 280);

            // The Eliminar entry has Estado false. The list is assigned before LoadPermisos so
            // that the call has it.
            barra.Permisos = new List<Permiso>
            {
                new Permiso { TipoAcceso = AccesoType.Mostrar, Estado = true },
                new Permiso { TipoAcceso = AccesoType.Crear, Estado = true },
                new Permiso { TipoAcceso = AccesoType.Editar, Estado = true },
                new Permiso { TipoAcceso = AccesoType.Eliminar, Estado = false }
            };
            barra.LoadPermisos();
            barra.TextValor = "Usuario 1";
            barra.EventoNuevo += (s, e) => Mostrar("Nuevo");
            barra.EventoEditar += (s, e) => Mostrar("Editar");
            barra.EventoEliminar += (s, e) => Mostrar("Eliminar");
            barra.EventoGuardar += (s, e) => Mostrar("Guardar");
            barra.EventoCancelar += (s, e) => Mostrar("Cancelar");

            // This is a static field, so it applies to every PermisosUsuario, and it is set before
            // the editor is built. Menu 2 is the one named as read-only.
            PermisosUsuario.menusLectura = new List<byte> { 2 };
            var permisos = new PermisosUsuarioEjemplo { Dock = DockStyle.Fill };
            // Dock layout runs from the last added control to the first: the bar docks at the top,
            // the label under it, and the editor fills what remains.
            Controls.Add(permisos);
            Controls.Add(lblEvento);
            Controls.Add(barra);
            // Set once the editor is on the form; 1 is the UserID used in guardados.
            permisos.UsuarioID = 1;
        }

        private void Mostrar(string evento)
        {
            lblEvento.Text = "Evento: " + evento;
            Console.WriteLine(lblEvento.Text);
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FrmEjemplo());
        }
    }
}
