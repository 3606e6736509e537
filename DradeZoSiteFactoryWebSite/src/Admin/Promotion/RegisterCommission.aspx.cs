/*
 * Admin list of registration-promotion commissions, split into three status tabs whose choice is
 * remembered per admin in a cookie. Page_Load names the cookie after the current admin and puts
 * the searched keyword into the breadcrumb. On the first request it rebinds with the stored tab.
 * Bind, called directly or through the ShowBookmarks tab links, marks the current tab, stores the
 * status in HdnCommissionStatus, rewrites the cookie and rebinds the grid from page 0. During
 * binding, RowDataBound labels each row and adds its commission to m_CurrentPageMoneyCommission.
 * DataBound then writes that sum and the overall total into the footer.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.SiteFactory.Bll.Promotion;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class RegisterCommission : AdminPage
    {
        /// <summary>
        /// Running sum for the rows bound in this request. RowDataBound fills it and
        /// EgvRegister_DataBound reads it, so it must be added to before the footer is built.
        /// </summary>
        private decimal m_CurrentPageMoneyCommission = 0;
        private string m_AdminShowType;
        HttpCookie m_Cookie = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Prefixing the admin name keeps each admin's tab choice separate; for admin "admin"
            // the cookie is "admin_RegisterCommissionList_ShowType".
            m_AdminShowType = PEContext.Current.Admin.AdminName + "_RegisterCommissionList_ShowType";

            string keyWords = RequestString("KeyWord");
            if (!string.IsNullOrEmpty(keyWords))
            {
                // Only ListType 1, 2 and 3 change the breadcrumb, and the keyword is HTML-encoded
                // before it is placed inside the span markup.
                switch (RequestInt32("ListType"))
                {
                    case 1: SmpNavigator.AdditionalNode = "搜索推广人名称为 <span style='color:red'>" + HttpUtility.HtmlEncode(RequestString("KeyWord")) + "</span> 的记录"; break;
                    case 2: SmpNavigator.AdditionalNode = "搜索注册会员名为 <span style='color:red'>" + HttpUtility.HtmlEncode(RequestString("KeyWord")) + "</span> 的记录"; break;
                    case 3: SmpNavigator.AdditionalNode = "搜索注册时间为 <span style='color:red'>" + HttpUtility.HtmlEncode(RequestString("KeyWord")) + "</span> 的记录"; break;

                }
            }
            if (!Page.IsPostBack)
            {
                m_Cookie = Request.Cookies[m_AdminShowType];
                // Without a stored tab, Bind is not called; only the All tab is marked, and the
                // grid is left to its own data source.
                if (m_Cookie != null)
                {
                    Bind(DataConverter.CLng(m_Cookie.Value));
                }
                else
                {
                    LtrAll.Text = "id=\"current\"";
                }
            }
        }

        private void Bind(int argument)
        {
            // All three markers are cleared first so that exactly one tab carries id="current".
            LtrAll.Text = string.Empty;
            LtrGathered.Text = string.Empty;
            LtrUnGather.Text = string.Empty;

            String currentTag = "id=\"current\"";
            switch (argument)
            {

                // Any status other than 1 or 2, including 0, marks the All tab.
                default: LtrAll.Text = currentTag; break;
                case 1: LtrUnGather.Text = currentTag; break;
                case 2: LtrGathered.Text = currentTag; break;
            }
            // The hidden field keeps the chosen status in the page so it survives postbacks.
            HdnCommissionStatus.Value = argument.ToString();

            HttpCookie cookie = Request.Cookies[m_AdminShowType];
            if (cookie == null)
            {
                cookie = new HttpCookie(m_AdminShowType, argument.ToString());

            }
            else
            {
                cookie.Value = argument.ToString();
            }
            // Writing the cookie to the response is what lets the next first request of this page
            // restore the same tab.
            Response.Cookies.Add(cookie);
            // Resetting to page 0 keeps a tab switch from landing on a page index beyond the new
            // result set.
            EgvRegister.PageIndex = 0;
            EgvRegister.DataBind();
        }

        protected void ShowBookmarks(object sender, EventArgs e)
        {
            // Each tab link carries its status number (0, 1 or 2) in CommandArgument.
            LinkButton lbt = (LinkButton)sender;
            this.Bind(DataConverter.CLng(lbt.CommandArgument));
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {

        }

        protected void EgvRegister_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ExtendedControls.ExtendedLabel state = ((ExtendedControls.ExtendedLabel)e.Row.FindControl("ELblState"));
                // The row's data key is checked one row at a time; a match marks the commission as
                // already withdrawn.
                if (RegisterPromotionManage.IsExsitGatheringID(DataConverter.CLng(EgvRegister.DataKeys[e.Row.RowIndex].Value)))
                {
                    state.Text = "<span style='color:#CCCCCC'>已提现</span>";
                }
                else
                {
                    state.Text = "未提现";
                }

                RegisterPromotionInfo journal = e.Row.DataItem as RegisterPromotionInfo;
                // The cast yields null for any other item type, and such rows are left out of the
                // page sum.
                if (journal != null)
                {
                    decimal commission = journal.Commission;
                    m_CurrentPageMoneyCommission += commission;
                }

            }
        }

        protected void EgvRegister_DataBound(object sender, EventArgs e)
        {
            // The status used for the total is read back from the request cookie and is 0 when no
            // cookie exists.
            int m_ShowType = 0;
            m_Cookie = Request.Cookies[m_AdminShowType];
            if (m_Cookie != null)
            {
                m_ShowType = DataConverter.CLng(m_Cookie.Value);
            }
            if (EgvRegister.Rows.Count > 0)
            {

                EgvRegister.ShowFooter = true;
                GridViewRow footerRow = EgvRegister.FooterRow;
                // Leading cells are removed until three remain, and the first then spans four
                // columns; with a six-column grid, three cells are dropped and the label cell
                // covers columns one to four.
                while (footerRow.Cells.Count != 3)
                {
                    footerRow.Cells.RemoveAt(0);
                }
                footerRow.Cells[0].ColumnSpan = 4;
                footerRow.HorizontalAlign = HorizontalAlign.Right;

                // This is the commission total for the status over all pages, shown under the sum
                // of the current page.
                Decimal TotalMoney = RegisterPromotionManage.GetTotalOfCommission(DataConverter.CLng(m_ShowType));
                footerRow.Cells[0].Text = "本页合计：";
                footerRow.Cells[1].Text = m_CurrentPageMoneyCommission.ToString("N2");

                footerRow.Cells[0].Text += "<br />总计佣金：";
                footerRow.Cells[1].Text += "<br />" + TotalMoney.ToString("N2");

            }
            else
            {
                Page.ClientScript.GetPostBackEventReference(this, "");
            }
        }
 
    }
}
