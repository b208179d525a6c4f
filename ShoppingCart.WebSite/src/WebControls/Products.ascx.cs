/*
 * Shows the shopping cart kept in session and lets the user change a quantity or remove a product.
 * The cart is the list in Session["Carrito"], and every change goes back through the Carrito
 * setter. The setter stores the list, rebinds the repeater and raises UpdateProductos so the
 * hosting page can react. Row commands carry the product id as their argument, and a new quantity
 * is read from the txtCantidad box beside the clicked button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ShoppingCart.Business.Entity;
using ShoppingCart.WebSite.Code;

namespace ShoppingCart.WebSite.WebControls
{
    public partial class Products : UserControl
    {
        #region Controls

        protected Repeater repProductos;

        #endregion

        #region Events

        // Evento que se produce al modificar la lista de productos de BD
        public event EventHandler UpdateProductos;

        // Método que produce el evento si ha sido suscrito
        protected void InvokeUpdateProductos(EventArgs e)
        {
            // Raising only when there is a subscriber avoids invoking a null delegate.
            if (UpdateProductos != null) UpdateProductos(this, e);
        }

        #endregion

        #region Properties

        // Construye el carrito para que persista en las consultas
        protected List<Producto> Carrito
        {
            // With no cart in session the getter returns a new empty list without storing it, so
            // changes persist only once the list is assigned back through the setter.
            get { 
                return Session["Carrito"] == null ? new List<Producto>() : (List<Producto>)Session["Carrito"]; 
            }
            set { 
                // The list is stored before rebinding because LoadCarrito reads the cart back
                // through the getter.
                Session["Carrito"] = value;
                LoadCarrito();

                // Producir evento que modifica la lista de productos
                InvokeUpdateProductos(EventArgs.Empty);
            }
        }

        #endregion

        #region EventHandlers
        protected void Page_Load(object sender, EventArgs e)
        {
            // Comprobar si ya es postback
            if (Page.IsPostBack) 
                return;

            // Binds the cart on the first request only; after that, rebinding follows each change
            // made through the setter or a rejected update.
            LoadCarrito();
        }

        // Maneja los comandos enviados desde los ítems del repeater
        protected void RepProductosItemCommand(object source, RepeaterCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                // For example, argument 12 with 3 typed in the box sets product 12's quantity to 3
                // and stores the cart again; UpdateProducto finds it already present and adds no
                // second entry.
                case "Actualizar":
                    // Obtener producto a actualizar
                    var prodUpdate = Carrito.SingleOrDefault(p => p.IdProducto == Convert.ToInt32(e.CommandArgument));

                    // Obtener objeto TextBox que contiene el valor ingresado
                    var txtCantidad = (TextBox) ((ImageButton) e.CommandSource).Parent.FindControl("txtCantidad");

                    // Un producto que ya no está en el carrito, o una cantidad vacía o no numérica, se
                    // rechaza y el carrito se muestra como estaba
                    int cantidad;
                    if (prodUpdate == null || !int.TryParse(txtCantidad.Text, out cantidad))
                    {
                        LoadCarrito();
                        break;
                    }

                    // Establecer nueva cantidad del producto obtenido
                    prodUpdate.Cantidad = cantidad;

                    // Actualizar carrito
                    UpdateProducto(prodUpdate);
                    break;
                case "Eliminar":
                    // Removing an id that is not in the cart leaves the list unchanged, but it is
                    // still stored and UpdateProductos is still raised.
                    var idProducto = Convert.ToInt32(e.CommandArgument);

                    // Actualizar carrito
                    RemoveProducto(idProducto);
                    break;
            }
        }
        #endregion

        // Cargar productos del carrito
        public void LoadCarrito() {
            // Binds the current cart, or an empty list when the session holds none.
            BindControl<Producto>.BindRepeater(repProductos, Carrito);
        }

        // Actualizar producto a la lista
        private void UpdateProducto(Producto producto)
        {
            // Obtener lista de carrito de compras de la sesión actual
            List<Producto> collection = Carrito;

            // Products are matched by IdProducto, so a product already in the cart has its
            // quantity replaced, not added to, and only a new id is appended.
            var existente = collection.Where(p => p.IdProducto == producto.IdProducto).FirstOrDefault();
                
            // Comprobar si el producto está invocando a modificar existe
            if (existente != null)
                existente.Cantidad = producto.Cantidad;
            else
                collection.Add(producto);
            
            // Establecer el nuevo carrito en sesión
            Carrito = collection;
        }

        
        // Quitar producto de la lista
        private void RemoveProducto(int idProducto)
        {
            // Obtener datos del carrito actual
            var collection = Carrito;
            
            // Borrar de la sesión
            collection.RemoveAll(p => p.IdProducto == idProducto);
            
            // Actualizar variale de sesión
            Carrito = collection;
        }
    }
}
