<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Confirmacion.aspx.cs" Inherits="ShoppingCart.WebSite.Confirmacion" %>
<!DOCTYPE html>
<html>
<head>
    <title>Confirmación | Shopping Cart</title>
</head>
<body>
    <h1>Confirmación</h1>
    <p>Gracias por su pedido. Cuando verifiquemos el depósito le confirmaremos el pedido por correo y lo prepararemos
        para su envío.</p>
    <p><a href="Default.aspx">Regresar a la tienda</a> | <a href="Cliente/Pedidos.aspx">Ver mis pedidos</a></p>
</body>
</html>
