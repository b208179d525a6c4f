<%@ Page Title="" Language="C#" MasterPageFile="~/Admin/MainSite.Master" AutoEventWireup="true" CodeBehind="Bancos.aspx.cs" Inherits="ShoppingCart.WebSite.Admin.Bancos" %>
<asp:Content ContentPlaceHolderID="cpContent" runat="server">
    <h2>Bancos</h2>
    <p><a href="Banco.aspx?Accion=I">Nuevo banco</a></p>
    <asp:UpdatePanel ID="upnActualizar" runat="server">
        <ContentTemplate>
            <asp:Literal ID="litMensaje" runat="server" />
            <asp:GridView ID="gvBancos" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                OnPageIndexChanging="GvBancosPageIndexChanging" OnRowCommand="GvBancosRowCommand" EmptyDataText="No hay bancos registrados.">
                <Columns>
                    <asp:BoundField DataField="IdBanco" HeaderText="Código" />
                    <asp:BoundField DataField="Nombre" HeaderText="Nombre" />
                    <asp:BoundField DataField="Descripcion" HeaderText="Descripción" />
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:Button ID="btnEditar" runat="server" Text="Editar" CommandName="Editar" CommandArgument='<%# Eval("IdBanco") %>' />
                            <asp:Button ID="btnEliminar" runat="server" Text="Eliminar" CommandName="Eliminar" CommandArgument='<%# Eval("IdBanco") %>'
                                OnClientClick="return confirm('¿Eliminar el banco?');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
