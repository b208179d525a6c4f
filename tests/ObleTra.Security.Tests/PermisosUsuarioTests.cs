/*
 * Exercises the PermisosUsuario editor through PermisosPrueba, a subclass that serves menus, forms
 * and stored permissions from memory and exposes the protected grids, list and check box. Every
 * test gets a new form and editor for user 1, with menu 5 marked read-only. At start the editor
 * shows the first menu's forms and the first form's actions. Clicks are collected in Permisos as
 * pending entries, which the tests read back along with the check marks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObleTra.Security;
using Xunit;

namespace ObleTra.Security.Tests
{
    // Subclase como la de un programa: menus, formularios y permisos guardados en memoria.
    public class PermisosPrueba : PermisosUsuario
    {
        /// <summary>
        /// Shared by every test and only read, through GetPermisosByUsuarioAndFormulario.
        /// </summary>
        public static readonly List<Permiso> Guardados = new List<Permiso>
        {
            new Permiso { UserID = 1, FormularioID = 3, TipoAcceso = AccesoType.Mostrar, Estado = true },
            new Permiso { UserID = 1, FormularioID = 3, TipoAcceso = AccesoType.Editar, Estado = true },
            new Permiso { UserID = 1, FormularioID = 9, TipoAcceso = AccesoType.Editar, Estado = true },
            new Permiso { UserID = 2, FormularioID = 1, TipoAcceso = AccesoType.Mostrar, Estado = true },
            new Permiso { UserID = 2, FormularioID = 1, TipoAcceso = AccesoType.Eliminar, Estado = true }
        };

        protected override void LoadMenus()
        {
            // Menu IDs 1, 2 and 5 sit at list indexes 0, 1 and 2, which is what ElegirMenu takes.
            MenusBindingSource.DataSource = new List<Menus>
            {
                new Menus { MenuID = 1, Nombre = "Ventas" },
                new Menus { MenuID = 2, Nombre = "Compras" },
                new Menus { MenuID = 5, Nombre = "Reportes" }
            };
        }

        protected override List<Formulario> GetFormulariosByMenuID(byte menuID)
        {
            if (menuID == 1)
                return new List<Formulario> { new Formulario { FormularioID = 1, Nombre = "Pedidos" }, new Formulario { FormularioID = 2, Nombre = "Clientes" } };
            // Any other menu gets form menuID + 1 and form 9: menu 2 lists forms 3 and 9, and menu
            // 5 lists forms 6 and 9.
            return new List<Formulario> { new Formulario { FormularioID = (byte)(menuID + 1), Nombre = "Ordenes" }, new Formulario { FormularioID = 9, Nombre = "Otros" } };
        }

        protected override List<Permiso> GetPermisosByUsuarioAndFormulario(short usuarioID, byte formularioID)
        {
            // Both ids must match; a form with no stored rows gives an empty list.
            return Guardados.FindAll(p => p.UserID == usuarioID && p.FormularioID == formularioID);
        }

        public void ElegirMenu(int indice) { cmbMenus.SelectedIndex = indice; }
        /// <summary>
        /// Column 1 holds the form's name; changing CurrentCell is what makes the editor load that
        /// form's actions.
        /// </summary>
        public void ElegirFormulario(int fila) { dgvFormularios.CurrentCell = dgvFormularios.Rows[fila].Cells[1]; }
        public string[] Formularios { get { return dgvFormularios.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value.ToString()).ToArray(); } }
        public string[] Acciones { get { return dgvPermisos.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value.ToString()).ToArray(); } }
        /// <summary>
        /// Column 2 is the Permitir check; Convert.ToBoolean turns a null cell into false.
        /// </summary>
        public bool[] Marcados { get { return dgvPermisos.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToBoolean(r.Cells[2].Value)).ToArray(); } }
        public List<Permiso> Pendientes { get { return Permisos; } }
        public CheckBox Todos { get { return chkTodos; } }

        // Como un click del usuario en la casilla "Permitir" de la fila.
        public void Marcar(int fila)
        {
            // OnCellContentClick is protected, so it is called by reflection with column 2 and the
            // given row, raising CellContentClick on dgvPermisos.
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(dgvPermisos, new object[] { new DataGridViewCellEventArgs(2, fila) });
        }
    }

    public class PermisosUsuarioTests : IDisposable
    {
        private readonly Form form = new Form();
        private readonly PermisosPrueba permisos = new PermisosPrueba();

        public PermisosUsuarioTests()
        {
            // menusLectura is static, so every constructor sets it before the editor is added,
            // making menu 5 read-only in each test.
            PermisosUsuario.menusLectura = new List<byte> { 5 };
            form.Controls.Add(permisos);
            // Later assignments reload the editor, as CambiarUsuario shows.
            permisos.UsuarioID = 1;
            form.Show();
        }

        public void Dispose()
        {
            // xUnit calls Dispose after each test, disposing the form built for it together with
            // the editor.
            form.Dispose();
        }

        [Fact]
        public void ElegirMenu_ListaSusFormulariosYMuestraLosPermisosDelPrimero()
        {
            // Index 1 is menu 2, so the forms are 3 "Ordenes" and 9 "Otros". Form 3 is loaded
            // first, and user 1's stored Mostrar and Editar check rows 0 and 2.
            permisos.ElegirMenu(1);

            Assert.Equal(new[] { "Ordenes", "Otros" }, permisos.Formularios);
            Assert.Equal(new[] { "Mostrar", "Crear", "Editar", "Eliminar" }, permisos.Acciones);
            Assert.Equal(new[] { true, false, true, false }, permisos.Marcados);
        }

        [Fact]
        public void MarcarAccion_MarcaMostrarYQuedaPendienteParaFormularioYUsuario()
        {
            // Without ElegirMenu the editor stays on menu 1 with form 1, where user 1 has nothing
            // stored. Row 2 is Editar, and checking it also checks Mostrar.
            permisos.Marcar(2);

            Assert.Equal(new[] { true, false, true, false }, permisos.Marcados);
            Assert.All(permisos.Pendientes, p => { Assert.Equal(1, p.FormularioID); Assert.Equal(1, p.UserID); Assert.True(p.Estado); });
            Assert.Equal(new[] { AccesoType.Mostrar, AccesoType.Editar }, permisos.Pendientes.Select(p => p.TipoAcceso).ToArray());

            // Otro click en la misma accion la desmarca sin duplicar el permiso pendiente.
            permisos.Marcar(2);
            Assert.Equal(2, permisos.Pendientes.Count);
            // The existing Editar entry is flipped to false, not appended.
            Assert.False(permisos.Pendientes[1].Estado);

            // Los cambios pendientes priman sobre los guardados al volver al formulario.
            permisos.ElegirFormulario(1);
            // Form 2 has no stored or pending entries, so all four checks are clear.
            Assert.Equal(new bool[4], permisos.Marcados);
            permisos.ElegirFormulario(0);
            Assert.Equal(new[] { true, false, false, false }, permisos.Marcados);
        }

        [Fact]
        public void DesmarcarMostrar_LimpiaTodasLasAcciones()
        {
            permisos.ElegirMenu(1);
            // Unchecking Mostrar on form 3 clears every action and leaves one false entry per
            // action, four in all.
            permisos.Marcar(0);

            Assert.Equal(new bool[4], permisos.Marcados);
            Assert.Equal(4, permisos.Pendientes.Count);
            Assert.All(permisos.Pendientes, p => { Assert.Equal(3, p.FormularioID); Assert.False(p.Estado); });
        }

        [Fact]
        public void Todos_MarcaTodasLasAcciones()
        {
            permisos.Todos.Checked = true;

            Assert.Equal(new[] { true, true, true, true }, permisos.Marcados);
            Assert.Equal(4, permisos.Pendientes.Count(p => p.Estado && p.FormularioID == 1));
        }

        [Fact]
        public void MenuDeSoloLectura_SoloOfreceMostrar()
        {
            // Index 2 is menu 5, which menusLectura makes read-only, so only the Mostrar row is
            // offered; its forms are 6 and 9.
            permisos.ElegirMenu(2);

            Assert.Equal(new[] { "Mostrar" }, permisos.Acciones);
            permisos.Marcar(0);
            Assert.Equal(AccesoType.Mostrar, Assert.Single(permisos.Pendientes).TipoAcceso);

            // Editar guardado del formulario 9 no tiene fila aqui: se omite y el Mostrar pendiente se ve.
            // Un mensaje de error se cierra solo, para que la prueba falle en vez de esperar.
            using (var cerrar = new Timer { Interval = 200, Enabled = true })
            {
                // Closes every open form but the test's own when the timer fires. A Forms timer
                // fires only while messages are being processed, such as inside a modal window.
                cerrar.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f != form).ToList().ForEach(f => f.Close());
                permisos.ElegirFormulario(1);
                permisos.Marcar(0);
                permisos.ElegirFormulario(0);
                permisos.ElegirFormulario(1);
            }
            // After leaving form 9 and coming back, its single row shows the pending Mostrar.
            Assert.Equal(new[] { true }, permisos.Marcados);
        }

        [Fact]
        public void CambiarUsuario_DescartaLosPendientesYRecarga()
        {
            permisos.Marcar(1);
            Assert.NotEmpty(permisos.Pendientes);

            // Changing UsuarioID drops the pending entries and reloads the forms of menu 1. User
            // 2's stored Mostrar and Eliminar on form 1 then check rows 0 and 3.
            permisos.UsuarioID = 2;

            Assert.Empty(permisos.Pendientes);
            Assert.Equal(new[] { "Pedidos", "Clientes" }, permisos.Formularios);
            Assert.Equal(new[] { true, false, false, true }, permisos.Marcados);
        }
    }
}
