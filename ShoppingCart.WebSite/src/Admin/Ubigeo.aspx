<%@ Page Title="" Language="C#" MasterPageFile="~/Admin/MainSite.Master" AutoEventWireup="true" CodeBehind="Ubigeo.aspx.cs" Inherits="ShoppingCart.WebSite.Admin.Ubigeo" %>
<asp:Content ContentPlaceHolderID="cpContent" runat="server">
    <h2>Ubigeo</h2>
    <p>Marque los departamentos, provincias y distritos habilitados para la venta y pulse Guardar en cada lista.</p>
    <asp:UpdatePanel ID="upnActualizar" runat="server">
        <ContentTemplate>
            <h3>Departamentos</h3>
            <p><asp:Literal ID="litMensaje1" runat="server" /></p>
            <asp:GridView ID="gvDepartamentos" runat="server" AutoGenerateColumns="false" OnSelectedIndexChanged="GvDepartamentosSelectedIndexChanged" EmptyDataText="No hay departamentos.">
                <Columns>
                    <asp:CommandField ShowSelectButton="true" SelectText="Ver provincias" />
                    <asp:BoundField DataField="IdDepartamento" HeaderText="Código" />
                    <asp:BoundField DataField="Nombre" HeaderText="Departamento" />
                    <asp:TemplateField HeaderText="Habilitado">
                        <ItemTemplate><asp:CheckBox ID="ckbEstado" runat="server" Checked='<%# Eval("Estado") %>' /></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <p><asp:Button ID="btnGuardarDepartamentos" runat="server" Text="Guardar departamentos" OnClick="BtnGuardarDepartamentosClick" /></p>

            <h3>Provincias</h3>
            <p><asp:Literal ID="litMensaje2" runat="server" /></p>
            <asp:GridView ID="gvProvincias" runat="server" AutoGenerateColumns="false" OnSelectedIndexChanged="GvProvinciasSelectedIndexChanged" EmptyDataText="No hay provincias.">
                <Columns>
                    <asp:CommandField ShowSelectButton="true" SelectText="Ver distritos" />
                    <asp:BoundField DataField="IdProvincia" HeaderText="Código" />
                    <asp:BoundField DataField="Nombre" HeaderText="Provincia" />
                    <asp:TemplateField HeaderText="Habilitada">
                        <ItemTemplate><asp:CheckBox ID="ckbEstado" runat="server" Checked='<%# Eval("Estado") %>' /></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <p><asp:Button ID="btnGuardarProvincias" runat="server" Text="Guardar provincias" OnClick="BtnGuardarProvinciasClick" /></p>

            <h3>Distritos</h3>
            <p><asp:Literal ID="litMensaje3" runat="server" /></p>
            <asp:GridView ID="gvDistritos" runat="server" AutoGenerateColumns="false" EmptyDataText="No hay distritos.">
                <Columns>
                    <asp:BoundField DataField="IdDistrito" HeaderText="Código" />
                    <asp:BoundField DataField="Nombre" HeaderText="Distrito" />
                    <asp:TemplateField HeaderText="Habilitado">
                        <ItemTemplate><asp:CheckBox ID="ckbEstado" runat="server" Checked='<%# Eval("Estado") %>' /></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <p><asp:Button ID="btnGuardarDistrtitos" runat="server" Text="Guardar distritos" OnClick="BtnGuardarDistritosClick" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
