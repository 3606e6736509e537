// Stand-in for AjaxControlToolkit's TabContainer: tabs whose panels switch in the browser; the
// active tab is posted back in a hidden field.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    [ParseChildren(false), PersistChildren(true)]
    [ToolboxData("<{0}:TabContainer runat=\"server\"></{0}:TabContainer>")]
    public class TabContainer : WebControl, IPostBackDataHandler
    {
        public TabContainer() : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>
        /// Index of the shown tab among the container's tab panels.
        /// </summary>
        [DefaultValue(0)]
        public int ActiveTabIndex
        {
            get { return ViewState["ActiveTabIndex"] == null ? 0 : (int)ViewState["ActiveTabIndex"]; }
            set { ViewState["ActiveTabIndex"] = value; }
        }

        /// <summary>
        /// The tab panels among the child controls, in markup order.
        /// </summary>
        public IList<TabPanel> Tabs
        {
            get
            {
                var tabs = new List<TabPanel>();
                foreach (Control c in Controls)
                {
                    if (c is TabPanel)
                    {
                        tabs.Add((TabPanel)c);
                    }
                }
                return tabs;
            }
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            Page.RegisterRequiresPostBack(this);
            ClientScript.Register(this, "AjaxControlToolkitTabs.init(" + ClientScript.Quote(ClientID) + ");");
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, ("ajax__tab_container " + CssClass).Trim());
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            IList<TabPanel> tabs = Tabs;
            int active = ActiveTabIndex;
            if (active < 0 || active >= tabs.Count || !tabs[active].Visible)
            {
                active = tabs.Count;
                for (int i = 0; i < tabs.Count; i++)
                {
                    if (tabs[i].Visible)
                    {
                        active = i;
                        break;
                    }
                }
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "ajax__tab_header");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            for (int i = 0; i < tabs.Count; i++)
            {
                if (!tabs[i].Visible)
                {
                    continue;
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Class, i == active ? "ajax__tab_tab ajax__tab_active" : "ajax__tab_tab");
                writer.AddAttribute("data-tab", i.ToString());
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(HttpUtility.HtmlEncode(tabs[i].HeaderText));
                writer.RenderEndTag();
            }
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "ajax__tab_body");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            for (int i = 0; i < tabs.Count; i++)
            {
                tabs[i].RenderPanel(writer, i, i == active);
            }
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_ActiveTabIndex");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, active.ToString());
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            int index;
            if (int.TryParse(postCollection[postDataKey], out index))
            {
                ActiveTabIndex = index;
            }
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }
    }
}
