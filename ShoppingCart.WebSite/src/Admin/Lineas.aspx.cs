/*
 * Lists product lines in a paged GridView and handles each row's edit and delete commands. Edit
 * redirects to Linea.aspx in modify mode with the row's id. Delete calls the manager, rebinds the
 * grid and reports the result in litMensaje.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Logic;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite.Admin
{
    public partial class Lineas : BasePage
    {

        #region Metodos Base

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack) return;
            CargarLineas();
        }

        protected void GvLineasPageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // With no data source control bound, the new page index must be set by hand and the
            // grid rebound.
            gvLineas.PageIndex = e.NewPageIndex;
            CargarLineas();
        }

        protected void GvLineasRowCommand(object sender, GridViewCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case ("Editar"):
                    // CommandArgument holds the line id, so for 5 the target is
                    // "Linea.aspx?idLinea=5&Accion=M".
                    Response.Redirect(string.Format("Linea.aspx?idLinea={0}&Accion=M", Convert.ToInt32(e.CommandArgument)), true);
                    break;
                case ("Eliminar"):
                    EliminarLinea(Convert.ToInt32(e.CommandArgument));
                    break;
            }
        }

        #endregion

        #region Metodos Privados

        private void CargarLineas()
        {
            var items = Singleton<LineaManager>.Instancia.Listar();
            BindControl<Business.Entity.Linea>.BindGrid(gvLineas, items);
            litMensaje.Text = string.Empty;
        }

        private void EliminarLinea(int idLinea)
        {
            try
            {
                Singleton<LineaManager>.Instancia.Eliminar(idLinea);
                // CargarLineas clears litMensaje, so the success text must be set after it.
                CargarLineas();
                litMensaje.Text = GetMessage("Linea fue eliminado satisfactoriamente.", MessageType.success);
            }
            catch (Exception ex)
            {
                // The exception's own message is shown to the user.
                litMensaje.Text = GetMessage(ex.Message, MessageType.errormsg);
            }
        }

        #endregion
    }
}
