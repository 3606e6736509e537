using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 扩展的Literal：文字可按HtmlEncode编码输出，BeginTag原样输出在文字之前
    /// </summary>
    [ToolboxData("<{0}:ExtendedLiteral runat=\"server\"></{0}:ExtendedLiteral>")]
    public class ExtendedLiteral : Literal
    {
        /// <summary>
        /// 文字前原样输出的HTML
        /// </summary>
        [Description("文字前输出的HTML"), DefaultValue("")]
        public string BeginTag
        {
            get { return (string)ViewState["BeginTag"] ?? string.Empty; }
            set { ViewState["BeginTag"] = value; }
        }

        /// <summary>
        /// 是否对文字进行HTML编码
        /// </summary>
        [Description("是否对文字进行HTML编码"), DefaultValue(false)]
        public bool HtmlEncode
        {
            get { return ViewState["HtmlEncode"] != null && (bool)ViewState["HtmlEncode"]; }
            set { ViewState["HtmlEncode"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(BeginTag);
            writer.Write(HtmlEncode ? HttpUtility.HtmlEncode(Text) : Text);
        }
    }
}
