/*
 * Shows a support question and its replies to a member of an allowed user group, lets the asker
 * reply while the question is open, and lets it be marked solved. Page_Load, on first load only,
 * checks the group list in Question.Config, the ID query value and who may see the question, then
 * InitControls fills the labels and decides which buttons and panels show. RptReply_ItemDataBound
 * formats each reply, using the hidden creator field and m_IsSolved that the first load sets.
 * BtnReply_Click and BtnSolved_Click each store a new reply whose id is the largest reply id plus
 * one.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.WebSite.Controls;

namespace DradeZo.SiteFactory.WebSite.User.Crm
{
    public partial class ReplyQuestion : DynamicPage
    {
         /// <summary>
         /// True only when the first, non-postback load found the question solved, and it hides the
         /// reply image on each repeater row. A new page instance serves each request and only that
         /// first load sets this field, so it stays false during postbacks.
         /// </summary>
         bool m_IsSolved;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The access checks and control setup run only on first load; postbacks go straight to
            // the button and repeater handlers.
            if (!Page.IsPostBack)
            {
                Page.Title = BasePage.GetGlobalDynamicPage("User_Crm_ReplyQuestion_Page");//Gets the dynamic page by key .

                XmlDocument doc = new XmlDocument();
                doc.Load(Server.MapPath("~/Config/Question.Config"));

                // The allowed groups are the Text attribute of the first Item element under
                // Config/GroupAllowQuestion, read as a comma-separated id list; a missing node, or
                // one with no child nodes, leaves IsAllowGroup false.
                XmlNode GroupAllowQuestion = doc.SelectSingleNode("Config/GroupAllowQuestion");
                bool IsAllowGroup = false;
                if (GroupAllowQuestion != null && GroupAllowQuestion.HasChildNodes)
                {
                    string GroupIdstr = GroupAllowQuestion["Item"].Attributes["Text"].Value;
                    string[] strGroupId = GroupIdstr.Split(',');

                    int mygroupId = PEContext.Current.User.UserInfo.GroupId;
                    // Example: with Text "2,5" and a user in group 5, the second entry matches and
                    // the loop stops there.
                    foreach (string strGid in strGroupId)
                    {
                        if (mygroupId == DataConverter.CLng(strGid))
                        {
                            IsAllowGroup = true;
                            break;
                        }
                    }
                }
                if (!IsAllowGroup)
                {
                    this.WriteErrMsg(BasePage.GetGlobalDynamicPage("User_ReplyQuestion_ErrPurview"), "../Default.aspx");
                }
                // A missing or non-positive ID query value sends the user back to
                // MyQuestions.aspx.
                if (BasePage.RequestInt32("ID") <= 0)
                {
                    this.WriteErrMsg(BasePage.GetGlobalDynamicPage("User_ReplyQuestion_ErrQuestion"), BasePage.AppendUrl("MyQuestions.aspx"));
                    return;
                }

                QuestionInfo info = Bll.Crm.Question.GetQuestionById(BasePage.RequestInt32("ID"));
                if (info.IsNull )
                {
                    this.WriteErrMsg(BasePage.GetGlobalDynamicPage("User_RepliyQuestion_ErrInexistence"), BasePage.AppendUrl("MyQuestions.aspx"));
                    return;
                }
                // Ownership is a case-insensitive match between the stored creator name and the
                // current user name.
                bool IsMyQuestion = (string.Compare(info.QuestionCreator, PEContext.Current.User.UserName, true) == 0);

                // An open question may be viewed only by its creator; a solved one by anyone if it
                // is public, otherwise again only by its creator.
                if (!info.IsSolved)
                {
                    if (!IsMyQuestion)
                    {
                        this.WriteErrMsg(BasePage.GetGlobalDynamicPage("User_RepliyQuestion_ErrOtherQuestion"), BasePage.AppendUrl("MyQuestions.aspx"));

                    }
                }
                else
                {
                    if (!info.IsPublic && !IsMyQuestion)
                    {
                        this.WriteErrMsg(BasePage.GetGlobalCacheString("User_ReplyQuestion_ErrNoPublic"), BasePage.AppendUrl("MyQuestions.aspx"));
                    }
                    // This is the only place m_IsSolved is set, so it is true only for solved
                    // questions.
                    m_IsSolved = info.IsSolved;
                }
                InitControls(info);
            }
        }

        /// <summary>
        /// Fills the read-only question fields and switches the page between open and solved. An
        /// open question shows the reply panel and reply image; a solved one shows BtnCancle2 and
        /// hides the solve and edit buttons.
        /// </summary>
        private void InitControls(QuestionInfo info)
        {
            Lbl_IP.Text = info.IP;
            LblAntiVirus.Text = info.AntiVirus;
            LblCreateTime.Text = info.QuestionCreateTime.ToString("yyyy-MM-dd HH:mm:ss");
            LblDBType.Text = info.ProductDBType;
            LblErrorCode.Text = info.ErrorCode;
            LblQuestionType.Text = info.TypeName;
            LblFireWall.Text = info.FireWall;
            LblQuestionContent.Text = info.QuestionContent;
            LblProblemTips.Text = info.ErrorText;
            LnkCreator.Text = info.QuestionCreator;
            // The creator is kept in a hidden field so reply rows can still be compared with it
            // after a postback, when Page_Load skips this setup.
            HdnQuestionCreator.Value = info.QuestionCreator;
            LblProductVersion.Text = info.ProductVersion;
            LblStatus.Text = info.IsSolved ? BasePage.GetGlobalDynamicPage("User_RepliyQuestion_Resolve") : BasePage.GetGlobalDynamicPage("User_RepliyQuestion_NoResolve");
            ImgReply2.Visible = !info.IsSolved;

            LblSystemType.Text = info.SystemType;
            LblTitle.Text = info.QuestionTitle;
            // The URL goes into the anchor as it is and opens in a new window; an empty URL leaves
            // the label blank.
            LblUrl.Text = !string.IsNullOrEmpty(info.Url) ? "<a href='" + info.Url + "' target='_blank'>" + info.Url + "</a>" : "";
            BtnCancle2.Visible = info.IsSolved;
            PnlReplyContent.Visible = !info.IsSolved;
            if (info.IsSolved)
            {
                BtnSolved.Visible = false;
                IbtnEditUserQuestion.Visible = false;
            }
            else
            {
                // For an open question, the solve button shows only when Reply.HasOtherReplyer
                // returns false for this question id.
                BtnSolved.Visible = !Reply.HasOtherReplyer(info.Id);
            }
        }

        protected void IbtnEditUserProblem_Click(object sender, ImageClickEventArgs e)
        {
            // Passes the ID query value through unchanged to the edit page in Modify mode.
            BasePage.ResponseRedirect("Question.aspx?Action=Modify&ID=" + BasePage.RequestString("ID"));
        }
        protected void RptReply_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Other row types, such as header and footer, carry no ReplyInfo, so only data rows
            // are formatted.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                ReplyInfo replyInfo = (ReplyInfo)e.Item.DataItem;
                if (!replyInfo.IsNull)
                {
                    Label LblTitle = (Label)e.Item.FindControl("LtrReplyTitle");
                    // A reply whose author matches the question creator, ignoring case, uses the
                    // user title template; all others use the admin template. Both templates get
                    // {$ReplyCreator} and {$ReplyTime} filled in.
                    if (string.Compare(replyInfo.ReplyCreator, HdnQuestionCreator.Value, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        LblTitle.Text = BasePage.GetGlobalDynamicPage("User_RepliyQuestion_ReplyUser").Replace("{$ReplyCreator}", replyInfo.ReplyCreator).Replace("{$ReplyTime}", replyInfo.ReplyTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    else
                    {
                        LblTitle.Text = BasePage.GetGlobalDynamicPage("User_RepliyQuestion_ReplyAdmin").Replace("{$ReplyCreator}", replyInfo.ReplyCreator).Replace("{$ReplyTime}", replyInfo.ReplyTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    Label LblContent = (Label)e.Item.FindControl("ReplyContentLabel");
                    LblContent.Text = replyInfo.ReplyContent;

                    Image ImgReply = (Image)e.Item.FindControl("ImgReply");
                    ImgReply.Visible = !m_IsSolved;

                }
            }
        }
        protected void BtnReply_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                bool IsSucceed = false;
                ReplyInfo info = new ReplyInfo();
                // The id is the largest stored reply id plus one.
                info.Id = Reply.GetMaxId() + 1;
                info.QuestionId = BasePage.RequestInt32("ID");
                info.ReplyCreator = PEContext.Current.User.UserName;
                info.ReplyTime = DateTime.Now;
                // The two known image attributes lose their "on" prefix before
                // StringHelper.RemoveXss runs and get it back afterwards, so they pass that call
                // in renamed form. For example, onload="resizepic(this)" becomes
                // load="resizepic(this)" and is then restored.
                string content = TxtQuestionContent.Value.Replace("onmousewheel=\"return bbimg(this)\"", "mousewheel=\"return bbimg(this)\"");
                content = content.Replace("onload=\"resizepic(this)\"", "load=\"resizepic(this)\"");


                info.ReplyContent = StringHelper.RemoveXss(content);
                info.ReplyContent = info.ReplyContent.Replace("mousewheel=\"return bbimg(this)\"", "onmousewheel=\"return bbimg(this)\"");
                info.ReplyContent = info.ReplyContent.Replace("load=\"resizepic(this)\"", "onload=\"resizepic(this)\"");
                if (Reply.Add(info))
                {
                    // Both question updates run only after the reply is stored. IsSucceed keeps
                    // only the second result, so the outcome of the first call does not change
                    // which message is shown.
                    IsSucceed = Bll.Crm.Question.UpdateCreateTime(info.ReplyTime, info.QuestionId);
                     IsSucceed = Bll.Crm.Question.Update(info.QuestionId, PEContext.Current.User.UserName, info.ReplyTime);
                }

                if (IsSucceed)
                {
                    // On success the question is reloaded so the status and buttons match its new
                    // state. The repeater is rebound to show the new reply, and the editor is
                    // cleared.
                    InitControls(Bll.Crm.Question.GetQuestionById(BasePage.RequestInt32("ID")));
                    RptReply.DataBind();
                    TxtQuestionContent.Value = string.Empty;
                }
                else
                {
                    WriteErrMsg(BasePage.GetGlobalDynamicPage("User_RepliyQuestion_ErrReplyMsg"));
                }
            }
        }
        protected void BtnSolved_Click(object sender, EventArgs e)
        {
            // Marks the question replied and solved by the current user with a score of 0, then
            // records a reply whose text comes from the configured resource. On success the
            // message leads back to this page with the same ID.
            QuestionInfo info = Bll.Crm.Question.GetQuestionById(BasePage.RequestInt32("ID"));
            info.ReplyCreator = PEContext.Current.User.UserName;
            info.ReplyTime= DateTime.Now;
            info.IsReply = true;
            info.IsSolved = true;
            info.Score = 0;

            if (Bll.Crm.Question.Update(info))
            {
                ReplyInfo reply = new ReplyInfo();
                reply.QuestionId = info.Id;
                reply.Id = Reply.GetMaxId() + 1;
                reply.ReplyCreator = info.ReplyCreator;
                // ReplyTime was set just above, so reading Value here finds a value.
                reply.ReplyTime = info.ReplyTime.Value ;
                reply.ReplyContent = BasePage.GetGlobalDynamicPage("User_RepliyQuestion_ReplyContent");
                if (Reply.Add(reply))
                {
                    WriteSuccessMsg(BasePage.GetGlobalDynamicPage("User_RepliyQuestion_SuccessMsg"), BasePage.AppendUrl("ReplyQuestion.aspx?ID=" + BasePage.RequestString("ID")));
                }
                else
                {
                    WriteErrMsg(BasePage.GetGlobalDynamicPage("User_RepliyQuestion_ErrMsg"));
                }
            }
        }
    }
}
