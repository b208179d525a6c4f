<%@ Page Title="" Language="C#" MasterPageFile="~/Admin/MainSite.Master" AutoEventWireup="true" CodeBehind="Lineas.aspx.cs" Inherits="ShoppingCart.WebSite.Admin.Lineas" %>
<asp:Content ContentPlaceHolderID="cpContent" runat="server">
    <h2>Líneas</h2>
    <p><a href="Linea.aspx?Accion=I">Nueva línea</a></p>
    <asp:UpdatePanel ID="upnActualizar" runat="server">
        <ContentTemplate>
            <asp:Literal ID="litMensaje" runat="server" />
            <asp:GridView ID="gvLineas" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
                OnPageIndexChanging="GvLineasPageIndexChanging" OnRowCommand="GvLineasRowCommand" EmptyDataText="No hay líneas registradas.">
                <Columns>
                    <asp:BoundField DataField="IdLinea" HeaderText="Código" />
                    <asp:ImageField DataImageUrlField="Imagen" HeaderText="Imagen" ControlStyle-Width="60px" />
                    <asp:BoundField DataField="Nombre" HeaderText="Nombre" />
                    <asp:BoundField DataField="Descripcion" HeaderText="Descripción" />
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:Button ID="btnEditar" runat="server" Text="Editar" CommandName="Editar" CommandArgument='<%# Eval("IdLinea") %>' />
                            <asp:Button ID="btnEliminar" runat="server" Text="Eliminar" CommandName="Eliminar" CommandArgument='<%# Eval("IdLinea") %>'
                                OnClientClick="return confirm('¿Eliminar la línea?');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
