<%@ Page Title="" Language="C#" MasterPageFile="~/Default.Master" AutoEventWireup="true" CodeBehind="Producto.aspx.cs" Inherits="ShoppingCart.WebSite.ProductoPage" %>
<%@ Register Src="~/WebControls/Product.ascx" TagPrefix="uc" TagName="Product" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Producto</h2>
    <uc:Product ID="ucProduct" runat="server" />
</asp:Content>
