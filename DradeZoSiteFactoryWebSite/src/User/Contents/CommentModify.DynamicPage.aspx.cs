/*
 * Lets the signed-in user edit one of their own comments, picked by CommentID in the query string.
 * On first load the comment is fetched, checked against the current user name and its Status flag,
 * and copied into the form. For a comment tied to an account, the author's name and email are
 * shown as encoded table rows in place of the editable fields. On submit the same checks run on a
 * fresh copy before the form values are saved. Success and reset both lead back to the comment
 * list with the same query parameters.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AD;
using DradeZo.SiteFactory.Bll.Collection;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.Survey;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.WebSite.User.Contents
{
    public partial class CommentModify : DynamicPage
    {
        /// <summary>
        /// Built when the page object is created, from the three query values, so the return link
        /// carries the same comment, item and node IDs that opened this page.
        /// </summary>
        string commonlink = "CommentID=" + RequestInt32("CommentID") + "&GeneralID=" + RequestInt32("GeneralID") + "&NodeID=" + RequestInt32("NodeID");

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e) 
        {
            // Filling the form only on the first request keeps the user's edits from being
            // overwritten by stored values when the form posts back.
            if (!IsPostBack) 
            {
                Page.Title = GetGlobalDynamicPage("User_Contents_CommentModify_Page");

                //获取参数，基本判断
                int CommentID = RequestInt32("CommentID");

                CommentInfo commentInfo = Comment.GetCommentInfo(CommentID);
                if (commentInfo.IsNull)
                {
                    WriteUserErrMsg(GetGlobalDynamicPage("User_CommentModify_ComeBack"));
                }
                // Editing is allowed only for the comment's own author and only while Status is
                // false; failing either condition reports the authentication message.
                if (commentInfo.UserName != PEContext.Current.User.UserName || commentInfo.Status == true)
                {
                    WriteUserErrMsg(GetGlobalDynamicPage("User_CommentModify_Authentication"));
                }

                //注册用户信息读取
                if (commentInfo.UserId != 0)
                {
                    LblUserInfo.Visible = true;
                    StringBuilder sUserInfo = new StringBuilder();
                    UserInfo user = Users.GetUserById(commentInfo.UserId);
                    if (user.IsNull)
                    {
                        WriteUserErrMsg(GetGlobalDynamicPage("User_CommentModify_ComeBackUser"));
                    }

                    sUserInfo.Append("<tr class='tdbg'>");
                    sUserInfo.Append("<td class='tdbgleft' align='right' style='width: 150px; '>");
                    sUserInfo.Append(GetGlobalDynamicPage("User_CommentModify_User"));
                    sUserInfo.Append("<td class='tdbg' align='left' >");
                    // Name and email are HTML-encoded because they are concatenated into markup
                    // that is assigned to a label's Text.
                    sUserInfo.Append(HttpUtility.HtmlEncode(user.UserName));
                    sUserInfo.Append("</td></tr>");

                    sUserInfo.Append("<tr class='tdbg'>");
                    sUserInfo.Append("<td class='tdbgleft' align='right' style='width: 150px; '>");
                    sUserInfo.Append(GetGlobalDynamicPage("User_CommentModify_Email"));
                    sUserInfo.Append("<td class='tdbg' align='left' >");
                    sUserInfo.Append(HttpUtility.HtmlEncode(user.Email));
                    sUserInfo.Append("</td></tr>");
                    LblUserInfo.Text = sUserInfo.ToString();
                    // The editable name and email rows are hidden because the account rows built
                    // above replace them.
                    trUser.Visible = false;
                    trEmail.Visible = false;
                }
                
                LblUserName.Text = HttpUtility.HtmlEncode(commentInfo.ReplyUserName);
                TxtEmail.Text = commentInfo.Email;
                TxtCommentTitle.Text = commentInfo.CommentTitle;
                TxtCommentContent.Text = commentInfo.Content;
                ScoreControl.Score = commentInfo.Score;
                if(commentInfo.IsPrivate)
                {
                    ChkReplyIsPrivate.Checked = true;
                }
            }
        }
        #endregion

        #region BtnSubmit_Click
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                // The comment is loaded again and the checks repeated because a postback cannot
                // rely on the checks made when the form was first shown.
                int CommentID = RequestInt32("CommentID");
                CommentInfo commentInfo = Comment.GetCommentInfo(CommentID);
                
                if (commentInfo.IsNull)
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_CommentModify_ComeBack"));
                }
                if (commentInfo.UserName != PEContext.Current.User.UserName || commentInfo.Status == true)
                {
                    WriteUserErrMsg(GetGlobalDynamicPage("User_CommentModify_Authentication"));
                }
                // For account-linked comments, name and email are copied from the account, so
                // TxtEmail is ignored; only comments without an account take their email from the
                // form.
                if (commentInfo.UserId != 0)
                {
                    UserInfo user = Users.GetUserById(commentInfo.UserId);
                    if (user.IsNull)
                    {
                        WriteUserErrMsg(GetGlobalDynamicPage("User_CommentModify_ComeBackUser"));
                    }
                    commentInfo.UserName = user.UserName;
                    commentInfo.Email = user.Email;
                }
                else
                {
                    commentInfo.Email = TxtEmail.Text;
                }
                commentInfo.CommentTitle = TxtCommentTitle.Text;
                commentInfo.Content = TxtCommentContent.Text;
                commentInfo.Score = ScoreControl.Score;

                // IsPrivate is set in both branches, so clearing the box makes a private comment
                // public again.
                if (ChkReplyIsPrivate.Checked)
                {
                    commentInfo.IsPrivate = true;
                }
                else
                {
                    commentInfo.IsPrivate = false;
                }

                // The boolean result of Comment.Update picks between the success message, which
                // links back to CommentManage.aspx, and the failure message.
                if (Comment.Update(commentInfo))
                {
                    WriteUserSuccessMsg(GetGlobalDynamicPage("User_CommentModify_ModifyCommentSuccess"),
                       AppendUrl("CommentManage.aspx?" + commonlink));
                }
                else
                {
                    WriteUserErrMsg(GetGlobalDynamicPage("User_CommentModify_ModifyCommentErr"));
                }
            }
        }
        #endregion

        #region BtnReset_Click
        protected void BtnReset_Click(object sender, EventArgs e)
        {
            // Leaves without saving and returns to the list with the same parameters.
            ResponseRedirect(AppendUrl("CommentManage.aspx?" + commonlink));
        }
        #endregion

    }

}
