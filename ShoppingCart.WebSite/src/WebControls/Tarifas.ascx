<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Tarifas.ascx.cs" Inherits="ShoppingCart.WebSite.WebControls.Tarifas" %>
<h3>Tarifas de envío a <asp:Literal ID="litDistrito" runat="server" /></h3>
<asp:GridView ID="gvTarifas" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundField DataField="CantidadMinima" HeaderText="Desde (unidades)" />
        <asp:BoundField DataField="CantidadMaxima" HeaderText="Hasta (unidades)" />
        <asp:BoundField DataField="CostoAdicional" HeaderText="Flete" DataFormatString="{0:C}" />
    </Columns>
    <EmptyDataTemplate>No hay tarifas registradas.</EmptyDataTemplate>
</asp:GridView>
