<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Products.ascx.cs" Inherits="ShoppingCart.WebSite.WebControls.Products" %>
<h3>Mi carrito</h3>
<asp:Repeater ID="repProductos" runat="server" OnItemCommand="RepProductosItemCommand">
    <HeaderTemplate><table><tr><th>Producto</th><th>Precio</th><th>Cantidad</th><th>Importe</th><th></th></tr></HeaderTemplate>
    <ItemTemplate>
        <tr>
            <td><%# Eval("Nombre") %></td>
            <td><%# Eval("Precio", "{0:C}") %></td>
            <td><asp:TextBox ID="txtCantidad" runat="server" Columns="3" Text='<%# Eval("Cantidad") %>' /></td>
            <td><%# ((decimal)Eval("Precio") * (int)Eval("Cantidad")).ToString("C") %></td>
            <td>
                <asp:ImageButton ID="btnActualizar" runat="server" AlternateText="Actualizar" CommandName="Actualizar" CommandArgument='<%# Eval("IdProducto") %>' />
                <asp:ImageButton ID="btnEliminar" runat="server" AlternateText="Eliminar" CommandName="Eliminar" CommandArgument='<%# Eval("IdProducto") %>' />
            </td>
        </tr>
    </ItemTemplate>
    <FooterTemplate></table></FooterTemplate>
</asp:Repeater>
