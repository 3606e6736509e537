using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 扩展的Label，可在文字前后输出HTML
    /// </summary>
    [ToolboxData("<{0}:ExtendedLabel runat=\"server\"></{0}:ExtendedLabel>")]
    public class ExtendedLabel : Label
    {
        /// <summary>
        /// 文字前输出的HTML，不编码
        /// </summary>
        [Description("文字前输出的HTML"), DefaultValue("")]
        public string BeginTag
        {
            get { return (string)ViewState["BeginTag"] ?? string.Empty; }
            set { ViewState["BeginTag"] = value; }
        }

        /// <summary>
        /// 文字后输出的HTML，不编码
        /// </summary>
        [Description("文字后输出的HTML"), DefaultValue("")]
        public string EndTag
        {
            get { return (string)ViewState["EndTag"] ?? string.Empty; }
            set { ViewState["EndTag"] = value; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write(BeginTag);
            base.RenderContents(writer);
            writer.Write(EndTag);
        }
    }
}
