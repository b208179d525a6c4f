<%@ Page Title="" Language="C#" MasterPageFile="~/Default.Master" AutoEventWireup="true" CodeBehind="Completado.aspx.cs" Inherits="ShoppingCart.WebSite.Completado" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Pedido registrado</h2>
    <p>Su pedido fue registrado con el código <strong id="codigo"><asp:Literal ID="litCodigo" runat="server" /></strong>.
        Le enviamos un correo con el resumen; el pedido queda por confirmar hasta que verifiquemos su depósito.</p>
    <p><asp:Button ID="btnRegresar" runat="server" Text="Seguir comprando" PostBackUrl="~/Default.aspx" /></p>
</asp:Content>
