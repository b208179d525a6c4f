<%@ Page Title="" Language="C#" MasterPageFile="~/Admin/MainSite.Master" AutoEventWireup="true" CodeBehind="Banco.aspx.cs" Inherits="ShoppingCart.WebSite.Admin.Banco" %>
<asp:Content ContentPlaceHolderID="cpContent" runat="server">
    <h2>Banco: <asp:Literal ID="litAccion" runat="server" /></h2>
    <table>
        <tr><td>Nombre:</td><td><asp:TextBox ID="txtNombre" runat="server" MaxLength="100" /></td></tr>
        <tr><td>Descripción:</td><td><asp:TextBox ID="txtDescripcion" runat="server" TextMode="MultiLine" Rows="3" /></td></tr>
    </table>
    <h3>Cuentas</h3>
    <asp:UpdatePanel ID="upCuentas" runat="server">
        <ContentTemplate>
            <asp:ListView ID="lvCuentas" runat="server" InsertItemPosition="LastItem"
                OnItemCommand="LvCuentasItemCommand" OnItemEditing="LvCuentasItemEditing" OnItemCanceling="LvCuentasItemCanceling"
                OnItemDeleting="LvCuentasItemDeleting" OnItemUpdating="LvCuentasItemUpdating" OnItemInserting="LvCuentasItemInserting">
                <LayoutTemplate>
                    <table>
                        <tr><th>Número</th><th>Moneda</th><th></th></tr>
                        <tr id="itemPlaceholder" runat="server" />
                    </table>
                </LayoutTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("Numero") %></td>
                        <td><%# Eval("Moneda") %></td>
                        <td>
                            <asp:Button ID="btnEditar" runat="server" Text="Editar" CommandName="Edit" />
                            <asp:Button ID="btnEliminar" runat="server" Text="Eliminar" CommandName="Delete" CommandArgument='<%# Eval("Numero") %>' />
                        </td>
                    </tr>
                </ItemTemplate>
                <EditItemTemplate>
                    <tr>
                        <td><asp:TextBox ID="txtNumero" runat="server" Text='<%# Eval("Numero") %>' /></td>
                        <td><asp:DropDownList ID="ddlMonedas" runat="server" DataSourceID="MonedaODS" DataTextField="Value" DataValueField="Key"
                            SelectedValue='<%# Eval("Tipo") %>' /></td>
                        <td>
                            <asp:Button ID="btnActualizar" runat="server" Text="Actualizar" CommandName="Update" CommandArgument='<%# Eval("Numero") %>' />
                            <asp:Button ID="btnCancelarCuenta" runat="server" Text="Cancelar" CommandName="Cancel" />
                        </td>
                    </tr>
                </EditItemTemplate>
                <InsertItemTemplate>
                    <tr>
                        <td><asp:TextBox ID="txtNumero" runat="server" /></td>
                        <td><asp:DropDownList ID="ddlMonedas" runat="server" DataSourceID="MonedaODS" DataTextField="Value" DataValueField="Key" /></td>
                        <td><asp:Button ID="btnAgregar" runat="server" Text="Agregar" CommandName="Insert" /></td>
                    </tr>
                </InsertItemTemplate>
                <EmptyDataTemplate>
                    <p>Sin cuentas. <asp:Button ID="btnNuevaCuenta" runat="server" Text="Agregar cuentas" CausesValidation="false" /></p>
                </EmptyDataTemplate>
            </asp:ListView>
            <asp:ObjectDataSource ID="MonedaODS" runat="server" TypeName="ShoppingCart.Business.Logic.CuentaManager" SelectMethod="ListarTiposMoneda" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:Literal ID="litMensaje" runat="server" />
    <p>
        <asp:Button ID="btnGuardar" runat="server" Text="Guardar" OnClick="BtnGuardarClick" />
        <asp:Button ID="btnCancelar" runat="server" Text="Cancelar" CausesValidation="false" OnClientClick="window.location='Bancos.aspx'; return false;" />
    </p>
</asp:Content>
