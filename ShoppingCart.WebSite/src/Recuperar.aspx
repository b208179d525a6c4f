<%@ Page Title="" Language="C#" MasterPageFile="~/Default.Master" AutoEventWireup="true" CodeBehind="Recuperar.aspx.cs" Inherits="ShoppingCart.WebSite.Recuperar" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Recuperar contraseña</h2>
    <p>Ingrese su número de DNI; le enviaremos su contraseña al correo con que se registró.</p>
    <p>DNI:
        <asp:TextBox ID="txtUsername" runat="server" />
        <ajaxToolkit:MaskedEditExtender ID="meeDNI" runat="server" TargetControlID="txtUsername" Mask="99999999" />
        <ajaxToolkit:TextBoxWatermarkExtender ID="tbwNumeroDocumento" runat="server" TargetControlID="txtUsername" WatermarkText="Número de DNI" />
        <asp:Button ID="btnRecuperar" runat="server" Text="Recuperar" OnClick="BtnEnviarClick" />
    </p>
</asp:Content>
