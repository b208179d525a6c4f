<%@ Page Title="" Language="C#" MasterPageFile="~/Admin/MainSite.Master" AutoEventWireup="true" CodeBehind="Clientes.aspx.cs" Inherits="ShoppingCart.WebSite.Admin.Clientes" %>
<asp:Content ContentPlaceHolderID="cpContent" runat="server">
    <h2>Clientes</h2>
    <p><a href="Cliente.aspx?Accion=I">Nuevo cliente</a></p>
    <asp:UpdatePanel ID="upnActualizar" runat="server">
        <ContentTemplate>
            <asp:Literal ID="litMensaje" runat="server" />
            <asp:GridView ID="gvClientes" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                OnPageIndexChanging="GvClientesPageIndexChanging" OnRowCommand="GvClientesRowCommand" EmptyDataText="No hay clientes registrados.">
                <Columns>
                    <asp:BoundField DataField="IdCliente" HeaderText="Código" />
                    <asp:BoundField DataField="Dni" HeaderText="DNI" />
                    <asp:BoundField DataField="NombreCompleto" HeaderText="Nombre" />
                    <asp:BoundField DataField="Email" HeaderText="E-mail" />
                    <asp:BoundField DataField="Telefono" HeaderText="Teléfono" />
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:Button ID="btnEditar" runat="server" Text="Editar" CommandName="Editar" CommandArgument='<%# Eval("IdCliente") %>' />
                            <asp:Button ID="btnEliminar" runat="server" Text="Eliminar" CommandName="Eliminar" CommandArgument='<%# Eval("IdCliente") %>'
                                OnClientClick="return confirm('¿Eliminar el cliente?');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
