<%@ Application Codebehind="Global.asax.cs" Inherits="ShoppingCart.WebSite.Global" Language="C#" %>
