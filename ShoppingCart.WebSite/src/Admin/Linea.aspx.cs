/*
 * Form for creating or editing one product line, chosen by the Accion query value: "I" inserts and
 * "M" modifies the line named by idLinea. The first GET sets the heading and, for edits, fills the
 * text boxes. The Guardar button reads Accion again and runs the matching save. Both saves accept
 * an optional image only with a .jpg, .gif, .bmp or .png extension, stored as the "Linea" app
 * setting plus "Linea{id}" plus the extension. A successful save registers a script that alerts
 * and sends the browser back to Lineas.aspx, and a failed save writes an error message into
 * litAccion.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Logic;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite.Admin
{
    public partial class Linea : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack) return;
            CargarAccion();
        }

        #region Metodos Base

        protected void BtnGuardarClick(object sender, EventArgs e)
        {
            GuardarAccion();
        }

        #endregion

        #region Metodos Privados

        private void CargarAccion()
        {
            string accion = Request.QueryString.Get("Accion");

            // Redirect with endResponse true ends the request, so the switch below never runs
            // without an action.
            if (string.IsNullOrEmpty(accion))
                Response.Redirect("Lineas.aspx", true);

            // Any value other than "I" or "M" leaves the heading and the fields blank.
            switch (accion)
            {
                case "I":
                    litAccion.Text = "INGRESAR";
                    break;
                case "M":
                    // Convert.ToInt32 turns a missing idLinea into 0 and throws FormatException on
                    // non-numeric text.
                    int idLinea = Convert.ToInt32(Request.QueryString.Get("idLinea"));
                    CargarLinea(idLinea);
                    litAccion.Text = "MODIFICAR";
                    break;
            }
        }

        private void CargarLinea(int idLinea)
        {
            var item = Singleton<LineaManager>.Instancia.Obtener(idLinea);
            txtNombre.Text = item.Nombre;
            txtDescripcion.Text = item.Descripcion;
        }

        private void GuardarAccion()
        {
            // The postback URL keeps the query string, so Accion is still available here; other
            // values save nothing.
            string accion = Request.QueryString.Get("Accion");

            switch (accion)
            {
                case "I":
                    InsertarLinea();
                    break;
                case "M":
                    ModificarLinea();
                    break;
            }
        }

        private void InsertarLinea()
        {
            // The extension is declared outside the if block so the post-insert step can reuse it
            // to build the file name.
            string extensionImagen = string.Empty;
            string folderImagenLF = ConfigurationManager.AppSettings["Linea"];

            Business.Entity.Linea item = new Business.Entity.Linea
            {
                Nombre = txtNombre.Text,
                Descripcion = txtDescripcion.Text,
                Imagen = string.Empty
            };

            if (fupImagen.HasFile)
            {
                // Lower-casing lets ".JPG" or ".Png" pass the check.
                extensionImagen = Path.GetExtension(fupImagen.PostedFile.FileName).ToLower();
                // Any other extension leaves Imagen empty, so the line is saved without an image
                // and the upload is ignored.
                if (extensionImagen == ".jpg"
                    || extensionImagen == ".gif"
                    || extensionImagen == ".bmp"
                    || extensionImagen == ".png"
                    )
                {
                    // At this point the id is not yet known: "{0}" is filled in with it below.
                    item.Imagen = folderImagenLF + "Linea{0}" + extensionImagen;
                }
            }

            try
            {
                // Agregar returns the new id, which the image path needs.
                int idLinea = Singleton<LineaManager>.Instancia.Agregar(item);

                // For example, with new id 7 and ".png", Imagen becomes the setting plus
                // "Linea7.png", a second write stores that path, and the file is saved to the
                // mapped folder under the same name.
                if (fupImagen.HasFile && !string.IsNullOrEmpty(item.Imagen))
                {
                    item.IdLinea = idLinea;
                    item.Imagen = string.Format(item.Imagen, idLinea);
                    Singleton<LineaManager>.Instancia.Modificar(item);
                    var rutaImagen = Request.MapPath(folderImagenLF) + "Linea" + idLinea + extensionImagen;
                    fupImagen.SaveAs(rutaImagen);
                }

                ClientScript.RegisterStartupScript(this.GetType(), "mostrar1", "alert('Registro grabado satisfactoriamente');window.location = 'Lineas.aspx';", true);
            }
            catch
            {
                // Any exception from the insert, the follow-up update or SaveAs ends here; its
                // message replaces the heading text in litAccion.
                litAccion.Text = GetMessage("No se pudo Modificar Linea, por favor intente de nuevo o más tarde.", BasePage.MessageType.errormsg);
            }

        }

        private void ModificarLinea()
        {
            int idLinea = Convert.ToInt32(Request.QueryString.Get("idLinea"));
            var item = Singleton<LineaManager>.Instancia.Obtener(idLinea);
            item.Nombre = txtNombre.Text;
            item.Descripcion = txtDescripcion.Text;
            // This records whether the upload passed the extension check, so a rejected file is
            // neither stored nor written to disk.
            bool imagenValida = false;

            if (fupImagen.HasFile)
            {
                var extensionImagen = Path.GetExtension(fupImagen.PostedFile.FileName).ToLower();
                if (extensionImagen == ".jpg"
                    || extensionImagen == ".gif"
                    || extensionImagen == ".bmp"
                    || extensionImagen == ".png"
                    )
                {
                    // The id is already known, so the path is built directly. Without a valid
                    // upload, Imagen keeps its stored value; a new extension changes it, for
                    // example from Linea7.png to Linea7.jpg.
                    item.Imagen = ConfigurationManager.AppSettings["Linea"] + "Linea" + idLinea + extensionImagen;
                    imagenValida = true;
                }
            }

            try
            {
                // The record is saved before the file, so a failed save writes no file.
                Singleton<LineaManager>.Instancia.Modificar(item);

                if (fupImagen.HasFile && imagenValida)
                {
                    // The stored virtual path is mapped, so the file lands exactly where the
                    // record points.
                    var rutaImagen = Request.MapPath(item.Imagen);
                    fupImagen.SaveAs(rutaImagen);
                }

                ClientScript.RegisterStartupScript(this.GetType(), "mostrar2", "alert('Registro grabado satisfactoriamente');window.location = 'Lineas.aspx';", true);
            }
            catch
            {
                litAccion.Text = GetMessage("No se pudo Modificar Linea, por favor intente de nuevo o más tarde.", BasePage.MessageType.errormsg);
            }
        }

        #endregion


    }
}
