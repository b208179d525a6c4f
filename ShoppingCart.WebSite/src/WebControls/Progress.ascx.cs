/*
 * Renders the three-stage progress bar (select products, register, place order) from the value in
 * Session["Step"]. The current stage is in bold with its own image. The other stages link to
 * Default.aspx, Registrar.aspx or Carrito.aspx. With no step in session the first stage is current
 * and the other two are plain text without links.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ShoppingCart.WebSite.WebControls
{
    public partial class Progress : UserControl
    {
        /// <summary>
        /// One literal per stage, each given ready-made HTML with an image and either bold text or
        /// a link.
        /// </summary>
        protected Literal litProgress1;
        protected Literal litProgress2;
        protected Literal litProgress3;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The value is compared as text, so a stored int 2 and a stored string "2" both select
            // the second case.
            object step = Session["Step"];
            
            if (step == null)
            {
                litProgress1.Text = "<img class=\"prognumber\" alt=\"\" src=\"Style/images/wizard/reg1.gif\" /><strong>Seleccionar Productos</strong>";

                litProgress2.Text = "<img class=\"prognumber\" alt=\"\" src=\"Style/images/wizard/prog2b.gif\" />Registrar su Cuenta";
                
                litProgress3.Text = "<img class=\"prognumber\" alt=\"\" src=\"Style/images/wizard/prog3b.gif\" />Realizar Pedido";
            }
            else
            {
                // A value other than 1, 2 or 3 matches no case, so this code sets none of the
                // three literals.
                switch (step.ToString())
                {
                    // Same as having no step, except that stages two and three become links.
                    case "1":
                        litProgress1.Text = "<img class=\"prognumber\" alt=\"\" src=\"Style/images/wizard/reg1.gif\" /><strong>Seleccionar Productos</strong>";

                        litProgress2.Text = "<img class=\"prognumber\" alt=\"\" src=\"Style/images/wizard/prog2b.gif\" /><a href=\"Registrar.aspx\">Registrar su Cuenta</a>";
                        
                        litProgress3.Text = "<img class=\"prognumber\" alt=\"\" src=\"Style/images/wizard/prog3b.gif\" /><a href=\"Carrito.aspx\">Realizar Pedido</a>";
                        break;
                    // Registration is current, with a link back to products and forward to the
                    // order page.
                    case "2":
                        litProgress1.Text = "<img class=\"prognumber\" alt=\"\" src=\"Style/images/wizard/prog1b.gif\" /><a href=\"Default.aspx\">Seleccionar Productos</a>";

                        litProgress2.Text = "<img class=\"prognumber\" alt=\"\" src=\"Style/images/wizard/reg2.gif\" /><strong>Registrar su Cuenta</strong>";
                        
                        litProgress3.Text = "<img class=\"prognumber\" alt=\"\" src=\"Style/images/wizard/prog3b.gif\" /><a href=\"Carrito.aspx\">Realizar Pedido</a>";
                        break;
                    // Placing the order is current, and both earlier stages are links.
                    case "3":
                        litProgress1.Text = "<img class=\"prognumber\" alt=\"\" src=\"Style/images/wizard/prog1b.gif\" /><a href=\"Default.aspx\">Seleccionar Productos</a>";

                        litProgress2.Text = "<img class=\"prognumber\" alt=\"\" src=\"Style/images/wizard/prog2b.gif\" /><a href=\"Registrar.aspx\">Registrar su Cuenta</a>";

                        litProgress3.Text = "<img class=\"prognumber\" alt=\"\" src=\"Style/images/wizard/reg3.gif\" /><strong>Realizar Pedido</strong>";
                        break;
                }
            }
        }
    }
}
