/*
 * User control that lists the quantity-range rates for one district, each showing the range's
 * additional cost plus the district's Flete. For example, an additional 5.00 with a district cost
 * of 12.00 shows 17.00.
 */
using System;
using System.Configuration;

using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Logic;

namespace ShoppingCart.WebSite.WebControls
{
    public partial class Tarifas : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public void CargarTarifas(int idDistrito)
        {
            var path = Server.MapPath(ConfigurationManager.AppSettings["Parametros"]);
            var parametros = ParametroManager.Instancia.Listar(path);
            var distrito = DistritoManager.Instancia.Obtener(idDistrito);
            foreach (Parametro parametro in parametros)
            {
                // The sum changes only the list just read from the file and nothing is saved, so
                // the stored ranges keep their own cost.
                parametro.CostoAdicional += distrito.Flete;
            }

            litDistrito.Text = distrito.Nombre;
            gvTarifas.DataSource = parametros;
            gvTarifas.DataBind();
        }
    }
}
