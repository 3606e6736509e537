using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 内容列表中的模型图标（Images/ModelIcon 下的 Icon），IsShowLink 为 true 时（链接内容）后面加链接标记
    /// </summary>
    public class LinkImage : WebControl
    {
        /// <summary>
        /// 图标的文件名
        /// </summary>
        public string Icon
        {
            get { return ViewState["Icon"] as string ?? string.Empty; }
            set { ViewState["Icon"] = value; }
        }

        /// <summary>
        /// 是否显示链接标记
        /// </summary>
        public bool IsShowLink
        {
            get { return ViewState["IsShowLink"] is bool && (bool)ViewState["IsShowLink"]; }
            set { ViewState["IsShowLink"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Src, ResolveUrl("~/Images/ModelIcon/" + Icon));
            writer.AddAttribute(HtmlTextWriterAttribute.Alt, string.Empty);
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
            if (IsShowLink)
            {
                writer.Write("<span style=\"color:blue\">[链]</span>");
            }
        }
    }
}
