/*
 * Builds an HTML table of administrator names by hand, filtered by keyword, and puts it into a
 * placeholder. Each name calls a client-side add function when clicked. Page_Load reads the page
 * size, restores the keyword and binds once, and that bind computes m_PageCount. The paging and
 * search handlers then set a start row and bind again. In Web Forms these control events run after
 * Page_Load, so the handlers rely on that earlier bind for m_PageCount.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Web.UI;
using System.Collections.Generic;
using System.Text;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    /// <summary>
    /// Grid of administrator names, without super administrators, five to a row, with hand-built
    /// paging. Between postbacks only ViewState["currentPage"] and ViewState["keyword"] survive; the
    /// start row and page count fields restart at their defaults on every request.
    /// </summary>
    public class AdminNameList : AdminPage
    {
        /// <summary>
        /// Zero-based offset of the first row to fetch. It is 0 unless a paging handler sets it
        /// during the current request.
        /// </summary>
        private int m_StartRowIndexId;
        /// <summary>
        /// Set by BindData by dividing the total admin count by the page size and rounding up. It
        /// is 0 until the first bind.
        /// </summary>
        private int m_PageCount;
        /// <summary>
        /// Rows per page. The grid also splits these rows into cells, five to a row.
        /// </summary>
        private int m_MaxiNumRows;
        /// <summary>
        /// Filter passed to the name query; it is null until a search has been stored.
        /// </summary>
        private string m_Keyword;
        protected HtmlHead Head1;
        protected HtmlForm myform;
        protected TextBox TxtAdminName;
        protected ScriptManager ScriptManager1;
        protected UpdatePanel UpdatePanel1;
        protected TextBox TxtSearchRole;
        protected Button BtnSearch;
        protected PlaceHolder PlhRoleList;
        protected Label LblCurrenPage;
        protected Label LblMaxPage;
        protected LinkButton LbtnFirst;
        protected LinkButton LbtnPrevious;
        protected LinkButton LbtnNext;
        protected LinkButton LbtnLast;
        protected TextBox TxtRoleNameNum;
        protected TextBox TxtPage;
        protected HiddenField HdnSearchType;
        protected HiddenField HiddenField2;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Authentication is checked before the page size is parsed or any data is bound.
            if (!PEContext.Current.Admin.Identity.IsAuthenticated)
            {
                WriteErrMsg("<li>对不起，您还没有登录不能访问此页面。</li>");
            }
            if (string.IsNullOrEmpty(TxtRoleNameNum.Text))
            {
                m_MaxiNumRows = 50;
            }
            else
            {
                // Non-numeric text makes Convert.ToInt32 throw. A value of 0 would make the
                // page-count division in BindData divide by zero.
                m_MaxiNumRows = Convert.ToInt32(TxtRoleNameNum.Text);
            }

            // Seeds page 1 on the first request only; later requests keep the stored page.
            if (ViewState["currentPage"] == null)
            {
                ViewState["currentPage"] = 1;
                LblCurrenPage.Text = "1";
                LbtnPrevious.Enabled = false;
            }
            m_Keyword = ViewState["keyword"] as string;
            // This bind always shows the rows from offset 0, but it supplies the page count that
            // the event handlers need. A handler that runs afterwards replaces the rendered rows.
            BindData();
            if (m_PageCount > 1)
            {
                LbtnNext.Enabled = true;
            }
            else
            {
                LbtnNext.Enabled = false;
            }
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            // Storing the keyword in ViewState keeps the filter across later paging postbacks. The
            // bind here starts at row 0, while ViewState["currentPage"] keeps its old value.
            m_Keyword = TxtSearchRole.Text;
            ViewState["keyword"] = m_Keyword;
            BindData();
        }

        #region Lbtns事件

        protected void LbtnFirst_Click(object sender, EventArgs e)
        {
            // Page 1 starts at offset 0.
            m_StartRowIndexId = 0;
            ViewState["currentPage"] = 1;

            LbtnPrevious.Enabled = false;
            if (m_PageCount > 1)
            {
                LbtnNext.Enabled = true;
            }
            else
            {
                LbtnNext.Enabled = false;
            }

            LblCurrenPage.Text = ViewState["currentPage"].ToString();
            BindData();
        }

        protected void LbtnPrevious_Click(object sender, EventArgs e)
        {
            LbtnNext.Enabled = true;
            // The offset is computed from the page before it is decremented. On page 3 with 50
            // rows, (3 - 2) * 50 = 50, which is the first row of page 2.
            m_StartRowIndexId = (Convert.ToInt32(ViewState["currentPage"]) - 2) * m_MaxiNumRows;
            ViewState["currentPage"] = Convert.ToInt32(ViewState["currentPage"]) - 1;
            // Landing on page 1 disables Previous.
            if (Convert.ToInt32(ViewState["currentPage"]) == 1)
            {
                ViewState["currentPage"] = 1;
                LbtnPrevious.Enabled = false;
            }
            else
            {
                LbtnPrevious.Enabled = true;
            }
            LblCurrenPage.Text = ViewState["currentPage"].ToString();
            BindData();
        }

        protected void LbtnNext_Click(object sender, EventArgs e)
        {
            LbtnPrevious.Enabled = true;
            // Computed before the increment. From page 2 with 50 rows, 2 * 50 = 100, which is the
            // first row of page 3.
            m_StartRowIndexId = Convert.ToInt32(ViewState["currentPage"]) * m_MaxiNumRows;
            ViewState["currentPage"] = Convert.ToInt32(ViewState["currentPage"]) + 1;
            // Reaching the last page disables Next.
            if (Convert.ToInt32(ViewState["currentPage"]) == m_PageCount)
            {
                ViewState["currentPage"] = m_PageCount;
                LbtnNext.Enabled = false;
            }
            else
            {
                LbtnNext.Enabled = true;
            }
            LblCurrenPage.Text = ViewState["currentPage"].ToString();
            BindData();
        }


        protected void LbtnLast_Click(object sender, EventArgs e)
        {
            // With 120 admins and 50 rows per page there are 3 pages, so the start row is (3 - 1)
            // * 50 = 100.
            m_StartRowIndexId = (m_PageCount - 1) * m_MaxiNumRows;
            ViewState["currentPage"] = m_PageCount;
            LbtnNext.Enabled = false;
            if (m_PageCount > 1)
            {
                LbtnPrevious.Enabled = true;
            }
            else
            {
                LbtnPrevious.Enabled = false;
            }
            LblCurrenPage.Text = ViewState["currentPage"].ToString();
            BindData();
        }

        protected void TxtPage_TextChanged(object sender, EventArgs e)
        {
            // Any entry at or above the page count goes to the last page. Non-numeric text makes
            // Convert.ToInt32 throw.
            if (Convert.ToInt32(TxtPage.Text) >= m_PageCount)
            {
                m_StartRowIndexId = (m_PageCount - 1) * m_MaxiNumRows;
                ViewState["currentPage"] = m_PageCount;
                LblCurrenPage.Text = m_PageCount.ToString();
                LbtnFirst.Enabled = true;
                LbtnPrevious.Enabled = true;
                LbtnNext.Enabled = false;
                LbtnLast.Enabled = false;
            }
            else
            {
                // Both 0 and 1 go to the first page.
                if (Convert.ToInt32(TxtPage.Text) == 0 || Convert.ToInt32(TxtPage.Text) == 1)
                {
                    m_StartRowIndexId = 0;
                    ViewState["currentPage"] = 1;
                    LblCurrenPage.Text = "1";
                    LbtnFirst.Enabled = false;
                    LbtnPrevious.Enabled = false;
                }
                else
                {
                    // Entering 2 with 50 rows per page gives a start row of 50.
                    m_StartRowIndexId = (Convert.ToInt32(TxtPage.Text) - 1) * m_MaxiNumRows;
                    ViewState["currentPage"] = Convert.ToInt32(TxtPage.Text);
                    LblCurrenPage.Text = TxtPage.Text;
                    LbtnFirst.Enabled = true;
                    LbtnPrevious.Enabled = true;
                }
                LbtnNext.Enabled = true;
                LbtnLast.Enabled = true;
            }
            BindData();
        }

        #endregion

        private void BindData()
        {
            // Takes the start row, the row count and the keyword, and returns names without super
            // administrators.
            IList<string> list = Administrators.GetAdminNameListRemoveSuperAdmin(m_StartRowIndexId, m_MaxiNumRows, m_Keyword);
            System.Web.UI.WebControls.Literal lit = new System.Web.UI.WebControls.Literal();
            StringBuilder strTemp = new StringBuilder("");
            strTemp.Append("<table width='100%' border='0' cellpadding='2' cellspacing='1' class='border'>");

            // With no names, the placeholder gets only a message and the table builder is
            // discarded.
            if (list.Count <= 0)
            {
                lit.Text = "<li>没有任何管理员</li>";
            }
            else
            {
                // For 12 names, countRow is 2 full rows of five, and countLeft is 2 names in a
                // third row padded with 3 empty cells.
                var countRow = list.Count / 5;
                var countLeft = list.Count % 5;
                for (int i = 0; i < countRow; i++)
                {
                    strTemp.Append("<tr class='tdbg'>");
                    // The name is encoded twice: once by AddArgument for the onclick argument, and
                    // once with HtmlEncode for the visible text.
                    strTemp.Append("<td width='20%'><span style='color:Blue;cursor:pointer' onclick=\"add('" + AddArgument(list[5 * i]) + "')\">" +
                                    HttpUtility.HtmlEncode(list[5 * i]) + "</span></td>");
                    strTemp.Append("<td width='20%'><span style='color:Blue;cursor:pointer' onclick=\"add('" + AddArgument(list[1 + 5 * i]) + "')\">" +
                                   HttpUtility.HtmlEncode(list[1 + 5 * i]) + "</span></td>");
                    strTemp.Append("<td width='20%'><span style='color:Blue;cursor:pointer' onclick=\"add('" + AddArgument(list[2 + 5 * i]) + "')\">" +
                                   HttpUtility.HtmlEncode(list[2 + 5 * i]) + "</span></td>");
                    strTemp.Append("<td width='20%'><span style='color:Blue;cursor:pointer' onclick=\"add('" + AddArgument(list[3 + 5 * i]) + "')\">" +
                                   HttpUtility.HtmlEncode(list[3 + 5 * i]) + "</span></td>");
                    strTemp.Append("<td width='20%'><span style='color:Blue;cursor:pointer' onclick=\"add('" + AddArgument(list[4 + 5 * i]) + "')\">" +
                                   HttpUtility.HtmlEncode(list[4 + 5 * i]) + "</span></td></tr>");
                }
                if (countLeft != 0)
                {
                    strTemp.Append("<tr class='tdbg'>");
                    for (int k = 0; k < countLeft; k++)
                    {
                        strTemp.Append("<td width='20%'><span style='color:Blue;cursor:pointer' onclick=\"add('" + AddArgument(list[k + 5 * countRow]) + "')\">" +
                                        HttpUtility.HtmlEncode(list[k + 5 * countRow]) + "</span></td>");
                    }
                    // Pads the last row to five cells so the columns line up.
                    for (int j = 0; j < 5 - countLeft; j++)
                    {
                        strTemp.Append("<td width='20%'></td>");
                    }
                    strTemp.Append("</tr>");
                }
                strTemp.Append("</table>");
                lit.Text = strTemp.ToString();
            }
            // Clearing first means that binding twice in one request, once in Page_Load and once
            // in a handler, leaves a single table.
            PlhRoleList.Controls.Clear();
            PlhRoleList.Controls.Add(lit);
            // The total comes from GetTotalOfAdmin, which takes no keyword. With 50 rows, 120
            // leaves a remainder, so there are 120 / 50 + 1 = 3 pages; 100 divides exactly into 2
            // pages.
            var intCount = Administrators.GetTotalOfAdmin();
            if (intCount % m_MaxiNumRows > 0)
            {
                m_PageCount = (intCount / m_MaxiNumRows) + 1;
            }
            else
            {
                m_PageCount = (intCount / m_MaxiNumRows);
            }
            LblMaxPage.Text = m_PageCount.ToString();
        }

        /// <summary>
        /// JavaScriptStringEncode escapes quotes and backslashes for the single-quoted script
        /// string. HtmlAttributeEncode then escapes the result for the double-quoted onclick
        /// attribute, because the browser HTML-decodes the attribute before it runs the script.
        /// </summary>
        private static string AddArgument(string name)
        {
            return HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(name));
        }
    }
}
