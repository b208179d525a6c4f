/*
 * Admin page that creates or edits one product, with the mode taken from the Accion query value:
 * "I" inserts, "M" edits the product named by IdProducto. On the first request it fills the line
 * drop-down and, in edit mode, the form fields. The save button then dispatches on the same Accion
 * value to the insert or update path. Both paths take an optional picture and store it twice, as
 * an icon written by SaveImage and as the full image written by the upload control. Both files are
 * named from the configured Producto folder, the product id and the extension.
 */
using System;
using System.IO;
using System.Configuration;
using System.Web.UI.WebControls;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Logic;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite.Admin
{
    public partial class Producto : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls keep their values in view state on postback, so lists and fields are filled
            // only on the first request; refilling them would overwrite what the user typed.
            if (Page.IsPostBack) return;
            // Lines are bound before CargarAccion so that CargarProducto can select the product's
            // line in an already filled list.
            CargarLineas();
            CargarAccion();
        }

        protected void BtnGuardarClick(object sender, EventArgs e)
        {
            GuardarAccion();
        }

        private void CargarLineas()
        {
            var lineas = Singleton<LineaManager>.Instancia.Listar();
            BindControl<Business.Entity.Linea>.BindDropDownList(ddlIdLinea, lineas);
        }

        private void CargarAccion()
        {
            var accion = Request.QueryString.Get("Accion");
            // Response.Redirect with one argument ends the request, so a missing Accion never
            // reaches the switch.
            if (string.IsNullOrEmpty(accion)) Response.Redirect("Productos.aspx");

            // Any other Accion value leaves the header empty, and GuardarAccion does nothing for
            // it either.
            switch (accion)
            {
                case "I":

                    litAccion.Text = "INGRESAR";
                    break;
                case "M":
                    var idProducto = Convert.ToInt32(Request.QueryString.Get("IdProducto"));
                    CargarProducto(idProducto);
                    litAccion.Text = "MODIFICAR";
                    break;
            }
        }

        private void CargarProducto(int idProducto)
        {
            var producto = Singleton<ProductoManager>.Instancia.Obtener(idProducto);
            txtNombre.Text = producto.Nombre;
            txtDescripcion.Text = producto.Descripcion;
            // Setting SelectedValue needs the product's line to be among the items bound by
            // CargarLineas.
            ddlIdLinea.SelectedValue = producto.Linea.IdLinea.ToString();
            chkEstado.Checked = producto.Estado;
        }

        private void GuardarAccion()
        {
            var accion = Request.QueryString.Get("Accion");
            switch (accion)
            {
                case "I":
                    InsertarProducto();
                    break;
                case "M":
                    ModificarProducto();
                    break;
            }
        }

        private void InsertarProducto()
        {
            var extension = string.Empty;
            var imagenValida = false;
            var root = ConfigurationManager.AppSettings["Producto"];
            var producto = new Business.Entity.Producto
                               {
                                   Nombre = txtNombre.Text,
                                   Descripcion = txtDescripcion.Text,
                                   Icono = string.Empty,
                                   Imagen = string.Empty,
                                   Estado = chkEstado.Checked,
                                   Linea = new Business.Entity.Linea { IdLinea = Convert.ToInt32(ddlIdLinea.SelectedValue) }
                               };

            if (fupImagen.HasFile)
            {
                // The extension is lower-cased, so ".JPG" passes the check; a file with any other
                // extension is ignored and the product is saved with empty Icono and Imagen.
                extension = Path.GetExtension(fupImagen.PostedFile.FileName).ToLower();
                if (extension == ".jpg" || extension == ".gif" || extension == ".bmp" || extension == ".png")
                {
                    // The id used in the file names is not known until Agregar returns; the full
                    // paths are stored then.
                    producto.Icono = extension;
                    producto.Imagen = root;
                    imagenValida = true;
                }
            }

            try
            {
                // Agregar returns the new id, which names the files: root "X/", id 12 and ".png"
                // give Icono "X/Icono12.png" and Imagen "X/Imagen12.png", and MapPath turns the
                // same names into disk paths.
                var id = Singleton<ProductoManager>.Instancia.Agregar(producto);
                if (imagenValida)
                {
                    var icono = Request.MapPath(root) + "Icono" + id + extension;
                    var imagen = Request.MapPath(root) + "Imagen" + id + extension;
                    producto.IdProducto = id;
                    producto.Icono = root + "Icono" + id + extension;
                    producto.Imagen = root + "Imagen" + id + extension;
                    // This second save replaces the placeholder values stored by Agregar with the
                    // final relative paths.
                    Singleton<ProductoManager>.Instancia.Modificar(producto);

                    var httpPostedFile = fupImagen.PostedFile;
                    // The icon goes through SaveImage and the full upload is written unchanged by
                    // SaveAs, both from the same posted file.
                    SaveImage(icono, httpPostedFile);

                    fupImagen.SaveAs(imagen);
                }
                // The alert then sends the browser back to Productos.aspx.
                ClientScript.RegisterStartupScript(GetType(), "mostrar1", "alert('Registro grabado satisfactoriamente');window.location = 'Productos.aspx';", true);
            }
            catch
            {
                litAccion.Text = GetMessage("No se pudo Modificar Producto, por favor intente de nuevo o más tarde.",
                                            MessageType.errormsg);
            }
        }

        private void ModificarProducto()
        {
            var idProducto = Convert.ToInt32(Request.QueryString.Get("idProducto"));
            // Editing starts from the stored product, so the loaded Linea object is kept and only
            // its IdLinea is overwritten.
            var producto = Singleton<ProductoManager>.Instancia.Obtener(idProducto);
            var root = ConfigurationManager.AppSettings["Producto"];
            var imagenValida = false;

            producto.Nombre = txtNombre.Text;
            producto.Descripcion = txtDescripcion.Text;
            producto.Linea.IdLinea = Convert.ToInt32(ddlIdLinea.SelectedValue);
            producto.Estado = chkEstado.Checked;

            // Without a valid new picture the stored Icono and Imagen stay as they were.
            if (fupImagen.HasFile)
            {
                var extension = Path.GetExtension(fupImagen.PostedFile.FileName).ToLower();
                if (extension == ".jpg" || extension == ".gif" || extension == ".bmp" || extension == ".png")
                {
                    // On edit, Icono and Imagen hold full relative paths, as on insert.
                    producto.Icono = root + "Icono" + idProducto + extension;
                    // Names depend only on the id and extension, so a new picture with the same
                    // extension overwrites the earlier files.
                    producto.Imagen = root + "Imagen" + idProducto + extension;
                    imagenValida = true;
                }
            }

            try
            {
                Singleton<ProductoManager>.Instancia.Modificar(producto);
                if (imagenValida)
                {
                    // The stored relative paths are mapped to disk paths for writing.
                    var icono = Request.MapPath(producto.Icono);
                    var imagen = Request.MapPath(producto.Imagen);

                    var httpPostedFile = fupImagen.PostedFile;
                    SaveImage(icono, httpPostedFile);
                    
                    fupImagen.SaveAs(imagen);
                }
                ClientScript.RegisterStartupScript(GetType(), "mostrar2", "alert('Registro grabado satisfactoriamente');window.location = 'Productos.aspx';", true);
            }
            catch
            {
                litAccion.Text = GetMessage("No se pudo Modificar Producto, por favor intente de nuevo o más tarde.",
                                            MessageType.errormsg);
            }
        }
    }
}
