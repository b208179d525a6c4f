/*
 * Admin page for shipping costs, kept in two stores: a per-district cost edited in a grid filtered
 * by department and province, and a list of quantity ranges with an additional cost, kept in a
 * file whose mapped path comes from the Parametros app setting. The department, province and
 * district lists cascade, so choosing one reloads the next and picks its first entry. Range
 * changes are made in ListView commands, which read the file into _parametros, change the list,
 * write it to the path held in litRutaXML and then rebind.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web.UI.WebControls;

using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Entity.Collections;
using ShoppingCart.Business.Logic;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite.Admin
{
    public partial class Fletes : BasePage
    {
        /// <summary>
        /// The list of this request: read again from the file before each change, which is then
        /// written back from it.
        /// </summary>
        private ParametroCollection _parametros;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip the initial binding so the costs typed in the grid and the ListView
            // state are not overwritten before the event handlers read them.
            if (Page.IsPostBack)
                return;

            LoadDepartamentos();
            // The path is shown on the page and also kept in the literal's text, which the save
            // methods use as the target file on later postbacks.
            litRutaXML.Text = Server.MapPath(ConfigurationManager.AppSettings["Parametros"]);

            LoadParametros();
        }

        #region Mantenimiento de Fletes por Distrito
        protected void BtnGuardarFletesClick(object sender, EventArgs e)
        {
            try
            {
                // Each row is saved on its own, so a conversion or save error stops the loop: rows
                // before it keep their new cost, later rows stay unchanged, and only the error
                // message is shown.
                foreach (GridViewRow row in gvDistritos.Rows)
                {
                    // The first cell holds the district id as text, and the stored district is
                    // read again so that only its Flete changes.
                    var idDistrito = Convert.ToInt32(row.Cells[0].Text);
                    var distrito = DistritoManager.Instancia.Obtener(idDistrito);
                    // Convert.ToDecimal parses with the server's current culture, so the typed
                    // decimal separator must match it.
                    distrito.Flete = Convert.ToDecimal(((TextBox)row.FindControl("txtFlete")).Text);

                    DistritoManager.Instancia.Modificar(distrito);
                }
                litMensaje1.Text = "Costos por Fletes registrados satisfactoriamente.";
            }
            catch (Exception)
            {
                litMensaje1.Text = "Ocurrio un error en el servidor, intentar de nuevo o mas despues.";
            }
        }

        protected void DdlDepartamentoSelectedIndexChanged(object sender, EventArgs e)
        {
            var idDepartamento = Convert.ToInt32(ddlDepartamento.SelectedValue);
            // The new department's provinces are loaded, which in turn loads the districts of its
            // first province.
            LoadProvincias(idDepartamento);
        }

        protected void DdlProvinciaSelectedIndexChanged(object sender, EventArgs e)
        {
            var idProvincia = Convert.ToInt32(ddlProvincia.SelectedValue);
            LoadDistritos(idProvincia);
        }
        #endregion

        #region Mantenimiento de Fletes por Cantidad
        /// <summary>
        /// All insert, update and delete work happens here, since ListView raises this command
        /// before the matching Item event. The list is read fresh from the file because a postback
        /// skips the loading in Page_Load.
        /// </summary>
        protected void LvParametrosItemCommand(object sender, ListViewCommandEventArgs e)
        {
            _parametros = ParametroManager.Instancia.Listar(Server.MapPath(ConfigurationManager.AppSettings["Parametros"]));
            switch (e.CommandName)
            {
                case "Insert":
                    AgregarParametro(e.Item);
                    break;
                case "Update":
                    // CommandArgument carries the id the entry had when it was listed, so the
                    // entry is still found after its id is edited.
                    ModificarParametro(e.CommandArgument.ToString(), e.Item);
                    break;
                case "Delete":
                    EliminarParametro(e.CommandArgument.ToString());
                    break;
            }
        }

        protected void LvParametrosItemCanceling(object sender, ListViewCancelEventArgs e)
        {
            switch (e.CancelMode)
            {
                case ListViewCancelMode.CancelingEdit:
                    // Both cancel modes only leave edit mode and rebind from the file.
                    lvParametros.EditIndex = -1;
                    break;
                case ListViewCancelMode.CancelingInsert:
                    lvParametros.EditIndex = -1;
                    break;
            }
            LoadParametros();
        }

        protected void LvParametrosItemEditing(object sender, ListViewEditEventArgs e)
        {
            lvParametros.EditIndex = e.NewEditIndex;
            LoadParametros();
        }

        /// <summary>
        /// These empty handlers still mark the events as handled, because without a data source
        /// control ListView throws when ItemDeleting, ItemInserting or ItemUpdating has no handler.
        /// </summary>
        protected void LvParametrosItemDeleting(object sender, ListViewDeleteEventArgs e)
        {

        }

        protected void LvParametrosItemInserting(object sender, ListViewInsertEventArgs e)
        {

        }

        protected void LvParametrosItemUpdating(object sender, ListViewUpdateEventArgs e)
        {

        }

        private void EliminarParametro(string id)
        {
            // Every entry with that id is removed, so duplicated ids go together. An unknown id
            // removes nothing, but the file is still rewritten.
            _parametros.RemoveAll(p => p.IdParametro.Equals(id));
            ParametroManager.Instancia.Guardar(litRutaXML.Text, _parametros);
            LoadParametros();
        }

        private void ModificarParametro(string id, ListViewItem item)
        {
            // Edits the entry in the list in place before saving it to the file shown in
            // litRutaXML.
            var parametro = (from p in _parametros
                             where p.IdParametro.Equals(id)
                             select p).FirstOrDefault();
            // An entry removed meanwhile by another user is not saved again.
            if (parametro == null)
            {
                lvParametros.EditIndex = -1;
                LoadParametros();
                return;
            }
            // The id itself can be changed here, because the entry was found by the id from
            // CommandArgument.
            parametro.IdParametro = ((TextBox)item.FindControl("IdParametroTextBox")).Text;
            // A non-numeric value throws here, before Guardar, so the file stays as it was.
            parametro.CantidadMinima = Convert.ToInt32(((TextBox)item.FindControl("CantidadMinimaTextBox")).Text);
            parametro.CantidadMaxima = Convert.ToInt32(((TextBox)item.FindControl("CantidadMaximaTextBox")).Text);
            parametro.CostoAdicional = Convert.ToDecimal(((TextBox)item.FindControl("CostoAdicionalTextBox")).Text);
            lvParametros.EditIndex = -1;

            ParametroManager.Instancia.Guardar(litRutaXML.Text, _parametros);
            LoadParametros();
        }

        private void AgregarParametro(ListViewItem item)
        {
            // The entry is appended as typed. An id already in the list is added again, and a
            // later delete of that id removes both entries.
            _parametros.Add(new Parametro()
            {
                IdParametro = ((TextBox)item.FindControl("IdParametroTextBox")).Text,
                CantidadMinima = Convert.ToInt32(((TextBox)item.FindControl("CantidadMinimaTextBox")).Text),
                CantidadMaxima = Convert.ToInt32(((TextBox)item.FindControl("CantidadMaximaTextBox")).Text),
                CostoAdicional = Convert.ToDecimal(((TextBox)item.FindControl("CostoAdicionalTextBox")).Text)
            });

            ParametroManager.Instancia.Guardar(litRutaXML.Text, _parametros);
            lvParametros.EditIndex = -1;
            LoadParametros();
        }
        #endregion

        private void LoadDepartamentos()
        {
            var departamentos = DepartamentoManager.Instancia.Listar(false);
            BindControl<Departamento>.BindDropDownList(ddlDepartamento, departamentos);
            // Each reload clears the save message, so a message from BtnGuardarFletesClick does
            // not remain after a department or province change.
            litMensaje1.Text = string.Empty;

            // The cascade starts from the first department. When there is none, the province list
            // and the district grid are bound without a new source.
            if (departamentos.Count != 0)
                LoadProvincias(departamentos.First().IdDepartamento);
            else
            {
                ddlProvincia.DataBind();
                gvDistritos.DataBind();
            }
        }

        private void LoadProvincias(int idDepartamento)
        {
            var provincias = ProvinciaManager.Instancia.ListarPorIdDepartamento(idDepartamento, true);
            BindControl<Provincia>.BindDropDownList(ddlProvincia, provincias);
            litMensaje1.Text = string.Empty;

            if (provincias.Count != 0)
                LoadDistritos(provincias.First().IdProvincia);
            else
                gvDistritos.DataBind();
        }

        private void LoadDistritos(int idProvincia)
        {
            var distritos = DistritoManager.Instancia.ListarPorIdProvincia(idProvincia, true);
            BindControl<Distrito>.BindGrid(gvDistritos, distritos);
            litMensaje1.Text = string.Empty;
        }

        private void LoadParametros()
        {
            // Re-reads the file after each change, so the list reflects what was saved.
            _parametros = ParametroManager.Instancia.Listar(Server.MapPath(ConfigurationManager.AppSettings["Parametros"]));
            BindControl<Parametro>.BindListView(lvParametros, _parametros);
        }
    }
}
