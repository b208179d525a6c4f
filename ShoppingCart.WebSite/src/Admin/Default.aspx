<%@ Page Title="" Language="C#" MasterPageFile="~/Admin/MainSite.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="ShoppingCart.WebSite.Admin.Default" %>
<asp:Content ContentPlaceHolderID="cpContent" runat="server">
    <h2>Panel de administración</h2>
    <ul>
        <li><a href="Lineas.aspx">Líneas</a></li>
        <li><a href="Productos.aspx">Productos</a> (precios y stock por departamento desde cada producto)</li>
        <li><a href="Bancos.aspx">Bancos y cuentas</a></li>
        <li><a href="Clientes.aspx">Clientes</a></li>
        <li><a href="Pedidos.aspx">Pedidos</a></li>
        <li><a href="Fletes.aspx">Fletes</a></li>
        <li><a href="Ubigeo.aspx">Ubigeo</a></li>
        <li><a href="Administradores.aspx">Administradores</a></li>
    </ul>
</asp:Content>
