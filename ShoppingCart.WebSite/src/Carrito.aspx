<%@ Page Title="" Language="C#" MasterPageFile="~/Default.Master" AutoEventWireup="true" CodeBehind="Carrito.aspx.cs" Inherits="ShoppingCart.WebSite.Carrito" %>
<%@ Register Src="~/WebControls/Tarifas.ascx" TagPrefix="uc" TagName="Tarifas" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Realizar pedido</h2>
    <asp:UpdatePanel ID="upRegistro" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:GridView ID="gvProductos" runat="server" AutoGenerateColumns="false" OnRowCommand="GvProductosRowCommand">
                <Columns>
                    <asp:BoundField DataField="Nombre" HeaderText="Producto" />
                    <asp:BoundField DataField="Precio" HeaderText="Precio" DataFormatString="{0:C}" />
                    <asp:TemplateField HeaderText="Cantidad">
                        <ItemTemplate>
                            <asp:TextBox ID="txtCantidad" runat="server" Columns="3" Text='<%# Eval("Cantidad") %>' />
                            <asp:LinkButton ID="lkbActualizar" runat="server" Text="Actualizar" CommandName="Actualizar" CommandArgument='<%# Eval("IdProducto") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Importe">
                        <ItemTemplate><%# ((decimal)Eval("Precio") * (int)Eval("Cantidad")).ToString("C") %></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lkbEliminar" runat="server" Text="Eliminar" CommandName="Eliminar" CommandArgument='<%# Eval("IdProducto") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
                <EmptyDataTemplate>Su carrito está vacío. <a href="Default.aspx">Elija sus productos</a>.</EmptyDataTemplate>
            </asp:GridView>
            <p>Total productos: <span id="total"><asp:Literal ID="litTotal" runat="server" /></span></p>

            <asp:UpdatePanel ID="upEnvio" runat="server">
                <ContentTemplate>
                    <h3>Envío</h3>
                    <p><asp:CheckBox ID="chkEnviar" runat="server" Text="Enviar a domicilio" AutoPostBack="true" OnCheckedChanged="ChkEnviarCheckedChanged" /></p>
                    <asp:Panel ID="panDesplegable" runat="server">
                        <table>
                            <tr><td>Provincia:</td><td><asp:DropDownList ID="ddlProvincia" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlProvinciaSelectedIndexChanged" /></td></tr>
                            <tr><td>Distrito:</td><td><asp:DropDownList ID="ddlDistrito" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlDistritoSelectedIndexChanged" /></td></tr>
                            <tr><td>Dirección:</td><td><asp:TextBox ID="txtDireccion" runat="server" Columns="50" /></td></tr>
                            <tr><td>Referencia:</td><td><asp:TextBox ID="txtReferencia" runat="server" Columns="50" /></td></tr>
                            <tr><td>Flete:</td><td><span id="flete"><asp:Literal ID="litFlete" runat="server" /></span>
                                <asp:LinkButton ID="lkbTarifas" runat="server" Text="Ver tarifas" /></td></tr>
                        </table>
                    </asp:Panel>
                    <asp:Panel ID="panTarifas" runat="server">
                        <uc:Tarifas ID="ucTarifas" runat="server" />
                        <asp:Button ID="btnCerrar" runat="server" Text="Cerrar" />
                    </asp:Panel>
                    <ajaxToolkit:ModalPopupExtender ID="mpeTarifas" runat="server" TargetControlID="lkbTarifas" PopupControlID="panTarifas" CancelControlID="btnCerrar" />
                    <p>Total a pagar: <span id="totalNeto"><asp:Literal ID="litTotalNeto" runat="server" /></span></p>
                </ContentTemplate>
            </asp:UpdatePanel>

            <asp:UpdatePanel ID="upBancoCuentas" runat="server">
                <ContentTemplate>
                    <h3>Pago</h3>
                    <table>
                        <tr><td>Cliente:</td><td><asp:Literal ID="litCliente" runat="server" /></td></tr>
                        <tr><td>Comprobante a nombre de:</td><td><asp:DropDownList ID="ddlDocumento" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlDocumentoSelectedIndexChanged" /></td></tr>
                        <tr><td>Número de <asp:Literal ID="litTipoDocumento" runat="server" Text="DNI" />:</td><td><asp:TextBox ID="txtNroDocumento" runat="server" /></td></tr>
                        <tr><td>Banco:</td><td><asp:DropDownList ID="ddlBanco" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlBancoSelectedIndexChanged" /></td></tr>
                        <tr><td>Cuenta:</td><td><asp:DropDownList ID="ddlCuenta" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlCuentaSelectedIndexChanged" />
                            <asp:Literal ID="litMoneda" runat="server" /></td></tr>
                        <tr><td>Número de operación:</td><td><asp:TextBox ID="txtNumeroOperacion" runat="server" /></td></tr>
                        <tr><td>Fecha de operación:</td><td><asp:TextBox ID="txtFechaOperacion" runat="server" /> (dd/mm/aaaa)</td></tr>
                        <tr><td>Comentarios:</td><td><asp:TextBox ID="txtComentarios" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
                    </table>
                </ContentTemplate>
            </asp:UpdatePanel>
            <p><asp:LinkButton ID="btnRegistrar" runat="server" Text="Registrar pedido" OnClick="BtnRegistrarClick" /></p>
        </ContentTemplate>
        <Triggers>
            <asp:PostBackTrigger ControlID="btnRegistrar" />
        </Triggers>
    </asp:UpdatePanel>
</asp:Content>
