/*
 * Serves a knowledge-base search page and an RSS headline box. On first load it admits only users
 * whose group id appears in the comma-separated Text attribute of the first Item under
 * Config/GroupAllowQuestion in Question.Config. It fills the question-type dropdown with a leading
 * choose entry of value 0 and loads an external RSS feed into a repeater. The search button and
 * the dropdown write a search type and keyword into hidden fields: 1 with the filtered text, 2
 * with the selected type id, or 0 with an empty keyword.
 */
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.User.Crm
{
    public class Knowledge : DynamicPage
    {
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected DradeZo.SiteFactory.WebSite.Controls.ServiceCenterInfomation ServiceCenterInfomation1;
        protected UpdatePanel UpdatePanel1;
        protected Localize Localize3;
        protected Localize Localize4;
        protected Localize Localize1;
        protected DropDownList DropQuestionType;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvKnowledge;
        protected ObjectDataSource OdsKnowledge;
        protected HiddenField HdnSearchType;
        protected HiddenField HdnKeyword;
        protected Localize Localize2;
        protected TextBox TxtKeyword;
        protected Button BtnSearch;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrKeyword;
        protected Label LblRssTitle;
        protected Localize Localize6;
        protected Localize Localize7;
        protected Repeater Rptbbs;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Page.Title = GetGlobalDynamicPage("User_Crm_Knowledge_Page");

                XmlDocument doc = new XmlDocument();
                doc.Load(Server.MapPath("~/Config/Question.Config"));

                // Access is denied when the node is missing or has no children, since isCanLogin
                // then stays false.
                XmlNode groupNode = doc.SelectSingleNode("Config/GroupAllowQuestion");
                bool isCanLogin = false;

                if (groupNode != null && groupNode.HasChildNodes)
                {
                    // Only the first child named Item is read; for example, Text "1,3,8" admits
                    // groups 1, 3 and 8.
                    string[] GroupArray = groupNode["Item"].Attributes["Text"].Value.Split(new char[] { ',' });
                    int groupid = PEContext.Current.User.UserInfo.GroupId;
                    foreach (var item in GroupArray)
                    {
                        if (groupid == DataConverter.CLng(item))
                        {
                            isCanLogin = true;
                            break;
                        }
                    }
                }
                if (!isCanLogin)
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Crm_Knowledge_Purview"), AppendUrl("../Default.aspx"));
                }

                DropQuestionType.DataSource = QuestionType.GetTypeList();
                DropQuestionType.DataBind();
                // Inserted after DataBind so binding does not clear it; value 0 is what
                // DropSearch_SelectedIndexChanged treats as no type filter.
                DropQuestionType.Items.Insert(0, new ListItem(GetGlobalDynamicPage("User_Crm_Knowledge_Choose"), "0"));
                ViewRss();
            }
        }

        private void ViewRss()
        {
            var wbrqRequest = WebRequest.Create(@"http://bbs.example/RssFeed.asp?RssID=2");
            WebResponse wbrpWebResponse;
            try
            {
                // A failed request, such as a network error or a non-success HTTP status, is
                // swallowed and the RSS box stays empty.
                wbrpWebResponse = wbrqRequest.GetResponse();
            }
            catch (WebException)
            {
                return;
            }
            var responseStream = wbrpWebResponse.GetResponseStream();
            var xmlDoc = new XmlDocument();
            // Nulling the resolver stops the loader from fetching external DTDs or entities
            // referenced by the feed.
            xmlDoc.XmlResolver = null;

            try
            {
                xmlDoc.Load(responseStream);

                if (xmlDoc != null)
                {
                    //得到每个节点下的元素集
                    XmlNodeList list = xmlDoc.SelectNodes("rss/channel/item");
                    LblRssTitle.Text = xmlDoc.SelectSingleNode("rss/channel/title").InnerText;

                    Rptbbs.DataSource = list;
                    Rptbbs.DataBind();
                }
            }
            catch (XmlException)
            {
                ;//若出现异常,则说明HTTP请求错误,可能是错误的URL
            }
            finally
            {
                // Closes the stream and the response whether loading succeeded or threw.
                responseStream.Close();
                wbrpWebResponse.Close();
            }
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                HdnSearchType.Value = "1";
                HdnKeyword.Value = DataSecurity.FilterBadChar(TxtKeyword.Text.Trim());

                // Clearing the dropdown selection keeps the UI from suggesting a type filter while
                // a keyword search is active.
                DropQuestionType.SelectedIndex = -1;
            }
        }

        protected void DropSearch_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DropQuestionType.SelectedIndex == 0)
            {
                HdnSearchType.Value = "0";
                HdnKeyword.Value = string.Empty;
                return;
            }

            HdnSearchType.Value = "2";
            HdnKeyword.Value = DropQuestionType.SelectedValue;
        }

        protected void Rptbbs_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) ||
                (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                var item = (XmlElement)e.Item.DataItem;
                var hlnk = (HyperLink)e.Item.FindControl("HlnkRssItem");

                // Titles are HTML-encoded before display; the link is set only for absolute http
                // or https URLs, so other schemes such as javascript: leave the item without a
                // NavigateUrl.
                hlnk.Text = HttpUtility.HtmlEncode(item.SelectSingleNode("title").InnerText);
                string link = item.SelectSingleNode("link").InnerText;
                Uri linkUri;
                if (Uri.TryCreate(link, UriKind.Absolute, out linkUri) &&
                    (linkUri.Scheme == Uri.UriSchemeHttp || linkUri.Scheme == Uri.UriSchemeHttps))
                {
                    hlnk.NavigateUrl = link;
                }
            }
        }
    }
}
