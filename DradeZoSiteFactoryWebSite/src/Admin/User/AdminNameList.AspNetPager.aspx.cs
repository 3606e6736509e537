/*
 * Renders a paged grid of administrator names as clickable cells that call a client-side add()
 * function, so the surrounding page can pick a name. Page_Load binds on every request, and the
 * search button and pager handlers then bind again with the keyword. The keyword is carried
 * between postbacks in ViewState because the m_Keyword field starts empty on each request.
 * BindData turns one page of names from Administrators into an HTML table inside a Literal, which
 * replaces the placeholder's contents.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public class AdminNameList : AdminPage
    {
        protected string AdminUserNameInput;

        /// <summary>
        /// Search keyword for this request only; it stays null until BtnSearch_Click sets it or
        /// Pager_PageChanged restores it from ViewState.
        /// </summary>
        private string m_Keyword;

        /// <summary>
        /// Second argument written into each add() call: 0 when the Select query value is single, 1
        /// otherwise.
        /// </summary>
        private int m_Select;

        /// <summary>
        /// Set from the UserCliectId query value at the end of Page_Load, after binding has run.
        /// </summary>
        public string userClientId;

        protected HtmlHead Head1;
        protected HtmlForm myform;
        protected TextBox TxtUserName;

        protected ScriptManager ScriptManager1;

        protected UpdatePanel UpdatePanel1;
        protected TextBox TxtSearchUser;
        protected Button BtnSearch;

        protected PlaceHolder PlhUserList;

        protected HiddenField HdnSearchType;
        protected HiddenField HiddenField2;
        protected AspNetPager Pager;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!PEContext.Current.Admin.Identity.IsAuthenticated)
            {
                WriteErrMsg("<li>对不起，您还没有登录不能访问此页面。</li>");
            }
            // Binding runs on every load, postbacks included, while m_Keyword is still null, so a
            // search or page change binds a second time in its handler.
            BindData();
            userClientId = RequestString("UserCliectId");
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            // The Select value is lowered and then compared ignoring case; any other value,
            // including a missing one, selects mode 1.
            if (string.Compare(RequestStringToLower("Select"), "single", StringComparison.OrdinalIgnoreCase) == 0)
            {
                m_Select = 0;
            }
            else
            {
                m_Select = 1;
            }
            // The pager index is 1-based: page 3 with PageSize 20 asks for 20 names starting at
            // offset 40, filtered by the keyword when one is set.
            IList<string> adminList = Administrators.GetAdminNameList((Pager.CurrentPageIndex - 1)*Pager.PageSize,
                                                                      Pager.PageSize, m_Keyword);

            var lt = new Literal();
            var sb = new StringBuilder("");
            sb.Append(
                "<table cellSpacing='1' cellPadding='1' width='80%' align='center' border='0' style='background: #000000;'>");

            // With no names the Literal shows only a message, and the table string already started
            // in sb is discarded.
            if (adminList.Count <= 0)
            {
                lt.Text = "<li>没有任何管理员</li>";
            }
            else
            {
                // Names are laid out five per row: 12 names give n1 = 2 full rows (indexes 0 to 9)
                // and n2 = 2 names left over.
                int n1 = adminList.Count/5;
                int n2 = adminList.Count%5;

                for (int i = 0; i < n1; i++)
                {
                    sb.Append("<tr style='height:20px;'>");
                    // Each name is JavaScript-string-encoded and then HTML-attribute-encoded for
                    // the onclick argument, and HTML-encoded separately for the visible text.
                    sb.Append("<td style='background: #e6eff8;' width='20%'><span style='color:Blue;cursor:pointer' onclick=\"add('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(adminList[5*i])) + "'," + m_Select + ")\">" + HttpUtility.HtmlEncode(adminList[5*i]) +
                              "</span></td>");
                    sb.Append("<td style='background: #e6eff8;' width='20%'><span style='color:Blue;cursor:pointer' onclick=\"add('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(adminList[1 + 5*i])) + "'," + m_Select + ")\">" + HttpUtility.HtmlEncode(adminList[1 + 5*i]) +
                              "</span></td>");
                    sb.Append("<td style='background: #e6eff8;' width='20%'><span style='color:Blue;cursor:pointer' onclick=\"add('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(adminList[2 + 5*i])) + "'," + m_Select + ")\">" + HttpUtility.HtmlEncode(adminList[2 + 5*i]) +
                              "</span></td>");
                    sb.Append("<td style='background: #e6eff8;' width='20%'><span style='color:Blue;cursor:pointer' onclick=\"add('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(adminList[3 + 5*i])) + "'," + m_Select + ")\">" + HttpUtility.HtmlEncode(adminList[3 + 5*i]) +
                              "</span></td>");
                    sb.Append("<td style='background: #e6eff8;' width='20%'><span style='color:Blue;cursor:pointer' onclick=\"add('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(adminList[4 + 5*i])) + "'," + m_Select + ")\">" + HttpUtility.HtmlEncode(adminList[4 + 5*i]) +
                              "</span></td></tr>");
                }


                // The remainder row takes names from index 5*n1 onward and pads with empty cells
                // to keep five columns; for 12 names that is indexes 10 and 11 plus three blank
                // cells.
                if (n2 != 0)
                {
                    sb.Append("<tr style='height:20px;'>");
                    for (int i = 0; i < n2; i++)
                    {
                        sb.Append("<td style='background: #e6eff8;' width='20%'><span style='color:Blue;cursor:pointer' onclick=\"add('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(adminList[i + 5*n1])) + "'," + m_Select + ")\">" + HttpUtility.HtmlEncode(adminList[i + 5*n1]) +
                                  "</span></td>");
                    }
                    for (int i = 0; i < 5 - n2; i++)
                    {
                        sb.Append("<td style='background: #e6eff8;' width='20%'></td>");
                    }
                    sb.Append("</tr>");
                }

                sb.Append("</table>");
                lt.Text = sb.ToString();
            }

            // Clearing first matters because BindData can run twice in one request; without it the
            // table would appear twice.
            PlhUserList.Controls.Clear();
            PlhUserList.Controls.Add(lt);

            // The total comes from GetTotalOfAdmin, which is called without the keyword.
            Pager.RecordCount = Administrators.GetTotalOfAdmin();
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            m_Keyword = TxtSearchUser.Text;
            // Stored in ViewState so later page changes keep filtering by the same keyword.
            ViewState["Keyword"] = m_Keyword;
            BindData();
        }

        protected void Pager_PageChanged(object src, PageChangedEventArgs e)
        {
            // The new index must be set before BindData, whose offset is computed from it.
            Pager.CurrentPageIndex = e.NewPageIndex;
            m_Keyword = ViewState["Keyword"] as string;
            BindData();
        }
    }
}
