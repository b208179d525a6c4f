/*
 * Checks that ActionBar shows or hides its buttons from a list of Permiso entries, and that each
 * button's click raises its own event with the bar as sender. Both tests put the bar on a shown
 * form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObleTra.Security;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObleTra.Security.Tests
{
    // Necesita una pantalla X (Xvfb y DISPLAY).
    public class ActionBarTests
    {
        /// <summary>
        /// Builds a permission holding only the access type and whether it is granted.
        /// </summary>
        private static Permiso P(AccesoType tipo, bool estado)
        {
            return new Permiso { TipoAcceso = tipo, Estado = estado };
        }

        [Fact]
        public void LoadPermisos_MuestraLosBotonesSegunLosPermisos()
        {
            using (var form = new Form())
            {
                var barra = new ActionBar();
                form.Controls.Add(barra);
                form.Show();

                // Crear grants Nuevo, Editar is refused and Eliminar is granted, so the expected
                // row is Nuevo, no Editar, Eliminar, plus Guardar and Cancelar. Guardar and
                // Cancelar follow Mostrar across the three cases.
                barra.Permisos = new List<Permiso> { P(AccesoType.Mostrar, true), P(AccesoType.Crear, true), P(AccesoType.Editar, false), P(AccesoType.Eliminar, true) };
                barra.LoadPermisos();
                Assert.Equal(new[] { true, false, true, true, true }, Visibles(barra));

                // Solo Mostrar: Guardar y Cancelar, ningun boton de accion.
                barra.Permisos = new List<Permiso> { P(AccesoType.Mostrar, true), P(AccesoType.Crear, false) };
                barra.LoadPermisos();
                Assert.Equal(new[] { false, false, false, true, true }, Visibles(barra));

                // Ninguno concedido: todo oculto, aunque antes se mostraran.
                barra.Permisos = new List<Permiso> { P(AccesoType.Mostrar, false), P(AccesoType.Crear, false), P(AccesoType.Editar, false), P(AccesoType.Eliminar, false) };
                // Each LoadPermisos recomputes every button from the current list, since buttons
                // shown by the earlier call end up hidden.
                barra.LoadPermisos();
                Assert.Equal(new[] { false, false, false, false, false }, Visibles(barra));
            }
        }

        private static bool[] Visibles(ActionBar b)
        {
            // Fixed order Nuevo, Editar, Eliminar, Guardar, Cancelar, matching the expected arrays
            // above.
            return new[] { b.VisibleNuevo, b.VisibleEditar, b.VisibleEliminar, b.VisibleGuardar, b.VisibleCancelar };
        }

        [Fact]
        public void Click_LanzaSuEventoConLaBarraComoSender()
        {
            using (var form = new Form())
            {
                var barra = new ActionBar();
                form.Controls.Add(barra);
                form.Show();
                var vistos = new List<string>();
                barra.EventoNuevo += (s, e) => { Assert.Same(barra, s); vistos.Add("Nuevo"); };
                barra.EventoEditar += (s, e) => { Assert.Same(barra, s); vistos.Add("Editar"); };
                barra.EventoEliminar += (s, e) => { Assert.Same(barra, s); vistos.Add("Eliminar"); };
                barra.EventoGuardar += (s, e) => { Assert.Same(barra, s); vistos.Add("Guardar"); };
                barra.EventoCancelar += (s, e) => { Assert.Same(barra, s); vistos.Add("Cancelar"); };

                foreach (var nombre in new[] { "Nuevo", "Editar", "Eliminar", "Guardar", "Cancelar" })
                {
                    // Buttons are looked up in TsBarra by name, "Tsb" followed by the action.
                    var boton = barra.TsBarra.Items["Tsb" + nombre];
                    // La imagen del boton se carga de los recursos de ActionBar.
                    Assert.NotNull(boton.Image);
                    // PerformClick raises the button's Click as a user click would; the bar then
                    // raises its matching event.
                    boton.PerformClick();
                }
                // The order of vistos equals the click order, so each click raised exactly one
                // event, its own.
                Assert.Equal(new[] { "Nuevo", "Editar", "Eliminar", "Guardar", "Cancelar" }, vistos);
            }
        }
    }
}
