/*
 * Generic helpers that bind an IList<T> to common Web Forms list controls and call DataBind. For
 * the drop-down list, the list box and the data list, the key field follows the pattern "Id" plus
 * the type name, so Linea uses "IdLinea". The drop-down list and list box show "Nombre", so T must
 * expose both properties.
 */
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace ShoppingCart.WebSite.Code
{
    public static class BindControl<T> where T : class
    {
        public static void BindDropDownList(DropDownList list, IList<T> source)
        {
            // Existing items, including any declared in markup, are removed before rebinding.
            list.Items.Clear();

            list.DataSource = source;
            list.DataValueField = "Id" + typeof(T).Name;
            list.DataTextField = "Nombre";
            list.DataBind();
        }

        public static void BindListBox(ListBox lbox, IList<T> source)
        {
            lbox.Items.Clear();

            lbox.DataSource = source;
            lbox.DataValueField = "Id" + typeof(T).Name;
            lbox.DataTextField = "Nombre";
            lbox.DataBind();
        }

        public static void BindGrid(GridView grid, IList<T> source)
        {
            grid.DataSource = source;
            grid.DataBind();
        }

        public static void BindListView(ListView lsvw, IList<T> source)
        {
            lsvw.DataSource = source;
            lsvw.DataBind();
        }

        public static void BindRepeater(Repeater rep, IList<T> source)
        {
            rep.DataSource = source;
            rep.DataBind();
        }

        public static void BindDataList(DataList dlist, IList<T> source)
        {
            // Only the key is set here; display is left to the DataList's templates.
            dlist.DataKeyField = "Id" + typeof(T).Name;
            dlist.DataSource = source;
            dlist.DataBind();
        }
    }
}
