<%@ Page Title="" Language="C#" MasterPageFile="~/Admin/MainSite.Master" AutoEventWireup="true" CodeBehind="Fletes.aspx.cs" Inherits="ShoppingCart.WebSite.Admin.Fletes" %>
<asp:Content ContentPlaceHolderID="cpContent" runat="server">
    <h2>Fletes por distrito</h2>
    <asp:UpdatePanel ID="upnActualizar" runat="server">
        <ContentTemplate>
            <p><asp:Literal ID="litMensaje1" runat="server" /></p>
            <p>Departamento:
                <asp:DropDownList ID="ddlDepartamento" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlDepartamentoSelectedIndexChanged" />
                Provincia:
                <asp:DropDownList ID="ddlProvincia" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlProvinciaSelectedIndexChanged" />
            </p>
            <asp:GridView ID="gvDistritos" runat="server" AutoGenerateColumns="false" EmptyDataText="No hay distritos.">
                <Columns>
                    <asp:BoundField DataField="IdDistrito" HeaderText="Código" />
                    <asp:BoundField DataField="Nombre" HeaderText="Distrito" />
                    <asp:TemplateField HeaderText="Flete (S/)">
                        <ItemTemplate><asp:TextBox ID="txtFlete" runat="server" Text='<%# Eval("Flete") %>' /></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <p><asp:Button ID="btnGuardarDistrtitos" runat="server" Text="Guardar fletes" OnClick="BtnGuardarFletesClick" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>

    <h2>Costo adicional por cantidad</h2>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <p>Archivo: <asp:Literal ID="litRutaXML" runat="server" /></p>
            <asp:ListView ID="lvParametros" runat="server" InsertItemPosition="LastItem" OnItemCommand="LvParametrosItemCommand"
                OnItemCanceling="LvParametrosItemCanceling" OnItemEditing="LvParametrosItemEditing" OnItemDeleting="LvParametrosItemDeleting"
                OnItemInserting="LvParametrosItemInserting" OnItemUpdating="LvParametrosItemUpdating">
                <LayoutTemplate>
                    <table border="1">
                        <tr><th>Id</th><th>Cantidad mínima</th><th>Cantidad máxima</th><th>Costo adicional</th><th></th></tr>
                        <tr id="itemPlaceholder" runat="server" />
                    </table>
                </LayoutTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("IdParametro") %></td>
                        <td><%# Eval("CantidadMinima") %></td>
                        <td><%# Eval("CantidadMaxima") %></td>
                        <td><%# Eval("CostoAdicional", "{0:N2}") %></td>
                        <td><asp:Button ID="btnEditar" runat="server" CommandName="Edit" Text="Editar" />
                            <asp:Button ID="btnEliminar" runat="server" CommandName="Delete" CommandArgument='<%# Eval("IdParametro") %>' Text="Eliminar"
                                OnClientClick="return confirm('¿Eliminar el rango?');" /></td>
                    </tr>
                </ItemTemplate>
                <EditItemTemplate>
                    <tr>
                        <td><asp:TextBox ID="IdParametroTextBox" runat="server" Text='<%# Eval("IdParametro") %>' /></td>
                        <td><asp:TextBox ID="CantidadMinimaTextBox" runat="server" Text='<%# Eval("CantidadMinima") %>' /></td>
                        <td><asp:TextBox ID="CantidadMaximaTextBox" runat="server" Text='<%# Eval("CantidadMaxima") %>' /></td>
                        <td><asp:TextBox ID="CostoAdicionalTextBox" runat="server" Text='<%# Eval("CostoAdicional") %>' /></td>
                        <td><asp:Button ID="btnActualizar" runat="server" CommandName="Update" CommandArgument='<%# Eval("IdParametro") %>' Text="Actualizar" />
                            <asp:Button ID="btnCancelar" runat="server" CommandName="Cancel" Text="Cancelar" /></td>
                    </tr>
                </EditItemTemplate>
                <EmptyDataTemplate>
                    <p>No hay rangos registrados. <asp:Button ID="btnNuevoParametro" runat="server" Text="Agregar rango" CausesValidation="false" /></p>
                </EmptyDataTemplate>
                <InsertItemTemplate>
                    <tr>
                        <td><asp:TextBox ID="IdParametroTextBox" runat="server" /></td>
                        <td><asp:TextBox ID="CantidadMinimaTextBox" runat="server" /></td>
                        <td><asp:TextBox ID="CantidadMaximaTextBox" runat="server" /></td>
                        <td><asp:TextBox ID="CostoAdicionalTextBox" runat="server" /></td>
                        <td><asp:Button ID="btnAgregar" runat="server" CommandName="Insert" Text="Agregar" /></td>
                    </tr>
                </InsertItemTemplate>
            </asp:ListView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
