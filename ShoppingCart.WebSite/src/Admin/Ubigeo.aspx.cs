/*
 * Lets an admin switch departments, provinces and districts on or off through their Estado flag,
 * using three cascading GridViews. The first load shows the first department and, through
 * CargarProvincias, its first province, so all three grids are filled. Selecting a row in an upper
 * grid reloads the grids below it. Each Guardar button walks its grid's rows, loads each entity by
 * the id shown in a cell, copies the checkbox into Estado and saves the entities one at a time.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Logic;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite.Admin
{
    public partial class Ubigeo : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack) return;
            CargarDepartamentos();
        }

        protected void GvDepartamentosSelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting a row also ticks its Estado box on screen, but nothing is saved until
            // Guardar is clicked.
            var ckbEstado = (CheckBox)gvDepartamentos.SelectedRow.FindControl("ckbEstado");
            ckbEstado.Checked = true;

            // The id is read from the second cell, so this depends on the column order in the
            // markup.
            int idDepartamento = Convert.ToInt32(gvDepartamentos.SelectedRow.Cells[1].Text);
            CargarProvincias(idDepartamento);
        }

        protected void GvProvinciasSelectedIndexChanged(object sender, EventArgs e)
        {
            var ckbEstado = (CheckBox)gvProvincias.SelectedRow.FindControl("ckbEstado");
            ckbEstado.Checked = true;

            int idProvincia = Convert.ToInt32(gvProvincias.SelectedRow.Cells[1].Text);
            CargarDistritos(idProvincia);
        }

        protected void BtnGuardarDepartamentosClick(object sender, EventArgs e)
        {
            foreach (GridViewRow row in gvDepartamentos.Rows)
            {
                // Each row costs one Obtener and one Modificar call, and every row is written
                // whether or not its box changed.
                int idDepartamento = Convert.ToInt32(row.Cells[1].Text);
                var item = Singleton<DepartamentoManager>.Instancia.Obtener(idDepartamento);
                item.Estado = ((CheckBox)row.FindControl("ckbEstado")).Checked;
                Singleton<DepartamentoManager>.Instancia.Modificar(item);
            }
            litMensaje1.Text = "Estado de departametos actualizados satisfactoriamente.";
        }

        protected void BtnGuardarProvinciasClick(object sender, EventArgs e)
        {
            foreach (GridViewRow row in gvProvincias.Rows)
            {
                int idProvincia = Convert.ToInt32(row.Cells[1].Text);
                var item = Singleton<ProvinciaManager>.Instancia.Obtener(idProvincia);
                item.Estado = ((CheckBox)row.FindControl("ckbEstado")).Checked;
                Singleton<ProvinciaManager>.Instancia.Modificar(item);
            }
            litMensaje2.Text = "Estado de provincias actualizados satisfactoriamente.";
        }

        protected void BtnGuardarDistritosClick(object sender, EventArgs e)
        {
            foreach (GridViewRow row in gvDistritos.Rows)
            {
                // District ids are read from the first cell, not the second.
                int IdDistrito = Convert.ToInt32(row.Cells[0].Text);
                var item = Singleton<DistritoManager>.Instancia.Obtener(IdDistrito);
                item.Estado = ((CheckBox)row.FindControl("ckbEstado")).Checked;
                Singleton<DistritoManager>.Instancia.Modificar(item);
            }
            litMensaje3.Text = "Estado de distritos actualizados satisfactoriamente.";
        }

        #region Metodos Privados

        private void CargarDepartamentos()
        {
            var items = Singleton<DepartamentoManager>.Instancia.Listar(true);
            BindControl<Departamento>.BindGrid(gvDepartamentos, items);
            litMensaje1.Text = string.Empty;

            // An empty list of departments skips the cascade.
            if (items.Count != 0)
            {
                CargarProvincias(items.First().IdDepartamento);

            }
            else
            {
                // Binding with no data source set leaves the lower grids empty.
                gvProvincias.DataBind();
                gvDistritos.DataBind();
            }
        }

        private void CargarProvincias(int idDepartamento)
        {
            var items = Singleton<ProvinciaManager>.Instancia.ListarPorIdDepartamento(idDepartamento);
            BindControl<Provincia>.BindGrid(gvProvincias, items);
            litMensaje2.Text = string.Empty;

            if (items.Count != 0)
            {
                // The cascade continues with the first province, so the district grid matches what
                // is shown.
                CargarDistritos(items.First().IdProvincia);
            }
            else
            {
                gvDistritos.DataBind();
            }
        }

        private void CargarDistritos(int idProvincia)
        {
            var items = Singleton<DistritoManager>.Instancia.ListarPorIdProvincia(idProvincia);
            BindControl<Distrito>.BindGrid(gvDistritos, items);
            // No further level exists, so the cascade stops here.
            litMensaje3.Text = string.Empty;
        }

        #endregion

    }
}
