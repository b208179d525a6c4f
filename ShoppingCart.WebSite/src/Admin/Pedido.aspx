<%@ Page Title="" Language="C#" MasterPageFile="~/Admin/MainSite.Master" AutoEventWireup="true" CodeBehind="Pedido.aspx.cs" Inherits="ShoppingCart.WebSite.Admin.Pedido" %>
<asp:Content ContentPlaceHolderID="cpContent" runat="server">
    <h2><asp:Literal ID="litAccion" runat="server" /> PEDIDO</h2>
    <asp:Literal ID="litMensaje" runat="server" />
    <table>
        <tr><td>Cliente:</td><td><asp:DropDownList ID="ddlCliente" runat="server" /></td></tr>
        <tr><td>Departamento:</td><td><asp:DropDownList ID="ddlDepartamento" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlDepartamentoSeletedIndexChange" /></td></tr>
        <tr><td>Fecha (dd/mm/aaaa):</td><td><asp:TextBox ID="txtFecha" runat="server" /></td></tr>
        <tr><td>Documento:</td><td><asp:DropDownList ID="ddlDocumento" runat="server" /></td></tr>
        <tr><td>Nro de operación:</td><td><asp:TextBox ID="txtNroOperacion" runat="server" /></td></tr>
        <tr><td>Fecha de operación (dd/mm/aaaa):</td><td><asp:TextBox ID="txtFechaOperacion" runat="server" /></td></tr>
    </table>
    <asp:UpdatePanel ID="upCuentas" runat="server">
        <ContentTemplate>
            <table>
                <tr><td>Banco:</td><td><asp:DropDownList ID="ddlBanco" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlBancoSelectedIndexChange" /></td></tr>
                <tr><td>Cuenta:</td><td><asp:DropDownList ID="ddlCuenta" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlCuentaSeletedIndexChange" />
                    Moneda: <asp:Literal ID="litMoneda" runat="server" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
    <table>
        <tr><td>Estado:</td><td><asp:DropDownList ID="ddlEstado" runat="server" /></td></tr>
        <tr><td>Autorizado por:</td><td><asp:Literal ID="litAutorizador" runat="server" /></td></tr>
        <tr><td>Descripción:</td><td><asp:TextBox ID="txtDescripcion" runat="server" TextMode="MultiLine" /></td></tr>
    </table>

    <h3>Envío</h3>
    <p><asp:CheckBox ID="chkEnviar" runat="server" Text="Enviar el pedido" AutoPostBack="true" OnCheckedChanged="ChkEnviarCheckedChanged" /></p>
    <asp:Panel ID="panEnvio" runat="server" Visible="false">
        <table>
            <tr><td>Provincia:</td><td><asp:DropDownList ID="ddlProvincia" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlProvinciaSelectedIndexChanged" /></td></tr>
            <tr><td>Distrito:</td><td><asp:DropDownList ID="ddlDistrito" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlDistritoSelectedIndexChanged" /></td></tr>
            <tr><td>Dirección:</td><td><asp:TextBox ID="txtDireccion" runat="server" /></td></tr>
            <tr><td>Referencia:</td><td><asp:TextBox ID="txtReferencia" runat="server" /></td></tr>
            <tr><td>Fecha de envío (dd/mm/aaaa):</td><td><asp:TextBox ID="txtFechaEnvio" runat="server" /></td></tr>
            <tr><td>Estado del envío:</td><td><asp:DropDownList ID="ddlEstadoEnvio" runat="server" /></td></tr>
            <tr><td>Flete:</td><td><asp:Literal ID="litFlete" runat="server" /></td></tr>
        </table>
    </asp:Panel>

    <h3>Detalle</h3>
    <asp:ListView ID="lvDetalle" runat="server" InsertItemPosition="LastItem" OnItemCommand="LvDetalleItemCommand"
        OnItemCanceling="LvDetalleItemCanceling" OnItemEditing="LvDetalleItemEditing" OnItemDeleting="LvDetalleItemDeleting"
        OnItemInserting="LvDetalleItemInserting" OnItemUpdating="LvDetalleItemUpdating">
        <LayoutTemplate>
            <table border="1">
                <tr><th>Producto</th><th>Cantidad</th><th>Precio</th><th>Descuento</th><th></th></tr>
                <tr id="itemPlaceholder" runat="server" />
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><%# Eval("Producto.Nombre") %></td>
                <td><%# Eval("Cantidad") %></td>
                <td><%# Eval("Precio", "{0:N2}") %></td>
                <td><%# Eval("Descuento", "{0:N2}") %></td>
                <td><asp:Button ID="btnEditar" runat="server" CommandName="Edit" Text="Editar" />
                    <asp:Button ID="btnEliminar" runat="server" CommandName="Delete" CommandArgument='<%# Eval("IdProducto") %>' Text="Quitar" /></td>
            </tr>
        </ItemTemplate>
        <EditItemTemplate>
            <tr>
                <td><%# Eval("Producto.Nombre") %></td>
                <td><asp:TextBox ID="txtCantidad" runat="server" Text='<%# Eval("Cantidad") %>' /></td>
                <td><asp:TextBox ID="txtPrecio" runat="server" Text='<%# Eval("Precio") %>' /></td>
                <td><asp:TextBox ID="txtDescuento" runat="server" Text='<%# Eval("Descuento") %>' /></td>
                <td><asp:Button ID="btnActualizar" runat="server" CommandName="Update" CommandArgument='<%# Eval("IdProducto") %>' Text="Actualizar" />
                    <asp:Button ID="btnCancelarDetalle" runat="server" CommandName="Cancel" Text="Cancelar" /></td>
            </tr>
        </EditItemTemplate>
        <EmptyDataTemplate>
            <p>El pedido no tiene productos. <asp:Button ID="btnNuevoDetalle" runat="server" Text="Agregar productos" CausesValidation="false" /></p>
        </EmptyDataTemplate>
        <InsertItemTemplate>
            <tr>
                <td><asp:DropDownList ID="ddlProducto" runat="server" DataSourceID="ProductoODS" DataTextField="Nombre" DataValueField="IdProducto"
                    AutoPostBack="true" OnSelectedIndexChanged="DdlProductoSelectedIndexChange" /></td>
                <td><asp:TextBox ID="txtCantidad" runat="server" Text="1" /></td>
                <td><asp:TextBox ID="txtPrecio" runat="server" /></td>
                <td><asp:TextBox ID="txtDescuento" runat="server" Text="0" /></td>
                <td><asp:Button ID="btnAgregar" runat="server" CommandName="Insert" Text="Agregar" /></td>
            </tr>
        </InsertItemTemplate>
    </asp:ListView>
    <asp:ObjectDataSource ID="ProductoODS" runat="server" TypeName="ShoppingCart.Business.Logic.ProductoDepartamentoManager" SelectMethod="ListarPorIdDepartamento">
        <SelectParameters>
            <asp:ControlParameter Name="idDepartamento" ControlID="ddlDepartamento" PropertyName="SelectedValue" Type="Int32" />
        </SelectParameters>
    </asp:ObjectDataSource>

    <table>
        <tr><td>Total:</td><td><asp:Literal ID="litTotal" runat="server" /></td></tr>
        <tr><td>Envío:</td><td><asp:Literal ID="litEnvio" runat="server" /></td></tr>
        <tr><td>Total neto:</td><td><asp:Literal ID="litTotalNeto" runat="server" /></td></tr>
    </table>
    <p>
        <asp:Button ID="btnGuardar" runat="server" Text="Guardar" OnClick="BtnGuardarClick" />
        <asp:Button ID="btnCancelar" runat="server" Text="Cancelar" CausesValidation="false" OnClientClick="window.location = 'Pedidos.aspx'; return false;" />
    </p>
</asp:Content>
