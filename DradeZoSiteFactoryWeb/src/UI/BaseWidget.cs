using System.Web.UI;

namespace DradeZo.SiteFactory.Web.UI
{
    /// <summary>
    /// 工作台挂件（Controls/Widgets/挂件名/widget.ascx）的基类。挂件区（WidgetZone）按保存的挂件列表
    /// 加载挂件并设置它的编号、名称、标题和是否显示标题；挂件可以在加载时改写标题。
    /// 挂件输出在一个 id 为挂件编号的框中，显示标题时标题在内容之上。
    /// </summary>
    public class BaseWidget : BaseUserControl
    {
        /// <summary>
        /// 挂件编号
        /// </summary>
        public string WidID { get; set; }

        /// <summary>
        /// 挂件名称，也是挂件所在的文件夹名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 标题（HTML）
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 是否显示标题
        /// </summary>
        public bool ShowTitle { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, WidID);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "widget");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            if (ShowTitle)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "widget_title");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.Write(Title);
                writer.RenderEndTag();
            }
            base.Render(writer);
            writer.RenderEndTag();
        }
    }
}
