<%@ Page Title="" Language="C#" MasterPageFile="~/Default.Master" AutoEventWireup="true" CodeBehind="Registrar.aspx.cs" Inherits="ShoppingCart.WebSite.Registrar" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upCliente" runat="server">
        <ContentTemplate>
            <asp:Panel ID="panIniciarSesion" runat="server">
                <h2>¿Ya es cliente? Inicie sesión</h2>
                <asp:Login ID="logIniciarSesion" runat="server" TitleText="" DestinationPageUrl="~/Registrar.aspx"
                    UserNameLabelText="Usuario:" PasswordLabelText="Contraseña:" LoginButtonText="Ingresar"
                    RememberMeText="Recordarme" FailureText="Usuario o contraseña incorrectos." />
                <h2>¿Es nuevo? Cree su cuenta</h2>
                <table>
                    <tr><td>Usuario:</td><td><asp:TextBox ID="txtUserName" runat="server" />
                        <asp:RequiredFieldValidator ID="UserNameRequired" runat="server" ControlToValidate="txtUserName" ErrorMessage="Ingrese su usuario." Text="*" ValidationGroup="Registro" /></td></tr>
                    <tr><td>Contraseña:</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
                        <asp:RequiredFieldValidator ID="PasswordRequired" runat="server" ControlToValidate="txtPassword" ErrorMessage="Ingrese su contraseña." Text="*" ValidationGroup="Registro" /> (6 caracteres o más)</td></tr>
                    <tr><td>Confirmar contraseña:</td><td><asp:TextBox ID="txtConfirmPassword" runat="server" TextMode="Password" />
                        <asp:RequiredFieldValidator ID="ConfirmPasswordRequired" runat="server" ControlToValidate="txtConfirmPassword" ErrorMessage="Confirme su contraseña." Text="*" ValidationGroup="Registro" /></td></tr>
                    <tr><td>Correo electrónico:</td><td><asp:TextBox ID="txtEmailRegistro" runat="server" />
                        <asp:RequiredFieldValidator ID="EmailRequired" runat="server" ControlToValidate="txtEmailRegistro" ErrorMessage="Ingrese su correo." Text="*" ValidationGroup="Registro" />
                        <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtEmailRegistro" ErrorMessage="Correo no válido." ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ValidationGroup="Registro" /></td></tr>
                    <tr><td>Nombres:</td><td><asp:TextBox ID="txtNombreRegistro" runat="server" />
                        <asp:RequiredFieldValidator ID="NombreRegistroRequired" runat="server" ControlToValidate="txtNombreRegistro" ErrorMessage="Ingrese sus nombres." Text="*" ValidationGroup="Registro" /></td></tr>
                    <tr><td>Apellidos:</td><td><asp:TextBox ID="txtApellidosRegistro" runat="server" />
                        <asp:RequiredFieldValidator ID="ApellidosRegistroRequired" runat="server" ControlToValidate="txtApellidosRegistro" ErrorMessage="Ingrese sus apellidos." Text="*" ValidationGroup="Registro" /></td></tr>
                </table>
                <asp:Button ID="btnRegistrar" runat="server" Text="Registrarme" OnClick="BtnRegistrarClick" ValidationGroup="Registro" />
            </asp:Panel>
            <asp:Panel ID="panInformacion" runat="server">
                <h2>Complete sus datos</h2>
                <asp:Image ID="imgFoto" runat="server" AlternateText="Foto" />
                <table>
                    <tr><td>DNI:</td><td><asp:TextBox ID="txtNumeroDocumento" runat="server" />
                        <ajaxToolkit:MaskedEditExtender ID="meeDNI" runat="server" TargetControlID="txtNumeroDocumento" Mask="99999999" />
                        <ajaxToolkit:TextBoxWatermarkExtender ID="tbwNumeroDocumento" runat="server" TargetControlID="txtNumeroDocumento" WatermarkText="8 dígitos" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtNumeroDocumento" ErrorMessage="Ingrese su DNI." Text="*" ValidationGroup="Cliente" /></td></tr>
                    <tr><td>Nombres:</td><td><asp:TextBox ID="txtNombres" runat="server" />
                        <ajaxToolkit:TextBoxWatermarkExtender ID="tbwNombres" runat="server" TargetControlID="txtNombres" WatermarkText="Sus nombres" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtNombres" ErrorMessage="Ingrese sus nombres." Text="*" ValidationGroup="Cliente" /></td></tr>
                    <tr><td>Apellidos:</td><td><asp:TextBox ID="txtApellidos" runat="server" />
                        <ajaxToolkit:TextBoxWatermarkExtender ID="tbwApellidos" runat="server" TargetControlID="txtApellidos" WatermarkText="Sus apellidos" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtApellidos" ErrorMessage="Ingrese sus apellidos." Text="*" ValidationGroup="Cliente" /></td></tr>
                    <tr><td>Correo electrónico:</td><td><asp:TextBox ID="txtEmail" runat="server" />
                        <ajaxToolkit:TextBoxWatermarkExtender ID="tbwEmail" runat="server" TargetControlID="txtEmail" WatermarkText="correo@dominio.com" />
                        <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtEmail" ErrorMessage="Ingrese su correo." Text="*" ValidationGroup="Cliente" />
                        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtEmail" ErrorMessage="Correo no válido." ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ValidationGroup="Cliente" /></td></tr>
                    <tr><td>RUC:</td><td><asp:TextBox ID="txtRuc" runat="server" />
                        <ajaxToolkit:MaskedEditExtender ID="meeRUC" runat="server" TargetControlID="txtRuc" Mask="99999999999" />
                        <ajaxToolkit:TextBoxWatermarkExtender ID="tbwRuc" runat="server" TargetControlID="txtRuc" WatermarkText="11 dígitos (opcional)" /></td></tr>
                    <tr><td>Razón social:</td><td><asp:TextBox ID="txtRazonSocial" runat="server" />
                        <ajaxToolkit:TextBoxWatermarkExtender ID="tbwRazonSocial" runat="server" TargetControlID="txtRazonSocial" WatermarkText="Empresa (opcional)" /></td></tr>
                    <tr><td>Departamento:</td><td><asp:DropDownList ID="ddlDepartamento" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlDepartamentoSelectedIndexChanged" /></td></tr>
                    <tr><td>Provincia:</td><td><asp:DropDownList ID="ddlProvincia" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlProvinciaSelectedIndexChanged" /></td></tr>
                    <tr><td>Distrito:</td><td><asp:DropDownList ID="ddlDistrito" runat="server" /></td></tr>
                    <tr><td>Dirección:</td><td><asp:TextBox ID="txtDireccion" runat="server" Columns="50" />
                        <ajaxToolkit:TextBoxWatermarkExtender ID="tbwDireccion" runat="server" TargetControlID="txtDireccion" WatermarkText="Av./Calle, número, urbanización" /></td></tr>
                </table>
                <asp:Button ID="btnActualizar" runat="server" Text="Guardar mis datos" OnClick="BtnActualizarClick" ValidationGroup="Cliente" />
                <p><a href="Carrito.aspx">Continuar: realizar pedido</a></p>
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
