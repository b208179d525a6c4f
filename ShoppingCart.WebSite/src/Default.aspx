<%@ Page Title="" Language="C#" MasterPageFile="~/Default.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="ShoppingCart.WebSite.Default" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Productos</h2>
    <asp:UpdatePanel ID="upProductos" runat="server">
        <ContentTemplate>
            <asp:DataList ID="dlProductos" runat="server" RepeatColumns="3" OnItemCommand="DlProductosItemCommand">
                <ItemTemplate>
                    <div class="item">
                        <asp:Image ID="imgIagen" runat="server" ImageUrl='<%# Eval("Imagen") %>' AlternateText='<%# Eval("Nombre") %>' />
                        <h3><asp:Literal ID="litNombre" runat="server" Text='<%# Eval("Nombre") %>' /></h3>
                        <p><%# Eval("Descripcion") %></p>
                        <p>Precio: <%# Eval("Precio", "{0:C}") %> | Stock: <%# Eval("Stock") %></p>
                        <p>Cantidad: <asp:TextBox ID="txtCantidad" runat="server" Columns="3" Text='<%# Eval("Cantidad") %>' />
                            <asp:Button ID="btnAgregar" runat="server" Text="Agregar" CommandName="Agregar" CommandArgument='<%# Eval("IdProducto") %>' /></p>
                    </div>
                </ItemTemplate>
            </asp:DataList>
        </ContentTemplate>
    </asp:UpdatePanel>
    <p><asp:LinkButton ID="btnContinuar" runat="server" Text="Continuar: registrar su cuenta" OnClick="BtnContinuarClick" /></p>
</asp:Content>
