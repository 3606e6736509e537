/*
 * Shows one customer question, chosen by the ID query value, to an admin, who can reply to it,
 * change its type, point cost, public flag and solved flag, delete it, or add it to favorites
 * through a client callback. On first load the score and quick-reply lists are filled from
 * Question.Config, and then the question is bound into labels and hidden fields. The hidden fields
 * keep the creator's name and the loaded solved state across postbacks, so reply rows can be told
 * apart and ProcessUserPoint can tell whether the solved flag changed. Replying and saving
 * settings both end in ProcessUserPoint, which deducts or refunds the creator's points only on a
 * change of solved state.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ReplyQuestion : AdminPage, System.Web.UI.ICallbackEventHandler
    {
        /// <summary>
        /// Solved state set by InitControls and read while reply rows bind; it stays false in any
        /// request where InitControls has not run before the repeater binds.
        /// </summary>
        private bool m_IsSolved;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // A missing or non-positive ID shows an error and stops before any list or label
                // is bound.
                if (RequestInt32("ID") <= 0)
                {
                    WriteErrMsg("请选择要查看的客户问题！");
                    return;
                }

                // The lists must be filled first, because InitControls selects items in
                // DropQuestionType and DropScore by value.
                DropDownListDataBind();
                InitControls();
            }
        }

        /// <summary>
        /// 绑定问题信息
        /// </summary>
        private void InitControls()
        {
            QuestionInfo question = Question.GetQuestionById(RequestInt32("ID"));

            // Once a question has been replied to, the score list stays editable only for admins
            // who hold CrmQuestionReply; the solved check further down disables it regardless.
            if (question.IsReply)
            {
                DropScore.Enabled = RolePermissions.AccessCheck(OperateCode.CrmQuestionReply);
            }

            SetSelectedIndexByValue(DropQuestionType, question.TypeId.ToString());
            SetSelectedIndexByValue(DropScore, question.Score.ToString());

            // The "0" item is the no-deduction entry that DropDownListDataBind adds first; for any
            // other score, options the creator cannot afford are disabled.
            if (DropScore.SelectedValue == "0")
            {
                ChkNoScore.Checked = true;
            }
            else
            {
                ValidEditProblemUserPoint(question.QuestionCreator, question.Score);
            }

            Lbl_IP.Text = Server.HtmlEncode(question.IP);
            LblAntiVirus.Text = Server.HtmlEncode(question.AntiVirus);

            LblCreateTime.Text = question.QuestionCreateTime.ToString("yyyy-MM-dd HH:mm:ss");
            LblDBType.Text = Server.HtmlEncode(question.ProductDBType);
            LblErrorCode.Text = Server.HtmlEncode(question.ErrorCode);
            LblQuestionType.Text = question.TypeName;
            LblFireWall.Text = Server.HtmlEncode(question.FireWall);
            LblQuestionContent.Text = question.QuestionContent;
            LblProblemTips.Text = Server.HtmlEncode(question.ErrorText);
            LnkCreator.Text = Server.HtmlEncode(question.QuestionCreator);
            HdnQuestionCreator.Value = question.QuestionCreator;
            LnkCreator.NavigateUrl = "../../User/UserShow.aspx?UserName=" + Server.UrlEncode(question.QuestionCreator);
            LnkUserQuestion.NavigateUrl = "ServiceCenterManage.aspx?SearchType=8&Keyword="+Server.UrlEncode(question.QuestionCreator);
            LblProductVersion.Text = Server.HtmlEncode(question.ProductVersion);
            LblStatus.Text = question.IsSolved ? "已解决" : "未解决";
            m_IsSolved = question.IsSolved;
            // The state as loaded is kept as "True" or "False" text, so ProcessUserPoint can
            // compare it with the checkbox after a postback.
            HdnOldSolved.Value = question.IsSolved.ToString();
            ImgReply2.Visible = question.IsSolved == false;
            LblSystemType.Text = Server.HtmlEncode(question.SystemType);
            LblTitle.Text = Server.HtmlEncode(question.QuestionTitle);
            LblUrl.Text = !string.IsNullOrEmpty(question.Url) ? BuildUrlLink(question.Url) : "";
            ChkIsSolved.Checked = ChkIsSolved2.Checked = question.IsSolved;
            ChkIsPublic.Checked = ChkIsPublic2.Checked = question.IsPublic;

            // A solved question shows the cancel button and hides the reply panel, so no new reply
            // can be entered.
            BtnCancle2.Visible = question.IsSolved;
            PnlReplyContent.Visible = question.IsSolved == false;

            if (question.IsSolved)
            {
                DropScore.Enabled = false;
            }
        }

        private string BuildUrlLink(string url)
        {
            Uri uri;
            // Only an absolute URI with a scheme other than http or https, such as ftp or mailto,
            // is shown as encoded text. Relative or unparsable strings still become a link.
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
            {
                return Server.HtmlEncode(url);
            }
            // The href is attribute-encoded and the visible text HTML-encoded, and the link opens
            // in a new window.
            return "<a href='" + HttpUtility.HtmlAttributeEncode(url) + "' target='_blank'>" + Server.HtmlEncode(url) + "</a>";
        }

        protected void RptReply_ItemCommand(object source, CommandEventArgs e)
        {
            // The follow-up runs only for the Delete command and only when the reply row was
            // removed.
            if (e.CommandName == "Delete" && Reply.DeleteById(DataConverter.CLng(e.CommandArgument)))
            {
                int id = RequestInt32("ID");
                var reply = Reply.GetLastReplyById(id);

                // With no replies left, the question goes back to unreplied and unsolved, with the
                // reply creator and time cleared.
                if (reply.IsNull)
                {
                    QuestionInfo question = Question.GetQuestionById(id);
                    question.IsReply = false;
                    question.IsSolved = false;
                    question.ReplyCreator = string.Empty;
                    question.ReplyTime = null;

                    Question.Update(question);
                }
                else
                {
                    // Otherwise the question takes the creator and time of the reply that is now
                    // the latest.
                    QuestionInfo question = Question.GetQuestionById(id);
                    question.ReplyCreator = reply.ReplyCreator;
                    question.ReplyTime = reply.ReplyTime;

                    Question.Update(question);
                }
               
                RptReply.DataBind();
            }
        }

        protected void RptReply_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator rows carry no data item, so only item rows are filled.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var reply =(ReplyInfo) e.Item.DataItem;
                if (!reply.IsNull)
                {
                    Label ltrReplyTitle = (Label)e.Item.FindControl("LtrReplyTitle");

                    // A reply whose author matches the question creator, ignoring case, is titled
                    // as a follow-up question with the user icon. Any other author is shown as an
                    // admin reply.
                    if (string.Compare(reply.ReplyCreator, HdnQuestionCreator.Value, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        ltrReplyTitle.Text = "<img border='0' src='../../../Admin/images/Male.gif' />用户<b>" + Server.HtmlEncode(reply.ReplyCreator) + "&nbsp;&nbsp;</b>于<b>" + reply.ReplyTime.ToString("yyyy-MM-dd HH:mm:ss") + "</b>继续提问";
                    }
                    else
                    {
                        ltrReplyTitle.Text = "<img border='0' src='../../../Admin/images/Admin.gif' />管理员<b>" + Server.HtmlEncode(reply.ReplyCreator) + "&nbsp;&nbsp;</b>于<b>" + reply.ReplyTime.ToString("yyyy-MM-dd HH:mm:ss") + "</b>回复";
                    }

                    Image imgReply = (Image)e.Item.FindControl("ImgReply");
                    imgReply.Visible = m_IsSolved == false;

                    Label lblReplyContent = (Label)e.Item.FindControl("ReplyContentLabel");
                    lblReplyContent.Text = reply.ReplyContent;
                }
            }
        }

        /// <summary>
        /// 修改问题时,检验对应的用户积分是否足够
        /// </summary>
        /// <param name="userName">当前问题的提交者</param>
        /// <param name="currentProbolemPoint">问题的积分</param>
        private void ValidEditProblemUserPoint(string userName, int currentProbolemPoint)
        {
            // The current score is added back because it was already charged to the creator.
            // Example: a balance of 20 and a score of 10 give 30, so an option valued 50 is
            // disabled while 30 stays selectable.
            int userPoint = Question.GetUserPointByUserName(userName) + currentProbolemPoint;

            foreach (ListItem item in DropScore.Items)
            {
                if (DataConverter.CLng(item.Value) > userPoint)
                {
                    item.Enabled = false;
                }
            }
        }

        protected void BtnDel_Click(object sender, ImageClickEventArgs e)
        {
            int id = RequestInt32("ID");
            // Replies are deleted only after the question itself was deleted.
            bool flag = Question.Delete(id);
            if (flag)
            {
                Reply.DeleteByQuestionId(id);
                WriteSuccessMsg("问题删除成功！", "ServiceCenterManage.aspx");
            }
            else
            {
                WriteErrMsg("问题删除失败！");
            }
        }

        protected void IbtnEditUserProblem_Click(object sender, ImageClickEventArgs e)
        {
            ResponseRedirect("EditQuestion.aspx?ID=" + RequestInt32("ID"));
        }

        /// <summary>
        /// 保存
        /// </summary>
        protected void BtnSaveSetting_Click(object sender, EventArgs e)
        {
            int id = RequestInt32("ID");
            // The settings panel uses its own checkboxes, ChkIsPublic2 and ChkIsSolved2, and
            // points are adjusted only after the save succeeds.
            if (Question.SaveQuestionSetting(id, DataConverter.CLng(DropQuestionType.SelectedValue), DataConverter.CLng(DropScore.SelectedValue), ChkIsPublic2.Checked, ChkIsSolved2.Checked))
            {
                ProcessUserPoint(ChkIsSolved2.Checked);
                WriteSuccessMsg("问题设置成功！", "ReplyQuestion.aspx?ID=" + id);
            }
            else
            {
                WriteErrMsg("问题设置失败！");
            }
        }

        private void ProcessUserPoint(bool newIsSolved)
        {
            // The creator is looked up by the name shown in LnkCreator, and the amount is the
            // absolute value of the selected score. Example: score 10, old "False", new solved
            // gives -10; old "True", new unsolved gives +10; an unchanged state does nothing.
            bool oldIsSolved = DataConverter.CBoolean(HdnOldSolved.Value);
            if (newIsSolved)
            {
                //用户提交的问题状态为解决时，不允许修正提交问题的扣分
                if (oldIsSolved == false)
                {
                    //扣除用户的积分
                    UserInfo userInfo = Users.GetUsersByUserName(LnkCreator.Text);
                    IEncourageStrategy<int> createPoint = new UserPoint();
                    createPoint.IncreaseForUsers(userInfo.UserId.ToString(), -Math.Abs(DataConverter.CLng(DropScore.SelectedValue)), "客服中心的提问得到解决，扣除相应的站点币。", true, "");
                }
            }
            else
            {
                //如果问题原先是解决状态，当管理员把状态修改为未解决后相应的积分返还
                if (oldIsSolved)
                {
                    UserInfo userInfo = Users.GetUsersByUserName(LnkCreator.Text);
                    IEncourageStrategy<int> createPoint = new UserPoint();
                    createPoint.IncreaseForUsers(userInfo.UserId.ToString(), Math.Abs(DataConverter.CLng(DropScore.SelectedValue)), "客服中心提交的问题从解决状态恢复到未解决，返还相应的站点币。", true, "");
                }
            }
        }

        /// <summary>
        /// 管理员回复
        /// </summary>
        protected void BtnReply_Click(object sender, EventArgs e)
        {
            // IsValid covers the page validators, including the reply editor validator.
            if (IsValid)
            {
                bool success = false;

                var reply = new ReplyInfo();
                // The new reply id is the current maximum plus one.
                reply.Id = Reply.GetMaxId() + 1;
                reply.QuestionId = RequestInt32("ID");
                reply.ReplyCreator = PEContext.Current.Admin.AdminName;
                reply.ReplyTime = DateTime.Now;
                reply.ReplyContent = TxtQuestionContent.Value;

                if (Reply.Add(reply))
                {
                    // The no-score checkbox overrides the dropdown and stores a score of 0.
                    int score = DataConverter.CLng(DropScore.SelectedValue);
                    if (ChkNoScore.Checked)
                    {
                        score = 0;
                    }
                    // The question is marked as replied, and its public and solved flags are taken
                    // from the reply panel checkboxes.
                    success = Question.Update(reply.QuestionId, reply.ReplyCreator, reply.ReplyTime, true, ChkIsPublic.Checked, ChkIsSolved.Checked, score);
                }

                if (success)
                {
                    // When the no-score box is checked, no points are deducted or refunded.
                    if (ChkNoScore.Checked == false)
                    {
                        ProcessUserPoint(ChkIsSolved.Checked);
                    }
                    // InitControls runs again before the repeater rebinds, so labels, the hidden
                    // solved value and m_IsSolved show the new state when reply rows are drawn.
                    InitControls();
                    RptReply.DataBind();
                    TxtQuestionContent.Value = string.Empty;
                }
                else
                {
                    WriteErrMsg("回复失败,请认真检查！");
                }
            }
        }

        private void DropDownListDataBind()
        {
            var doc = new XmlDocument();
            // With no resolver, external entities and DTDs are not fetched while the config loads.
            doc.XmlResolver = null;
            doc.Load(Server.MapPath("~/Config/Question.Config"));

            var nodeList = doc.SelectNodes("Config/QuestionDifficulty/Item");
            // The "0" entry is added first, and InitControls relies on it to detect the no-score
            // case.
            DropScore.Items.Add(new ListItem("不扣站点币", "0"));
            foreach (XmlNode node in nodeList)
            {
                // Each item needs Text and Value attributes, or the attribute lookup fails. Value
                // is trimmed so it matches Score.ToString() when selected.
                DropScore.Items.Add(new ListItem(node.Attributes["Text"].Value, node.Attributes["Value"].Value.Trim()));
            }

            var list = doc.SelectNodes("Config/QueryReplyText/Item");
            // With no quick-reply items configured, the selector is hidden.
            if (list.Count <= 0)
            {
                DropQueryReplyText.Visible = false;
            }
            else
            {
                DropQueryReplyText.Items.Add(new ListItem("快速回复...", "0"));

                foreach (XmlNode node in list)
                {
                    string text = node.Attributes["Text"].Value;
                    // The visible text is cut to 30 with "...", while the full text is stored as
                    // the item value.
                    string shortText = StringHelper.SubString(text, 30, "...");
                    DropQueryReplyText.Items.Add(new ListItem(shortText, text));
                }
            }

            DropQuestionType.DataSource = Bll.Crm.QuestionType.GetTypeList();
            DropQuestionType.DataBind();
        }

        #region ICallbackEventHandler 成员

        /// <summary>
        /// The callback always reports "OK", whatever happened in RaiseCallbackEvent.
        /// </summary>
        public string GetCallbackResult()
        {
            return "OK";
        }

        public void RaiseCallbackEvent(string eventArgument)
        {
            // The callback argument is ignored, and the question id comes from the query string.
            Question.AddFavorite(RequestInt32("ID"));
        }

        #endregion
    }
}
