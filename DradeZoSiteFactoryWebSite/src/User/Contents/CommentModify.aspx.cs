/*
 * Lets the signed-in user edit one of their own comments, picked by the CommentID query value. On
 * first load, Page_Load fetches the comment, checks that it exists, that its UserName matches the
 * current user and that Status is false, and then fills the form. BtnSubmit_Click reloads the
 * comment, repeats the same checks, copies the edited fields onto it and saves it with
 * Comment.Update. It then links back to CommentManage.aspx, carrying over the CommentID, GeneralID
 * and NodeID values in commonlink. BtnReset_Click goes back to that list without saving.
 */
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.User.Contents
{
    /// <summary>
    /// 用户修改评论
    /// </summary>
    public partial class CommentModify : UserPage
    {
        /// <summary>
        /// 公共部分链接
        /// </summary>
        string commonlink = "CommentID=" + RequestInt32("CommentID") + "&GeneralID=" + RequestInt32("GeneralID") + "&NodeID=" + RequestInt32("NodeID");
        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Only the first request fills the controls; on postback the posted values must be
            // kept, so that BtnSubmit_Click reads the user's edits and not the stored ones.
            if (!IsPostBack)
            {
                Page.Title = Resources.DynamicPageResources.User_Contents_CommentModify_Page;
                int commentid = RequestInt32("CommentID");
                CommentInfo ci = Bll.Contents.Comment.GetCommentInfo(commentid);
                if (ci.IsNull)
                {
                    DynamicPage.WriteUserErrMsg(Resources.DynamicPageResources.User_CommentModify_ComeBack);
                }

                // The edit is refused when the stored UserName differs from the signed-in user's
                // name, or when Status is true.
                if ((ci.UserName != PEContext.Current.User.UserName) || (ci.Status))
                {
                    DynamicPage.WriteUserErrMsg(Resources.DynamicPageResources.User_CommentModify_Authentication);
                }
                // A nonzero UserId ties the comment to a member account, so that account's name
                // and email are shown as fixed rows in LblUserInfo, and the editable trUser and
                // trEmail rows are hidden.
                if (ci.UserId != 0)
                {
                    LblUserInfo.Visible = true;
                    StringBuilder sb = new StringBuilder();
                    UserInfo ui = Users.GetUserById(ci.UserId);
                    if (ui.IsNull)
                    {
                        DynamicPage.WriteUserErrMsg(Resources.DynamicPageResources.User_CommentModify_ComeBackUser);
                    }
                    // Two table rows are built, each with a label cell and then a value cell, and
                    // the markup is assigned to LblUserInfo.Text as it stands.
                    sb.Append("<tr class='tdbg'>");
                    sb.Append("<td class='tdbgleft' align='right' style='width: 150px; '>");
                    sb.Append(Resources.DynamicPageResources.User_CommentModify_User);
                    sb.Append("<td class='tdbg' align='left' >");
                    sb.Append(ui.UserName);
                    sb.Append("</td></tr>");
                    sb.Append("<tr class='tdbg'>");
                    sb.Append("<td class='tdbgleft' align='right' style='width: 150px; '>");
                    sb.Append(Resources.DynamicPageResources.User_CommentModify_Email);
                    sb.Append("<td class='tdbg' align='left' >");
                    sb.Append(ui.Email);
                    sb.Append("</td></tr>");
                    LblUserInfo.Text = sb.ToString();
                    trUser.Visible = false;
                    trEmail.Visible = false;
                }
                // ReplyUserName goes into a label, not a text box, so the submit handler never
                // writes it back.
                LblUserName.Text = ci.ReplyUserName;
                TxtEmail.Text = ci.Email;
                TxtCommentTitle.Text = ci.CommentTitle;
                TxtCommentContent.Text = ci.Content;
                ScoreControl.Score = ci.Score;

                // The box is only set here and never cleared, because a new CheckBox starts
                // unchecked.
                if (ci.IsPrivate)
                    ChkReplyIsPrivate.Checked = true;

            }


        }
        /// <summary>
        /// 确认修改
        /// </summary>
        protected void BtnSubmit_Click(object sender, System.EventArgs e)
        {
            // Page.IsValid covers the page's validators, such as ValrCommentContent on the content
            // box.
            if (Page.IsValid)
            {
                int commentid = RequestInt32("CommentID");
                // The comment is read again instead of being kept from the first load, so the
                // ownership and Status checks run against the current stored data.
                CommentInfo ci = Bll.Contents.Comment.GetCommentInfo(commentid);
                if (ci.IsNull)
                {
                    WriteErrMsg(Resources.DynamicPageResources.User_CommentModify_ComeBack);
                }

                if ((ci.UserName != PEContext.Current.User.UserName) || (ci.Status))
                {
                    DynamicPage.WriteUserErrMsg(Resources.DynamicPageResources.User_CommentModify_Authentication);
                }
                // For member comments, UserName and Email are reset from the account, so anything
                // typed in TxtEmail is ignored; comments with UserId 0 take the email from
                // TxtEmail.
                if (ci.UserId != 0)
                {
                    UserInfo ui = Users.GetUserById(ci.UserId);
                    if (ui.IsNull)
                    {
                        DynamicPage.WriteUserErrMsg(Resources.DynamicPageResources.User_CommentModify_ComeBackUser);
                    }
                    ci.UserName = ui.UserName;
                    ci.Email = ui.Email;
                }
                else
                {
                    ci.Email = TxtEmail.Text;
                }
                ci.CommentTitle = TxtCommentTitle.Text;
                ci.Content = TxtCommentContent.Text;
                ci.Score = ScoreControl.Score;

                // Both branches are needed, because the reloaded comment may already be private,
                // so an unchecked box must clear the flag.
                if (ChkReplyIsPrivate.Checked)
                {
                    ci.IsPrivate = true;
                }
                else
                {
                    ci.IsPrivate = false;
                }

                // The boolean from Update decides between a success message with a link back to
                // the list and an error message.
                if (Bll.Contents.Comment.Update(ci))
                {
                    DynamicPage.WriteUserSuccessMsg(
                        Resources.DynamicPageResources.User_CommentModify_ModifyCommentSuccess,
                        AppendUrl("CommentManage.aspx?" + commonlink));
                }
                else
                {
                    DynamicPage.WriteUserErrMsg(Resources.DynamicPageResources.User_CommentModify_ModifyCommentErr);
                }
            }
        }

        /// <summary>
        /// 取消修改
        /// </summary>
        protected void BtnReset_Click(object sender, System.EventArgs e)
        {
            // Nothing is saved; commonlink keeps the three query values so that the list page
            // reopens in the same context.
            DynamicPage.DynamicResponseRedirect("CommentManage.aspx?" + commonlink);
        }
    }
}
