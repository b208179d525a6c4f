/*
 * Admin editor for one bank and its list of accounts, opened for insert ("I") or modify ("M")
 * through the Accion query value. The first request seeds an account collection held in session,
 * either empty or taken from the stored bank. Every ListView insert, edit, cancel or delete then
 * changes that collection in memory and rebinds the list. Nothing reaches the business layer until
 * the save button, which reads Accion again and sends the name, the description and the whole
 * collection to BancoManager.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ShoppingCart.WebSite.Code;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Collections;
using ShoppingCart.Business.Logic;

namespace ShoppingCart.WebSite.Admin
{
    public partial class Banco : BasePage
    {
        /// <summary>
        /// The accounts being edited live in the session of the administrator who opened the page.
        /// </summary>
        private static CuentaCollection _cuentas
        {
            get { return (CuentaCollection)HttpContext.Current.Session["Banco.Cuentas"]; }
            set { HttpContext.Current.Session["Banco.Cuentas"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request loads data; on postbacks the session collection and the text
            // boxes already hold the edits.
            if (this.Page.IsPostBack) return;
            CargarAccion();
        }

        #region eventos

        protected void LvCuentasItemCommand(object sender, System.Web.UI.WebControls.ListViewCommandEventArgs e)
        {
            // All account changes are handled here; commands with any other name fall through
            // untouched.
            switch (e.CommandName)
            {
                case "Insert":
                    AgregarCuenta(e.Item);
                    break;
                case "Update":
                    // The command argument carries the account number the row was bound with,
                    // which is the key for finding the account before its number is changed.
                    ModificarCuenta(e.CommandArgument.ToString(), e.Item);
                    break;
                case "Delete":
                    EliminarCuenta(e.CommandArgument.ToString());
                    break;
            }
        }

        protected void LvCuentasItemEditing(object sender, System.Web.UI.WebControls.ListViewEditEventArgs e)
        {
            lvCuentas.EditIndex = e.NewEditIndex;
            BindControl<Cuenta>.BindListView(lvCuentas, _cuentas);
        }

        protected void LvCuentasItemCanceling(object sender, System.Web.UI.WebControls.ListViewCancelEventArgs e)
        {
            switch (e.CancelMode)
            {
                    case System.Web.UI.WebControls.ListViewCancelMode.CancelingEdit:
                    case System.Web.UI.WebControls.ListViewCancelMode.CancelingInsert:
                    lvCuentas.EditIndex = -1;
                    break;
            }
            BindControl<Cuenta>.BindListView(lvCuentas, _cuentas);
        }

        /// <summary>
        /// These empty handlers let the ListView raise its deleting, updating and inserting events
        /// without a data source control; the changes themselves are made in LvCuentasItemCommand.
        /// </summary>
        protected void LvCuentasItemDeleting(object sender, System.Web.UI.WebControls.ListViewDeleteEventArgs e)
        {

        }

        protected void LvCuentasItemUpdating(object sender, System.Web.UI.WebControls.ListViewUpdateEventArgs e)
        {

        }

        protected void LvCuentasItemInserting(object sender, System.Web.UI.WebControls.ListViewInsertEventArgs e)
        {

        }

        protected void BtnGuardarClick(object sender, EventArgs e)
        {
            GuardarAccion();
        }
        #endregion

        #region metodos

        private void AgregarCuenta(System.Web.UI.WebControls.ListViewItem item)
        {
            var numero = ((TextBox)item.FindControl("txtNumero")).Text;
            // Account numbers are kept unique in the collection: a number that already exists only
            // triggers an alert. SingleOrDefault throws if two accounts already share the number.
            var existente = _cuentas.Where(p => p.Numero == numero).SingleOrDefault();
            if (existente == null) 
            _cuentas.Add(new Cuenta { Numero = numero, Tipo = Convert.ToByte(((DropDownList)item.FindControl("ddlMonedas")).SelectedValue) });
            else
            {
                // Registered through ScriptManager against the update panel so the alert runs
                // after the partial postback that refreshes the list.
                ScriptManager.RegisterStartupScript(upCuentas, this.GetType(), "Mensaje", "alert('Ya existe este número de cuenta.');", true);
            }
            lvCuentas.EditIndex = -1;
            BindControl<Cuenta>.BindListView(lvCuentas, _cuentas);
        }

        private void ModificarCuenta(string numero, System.Web.UI.WebControls.ListViewItem item)
        {
            // The account is found by its original number; if none matches, cuenta is null and the
            // next line throws.
            var cuenta = _cuentas.Where(p => p.Numero == numero).SingleOrDefault();
            cuenta.Numero = ((TextBox)item.FindControl("txtNumero")).Text;
            // Convert.ToByte on the currency drop-down's value throws on non-numeric text or on
            // values above 255.
            cuenta.Tipo = Convert.ToByte(((DropDownList)item.FindControl("ddlMonedas")).SelectedValue);
            lvCuentas.EditIndex = -1;
            BindControl<Cuenta>.BindListView(lvCuentas, _cuentas);
        }

        private void EliminarCuenta(string numero)
        {
            // Single throws when no account, or more than one, carries the number.
            var cuenta = _cuentas.Where(p => p.Numero == numero).Single();
            _cuentas.Remove(cuenta);
            BindControl<Cuenta>.BindListView(lvCuentas, _cuentas);
        }

        private void CargarAccion()
        {
            var accion = Request.QueryString.Get("Accion");
            // Redirect with endResponse true stops the request, so a missing Accion never reaches
            // the lines below.
            if (string.IsNullOrEmpty(accion)) Response.Redirect("Bancos.aspx", true);
            // Reset on every fresh load so accounts left from an earlier visit in the same session
            // do not carry over. For "M", CargarBanco replaces it with the stored bank's accounts.
            // Any other Accion value leaves an empty list and litAccion unset.
            _cuentas = new CuentaCollection();
            switch (accion)
            {
                case "I":
                    litAccion.Text = "INGRESAR";
                    break;
                case "M":
                    // Convert.ToInt32 turns a missing idBanco into 0 and throws on non-numeric
                    // text.
                    var idBanco = Convert.ToInt32(Request.QueryString.Get("idBanco"));
                    this.CargarBanco(idBanco);
                    litAccion.Text = "MODIFICAR";
                    break;
            }
            BindControl<Cuenta>.BindListView(lvCuentas, _cuentas);
        }

        private void CargarBanco(int idBanco)
        {
            var banco = Singleton<BancoManager>.Instancia.Obtener(idBanco);
            txtNombre.Text = banco.Nombre;
            txtDescripcion.Text = banco.Descripcion;
            _cuentas = banco.Cuentas;
        }

        private void GuardarAccion()
        {
            // Accion is read again on postback because the query string stays on the posted URL;
            // any other value saves nothing.
            var accion = Request.QueryString.Get("Accion");
            switch (accion)
            {
                case "I":
                    this.InsertarBanco();
                    break;
                case "M":
                    this.ModificarBanco();
                    break;
            }
        }

        private void InsertarBanco()
        {
            var banco = new Business.Entity.Banco
            {
                Nombre = txtNombre.Text,
                Descripcion = txtDescripcion.Text,
                Cuentas = _cuentas
            };
            try
            {
                Singleton<BancoManager>.Instancia.Agregar(banco);
                // On success the script shows an alert and sends the browser back to Bancos.aspx.
                // Any exception from Agregar leaves the user on the page with the edits still in
                // session.
                ClientScript.RegisterStartupScript(this.GetType(), "mostrar1", "alert('Registro grabado satisfactoriamente');window.location = 'Bancos.aspx';", true);
            }
            catch
            {
                ClientScript.RegisterStartupScript(this.GetType(), "mostrar1", "alert('No se pudo Agregar el Banco, por favor intentelo de nuevo o mas tarde.');", true);
            }
        }

        private void ModificarBanco()
        {
            var idBanco = Convert.ToInt32(Request.QueryString.Get("idBanco"));
            // The bank is reloaded by idBanco and overwritten with the form values and the session
            // accounts. This load sits outside the try, so its failures are not turned into the
            // alert.
            var banco = Singleton<BancoManager>.Instancia.Obtener(idBanco);
            banco.Nombre = txtNombre.Text;
            banco.Descripcion = txtDescripcion.Text;
            banco.Cuentas = _cuentas;
            try
            {
                Singleton<BancoManager>.Instancia.Modificar(banco);
                ClientScript.RegisterStartupScript(this.GetType(), "mostrar2", "alert('Registro grabado satisfactoriamente');window.location = 'Bancos.aspx';", true);
            }
            catch
            {
                ClientScript.RegisterStartupScript(this.GetType(), "mostrar1", "alert('No se pudo Modificar Banco, por favor intentelo de nuevo o mas tarde.');", true);
            }
        }

        #endregion
    }
}
