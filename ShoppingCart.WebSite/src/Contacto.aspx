<%@ Page Title="" Language="C#" MasterPageFile="~/Default.Master" AutoEventWireup="true" CodeBehind="Contacto.aspx.cs" Inherits="ShoppingCart.WebSite.Contacto" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Contacto</h2>
    <p>Escríbanos su consulta y le responderemos a la brevedad.</p>
    <table>
        <tr><td>Nombre:</td><td><asp:TextBox ID="txtNombre" runat="server" MaxLength="100" /></td></tr>
        <tr><td>E-mail:</td><td><asp:TextBox ID="txtEmail" runat="server" MaxLength="150" /></td></tr>
        <tr><td>Asunto:</td><td><asp:TextBox ID="txtAsunto" runat="server" MaxLength="150" /></td></tr>
        <tr><td>Mensaje:</td><td><asp:TextBox ID="txtMensaje" runat="server" TextMode="MultiLine" Rows="8" Columns="50" /></td></tr>
    </table>
    <p><asp:Button ID="btnEnviar" runat="server" Text="Enviar" OnClick="BtnEnviarClick" /></p>
</asp:Content>
