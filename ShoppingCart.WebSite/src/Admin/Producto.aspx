<%@ Page Title="" Language="C#" MasterPageFile="~/Admin/MainSite.Master" AutoEventWireup="true" CodeBehind="Producto.aspx.cs" Inherits="ShoppingCart.WebSite.Admin.Producto" %>
<asp:Content ContentPlaceHolderID="cpContent" runat="server">
    <h2>Producto: <asp:Literal ID="litAccion" runat="server" /></h2>
    <table>
        <tr><td>Nombre:</td><td><asp:TextBox ID="txtNombre" runat="server" MaxLength="100" /></td></tr>
        <tr><td>Descripción:</td><td><asp:TextBox ID="txtDescripcion" runat="server" TextMode="MultiLine" Rows="4" /></td></tr>
        <tr><td>Línea:</td><td><asp:DropDownList ID="ddlIdLinea" runat="server" /></td></tr>
        <tr><td>Imagen (jpg, gif, bmp, png):</td><td><asp:FileUpload ID="fupImagen" runat="server" /></td></tr>
        <tr><td>Habilitado:</td><td><asp:CheckBox ID="chkEstado" runat="server" Checked="true" /></td></tr>
    </table>
    <asp:Literal ID="litMensaje" runat="server" />
    <p>
        <asp:Button ID="btnGuardar" runat="server" Text="Guardar" OnClick="BtnGuardarClick" />
        <asp:Button ID="btnCancelar" runat="server" Text="Cancelar" CausesValidation="false" OnClientClick="window.location='Productos.aspx'; return false;" />
    </p>
</asp:Content>
