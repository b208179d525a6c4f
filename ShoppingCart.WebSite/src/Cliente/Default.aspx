<%@ Page Title="" Language="C#" MasterPageFile="~/Default.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="ShoppingCart.WebSite.Cliente.Default" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Mis datos</h2>
    <table>
        <tr>
            <td>Foto:</td>
            <td><asp:Image ID="imgFoto" runat="server" AlternateText="Foto" Width="120" /><br />
                <asp:FileUpload ID="fuFoto" runat="server" /></td>
        </tr>
        <tr>
            <td>DNI:</td>
            <td><asp:TextBox ID="txtNumeroDocumento" runat="server" MaxLength="8" />
                <ajaxToolkit:TextBoxWatermarkExtender ID="tbwNumeroDocumento" runat="server" TargetControlID="txtNumeroDocumento" WatermarkText="Número de DNI" /></td>
        </tr>
        <tr>
            <td>Nombres:</td>
            <td><asp:TextBox ID="txtNombres" runat="server" MaxLength="100" />
                <ajaxToolkit:TextBoxWatermarkExtender ID="tbwNombres" runat="server" TargetControlID="txtNombres" WatermarkText="Nombres" /></td>
        </tr>
        <tr>
            <td>Apellidos:</td>
            <td><asp:TextBox ID="txtApellidos" runat="server" MaxLength="100" />
                <ajaxToolkit:TextBoxWatermarkExtender ID="tbwApellidos" runat="server" TargetControlID="txtApellidos" WatermarkText="Apellidos" /></td>
        </tr>
        <tr>
            <td>E-mail:</td>
            <td><asp:TextBox ID="txtEmail" runat="server" MaxLength="256" />
                <ajaxToolkit:TextBoxWatermarkExtender ID="tbwEmail" runat="server" TargetControlID="txtEmail" WatermarkText="correo@dominio.com" /></td>
        </tr>
        <tr>
            <td>RUC:</td>
            <td><asp:TextBox ID="txtRuc" runat="server" MaxLength="11" />
                <ajaxToolkit:TextBoxWatermarkExtender ID="tbwRuc" runat="server" TargetControlID="txtRuc" WatermarkText="Número de RUC" /></td>
        </tr>
        <tr>
            <td>Razón Social:</td>
            <td><asp:TextBox ID="txtRazonSocial" runat="server" MaxLength="150" />
                <ajaxToolkit:TextBoxWatermarkExtender ID="tbwRazonSocial" runat="server" TargetControlID="txtRazonSocial" WatermarkText="Razón Social" /></td>
        </tr>
    </table>
    <asp:UpdatePanel ID="upInfo" runat="server">
        <ContentTemplate>
            <table>
                <tr>
                    <td>Departamento:</td>
                    <td><asp:DropDownList ID="ddlDepartamento" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlDepartamentoSelectedIndexChanged" /></td>
                </tr>
                <tr>
                    <td>Provincia:</td>
                    <td><asp:DropDownList ID="ddlProvincia" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlProvinciaSelectedIndexChanged" /></td>
                </tr>
                <tr>
                    <td>Distrito:</td>
                    <td><asp:DropDownList ID="ddlDistrito" runat="server" /></td>
                </tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
    <table>
        <tr>
            <td>Teléfono:</td>
            <td><asp:TextBox ID="txtTelefono" runat="server" MaxLength="30" />
                <ajaxToolkit:TextBoxWatermarkExtender ID="tbwTelefono" runat="server" TargetControlID="txtTelefono" WatermarkText="Teléfono fijo" /></td>
        </tr>
        <tr>
            <td>Dirección:</td>
            <td><asp:TextBox ID="txtDireccion" runat="server" MaxLength="250" />
                <ajaxToolkit:TextBoxWatermarkExtender ID="tbwDireccion" runat="server" TargetControlID="txtDireccion" WatermarkText="Dirección" /></td>
        </tr>
        <tr>
            <td>Celular:</td>
            <td><asp:TextBox ID="txtCelular" runat="server" MaxLength="30" />
                <ajaxToolkit:TextBoxWatermarkExtender ID="tbwCelular" runat="server" TargetControlID="txtCelular" WatermarkText="Celular" /></td>
        </tr>
        <tr>
            <td>Fecha de Nacimiento:</td>
            <td><asp:TextBox ID="txtFechaNacimiento" runat="server" MaxLength="10" /> (dd/mm/aaaa)</td>
        </tr>
        <tr>
            <td>Sexo:</td>
            <td><asp:RadioButtonList ID="rblSexo" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Text="Masculino" Value="M" />
                    <asp:ListItem Text="Femenino" Value="F" />
                </asp:RadioButtonList></td>
        </tr>
        <tr>
            <td>Ocupación:</td>
            <td><asp:TextBox ID="txtOcupacion" runat="server" MaxLength="100" />
                <ajaxToolkit:TextBoxWatermarkExtender ID="tbwOcupacion" runat="server" TargetControlID="txtOcupacion" WatermarkText="Ocupación" /></td>
        </tr>
    </table>
    <p><asp:Button ID="btnGuardar" runat="server" Text="Guardar" OnClick="BtnGuardarClick" /></p>

    <h2>Cambiar contraseña</h2>
    <asp:UpdatePanel ID="upPassword" runat="server">
        <ContentTemplate>
            <asp:ChangePassword ID="logChangePassowrd" runat="server" ChangePasswordTitleText=""
                PasswordLabelText="Contraseña actual:" NewPasswordLabelText="Nueva contraseña:"
                ConfirmNewPasswordLabelText="Confirmar nueva contraseña:" ChangePasswordButtonText="Cambiar contraseña"
                CancelButtonText="Cancelar" CancelDestinationPageUrl="~/Cliente/Default.aspx"
                ConfirmPasswordCompareErrorMessage="La confirmación no coincide con la nueva contraseña."
                ChangePasswordFailureText="Contraseña incorrecta o nueva contraseña no válida (mínimo 6 caracteres)."
                PasswordRequiredErrorMessage="Ingrese su contraseña actual." NewPasswordRequiredErrorMessage="Ingrese la nueva contraseña."
                ConfirmPasswordRequiredErrorMessage="Confirme la nueva contraseña."
                SuccessTitleText="" SuccessText="Su contraseña ha sido cambiada." ContinueButtonText="Continuar"
                ContinueDestinationPageUrl="~/Cliente/Default.aspx" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
