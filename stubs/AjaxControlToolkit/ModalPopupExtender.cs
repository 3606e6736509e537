// Stand-in for AjaxControlToolkit's ModalPopupExtender: a click on the target control shows the
// pop-up panel centred over a page-wide background; the OK and cancel controls hide it again.
// Show() and Hide() set whether the panel is shown when the page arrives.
using System.ComponentModel;
using System.Web.UI;

namespace AjaxControlToolkit
{
    [ToolboxData("<{0}:ModalPopupExtender runat=\"server\" />")]
    public class ModalPopupExtender : Control
    {
        [IDReferenceProperty, DefaultValue("")]
        public string TargetControlID
        {
            get { return (string)ViewState["TargetControlID"] ?? string.Empty; }
            set { ViewState["TargetControlID"] = value; }
        }

        [IDReferenceProperty, DefaultValue("")]
        public string PopupControlID
        {
            get { return (string)ViewState["PopupControlID"] ?? string.Empty; }
            set { ViewState["PopupControlID"] = value; }
        }

        [IDReferenceProperty, DefaultValue("")]
        public string OkControlID
        {
            get { return (string)ViewState["OkControlID"] ?? string.Empty; }
            set { ViewState["OkControlID"] = value; }
        }

        [IDReferenceProperty, DefaultValue("")]
        public string CancelControlID
        {
            get { return (string)ViewState["CancelControlID"] ?? string.Empty; }
            set { ViewState["CancelControlID"] = value; }
        }

        /// <summary>
        /// CSS class of the page-wide background behind the pop-up.
        /// </summary>
        [DefaultValue("")]
        public string BackgroundCssClass
        {
            get { return (string)ViewState["BackgroundCssClass"] ?? string.Empty; }
            set { ViewState["BackgroundCssClass"] = value; }
        }

        /// <summary>
        /// Whether the pop-up is shown when the page (or the partial update) arrives.
        /// </summary>
        private bool m_Shown;

        public void Show()
        {
            m_Shown = true;
        }

        public void Hide()
        {
            m_Shown = false;
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            ClientScript.Register(this, "AjaxControlToolkitModal.init("
                + ClientScript.Quote(ClientScript.ClientIdOf(this, TargetControlID)) + ","
                + ClientScript.Quote(ClientScript.ClientIdOf(this, PopupControlID)) + ","
                + ClientScript.Quote(ClientScript.ClientIdOf(this, OkControlID)) + ","
                + ClientScript.Quote(ClientScript.ClientIdOf(this, CancelControlID)) + ","
                + ClientScript.Quote(BackgroundCssClass) + ","
                + (m_Shown ? "true" : "false") + ");");
        }
    }
}
