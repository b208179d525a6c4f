/*
 * Sends a user who has just logged in either to the admin area or to the storefront, depending on
 * role. Users outside Administrador have their membership key used to find the matching customer
 * record. That record's id is stored in IdCliente before redirecting, so later pages know which
 * customer is shopping.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using ShoppingCart.Business.Logic;
using ShoppingCart.Business.Entity;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite
{
    public partial class Login : BasePage
    {
        #region Controls

        protected HtmlForm form1;
        protected System.Web.UI.WebControls.Login logLogin;

        #endregion

        #region EventHandlers

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raised by the Login control only after the credentials were accepted, so
        /// logLogin.UserName names a valid account.
        /// </summary>
        protected void LogLoginLoggedIn(object sender, EventArgs e)
        {
            // Direccionar a página de acuerdo al tipo de usuario que autentica
            if (Roles.IsUserInRole(logLogin.UserName, "Administrador"))
            {
                // The role is checked by user name because, during this request, the current
                // principal does not yet reflect the new login.
                Response.Redirect("Admin/Default.aspx", true);                
            }
            else
            {
                // Obtiene el Objeto MembershipUser
                MembershipUser musr = Membership.GetUser(logLogin.UserName);

                // Obtiene el Guid usado por Membership
                Guid userid = (Guid)musr.ProviderUserKey;

                // The customer is matched on the membership provider key cast to Guid, not on the
                // user name.
                var cliente = Singleton<ClienteManager>.Instancia.ObtenerPorGuid(userid);

                // A membership user with no customer record leaves IdCliente as it was, and the
                // redirect still happens.
                if (cliente != null) IdCliente = cliente.IdCliente;

                // Hace el Redirect a la pantalla que lista los productos
                Response.Redirect("Default.aspx", true);
            }
        }
        #endregion
    }
}
