<%@ Page Title="" Language="C#" MasterPageFile="~/Admin/MainSite.Master" AutoEventWireup="true" CodeBehind="Linea.aspx.cs" Inherits="ShoppingCart.WebSite.Admin.Linea" %>
<asp:Content ContentPlaceHolderID="cpContent" runat="server">
    <h2>Línea: <asp:Literal ID="litAccion" runat="server" /></h2>
    <table>
        <tr><td>Nombre:</td><td><asp:TextBox ID="txtNombre" runat="server" MaxLength="100" /></td></tr>
        <tr><td>Descripción:</td><td><asp:TextBox ID="txtDescripcion" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
        <tr><td>Imagen (jpg, gif, bmp, png):</td><td><asp:FileUpload ID="fupImagen" runat="server" /></td></tr>
    </table>
    <asp:Literal ID="litMensaje" runat="server" />
    <p>
        <asp:Button ID="btnGuardar" runat="server" Text="Guardar" OnClick="BtnGuardarClick" />
        <asp:Button ID="btnCancelar" runat="server" Text="Cancelar" CausesValidation="false" OnClientClick="window.location='Lineas.aspx'; return false;" />
    </p>
</asp:Content>
