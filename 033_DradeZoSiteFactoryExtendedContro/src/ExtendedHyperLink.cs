using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 扩展的HyperLink，可在链接前后输出HTML
    /// </summary>
    [ToolboxData("<{0}:ExtendedHyperLink runat=\"server\"></{0}:ExtendedHyperLink>")]
    public class ExtendedHyperLink : HyperLink
    {
        /// <summary>
        /// 链接前输出的HTML，不编码
        /// </summary>
        [Description("链接前输出的HTML"), DefaultValue("")]
        public string BeginTag
        {
            get { return (string)ViewState["BeginTag"] ?? string.Empty; }
            set { ViewState["BeginTag"] = value; }
        }

        /// <summary>
        /// 链接后输出的HTML，不编码
        /// </summary>
        [Description("链接后输出的HTML"), DefaultValue("")]
        public string EndTag
        {
            get { return (string)ViewState["EndTag"] ?? string.Empty; }
            set { ViewState["EndTag"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(BeginTag);
            base.Render(writer);
            writer.Write(EndTag);
        }
    }
}
