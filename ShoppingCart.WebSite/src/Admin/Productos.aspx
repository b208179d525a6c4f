<%@ Page Title="" Language="C#" MasterPageFile="~/Admin/MainSite.Master" AutoEventWireup="true" CodeBehind="Productos.aspx.cs" Inherits="ShoppingCart.WebSite.Admin.Productos" %>
<asp:Content ContentPlaceHolderID="cpContent" runat="server">
    <h2>Productos</h2>
    <p><a href="Producto.aspx?Accion=I">Nuevo producto</a> | <a href="Precios.aspx">Precios y stock por departamento</a></p>
    <asp:UpdatePanel ID="upnActualizar" runat="server">
        <ContentTemplate>
            <asp:Literal ID="litMensaje" runat="server" />
            <asp:GridView ID="gvProductos" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                OnPageIndexChanging="GvProductosPageIndexChanging" OnRowCommand="GvProductosRowCommand" EmptyDataText="No hay productos registrados.">
                <Columns>
                    <asp:BoundField DataField="IdProducto" HeaderText="Código" />
                    <asp:ImageField DataImageUrlField="Icono" HeaderText="Icono" />
                    <asp:BoundField DataField="Nombre" HeaderText="Nombre" />
                    <asp:TemplateField HeaderText="Línea">
                        <ItemTemplate><%# Eval("Linea.Nombre") %></ItemTemplate>
                    </asp:TemplateField>
                    <asp:CheckBoxField DataField="Estado" HeaderText="Habilitado" />
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:Button ID="btnEditar" runat="server" Text="Editar" CommandName="Editar" CommandArgument='<%# Eval("IdProducto") %>' />
                            <asp:Button ID="btnEliminar" runat="server" Text="Eliminar" CommandName="Eliminar" CommandArgument='<%# Eval("IdProducto") %>'
                                OnClientClick="return confirm('¿Eliminar el producto?');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
