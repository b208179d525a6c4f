/*
 * Manages the accounts in the "Administrador" role through the ASP.NET Membership and Roles
 * providers, and shows them in a ListView. On the first load, and after every edit, cancel,
 * insert, update or delete, the list is rebuilt from the role's user names by looking up each
 * membership user. ListView commands are routed by command name in the ItemCommand handler, which
 * does all the work. The Inserting, Updating and Deleting handlers are empty and exist only so the
 * ListView's built-in commands have a handler, since no data source control is bound. Setting
 * EditIndex before rebinding decides which row is rendered in edit mode.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Collections;
using ShoppingCart.Business.Logic;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite.Admin
{
    public partial class Administradores : BasePage
    {

        #region Metodos Base

        protected void Page_Load(object sender, EventArgs e)
        {
            // On a postback the ListView keeps its items in view state, so it is not rebound here
            // and the values typed into the insert or edit row survive to the command handler.
            if (Page.IsPostBack) return;
            CargarAdministradores();
        }

        protected void LvAdministradoresItemCommand(object sender, ListViewCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case ("Insert"):
                    AgregarAdministrador(e.Item);
                    break;
                case ("Update"):
                    // CommandArgument is treated as the row's user name and passed to
                    // Membership.GetUser.
                    ModificarAdministrador(e.CommandArgument.ToString(), e.Item);
                    break;
                case ("Delete"):
                    EliminarAdministrador(e.CommandArgument.ToString());
                    break;
            }
        }

        protected void LvAdministradoresItemEditing(object sender, ListViewEditEventArgs e)
        {
            lvAdministradores.EditIndex = e.NewEditIndex;
            CargarAdministradores();
        }

        protected void LvAdministradoresItemCanceling(object sender, ListViewCancelEventArgs e)
        {
            switch (e.CancelMode)
            {
                case ListViewCancelMode.CancelingEdit:
                case ListViewCancelMode.CancelingInsert:
                    // Both edit and insert cancels put every row back in display mode before the
                    // list is rebound.
                    lvAdministradores.EditIndex = -1;
                    break;
            }
            CargarAdministradores();
        }

        protected void LvAdministradoresItemDeleting(object sender, ListViewDeleteEventArgs e) { }

        protected void LvAdministradoresItemInserting(object sender, ListViewInsertEventArgs e) { }

        protected void LvAdministradoresItemUpdating(object sender, ListViewUpdateEventArgs e) { }

        #endregion

        #region Metodos Privados

        private void CargarAdministradores()
        {
            // This returns the user names only; an empty role gives an empty collection and the
            // ListView renders no data rows.
            var administradores = Roles.GetUsersInRole("Administrador");
            var usuarios = new UsuarioCollection();
            foreach (string userName in administradores)
            {
                // Each name needs its own provider lookup to get email and dates, so a role with
                // 20 users costs 20 calls.
                var user = Membership.GetUser(userName);

                usuarios.Add(new Usuario
                {
                    Username = userName,
                    Email = user.Email,
                    CreationDate = user.CreationDate,
                    LastLoginDate = user.LastLoginDate
                });
            }
            BindControl<Usuario>.BindListView(lvAdministradores, usuarios);
        }

        private void AgregarAdministrador(ListViewItem item)
        {
            var username = ((TextBox)item.FindControl("txtUsername")).Text;
            var password = ((TextBox)item.FindControl("txtPassword")).Text;
            var email = ((TextBox)item.FindControl("txtEmail")).Text;
            MembershipCreateStatus status;
            // The question and answer are null and the account is approved at once; on failure the
            // result is null and status says why.
            var user = Membership.CreateUser(username, password, email, null, null, true, out status);
            if (user != null)
            {
                // The role is added only after creation succeeds; without it the new account would
                // not appear, because the list is built from role membership.
                Roles.AddUserToRole(username, "Administrador");
                lvAdministradores.EditIndex = -1;
                CargarAdministradores();
            }
            else
            {
                string errorMessage = string.Empty;

                // Four statuses get Spanish messages; any other status is appended by enum name,
                // for example "El usuario no fue creado. Mensaje: InvalidUserName".
                switch (status)
                {
                    case MembershipCreateStatus.DuplicateEmail:
                        errorMessage = "El correo electrónico existe.";
                        break;

                    case MembershipCreateStatus.DuplicateUserName:
                        errorMessage = "El nombre del usuario existe.";
                        break;

                    case MembershipCreateStatus.ProviderError:
                        errorMessage = "Existe un error en el proveedor.";
                        break;

                    case MembershipCreateStatus.InvalidPassword:
                        errorMessage = "La contraseña no es correcta. Usted necesita una contraseña de 6 letras como minimo.";
                        break;

                    default:
                        errorMessage = "El usuario no fue creado. Mensaje: " + status;
                        break;
                }

                // The script is registered through ScriptManager against the UpdatePanel, so the
                // alert runs after a partial postback. EditIndex is left unchanged on failure.
                ScriptManager.RegisterStartupScript(this.upnActualizar, this.GetType(), "MensajeError", "alert('" + errorMessage + "');", true);
            }
        }

        private void ModificarAdministrador(string username, ListViewItem item)
        {
            var email = ((TextBox)item.FindControl("txtEmail")).Text;
            var password = ((TextBox)item.FindControl("txtPassword")).Text;

            var user = Membership.GetUser(username);
            // An empty password box keeps the current password. ChangePassword needs the old
            // password, which is fetched with GetPassword.
            if (!string.IsNullOrEmpty(password))
                user.ChangePassword(user.GetPassword(), password);
            user.Email = email;
            // UpdateUser saves the new email; any password change has already been saved by
            // ChangePassword.
            Membership.UpdateUser(user);

            lvAdministradores.EditIndex = -1;
            CargarAdministradores();
        }

        private void EliminarAdministrador(string username)
        {
            // The single-argument DeleteUser removes the whole membership account, not just the
            // role assignment, and then the list is reloaded.
            Membership.DeleteUser(username);
            CargarAdministradores();
        }

        #endregion



    }
}
