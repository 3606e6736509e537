/*
 * Lists the signed-in user's promotion orders, filtered by an order-status drop-down, and adds a
 * footer with money and commission sums. Page_Load fills the drop-down once. BtnSearch_Click
 * copies the choice into hidden fields and rebinds the grid. RowDataBound fills each row and adds
 * its figures to two page-level running totals. DataBound fires after every row has been bound and
 * writes those totals, plus overall totals from the business layer, into the footer. The running
 * totals start at zero on each request because the page object is created anew.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.SiteFactory.Bll.Promotion;

namespace DradeZo.SiteFactory.WebSite.User.Promotion
{
    public partial class PromotionOrder : UserPage
    {
        //记录当前页面记录的佣金,订单总额,为了在绑定数据后加一个统计行用的
        private decimal m_CurrentPageMoneyCommission = 0;
        /// <summary>
        /// Both running totals are written only in GdvPromotionOrder_RowDataBound and read only in
        /// GdvPromotionOrder_DataBound, so that reading has to come after the rows are bound.
        /// </summary>
        private decimal m_CurrentPageMoneyTotal = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The account check runs on every request, postbacks included, before the drop-down is
            // touched.
            if (UserAccount.Exists(PEContext.Current.User.UserName) == false)
            { WriteErrMsg(Resources.DynamicPageResources.User_Promotion_ListItem1, "Account.aspx"); }

            // The status items are added only on the first request; on postbacks the drop-down
            // keeps its items and its selection through view state.
            if (!Page.IsPostBack)
            {
                Page.Title = Resources.DynamicPageResources.User_Promotion_PromotionOrder_Title;
                ListItem List = new ListItem(); //ListItem をロード
                List.Text = Resources.DynamicPageResources.User_Promotion_PromotionOrder_7;
                // The first item carries 99 and is preselected, so a first visit uses 99 rather
                // than one of the values 0 to 4 that follow. The same value is later passed to
                // both footer total lookups.
                List.Value = "99";
                List.Selected = true;
                DropOrderStatus.Items.Add(List); //ドロップダウンリストにロード
                List = new ListItem(); //ListItem をロード
                List.Text = Resources.DynamicPageResources.User_Promotion_PromotionOrder_8;
                List.Value = "0";
                DropOrderStatus.Items.Add(List); //ドロップダウンリストにロード

                List = new ListItem(); //ListItem をロード
                List.Text = Resources.DynamicPageResources.User_Promotion_PromotionOrder_9;
                List.Value = "1";
                DropOrderStatus.Items.Add(List); //ドロップダウンリストにロード

                List = new ListItem(); //ListItem をロード
                List.Text = Resources.DynamicPageResources.User_Promotion_PromotionOrder_10;
                List.Value = "2";
                DropOrderStatus.Items.Add(List); //ドロップダウンリストにロード

                List = new ListItem(); //ListItem をロード
                List.Text = Resources.DynamicPageResources.User_Promotion_PromotionOrder_11;
                List.Value = "3";
                DropOrderStatus.Items.Add(List); //ドロップダウンリストにロード

                List = new ListItem(); //ListItem をロード
                List.Text = Resources.DynamicPageResources.User_Promotion_PromotionOrder_12;
                List.Value = "4";
                DropOrderStatus.Items.Add(List); //ドロップダウンリストにロード
            }
        }


        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            //触发搜索事件

            HdnListType.Value = "1";
            // The hidden fields keep the chosen filter on the form, and HdnListType becomes 1 once
            // a search has been run. The grid is rebound within the same request.
            HdnOrderType.Value = DropOrderStatus.SelectedValue;
            GdvPromotionOrder.DataBind();
        }


        protected void GdvPromotionOrder_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView row = (DataRowView)e.Row.DataItem;
                ExtendedLabel LblCommission = e.Row.FindControl("LblCommission") as ExtendedLabel;
                ExtendedLabel LblOrderStatus = e.Row.FindControl("LblOrderStatus") as ExtendedLabel;
                ExtendedLabel LblOrderMoney = e.Row.FindControl("LblOrderMoney") as ExtendedLabel;
                decimal deCmainput = 0;
                decimal deMoney = 0;
                // The order amount is recomputed from the order's promotion lines rather than read
                // from the row: each line adds Price times Amount, so lines of 2 × 15.50 and 1 ×
                // 9.00 give 40.00. An order with no lines shows 0.00.
                DataTable promotionTable = DradeZo.SiteFactory.Bll.Promotion.PromotionOrder.GetPromotionList(DataConverter.CLng(row["OrderId"].ToString()));
                foreach (DataRow dr in promotionTable.Rows)
                {
                    deCmainput += DataConverter.CDecimal(dr["Price"].ToString()) * DataConverter.CLng(dr["Amount"].ToString());
                }

                LblOrderMoney.Text = deCmainput.ToString("0.00");
                // The numeric Status column is cast straight to OrderStatus and rendered through
                // EnumToHtml.
                LblOrderStatus.Text = EnumToHtml<OrderStatus>((OrderStatus)(DataConverter.CLng(row["Status"].ToString())));
                deMoney = CommissionDetailManage.GetOrderCommission(PEContext.Current.User.UserName, DataConverter.CLng(row["OrderId"].ToString()));
                // Commission uses N2, which adds group separators (1234.5 becomes 1,234.50), while
                // the order amount above uses 0.00 and does not.
                LblCommission.Text = deMoney.ToString("N2");

                //统计当前面页的总和
                m_CurrentPageMoneyTotal += deCmainput;
                m_CurrentPageMoneyCommission += deMoney;
            }
        }

        protected void GdvPromotionOrder_DataBound(object sender, EventArgs e)
        {
            // The footer is filled only when the current page has rows.
            if (GdvPromotionOrder.Rows.Count > 0)
            {
                GridViewRow FooterRow = GdvPromotionOrder.FooterRow;

                // Leading cells are removed until three remain: a label cell spanning three
                // columns, then the order-money cell and the commission cell.
                while (FooterRow.Cells.Count != 3)
                { FooterRow.Cells.RemoveAt(0); }//移除其他控件

                FooterRow.Cells[0].ColumnSpan = 3;
                FooterRow.HorizontalAlign = HorizontalAlign.Right;
                // Overall totals come from the business layer for the selected status value, while
                // page totals come from the rows bound above. Each figure cell shows the page sum,
                // a line break, then the overall sum.
                decimal TotalofMoney = DradeZo.SiteFactory.Bll.Promotion.PromotionOrder.GetUserTotalofMoney(DataConverter.CLng(DropOrderStatus.SelectedValue));
                decimal TotalofCommission = CommissionDetailManage.GetCommission(PEContext.Current.User.UserName, DataConverter.CLng(DropOrderStatus.SelectedValue));
                FooterRow.Cells[0].Text = Resources.DynamicPageResources.User_Promotion_PromotionOrder_1;

                FooterRow.Cells[1].Text = m_CurrentPageMoneyTotal.ToString("N2");
                FooterRow.Cells[2].Text = m_CurrentPageMoneyCommission.ToString("N2");

                FooterRow.Cells[0].Text = FooterRow.Cells[0].Text + "<br />" + Resources.DynamicPageResources.User_Promotion_PromotionOrder_2;
                FooterRow.Cells[1].Text = FooterRow.Cells[1].Text + "<br />" + TotalofMoney.ToString("N2");
                FooterRow.Cells[2].Text = FooterRow.Cells[2].Text + "<br />" + TotalofCommission.ToString("N2");
            }
            else { Page.ClientScript.GetPostBackEventReference(this, ""); }
        }

    }
}
