// Stand-in for AjaxControlToolkit's TabPanel: one tab of a TabContainer, its header text and content.
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    [ParseChildren(true), PersistChildren(false)]
    [ToolboxData("<{0}:TabPanel runat=\"server\"></{0}:TabPanel>")]
    public class TabPanel : WebControl
    {
        private ITemplate m_ContentTemplate;

        /// <summary>
        /// Text of the tab's header.
        /// </summary>
        [DefaultValue("")]
        public string HeaderText
        {
            get { return (string)ViewState["HeaderText"] ?? string.Empty; }
            set { ViewState["HeaderText"] = value; }
        }

        /// <summary>
        /// The tab's content; its controls are the page's own (one instance).
        /// </summary>
        [Browsable(false), PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single)]
        public ITemplate ContentTemplate
        {
            get { return m_ContentTemplate; }
            set { m_ContentTemplate = value; }
        }

        protected override void OnInit(System.EventArgs e)
        {
            base.OnInit(e);
            if (m_ContentTemplate != null)
            {
                m_ContentTemplate.InstantiateIn(this);
            }
        }

        internal void RenderPanel(HtmlTextWriter writer, int index, bool active)
        {
            if (!Visible)
            {
                return;
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, ("ajax__tab_panel " + CssClass).Trim());
            writer.AddAttribute("data-tab", index.ToString());
            if (!active)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            RenderChildren(writer);
            writer.RenderEndTag();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Rendered by its TabContainer through RenderPanel.
        }
    }
}
