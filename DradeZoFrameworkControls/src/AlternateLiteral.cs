using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// 添加和修改共用一个页面时的标题：请求的 Action 为 Modify 且设了 AlternateText 时显示它，否则显示 Text。
    /// </summary>
    [ToolboxData("<{0}:AlternateLiteral ID=\"Altr\" runat=\"server\"></{0}:AlternateLiteral>")]
    public class AlternateLiteral : Literal
    {
        [Description("修改时显示的文字")]
        public string AlternateText
        {
            get { return (string)ViewState["AlternateText"] ?? string.Empty; }
            set { ViewState["AlternateText"] = value; }
        }

        /// <summary>
        /// 当前请求是否为修改（Action=Modify，不分大小写）
        /// </summary>
        internal static bool IsModify
        {
            get
            {
                HttpContext context = HttpContext.Current;
                return context != null && string.Equals(context.Request.QueryString["Action"], "Modify", System.StringComparison.OrdinalIgnoreCase);
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (IsModify && AlternateText.Length > 0)
            {
                Text = AlternateText;
            }
            base.Render(writer);
        }
    }
}
