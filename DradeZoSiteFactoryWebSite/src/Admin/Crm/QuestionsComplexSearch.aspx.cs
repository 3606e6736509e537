/*
 * Builds an advanced search over customer questions and hands it to ServiceCenterManage.aspx as a
 * single encoded Keyword with SearchType 10. On first load it fills the type checkboxes from the
 * question type list, the difficulty radio list from ~/Config/Question.Config and the admin
 * dropdown from the administrator list. On search it joins every criterion into one pipe-separated
 * string, and the receiving page must read its fields in the same order.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.Framework.Common;
using System.Text;
using System.Xml;
using DradeZo.SiteFactory.Bll.UserManage;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class QuestionsComplexSearch : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected CheckBoxList ChklQuestionType;
        protected RadioButtonList RadlScore;
        protected RadioButtonList RadlIsReply;
        protected RadioButtonList RadlIsSolved;
        protected RadioButtonList RadlIsPublc;
        protected RadioButtonList RadlIsMine;
        protected TextBox TxtProblemTitle;
        protected DradeZo.Framework.Controls.DatePicker DpkBegin;
        protected DradeZo.Framework.Controls.DatePicker DpkEnd;
        protected DradeZo.Framework.Controls.DatePicker DpkReplyBegin;
        protected DradeZo.Framework.Controls.DatePicker DpkReplyEnd;
        protected TextBox TxtProblemCreator;
        protected TextBox TxtAdmin;
        protected DropDownList DropAdmin;
        protected Button BtnSearch;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ChklQuestionType.DataSource = DradeZo.SiteFactory.Bll.Crm.QuestionType.GetTypeList();
                ChklQuestionType.DataBind();
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(Server.MapPath("~/Config/Question.Config"));
                XmlNodeList xns = doc.SelectNodes("Config/QuestionDifficulty/Item");
                foreach (XmlNode xn in xns)
                {
                    RadlScore.Items.Add(new ListItem(xn.Attributes["Text"].Value, xn.Attributes["Value"].Value));
                }
                // The all-difficulties item, with the value 0, is appended after the config items
                // and selected by default, so 0 is sent unless a difficulty is picked.
                RadlScore.Items.Add(new ListItem("所有难度", "0"));
                SetSelectedIndexByValue(RadlScore, "0");
                DropAdmin.DataSource = Administrators.AdminList(0, 0);
                DropAdmin.DataBind();
                // The placeholder is inserted after DataBind so that binding does not clear it.
                DropAdmin.Items.Insert(0, new ListItem("请选择...", "0"));
            }
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            var splitStr = "|";
            // The fields, 13 in all, are: type IDs, difficulty, the reply, solved, public and mine
            // choices, title, created from and to, replied from and to, creator, and admin. The
            // title and creator have | removed so typed text cannot add fields, and an empty date
            // leaves its slot empty. Both end dates move one day later; for example, an end of the
            // 5th is sent as the 6th, so the whole chosen day lies before that bound. Dates use
            // the current culture's short format.
            var strSearch = GetQuestionTypeList() + splitStr + RadlScore.SelectedValue + splitStr + RadlIsReply.SelectedValue + splitStr + RadlIsSolved.SelectedValue + splitStr + RadlIsPublc.SelectedValue + splitStr + RadlIsMine.SelectedValue + splitStr + TxtProblemTitle.Text.Trim().Replace(splitStr, "") + splitStr + (string.IsNullOrEmpty(DpkBegin.Text) ? string.Empty : DpkBegin.Date.ToShortDateString()) + splitStr + (string.IsNullOrEmpty(DpkEnd.Text) ? string.Empty : DpkEnd.Date.AddDays(1).ToShortDateString()) + splitStr + (string.IsNullOrEmpty(DpkReplyBegin.Text) ? string.Empty : DpkReplyBegin.Date.ToShortDateString()) + splitStr + (string.IsNullOrEmpty(DpkReplyEnd.Text) ? string.Empty : DpkReplyEnd.Date.AddDays(1).ToShortDateString()) + splitStr + TxtProblemCreator.Text.Trim().Replace(splitStr, "") + splitStr + TxtAdmin.Text.Trim();
            ResponseRedirect("ServiceCenterManage.aspx?SearchType=10&Keyword=" + Server.UrlEncode(strSearch)); 
        }

        /// <summary>
        /// Joins the values of the checked type boxes through StringHelper.AppendString. With none
        /// checked the result is an empty string, which leaves the first field empty.
        /// </summary>
        private string GetQuestionTypeList() 
        {
            var sb = new StringBuilder();
            foreach (ListItem item in ChklQuestionType.Items)
            {
                if (item.Selected)
                    StringHelper.AppendString(sb, item.Value);
            }
            return sb.ToString();
        }
    }
}
