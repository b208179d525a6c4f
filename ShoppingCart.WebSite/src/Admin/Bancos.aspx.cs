/*
 * Lists banks in a paged grid and handles its row commands: editing sends the user to Banco.aspx
 * in modify mode, and deleting calls BancoManager and then rebinds. CargarBancos is the only
 * rebind path, and it also blanks the message literal, so any message has to be set after it runs.
 */
using System;
using System.Web.UI.WebControls;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Logic;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite.Admin
{
    public partial class Bancos : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request binds the grid; on postbacks the grid keeps its rows from
            // view state.
            if (Page.IsPostBack) return;
            CargarBancos();
        }

        protected void GvBancosPageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvBancos.PageIndex = e.NewPageIndex;
            CargarBancos();
        }

        protected void GvBancosRowCommand(object sender, GridViewCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Editar":
                    // CommandArgument carries the bank id. Redirect with true ends the request
                    // here, so the break is never reached.
                    Response.Redirect(string.Format("Banco.aspx?idBanco={0}&Accion=M", Convert.ToInt32(e.CommandArgument)), true);
                    break;
                case "Eliminar":
                    EliminarBanco(Convert.ToInt32(e.CommandArgument));
                    break;
            }
        }

        private void CargarBancos()
        {
            var bancos = Singleton<BancoManager>.Instancia.Listar();
            BindControl<Business.Entity.Banco>.BindGrid(gvBancos, bancos);
            litMensaje.Text = string.Empty;
        }

        private void EliminarBanco(int idBanco)
        {
            try
            {
                Singleton<BancoManager>.Instancia.Eliminar(idBanco);
                CargarBancos();
                // This is set after CargarBancos, which clears the literal. If the delete fails,
                // the grid is left as it was and the exception text is shown instead.
                litMensaje.Text = GetMessage("Banco fue eliminado satisfactoriamente.", MessageType.success);
            }
            catch (Exception ex)
            {
                litMensaje.Text = GetMessage(ex.Message, MessageType.errormsg);
            }
        }
    }
}
