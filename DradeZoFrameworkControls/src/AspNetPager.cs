using System;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// 分页导航：显示记录数、页数和首页/上一页/页码/下一页/尾页链接；点击链接回发并引发 PageChanged，
    /// 由页面设置 CurrentPageIndex 并重新绑定数据。页码从 1 开始。
    /// </summary>
    [DefaultEvent("PageChanged")]
    [ToolboxData("<{0}:AspNetPager ID=\"Pager\" runat=\"server\"></{0}:AspNetPager>")]
    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        private const int NumericButtonCount = 10;
        private static readonly object s_EventPageChanged = new object();

        public AspNetPager() : base(HtmlTextWriterTag.Div)
        {
        }

        [Description("每页显示的记录数")]
        public int PageSize
        {
            get { return (int)(ViewState["PageSize"] ?? 10); }
            set { ViewState["PageSize"] = value; }
        }

        [Description("当前页码，从 1 开始")]
        public int CurrentPageIndex
        {
            get { return (int)(ViewState["CurrentPageIndex"] ?? 1); }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        [Description("记录总数")]
        public int RecordCount
        {
            get { return (int)(ViewState["RecordCount"] ?? 0); }
            set { ViewState["RecordCount"] = value; }
        }

        /// <summary>
        /// 总页数，至少为 1
        /// </summary>
        public int PageCount
        {
            get
            {
                int size = PageSize > 0 ? PageSize : 1;
                return Math.Max(1, (RecordCount + size - 1) / size);
            }
        }

        public event PageChangedEventHandler PageChanged
        {
            add { Events.AddHandler(s_EventPageChanged, value); }
            remove { Events.RemoveHandler(s_EventPageChanged, value); }
        }

        protected virtual void OnPageChanged(PageChangedEventArgs e)
        {
            var handler = (PageChangedEventHandler)Events[s_EventPageChanged];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            int page;
            if (int.TryParse(eventArgument, NumberStyles.Integer, CultureInfo.InvariantCulture, out page))
            {
                OnPageChanged(new PageChangedEventArgs(Math.Max(1, Math.Min(page, PageCount))));
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int pageCount = PageCount;
            int current = Math.Max(1, Math.Min(CurrentPageIndex, pageCount));
            writer.Write("共 {0} 条记录，第 {1}/{2} 页，每页 {3} 条&nbsp;&nbsp;", RecordCount, current, pageCount, PageSize);
            RenderLink(writer, 1, "首页", current > 1);
            RenderLink(writer, current - 1, "上一页", current > 1);
            int first = Math.Max(1, current - NumericButtonCount / 2);
            int last = Math.Min(pageCount, first + NumericButtonCount - 1);
            for (int i = first; i <= last; i++)
            {
                RenderLink(writer, i, i.ToString(CultureInfo.InvariantCulture), i != current);
            }
            RenderLink(writer, current + 1, "下一页", current < pageCount);
            RenderLink(writer, pageCount, "尾页", current < pageCount);
        }

        private void RenderLink(HtmlTextWriter writer, int page, string text, bool enabled)
        {
            if (enabled && Enabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, page.ToString(CultureInfo.InvariantCulture)));
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(text);
                writer.RenderEndTag();
            }
            else
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.Write(text);
                writer.RenderEndTag();
            }
            writer.Write("&nbsp;");
        }
    }
}
