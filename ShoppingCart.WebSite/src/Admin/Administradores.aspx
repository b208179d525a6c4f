<%@ Page Title="" Language="C#" MasterPageFile="~/Admin/MainSite.Master" AutoEventWireup="true" CodeBehind="Administradores.aspx.cs" Inherits="ShoppingCart.WebSite.Admin.Administradores" %>
<asp:Content ContentPlaceHolderID="cpContent" runat="server">
    <h2>Administradores</h2>
    <asp:UpdatePanel ID="upnActualizar" runat="server">
        <ContentTemplate>
            <asp:Literal ID="litMensaje" runat="server" />
            <asp:ListView ID="lvAdministradores" runat="server" InsertItemPosition="LastItem" OnItemCommand="LvAdministradoresItemCommand"
                OnItemCanceling="LvAdministradoresItemCanceling" OnItemEditing="LvAdministradoresItemEditing" OnItemDeleting="LvAdministradoresItemDeleting"
                OnItemInserting="LvAdministradoresItemInserting" OnItemUpdating="LvAdministradoresItemUpdating">
                <LayoutTemplate>
                    <table border="1">
                        <tr><th>Usuario</th><th>Contraseña</th><th>Correo electrónico</th><th>Creado</th><th>Último ingreso</th><th></th></tr>
                        <tr id="itemPlaceholder" runat="server" />
                    </table>
                </LayoutTemplate>
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("Username") %></td>
                        <td>******</td>
                        <td><%# Eval("Email") %></td>
                        <td><%# Eval("CreationDate", "{0:dd/MM/yyyy HH:mm}") %></td>
                        <td><%# Eval("LastLoginDate", "{0:dd/MM/yyyy HH:mm}") %></td>
                        <td><asp:Button ID="btnEditar" runat="server" CommandName="Edit" Text="Editar" />
                            <asp:Button ID="btnEliminar" runat="server" CommandName="Delete" CommandArgument='<%# Eval("Username") %>' Text="Eliminar"
                                OnClientClick="return confirm('¿Eliminar el administrador?');" /></td>
                    </tr>
                </ItemTemplate>
                <EditItemTemplate>
                    <tr>
                        <td><%# Eval("Username") %></td>
                        <td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /> (vacía: no cambia)</td>
                        <td><asp:TextBox ID="txtEmail" runat="server" Text='<%# Eval("Email") %>' /></td>
                        <td><%# Eval("CreationDate", "{0:dd/MM/yyyy HH:mm}") %></td>
                        <td><%# Eval("LastLoginDate", "{0:dd/MM/yyyy HH:mm}") %></td>
                        <td><asp:Button ID="btnActualizar" runat="server" CommandName="Update" CommandArgument='<%# Eval("Username") %>' Text="Actualizar" />
                            <asp:Button ID="btnCancelar" runat="server" CommandName="Cancel" Text="Cancelar" /></td>
                    </tr>
                </EditItemTemplate>
                <InsertItemTemplate>
                    <tr>
                        <td><asp:TextBox ID="txtUsername" runat="server" /></td>
                        <td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></td>
                        <td><asp:TextBox ID="txtEmail" runat="server" /></td>
                        <td></td>
                        <td></td>
                        <td><asp:Button ID="btnAgregar" runat="server" CommandName="Insert" Text="Agregar" /></td>
                    </tr>
                </InsertItemTemplate>
            </asp:ListView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
