/*
 * Shows one comment with its author's profile so an administrator can answer it, and saves that
 * answer. On first load the page reads GeneralId, CommentID and Title from the request, loads the
 * comment through Comment.GetCommentInfo and fills the read-only labels. BtnSubmit_Click then
 * builds a new CommentInfo holding only the comment id and the reply fields and passes it to
 * Comment.AdministratorReply. Both the success message and BtnReset_Click lead back to
 * ContentCommontManage.aspx for the same GeneralId.
 */
using System;
using System.Web;
using System.Web.UI;

using DradeZo.Model.Contents;
using DradeZo.Contents;
using DradeZo.Common;
using DradeZo.Components;
using DradeZo.Templates;
using DradeZo.Web.UI;
using DradeZo.UserManage;
using DradeZo.Controls;
using DradeZo.Analytics;

namespace DradeZo.WebSite.CommentUI
{
    /// <summary>
    /// 信息评论回复
    /// </summary>
    public partial class CommentRestore : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                int generalID = RequestInt32("GeneralId");
                int commentID = RequestInt32("CommentID");
                string title = RequestString("Title");
                // Only GeneralId is checked; a CommentID of 0 still reaches GetCommentInfo.
                if (generalID == 0)
                {
                    AdminPage.WriteErrMsg("<li>没有找到隶属信息评论，请返回。</li>");
                }
                else
                {
                    CommentInfo cif = Comment.GetCommentInfo(commentID);
                    LblTitle.Text = HttpUtility.HtmlEncode(title);
                    // When the author has no avatar, a stock image at a fixed 80x90 size is shown
                    // instead.
                    if (!String.IsNullOrEmpty(cif.UserFace))
                    {
                        LblUserFace.Text = "<img alt='' src='" + HttpUtility.HtmlAttributeEncode(cif.UserFace) + "' width='" + HttpUtility.HtmlAttributeEncode(cif.FaceWidth.ToString()) + "' height='" + HttpUtility.HtmlAttributeEncode(cif.FaceHeight.ToString()) + "' />";
                    }
                    else
                    {
                        LblUserFace.Text = "<img alt='' src='../Images/Comment/01.gif' width='80' height='90' />";
                    }
                    LblUserName.Text = HttpUtility.HtmlEncode(cif.UserName);
                    LblPassedItems.Text = cif.PassedItems.ToString();
                    LblUserExp.Text = cif.UserExp.ToString();
                    LblUserRegTime.Text = cif.UserRegTime.ToString("yyyy-MM-dd");
                    // The user name is URL-encoded first so it is a valid query value, then
                    // attribute-encoded so it can sit inside the quoted href.
                    LblMessage.Text = "<a href='../Accessories/MessageSend.aspx?UserName=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(cif.UserName)) + "'><img alt='发送短信' src='../Images/Comment/message.gif' border='0' /></a>";
                    LblUserShow.Text = "<a href='../User/UserShow.aspx?UserId=" + cif.UserId.ToString() + "'><img alt='用户信息' src='../Images/Comment/profile.gif' border='0' /></a>";
                    LblEmail.Text = "<a href='mailto:" + HttpUtility.HtmlAttributeEncode(cif.Email) + "'><img alt='邮箱' src='../Images/Comment/email.gif' border='0' /></a>";
                    LblContent.Text = StringHelper.RemoveXss(cif.Content);
                    LblUpdateDateTime.Text = cif.UpdateDateTime.ToString("yyyy-MM-dd");
                }
                #region 没有开启积分功能
                // This check sits outside the GeneralId branch, so the experience cell is hidden
                // whenever points are disabled, even on the error path.
                if (SiteConfig.SiteOption.EnablePointMoneyExp == false)
                {
                    UserExp.Style.Add("display", "none");
                }
                #endregion
            }
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            // Only the comment id and the reply fields are filled in. The id is read from the
            // request again on the postback rather than taken from the loaded comment.
            CommentInfo c = new CommentInfo();
            c.CommentId = RequestInt32("CommentID");
            c.CommentTitle = StringHelper.RemoveXss(TxtCommentTitle.Text);
            c.Reply = StringHelper.RemoveXss(TxtCommentRestore.Text);
            // Anonymous visitors are recorded under the fixed label "匿名发表" instead of a user name.
            if (PEContext.Current.User.Identity.IsAuthenticated)
            {
                c.ReplyAdmin = PEContext.Current.User.UserName;
            }
            else
            {
                c.ReplyAdmin = "匿名发表";
            }
            c.ReplyDateTime = DateTime.Now;
            if (ChkReplyIsPrivate.Checked)
            {
                c.ReplyIsPrivate = true;
            }
            else
            {
                c.ReplyIsPrivate = false;
            }

            // On success the message links back to the management list for the same GeneralId.
            if (Comment.AdministratorReply(c))
            {
                AdminPage.WriteSuccessMsg("<li>回复指定评论成功。</li>", "ContentCommontManage.aspx?GeneralId=" + RequestInt32("GeneralId").ToString());
            }
            else
            {
                AdminPage.WriteErrMsg("<li>回复指定失败，请返回。</li>");
            }
        }

        protected void BtnReset_Click(object sender, EventArgs e)
        {
            Response.Redirect("ContentCommontManage.aspx?GeneralId=" + RequestInt32("GeneralId").ToString());
        }
    }
}
