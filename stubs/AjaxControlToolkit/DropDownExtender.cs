// Stand-in for AjaxControlToolkit's DropDownExtender: a click on the target control shows the
// drop-down panel under it; a click elsewhere hides it.
using System.ComponentModel;
using System.Web.UI;

namespace AjaxControlToolkit
{
    [ToolboxData("<{0}:DropDownExtender runat=\"server\" />")]
    public class DropDownExtender : Control
    {
        [IDReferenceProperty, DefaultValue("")]
        public string TargetControlID
        {
            get { return (string)ViewState["TargetControlID"] ?? string.Empty; }
            set { ViewState["TargetControlID"] = value; }
        }

        [IDReferenceProperty, DefaultValue("")]
        public string DropDownControlID
        {
            get { return (string)ViewState["DropDownControlID"] ?? string.Empty; }
            set { ViewState["DropDownControlID"] = value; }
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            ClientScript.Register(this, "AjaxControlToolkitDropDown.init("
                + ClientScript.Quote(ClientScript.ClientIdOf(this, TargetControlID)) + ","
                + ClientScript.Quote(ClientScript.ClientIdOf(this, DropDownControlID)) + ");");
        }
    }
}
