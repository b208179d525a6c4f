<%@ Page Title="" Language="C#" MasterPageFile="~/Admin/MainSite.Master" AutoEventWireup="true" CodeBehind="Precios.aspx.cs" Inherits="ShoppingCart.WebSite.Admin.Precios" %>
<asp:Content ContentPlaceHolderID="cpContent" runat="server">
    <h2>Precios y stock por departamento</h2>
    <p>Producto: <asp:DropDownList ID="ddlProductos" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlProductosSelectedIndexChanged" /></p>
    <asp:UpdatePanel ID="upnActualizar" runat="server">
        <Triggers>
            <asp:AsyncPostBackTrigger ControlID="ddlProductos" EventName="SelectedIndexChanged" />
        </Triggers>
        <ContentTemplate>
            <table>
                <tr><td rowspan="4"><asp:Image ID="imgIcono" runat="server" AlternateText="Icono" /></td>
                    <td>Código:</td><td><asp:Literal ID="litIdProducto" runat="server" /></td></tr>
                <tr><td>Nombre:</td><td><asp:Literal ID="litNombre" runat="server" /></td></tr>
                <tr><td>Línea:</td><td><asp:Literal ID="litLinea" runat="server" /></td></tr>
                <tr><td>Estado:</td><td><asp:Literal ID="litEstado" runat="server" />
                    (<asp:HyperLink ID="hlkEditar" runat="server" Text="Editar producto" />)</td></tr>
            </table>
            <p><asp:Button ID="btnGuardar" runat="server" Text="Guardar precios" OnClick="BtnGuardarClick" CausesValidation="false" /></p>
            <asp:GridView ID="gvPrecios" runat="server" AutoGenerateColumns="false" EmptyDataText="No hay departamentos registrados.">
                <Columns>
                    <asp:BoundField DataField="IdDepartamento" HeaderText="Código" />
                    <asp:TemplateField HeaderText="Departamento">
                        <ItemTemplate><%# Eval("Departamento.Nombre") %></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Stock">
                        <ItemTemplate><asp:TextBox ID="txtStock" runat="server" Text='<%# Eval("Stock") %>' Width="60px" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Precio">
                        <ItemTemplate><asp:TextBox ID="txtPrecio" runat="server" Text='<%# Eval("Precio") %>' Width="80px" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Habilitado">
                        <ItemTemplate><asp:CheckBox ID="ckbEstado" runat="server" Checked='<%# Eval("Estado") %>' /></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <div id="divPrecio" runat="server" visible="false">
                <p>Precio para todos los departamentos:
                    <asp:TextBox ID="txtPrecioGeneral" runat="server" Width="80px" ValidationGroup="PrecioGeneral" />
                    <asp:RequiredFieldValidator ID="rfvPrecio" runat="server" ControlToValidate="txtPrecioGeneral" ValidationGroup="PrecioGeneral"
                        ErrorMessage="Ingrese el precio." Display="Dynamic" />
                    <asp:RangeValidator ID="rgvPrecio" runat="server" ControlToValidate="txtPrecioGeneral" ValidationGroup="PrecioGeneral"
                        Type="Double" MinimumValue="0" MaximumValue="999999" ErrorMessage="El precio debe ser un número entre 0 y 999999." Display="Dynamic" />
                    <asp:Button ID="btnAsignar" runat="server" Text="Asignar a todos" OnClick="BtnAsignarClick" ValidationGroup="PrecioGeneral" />
                </p>
            </div>
            <asp:Literal ID="litMensaje" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
