/*
 * Lets a user ask a new question or edit one they created, with dropdowns filled from
 * Question.Config and the question-type list. On the first request the page checks group access,
 * fills the lists and, when an ID is given, loads the question and checks ownership. It then
 * disables difficulty levels the user's points cannot cover and pre-fills the form. Submission
 * loads the question from ViewState, from the database, or as a fresh record, then copies the form
 * into it. Content and title pass through RemoveXss before the record is added or updated.
 */
using DradeZo.Framework.Common;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Crm;
using System.Xml;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Analytics;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.User.Crm
{
    public partial class Question : DynamicPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                Page.Title = BasePage.GetGlobalDynamicPage("User_Crm_Question_Page");
                //读取数据
                DropDownListDataBind();

               // A positive ID puts the page in edit mode; zero or a missing ID means a new
               // question.
               int id= RequestInt32("ID");

                if (id > 0)
                {
                    QuestionInfo info =DradeZo.SiteFactory.Bll.Crm.Question.GetQuestionById(id);

                    if (info.IsNull)
                    {
                        WriteErrMsg(BasePage.GetGlobalDynamicPage("User_Crm_Question_ChooseMsg"), "MyQuestions.aspx");
                        return;
                    }

                    if (string.Compare(info.QuestionCreator, PEContext.Current.User.UserName, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        WriteErrMsg(GetGlobalDynamicPage("User_Crm_Question_ErrMsg"), BasePage.AppendUrl("../Default.aspx"));

                    }

                    // This must run after DropDownListDataBind because it walks the difficulty
                    // items. The question's current score counts toward the budget, so the owner
                    // can keep the level already chosen.
                    if (!ValidEditProblemUserPoint(info.Score))
                    {
                        WriteErrMsg(GetGlobalDynamicPage("User_Crm_Question_ErrNoMoneyMsg"), BasePage.AppendUrl("../Default.aspx"));
                    }

                    SetSelectedIndexByValue(DropQuestionDiff, info.Score.ToString());
                    SetSelectedIndexByValue(DropDBType, info.ProductDBType);
                    SetSelectedIndexByValue(DropProductVersion, info.ProductVersion);
                    SetSelectedIndexByValue(DropSystemType, info.SystemType);
                    SetSelectedIndexByValue(DropQuestionType, info.TypeId.ToString());

                    TxtAntiVirus.Text = info.AntiVirus;
                    TxtErrorCode.Text = info.ErrorCode;
                    TxtErrorText.Text = info.ErrorText;
                    TxtFireWall.Text = info.FireWall;
                    // The checkbox holds the opposite of IsPublic, and ButSubmit_Click inverts it
                    // back, so a load-and-save round trip keeps the value.
                    ChkIsPublic.Checked=!info.IsPublic;
                    TxtQuestionContent.Value = info.QuestionContent;
                    TxtQuestionTitle.Text = info.QuestionTitle;
                    TxtUrl.Text = info.Url;

                    // The loaded record is kept so the submit handler can reuse it without another
                    // lookup.
                    ViewState["Info"] = info;
                }
                else
                {
                    // New questions are checked against the user's points alone, with no existing
                    // score added.
                    if (!ValidNewProblemUserPoint())
                    {
                        WriteErrMsg(GetGlobalDynamicPage("User_Crm_Question_ErrNoMoneyMsg"),BasePage.AppendUrl("Knowledge.aspx"));
                    }
                }

            }
        }

        /// <summary>
        /// 创建并填充下拉列表
        /// </summary>
        /// <param name="lc">要填充的下拉列表</param>
        /// <param name="xPath">xpath路径</param>
        /// <param name="doc">解析</param>
        private void AddListItem(DropDownList lc, string xPath, XmlDocument doc, bool twins)
        {
            // Every list starts with a placeholder whose value is "0", ahead of the configured
            // items.
            lc.Items.Add(new ListItem(BasePage.GetGlobalDynamicPage("User_Crm_Knowledge_Choose"), "0"));
            XmlNodeList typeNode = doc.SelectNodes(xPath);
            // With twins set, each item takes separate display text and a trimmed value from the
            // Text and Value attributes. Otherwise the one-argument ListItem uses the trimmed Text
            // for both. Only the difficulty list uses pairs, and its values become the question
            // score.
            if (twins)
            {
                foreach (XmlNode node in typeNode)
                {
                    lc.Items.Add(new ListItem(node.Attributes["Text"].Value, node.Attributes["Value"].Value.Trim()));
                }
            }
            else
            {
                foreach (XmlNode node in typeNode)
                {
                    lc.Items.Add(new ListItem(node.Attributes["Text"].Value.Trim()));
                }
            }
        }

        /// <summary>
        /// 绑定 商品版本、数据库类型、操作系统类型
        /// </summary>
        private void DropDownListDataBind()
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.Load(Server.MapPath("~/Config/Question.Config"));

            //检查是否设置了特许Q group且当前gruopId 是否是Question.config设置的特许gruop
            XmlNode gsNode = xmlDoc.SelectSingleNode("Config/GroupAllowQuestion");

            // This is the same group gate as the list page, but with a purview message: the first
            // Item's comma-separated Text must contain the user's group id, or access is refused.
            bool isGourpNode = false;//用Gruop 进行权限检测
            if (gsNode != null && gsNode.HasChildNodes)
            {
                string[] arrayNode = gsNode["Item"].Attributes["Text"].Value.Split(',');
                int currGruop = PEContext.Current.User.UserInfo.GroupId;
                foreach (string s in arrayNode)
                {
                    if (currGruop == DataConverter.CLng(s))
                    {
                        isGourpNode = true;
                        break;
                    }
                }
            }

            if (!isGourpNode)
            {
                WriteErrMsg(BasePage.GetGlobalDynamicPage("User_Crm_Knowledge_Purview"), BasePage.AppendUrl("../Default.aspx"));
            }


            AddListItem(DropProductVersion, "Config/ProductVersion/Item", xmlDoc, false);
            AddListItem(DropDBType, "Config/DBType/Item", xmlDoc, false);
            AddListItem(DropSystemType, "Config/SystemType/Item", xmlDoc, false);
            AddListItem(DropQuestionDiff, "Config/QuestionDifficulty/Item", xmlDoc, true);


            // The type list is data-bound rather than read from XML. DropDownList_DataBound adds
            // the placeholder for any list wired to it.
            DropQuestionType.DataSource = QuestionType.GetTypeList();
            DropQuestionType.DataBind();
        }

        protected void ButSubmit_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                QuestionInfo reply;

                // Edit mode here comes from the Action query value, compared case-insensitively,
                // not from the ID alone.
                bool isModify = string.Compare( RequestString("Action"), "Modify",StringComparison.OrdinalIgnoreCase)==0;

                if (isModify)
                {
                    //载入上个页面的info
                    reply = ViewState["Info"] as QuestionInfo;
                    // ViewState may lack the record, for example when the form was not reached
                    // through the edit load. In that case it is fetched again by ID.
                    if (reply == null)
                    {
                        reply = DradeZo.SiteFactory.Bll.Crm.Question.GetQuestionById(RequestInt32("ID"));
                    }

                    if (reply == null || reply.IsNull)
                    {
                        WriteErrMsg(BasePage.GetGlobalDynamicPage("User_Crm_Question_ChooseMsg"), "MyQuestions.aspx");
                        return;
                    }

                    // Ownership is checked again on submit because the posted request carries its
                    // own ID, independent of the earlier load check.
                    if (string.Compare(reply.QuestionCreator, PEContext.Current.User.UserName, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        WriteErrMsg(GetGlobalDynamicPage("User_Crm_Question_ErrMsg"), BasePage.AppendUrl("../Default.aspx"));
                        return;
                    }
                }
                else
                {
                    reply = new QuestionInfo();
                    // The new id is the current maximum plus one, and the question starts neither
                    // replied to nor solved.
                    reply.Id = DradeZo.SiteFactory.Bll.Crm.Question.GetMaxId() + 1;
                    reply.IsReply = reply.IsSolved = false;
                    reply.QuestionCreateTime = DateTime.Now;
                }

                reply.ErrorText = StringHelper.RemoveXss(TxtErrorText.Text.Trim());

                // The editor's two handler attributes are renamed before sanitizing and restored
                // afterwards, so they survive RemoveXss. For example, onload="resizepic(this)"
                // becomes load="resizepic(this)", passes the filter, then becomes
                // onload="resizepic(this)" again. Other markup goes through the filter unchanged
                // by this step.
                string refresh = TxtQuestionContent.Value.Replace("onmousewheel=\"return bbimg(this)\"",
                                                                  "mousewheel=\"return bbimg(this)\"");
                refresh = refresh.Replace("onload=\"resizepic(this)\"", "load=\"resizepic(this)\"");
                refresh = StringHelper.RemoveXss(refresh);
                reply.QuestionContent = refresh.Replace("mousewheel=\"return bbimg(this)\"",
                                                        "onmousewheel=\"return bbimg(this)\"");
                reply.QuestionContent =
                    reply.QuestionContent.Replace("load=\"resizepic(this)\"", "onload=\"resizepic(this)\"");

                reply.QuestionTitle = StringHelper.RemoveXss(TxtQuestionTitle.Text.Trim());
                reply.AntiVirus = TxtAntiVirus.Text.Trim();
                reply.ErrorCode = TxtErrorCode.Text.Trim();
                reply.FireWall = TxtFireWall.Text.Trim();
                reply.IP = Counter.GetIP(Request);
                // This inverts the checkbox back, matching the load step.
                reply.IsPublic = !ChkIsPublic.Checked;
                reply.ProductDBType = DropDBType.SelectedValue;
                reply.ProductVersion = DropProductVersion.SelectedValue;
                reply.LastUpdateTime = DateTime.Now;
                reply.QuestionCreator = PEContext.Current.User.UserName;
                // The score is the selected difficulty's Value attribute; the placeholder yields
                // 0.
                reply.Score = DataConverter.CLng(DropQuestionDiff.SelectedValue);
                reply.SystemType = DropSystemType.SelectedValue;
                reply.TypeId = DataConverter.CLng(DropQuestionType.SelectedValue);
                reply.Url = TxtUrl.Text.Trim();

                //添加
                if (isModify)
                {
                    if (DradeZo.SiteFactory.Bll.Crm.Question.Update(reply))
                    {
                        // After an update the user is sent to the question's reply page with the
                        // same ID; a new question returns them to the list.
                        WriteSuccessMsg(GetGlobalDynamicPage("User_Crm_Question_SuccessMsg"), AppendUrl("ReplyQuestion.aspx?ID=" + RequestString("ID")));
                    }
                    else
                    {
                        WriteErrMsg(GetGlobalDynamicPage("User_Crm_Question_ErrModifyMsg"));
                    }
                }
                else
                {
                    if (DradeZo.SiteFactory.Bll.Crm.Question.Add(reply))
                    {

                        WriteSuccessMsg(GetGlobalDynamicPage("User_Crm_Question_SuccessAddMsg"), AppendUrl("MyQuestions.aspx"));
                    }
                    else
                    {
                        WriteErrMsg(GetGlobalDynamicPage("User_Crm_Question_ErrAddMsg"));
                    }
                }

            }
        }

        /// <summary>
        /// 检查编辑问题 对于当前已有积分 是否有权限修改问题
        /// </summary>
        /// <param name="currentProbolemPoint">当前问题待分配积分</param>
        private bool ValidEditProblemUserPoint(int currentProbolemPoint)
        {
            // The budget is the user's points plus the given score, e.g. 8 points editing a
            // question worth 10 gives 18.
            int totalScore = DradeZo.SiteFactory.Bll.Crm.Question.GetUserPointByUserName(PEContext.Current.User.UserName) + currentProbolemPoint;

            // The count starts at 1 to stand for the placeholder, whose value 0 is not above a
            // non-negative budget.
            int falseCount = 1;

            foreach (ListItem item in DropQuestionDiff.Items)
            {
                if (DataConverter.CLng(item.Value) > totalScore)
                {
                    item.Enabled = false;
                    falseCount++;
                }

            }
            // With items placeholder, 5, 10 and 20 and a budget of 8, two levels are disabled, so
            // falseCount is 3 against 4 items and the result is true. With a budget of 3 all three
            // levels are disabled, falseCount equals 4, and the check fails.
            return !(falseCount == DropQuestionDiff.Items.Count);
        }



        /// <summary>
        /// 检查当前在此提交的问理的积分是否有权限问问题
        /// </summary>
        /// <returns>true 表示通过检测可以问问题,false表示没有权限</returns>
        private bool ValidNewProblemUserPoint()
        {
            // Passing 0 means only the user's own points count.
            return this.ValidEditProblemUserPoint(0);
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            ResponseRedirect("MyQuestions.aspx");
        }

        protected void DropDownList_DataBound(object sender, EventArgs e)
        {
            DropDownList drp = (DropDownList)sender;
            // The placeholder is inserted at index 0 after binding so it precedes the bound items
            // with value "0".
            drp.Items.Insert(0, new ListItem(BasePage.GetGlobalDynamicPage("User_Crm_Knowledge_Choose"), "0"));
        }
    }
}
