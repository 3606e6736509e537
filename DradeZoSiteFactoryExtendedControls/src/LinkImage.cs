using System.Web.UI;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 列表中一条信息的模型图标（Images/ModelIcon 下的 Icon）；IsShowLink 时标明它是转向链接
    /// </summary>
    public class LinkImage : Control
    {
        /// <summary>
        /// 图标文件名
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// 是否为转向链接
        /// </summary>
        public bool IsShowLink { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<img src=\"" + ResolveUrl("~/Images/ModelIcon/" + Icon) + "\" alt=\"\" />");
            if (IsShowLink)
            {
                writer.Write("[链接]");
            }
        }
    }
}
