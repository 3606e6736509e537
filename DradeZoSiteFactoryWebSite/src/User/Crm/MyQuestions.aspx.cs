/*
 * Shows the signed-in user their own questions and lets them filter the list. Each request
 * refreshes the admin-reply notice and the hidden user-name field. The first request also checks
 * that the user's group is allowed by Question.Config and sends everyone else back to the user
 * home page. The filter handlers only write a search-type code into a hidden field that persists
 * across postbacks. Row binding adds the reply time and the replier to each answered question.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;

namespace DradeZo.SiteFactory.WebSite.User.Crm
{
    public partial class MyQuestions : DynamicPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on postbacks too, so the notice reflects the current count after any
            // filter click; the label stays in its markup state when the count is zero.
            int adminReplyCount = DradeZo.SiteFactory.Bll.Crm.Question.GetAdminReplyJustNow();
            if (adminReplyCount > 0)
            {
                LblAdminReplyCount.Visible = true;
                // The localized text carries a {$adminReplyCount} placeholder that is swapped for
                // the number, e.g. 3 gives "…3…".
                LblAdminReplyCount.Text = GetGlobalDynamicPage("User_Crm_MyQuestions_LblAdminReplyCount").Replace("{$adminReplyCount}", adminReplyCount.ToString());
            }
            if (!IsPostBack)
            {
                Page.Title = BasePage.GetGlobalDynamicPage("User_Crm_MyQuestions_Page");
                //权限检测
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(Server.MapPath("~/Config/Question.Config"));
                //Question.Config 是否为特许 Group
                XmlNode gsNode = xmlDoc.SelectSingleNode("Config/GroupAllowQuestion"); //获当前gruopId 是否是Question.config设置的特许gruop

                // Access is denied unless a match is found, so a missing GroupAllowQuestion node
                // or one without children also blocks the page. A Text of "1,3,5" admits group 3
                // but not group 2.
                bool isGroupNode = false;//用Group 进行权限检测
                if (gsNode != null && gsNode.HasChildNodes)
                {
                    string[] arrayNode = gsNode["Item"].Attributes["Text"].Value.Split(',');
                    int currGroup = PEContext.Current.User.UserInfo.GroupId; //用户组Id

                    foreach (string groupId in arrayNode)
                    {
                        if (currGroup == DataConverter.CLng(groupId))
                        {
                            isGroupNode = true;
                            break;
                        }
                    }
                }

                if (!isGroupNode)
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Crm_Knowledge_Choose"), BasePage.AppendUrl("../Default.aspx"));
                }
            }

            // This is set on every request, including postbacks, so the value always names the
            // current user.
            HdnUserName.Value = PEContext.Current.User.UserName;
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                // Code "3" marks a text search; it is set only when the required search-content
                // validator passes.
                HdnSearchType.Value = "3";
            }
        }

        protected void LBtnCommon_Click(object sender, EventArgs e)
        {
            LinkButton lbtn = sender as LinkButton;
            if (lbtn != null)
            {
                // Each filter link supplies its own code through CommandArgument, so one handler
                // serves every link button wired to it.
                HdnSearchType.Value = lbtn.CommandArgument;
            }
        }

        protected void EgvMyQuestions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                QuestionInfo question = (QuestionInfo)e.Row.DataItem;
                // Only answered rows get the reply label filled; the time prints as yyyy-MM-dd
                // HH:mm:ss, followed by a red bar and the replier's name.
                if (question.IsReply)
                {
                    Label lblReply = (Label)e.Row.FindControl("LblReply");
                    lblReply.Text = "&nbsp;" + question.ReplyTime.Value.ToString("yyyy-MM-dd HH:mm:ss") + "<span style='color:#f00'> | </span>" + question.ReplyCreator + "&nbsp;";
                }

            }
        }
    }
}
