<%@ Page Title="" Language="C#" MasterPageFile="~/Default.Master" AutoEventWireup="true" CodeBehind="Compras.aspx.cs" Inherits="ShoppingCart.WebSite.Cliente.Compras" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
</asp:Content>
<asp:Content ID="Content3" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Mis compras</h2>
    <asp:UpdatePanel ID="upPedido" runat="server">
        <ContentTemplate>
            <asp:GridView ID="gvPedidos" runat="server" AutoGenerateColumns="false" OnSelectedIndexChanged="GvPedidosSelectedIndexChanged"
                EmptyDataText="Aún no tiene compras confirmadas.">
                <SelectedRowStyle Font-Bold="true" />
                <Columns>
                    <asp:CommandField ShowSelectButton="true" SelectText="Ver" />
                    <asp:BoundField DataField="IdPedido" HeaderText="Código" />
                    <asp:BoundField DataField="Fecha" HeaderText="Fecha" DataFormatString="{0:dd/MM/yyyy}" />
                    <asp:BoundField DataField="NombreDocumento" HeaderText="Comprobante" />
                    <asp:BoundField DataField="NroOperacion" HeaderText="Nro. Operación" />
                    <asp:BoundField DataField="NombreEstado" HeaderText="Estado" />
                </Columns>
            </asp:GridView>
            <asp:Panel ID="panDetalle" runat="server">
                <h3>Detalle del Pedido (<span id="documento"><asp:Literal ID="litDocumento" runat="server" /></span>)</h3>
                <asp:GridView ID="gvDetalle" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:BoundField DataField="IdProducto" HeaderText="Código" />
                        <asp:TemplateField HeaderText="Producto">
                            <ItemTemplate><%# Eval("Producto.Nombre") %></ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="Cantidad" HeaderText="Cantidad" />
                        <asp:BoundField DataField="Precio" HeaderText="Precio" DataFormatString="{0:C}" />
                        <asp:TemplateField HeaderText="Subtotal">
                            <ItemTemplate><%# ((int)Eval("Cantidad") * (decimal)Eval("Precio")).ToString("C") %></ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
                <asp:Panel ID="panEnvio" runat="server">
                    <h3>Envío a Domicilio</h3>
                    <table>
                        <tr><td>Provincia:</td><td><asp:TextBox ID="txtProvincia" runat="server" ReadOnly="true" /></td></tr>
                        <tr><td>Distrito:</td><td><asp:TextBox ID="txtDistrito" runat="server" ReadOnly="true" /></td></tr>
                        <tr><td>Dirección:</td><td><asp:TextBox ID="txtDireccion" runat="server" ReadOnly="true" /></td></tr>
                        <tr><td>Referencias:</td><td><asp:TextBox ID="txtReferencias" runat="server" ReadOnly="true" /></td></tr>
                        <tr><td>Fecha de Envío:</td><td><asp:TextBox ID="txtFechaEnvio" runat="server" ReadOnly="true" /></td></tr>
                        <tr><td>Estado del Envío:</td><td><asp:TextBox ID="txtEstado" runat="server" ReadOnly="true" /></td></tr>
                        <tr><td>Flete:</td><td><asp:TextBox ID="txtFlete" runat="server" ReadOnly="true" Width="300" /></td></tr>
                    </table>
                </asp:Panel>
                <table>
                    <tr><td>Total:</td><td><span id="total"><asp:Literal ID="litTotal" runat="server" /></span></td></tr>
                    <tr><td>Envío:</td><td><span id="envio"><asp:Literal ID="litEnvio" runat="server" /></span></td></tr>
                    <tr><td><strong>Total Neto:</strong></td><td><strong id="totalNeto"><asp:Literal ID="litTotalNeto" runat="server" /></strong></td></tr>
                </table>
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
