<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="ShoppingCart.WebSite.Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Sin Titulo</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>Iniciar sesión</h1>
        <asp:Login ID="logLogin" runat="server" OnLoggedIn="LogLoginLoggedIn" TitleText=""
            UserNameLabelText="Usuario:" PasswordLabelText="Contraseña:" LoginButtonText="Ingresar"
            RememberMeText="Recordarme" FailureText="Usuario o contraseña incorrectos." />
        <p><a href="Registrar.aspx">Registrarse</a> | <a href="Recuperar.aspx">Recuperar contraseña</a> | <a href="Default.aspx">Tienda</a></p>
    </form>
</body>
</html>
