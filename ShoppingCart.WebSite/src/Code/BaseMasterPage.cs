/*
 * Base for master pages that keeps shop state in Session: the customer id, the chosen department
 * and the cart list. It also exposes an UpdateCarrito event that derived masters raise for their
 * content pages.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using ShoppingCart.Business.Entity;
using ShoppingCart.Business.Logic;

namespace ShoppingCart.WebSite.Code
{
    public class BaseMasterPage : MasterPage
    {
        private static string _relativeWebRoot;
        protected static string RelativeWebRoot
        {
            get
            {
                // The path is resolved on first use and kept in a static field, so later requests
                // in the application reuse it.
                return _relativeWebRoot ?? (_relativeWebRoot = System.Web.VirtualPathUtility.ToAbsolute("~/"));
            }
        }

        protected int IdCliente
        {
            // A missing entry reads as 0, so 0 means no customer id has been stored.
            get { return Session["IdCliente"] == null ? 0 : Convert.ToInt32(Session["IdCliente"]); }
            set { Session["IdCliente"] = value; }
        }

        protected int IdDepartamento
        {
            get { return Session["IdDepartamento"] == null ? 0 : Convert.ToInt32(Session["IdDepartamento"]); }
            set { Session["IdDepartamento"] = value; }
        }

        protected List<Producto> Carrito
        {
            // When Session holds no cart, a new empty list is returned without being stored, so
            // items added to that list are not kept.
            get { return Session["Carrito"] == null ? new List<Producto>() : (List<Producto>)Session["Carrito"]; }
        }

        public event EventHandler UpdateCarrito;

        protected void InvokeUpdateCarrito(EventArgs e)
        {
            // The event is raised only when at least one handler is subscribed.
            if (UpdateCarrito != null) UpdateCarrito(this, e);
        }
    }
}
