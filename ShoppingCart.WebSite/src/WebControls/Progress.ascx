<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Progress.ascx.cs" Inherits="ShoppingCart.WebSite.WebControls.Progress" %>
<ol id="progreso">
    <li><asp:Literal ID="litProgress1" runat="server" /></li>
    <li><asp:Literal ID="litProgress2" runat="server" /></li>
    <li><asp:Literal ID="litProgress3" runat="server" /></li>
</ol>
