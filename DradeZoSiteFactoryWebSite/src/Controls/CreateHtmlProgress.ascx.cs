using System;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.StaticHtml;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 生成静态页的进度：查询参数 workId 所指的一次生成已生成、失败的页数；未结束时每秒刷新
    /// </summary>
    public class CreateHtmlProgress : BaseUserControl
    {
        protected Localize Literal1;
        protected Label LblProgress;
        protected Localize LocBack;
        protected bool m_Running;

        protected void Page_Load(object sender, EventArgs e)
        {
            HtmlCreateProgress progress = HtmlContent.GetProgress(RequestString("workId"));
            if (progress == null)
            {
                LblProgress.Text = "没有找到这次生成任务！";
                return;
            }
            m_Running = !progress.Finished;
            LblProgress.Text = string.Format("共 {0} 个页面，已生成 {1} 个，未能生成 {2} 个。{3}", progress.Total, progress.Succeeded, progress.Failed,
                progress.Finished ? "生成完成！" : string.Empty);
        }
    }
}
