// Stand-in for the three extenders of AjaxControlToolkit that the site's pages declare (NuGet
// does not serve the toolkit): each one finds its target control in its naming container and
// gives it the plain HTML and script behaviour of the real extender, with only the properties
// the markup sets.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public abstract class ExtenderControlBase : Control
    {
        public string TargetControlID { get; set; }

        protected IAttributeAccessor Buscar(string id)
        {
            return (IAttributeAccessor)NamingContainer.FindControl(id);
        }
    }

    /// <summary>
    /// Shows WatermarkText in the target text box while it is empty.
    /// </summary>
    public class TextBoxWatermarkExtender : ExtenderControlBase
    {
        public string WatermarkText { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            Buscar(TargetControlID).SetAttribute("placeholder", WatermarkText);
        }
    }

    /// <summary>
    /// Lets the target take only what Mask allows, one mask character a position: 9 a digit,
    /// L a letter, $ a letter or a space, C or ? any character.
    /// </summary>
    public class MaskedEditExtender : ExtenderControlBase
    {
        public string Mask { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            var target = Buscar(TargetControlID);
            target.SetAttribute("maxlength", Mask.Length.ToString());
            target.SetAttribute("oninput",
                "var m='" + Mask + "',v='',c,k,i;for(i=0;i<this.value.length&&v.length<m.length;i++){c=this.value.charAt(i);k=m.charAt(v.length);" +
                "if(k=='9'?/[0-9]/.test(c):k=='L'?/[A-Za-z\\u00C0-\\u017F]/.test(c):k=='$'?/[A-Za-z\\u00C0-\\u017F ]/.test(c):true)v+=c;}if(v!=this.value)this.value=v;");
        }
    }

    /// <summary>
    /// Keeps the PopupControlID panel hidden; the target control opens it over the page and the
    /// CancelControlID control closes it.
    /// </summary>
    public class ModalPopupExtender : ExtenderControlBase
    {
        public string PopupControlID { get; set; }
        public string CancelControlID { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            var panel = Buscar(PopupControlID);
            var popup = ((Control)panel).ClientID;
            panel.SetAttribute("style", "display:none;position:fixed;top:10%;left:25%;z-index:1000;background:#fff;border:1px solid #999;padding:10px;");
            Buscar(TargetControlID).SetAttribute("onclick", "document.getElementById('" + popup + "').style.display='block';return false;");
            if (!string.IsNullOrEmpty(CancelControlID))
                Buscar(CancelControlID).SetAttribute("onclick", "document.getElementById('" + popup + "').style.display='none';return false;");
        }
    }
}
