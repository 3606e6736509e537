using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// 站点地图导航（Web.sitemap 里当前页面的路径）。CurrentNode 换掉当前页面一节的文字，
    /// AdditionalNode 在路径末尾再加一节；两者都按 HTML 原样输出，调用方负责编码其中的用户输入。
    /// </summary>
    [ToolboxData("<{0}:ExtendedSiteMapPath ID=\"SmpNavigator\" runat=\"server\"></{0}:ExtendedSiteMapPath>")]
    public class ExtendedSiteMapPath : SiteMapPath
    {
        [DefaultValue(""), Description("替换当前节点显示的内容")]
        public string CurrentNode
        {
            get { return (string)ViewState["CurrentNode"] ?? string.Empty; }
            set { ViewState["CurrentNode"] = value; }
        }

        [DefaultValue(""), Description("附加在路径末尾的节点")]
        public string AdditionalNode
        {
            get { return (string)ViewState["AdditionalNode"] ?? string.Empty; }
            set { ViewState["AdditionalNode"] = value; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (Control item in Controls)
            {
                var nodeItem = item as SiteMapNodeItem;
                if (nodeItem != null && nodeItem.ItemType == SiteMapNodeItemType.Current && CurrentNode.Length > 0)
                {
                    writer.Write(CurrentNode);
                }
                else
                {
                    item.RenderControl(writer);
                }
            }
            if (AdditionalNode.Length > 0)
            {
                writer.Write(System.Web.HttpUtility.HtmlEncode(PathSeparator));
                writer.Write(AdditionalNode);
            }
        }
    }
}
