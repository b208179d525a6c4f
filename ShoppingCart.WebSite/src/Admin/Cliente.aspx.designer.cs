namespace ShoppingCart.WebSite.Admin
{
    public partial class Cliente
    {
        protected global::System.Web.UI.WebControls.Literal litAccion;
        protected global::System.Web.UI.WebControls.Image imgFoto;
        protected global::System.Web.UI.WebControls.FileUpload fuFoto;
        protected global::System.Web.UI.WebControls.TextBox txtNumeroDocumento;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender tbwNumeroDocumento;
        protected global::System.Web.UI.WebControls.TextBox txtNombres;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender tbwNombres;
        protected global::System.Web.UI.WebControls.TextBox txtApellidos;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender tbwApellidos;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender tbwEmail;
        protected global::System.Web.UI.WebControls.TextBox txtRuc;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender tbwRuc;
        protected global::System.Web.UI.WebControls.TextBox txtRazonSocial;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender tbwRazonSocial;
        protected global::System.Web.UI.UpdatePanel upInfo;
        protected global::System.Web.UI.WebControls.DropDownList ddlDepartamento;
        protected global::System.Web.UI.WebControls.DropDownList ddlProvincia;
        protected global::System.Web.UI.WebControls.DropDownList ddlDistrito;
        protected global::System.Web.UI.WebControls.TextBox txtTelefono;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender tbwTelefono;
        protected global::System.Web.UI.WebControls.TextBox txtDireccion;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender tbwDireccion;
        protected global::System.Web.UI.WebControls.TextBox txtCelular;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender tbwCelular;
        protected global::System.Web.UI.WebControls.TextBox txtFechaNacimiento;
        protected global::System.Web.UI.WebControls.RadioButtonList rblSexo;
        protected global::System.Web.UI.WebControls.TextBox txtOcupacion;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender tbwOcupacion;
        protected global::System.Web.UI.WebControls.Button btnGuardar;
        protected global::System.Web.UI.WebControls.Button btnCancelar;
    }
}
