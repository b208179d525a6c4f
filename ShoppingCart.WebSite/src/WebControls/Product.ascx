<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Product.ascx.cs" Inherits="ShoppingCart.WebSite.WebControls.Product" %>
<div class="producto">
    <h3>Nuestros productos</h3>
    <p>Elija su departamento en la parte superior para ver los productos que ofrecemos allí, con su precio y stock.
        Indique la cantidad y pulse <em>Agregar</em> para llevarlos a su carrito.</p>
    <p><a href="Default.aspx">Ver productos</a></p>
</div>
