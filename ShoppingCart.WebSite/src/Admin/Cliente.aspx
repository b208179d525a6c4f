<%@ Page Title="" Language="C#" MasterPageFile="~/Admin/MainSite.Master" AutoEventWireup="true" CodeBehind="Cliente.aspx.cs" Inherits="ShoppingCart.WebSite.Admin.Cliente" %>
<asp:Content ContentPlaceHolderID="cpContent" runat="server">
    <h2>Cliente: <asp:Literal ID="litAccion" runat="server" /></h2>
    <p>Al ingresar un cliente se crea su cuenta de acceso: usuario y contraseña son su DNI.</p>
    <table>
        <tr><td>Foto:</td><td><asp:Image ID="imgFoto" runat="server" AlternateText="Sin foto" Width="100px" /><br />
            <asp:FileUpload ID="fuFoto" runat="server" /></td></tr>
        <tr><td>DNI:</td><td><asp:TextBox ID="txtNumeroDocumento" runat="server" MaxLength="8" />
            <ajaxToolkit:TextBoxWatermarkExtender ID="tbwNumeroDocumento" runat="server" TargetControlID="txtNumeroDocumento" WatermarkText="Número de DNI" /></td></tr>
        <tr><td>Nombres:</td><td><asp:TextBox ID="txtNombres" runat="server" />
            <ajaxToolkit:TextBoxWatermarkExtender ID="tbwNombres" runat="server" TargetControlID="txtNombres" WatermarkText="Nombres" /></td></tr>
        <tr><td>Apellidos:</td><td><asp:TextBox ID="txtApellidos" runat="server" />
            <ajaxToolkit:TextBoxWatermarkExtender ID="tbwApellidos" runat="server" TargetControlID="txtApellidos" WatermarkText="Apellidos" /></td></tr>
        <tr><td>E-mail:</td><td><asp:TextBox ID="txtEmail" runat="server" />
            <ajaxToolkit:TextBoxWatermarkExtender ID="tbwEmail" runat="server" TargetControlID="txtEmail" WatermarkText="correo@dominio.com" /></td></tr>
        <tr><td>RUC:</td><td><asp:TextBox ID="txtRuc" runat="server" MaxLength="11" />
            <ajaxToolkit:TextBoxWatermarkExtender ID="tbwRuc" runat="server" TargetControlID="txtRuc" WatermarkText="Número de RUC" /></td></tr>
        <tr><td>Razón social:</td><td><asp:TextBox ID="txtRazonSocial" runat="server" />
            <ajaxToolkit:TextBoxWatermarkExtender ID="tbwRazonSocial" runat="server" TargetControlID="txtRazonSocial" WatermarkText="Razón social" /></td></tr>
    </table>
    <asp:UpdatePanel ID="upInfo" runat="server">
        <ContentTemplate>
            <table>
                <tr><td>Departamento:</td><td><asp:DropDownList ID="ddlDepartamento" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlDepartamentoSelectedIndexChanged" /></td></tr>
                <tr><td>Provincia:</td><td><asp:DropDownList ID="ddlProvincia" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlProvinciaSelectedIndexChanged" /></td></tr>
                <tr><td>Distrito:</td><td><asp:DropDownList ID="ddlDistrito" runat="server" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
    <table>
        <tr><td>Teléfono:</td><td><asp:TextBox ID="txtTelefono" runat="server" />
            <ajaxToolkit:TextBoxWatermarkExtender ID="tbwTelefono" runat="server" TargetControlID="txtTelefono" WatermarkText="Teléfono fijo" /></td></tr>
        <tr><td>Dirección:</td><td><asp:TextBox ID="txtDireccion" runat="server" />
            <ajaxToolkit:TextBoxWatermarkExtender ID="tbwDireccion" runat="server" TargetControlID="txtDireccion" WatermarkText="Dirección" /></td></tr>
        <tr><td>Celular:</td><td><asp:TextBox ID="txtCelular" runat="server" />
            <ajaxToolkit:TextBoxWatermarkExtender ID="tbwCelular" runat="server" TargetControlID="txtCelular" WatermarkText="Celular" /></td></tr>
        <tr><td>Fecha de nacimiento:</td><td><asp:TextBox ID="txtFechaNacimiento" runat="server" /> (dd/mm/aaaa)</td></tr>
        <tr><td>Sexo:</td><td><asp:RadioButtonList ID="rblSexo" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="M" Text="Masculino" Selected="True" />
            <asp:ListItem Value="F" Text="Femenino" />
        </asp:RadioButtonList></td></tr>
        <tr><td>Ocupación:</td><td><asp:TextBox ID="txtOcupacion" runat="server" />
            <ajaxToolkit:TextBoxWatermarkExtender ID="tbwOcupacion" runat="server" TargetControlID="txtOcupacion" WatermarkText="Ocupación" /></td></tr>
    </table>
    <p>
        <asp:Button ID="btnGuardar" runat="server" Text="Guardar" OnClick="BtnGuardarClick" />
        <asp:Button ID="btnCancelar" runat="server" Text="Cancelar" CausesValidation="false" OnClientClick="window.location='Clientes.aspx'; return false;" />
    </p>
</asp:Content>
