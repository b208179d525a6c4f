<%@ Page Title="" Language="C#" MasterPageFile="~/Admin/MainSite.Master" AutoEventWireup="true" CodeBehind="Pedidos.aspx.cs" Inherits="ShoppingCart.WebSite.Admin.Pedidos" %>
<asp:Content ContentPlaceHolderID="cpContent" runat="server">
    <h2>Pedidos</h2>
    <p><a href="Pedido.aspx?Accion=I">Nuevo pedido</a></p>
    <asp:UpdatePanel ID="upnActualizar" runat="server">
        <ContentTemplate>
            <p>Departamento:
                <asp:DropDownList ID="ddlDepartamento" runat="server" AutoPostBack="true" OnSelectedIndexChanged="BuscadorSelectedIndexChange" />
                Cliente:
                <asp:DropDownList ID="ddlCliente" runat="server" AutoPostBack="true" OnSelectedIndexChanged="BuscadorSelectedIndexChange" />
                Estado:
                <asp:DropDownList ID="ddlEstado" runat="server" AutoPostBack="true" OnSelectedIndexChanged="BuscadorSelectedIndexChange" />
            </p>
            <asp:UpdateProgress ID="upgLoading" runat="server" AssociatedUpdatePanelID="upnActualizar">
                <ProgressTemplate>Cargando...</ProgressTemplate>
            </asp:UpdateProgress>
            <asp:Literal ID="litMensaje" runat="server" />
            <asp:GridView ID="gvPedidos" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                OnPageIndexChanging="GvPedidosPageIndexChanging" OnRowCommand="GvPedidosRowCommand" EmptyDataText="No hay pedidos.">
                <Columns>
                    <asp:BoundField DataField="IdPedido" HeaderText="Nro" />
                    <asp:BoundField DataField="Fecha" HeaderText="Fecha" DataFormatString="{0:dd/MM/yyyy}" />
                    <asp:TemplateField HeaderText="Cliente">
                        <ItemTemplate><%# Eval("Cliente.NombreCompleto") %></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Departamento">
                        <ItemTemplate><%# Eval("Departamento.Nombre") %></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="NombreDocumento" HeaderText="Documento" />
                    <asp:BoundField DataField="NroOperacion" HeaderText="Nro operación" />
                    <asp:TemplateField HeaderText="Estado">
                        <ItemTemplate><asp:DropDownList ID="ddlEstadoPedido" runat="server" DataSourceID="EstadoODS" DataTextField="Value" DataValueField="Key"
                            SelectedValue='<%# Eval("Estado") %>' AutoPostBack="true" OnSelectedIndexChanged="DdlEstadoSelectedIndexChange" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lbtnEditar" runat="server" CommandName="Editar" CommandArgument='<%# Eval("IdPedido") %>' Text="Editar" />
                            <asp:LinkButton ID="lbtnEliminar" runat="server" CommandName="Eliminar" CommandArgument='<%# Eval("IdPedido") %>' Text="Eliminar"
                                OnClientClick="return confirm('¿Eliminar el pedido?');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:ObjectDataSource ID="EstadoODS" runat="server" TypeName="ShoppingCart.Business.Logic.PedidoManager" SelectMethod="ListarEstados" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
