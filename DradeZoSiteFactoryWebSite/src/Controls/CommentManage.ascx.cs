using System;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 查看内容页的评论选项卡：请求中 GeneralID 所指内容的评论（发表者、时间、审核状态、内容与回复）
    /// </summary>
    public class CommentManage : BaseUserControl
    {
        protected System.Web.UI.WebControls.Repeater RptComment;

        protected void Page_Load(object sender, EventArgs e)
        {
            RptComment.DataSource = Comment.GetList(0, int.MaxValue, RequestInt32("GeneralID"), 0);
            RptComment.DataBind();
        }
    }
}
