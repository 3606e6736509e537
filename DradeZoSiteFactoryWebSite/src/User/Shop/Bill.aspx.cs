/*
 * Lists the member's fund records, putting each signed Money value in an income or a payout column
 * and shortening its remark. While rows bind, two fields add up the totals for the page. After
 * binding, the footer is rebuilt into four cells that show the page totals above the member's
 * overall totals from BankrollItem, plus the net balance. The fields start at zero on each
 * request, so the page figures cover only the rows bound in this request, and RowDataBound has to
 * run for every row before DataBound reads them.
 */
using System;
using System.Collections;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
	/// <summary>
	/// Bill 的摘要说明。
	/// </summary>
	public class Bill : UserPage
	{
		/// <summary>
		/// Sum of the positive amounts bound on this page.
		/// </summary>
		private decimal m_TotalIncome;
        /// <summary>
        /// Sum of the negative amounts on this page, kept negative; the footer shows its absolute
        /// value.
        /// </summary>
        private decimal m_TotalPayout;
        protected UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvBill;
        protected ObjectDataSource OdsBill;

	    protected void Page_Load(object sender, EventArgs e)
		{
		    if (!Page.IsPostBack)
		    {
                Page.Title = GetGlobalDynamicPage("User_Shop_Bill_PageAspx");
		    }
		}



        /// <summary>
        /// 绑定费用明细数据
        /// </summary>
        protected void EgvBill_OnRowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var drv = e.Row.DataItem as DataRowView;
                // Example: -12.5 adds to m_TotalPayout and shows as 12.50 in the payout label.
                // Zero takes the payout branch but adds nothing and fills neither label.
                var money = (decimal)drv["Money"];//金额，正为收入
                //统计本页入账总额
                if (money > 0)
                    m_TotalIncome += money;
                else
                    m_TotalPayout += money;

                var lblRecieveMoney = e.Row.FindControl("LblRecieveMoney") as Label;//收入
                var lblPayoutMoney = e.Row.FindControl("LblPayoutMoney") as Label;//支出
 
                if (lblRecieveMoney != null && money > 0)
                    lblRecieveMoney.Text = money.ToString("0.00");
                if (lblPayoutMoney != null && money < 0)
                    lblPayoutMoney.Text = Math.Abs(money).ToString("0.00");

                // The remark label is cast directly, so the row template must contain it. The full
                // remark goes into the tooltip and the text is cut by StringHelper.SubString to 40
                // with "..." as the suffix.
                var lblRemark = (Label)e.Row.FindControl("LblRemark");
                lblRemark.ToolTip = drv["Remark"].ToString();
                lblRemark.Text = StringHelper.SubString(lblRemark.ToolTip, 40, "...");
            }
        }

        /// <summary>
        /// 绑定完成显示总入账总额及不显示删除行
        /// </summary>
        protected void EgvBill_OnDataBound(object sender, EventArgs e)
        {
            // An empty grid keeps its footer untouched.
            if (EgvBill.Rows.Count > 0)
            {
                GridViewRow footerRow = EgvBill.FooterRow;
                // Leading footer cells are removed until four remain, then the first spans two
                // columns. For a five-column grid, one removal leaves four cells that fill all
                // five columns.
                while (footerRow.Cells.Count != 4)
                {
                    footerRow.Cells.RemoveAt(0);
                }
                footerRow.Cells[0].ColumnSpan = 2;

                // Index 0 is read as the overall income and index 1 as the overall payout.
                ArrayList arrTotalIncome = BankrollItem.GetTotalInComeAndPayOutAll(PEContext.Current.User.UserName);
                double totalIncome = DataConverter.CDouble(arrTotalIncome[0]);
                double totalPayout = DataConverter.CDouble(arrTotalIncome[1]);
                footerRow.Cells[0].Controls.Add(CreateTable(GetGlobalDynamicPage("User_Shop_Bill_Page"), GetGlobalDynamicPage("User_Shop_SumMoney")));

                footerRow.Cells[1].Controls.Add(CreateTable(m_TotalIncome.ToString("N2"), totalIncome.ToString("N2")));
                footerRow.Cells[2].Controls.Add(CreateTable(Math.Abs(m_TotalPayout).ToString("N2"), Math.Abs(totalPayout).ToString("N2")));
                // The net balance adds the two overall totals, with payout taken as negative, as
                // the Math.Abs calls above imply. Example: 300 and -120 give 180.00, which
                // replaces the {$moneyIncomemoneyPayout} placeholder.
                footerRow.Cells[3].Controls.Add(CreateTable("", GetGlobalDynamicPage("User_Shop_Bill_moneyPayout").Replace("{$moneyIncomemoneyPayout}", (totalIncome + totalPayout).ToString("N2"))));
            }
        }


        /// <summary>
        /// 创建表
        /// </summary>
        private static Table CreateTable(string content1, string content2)
        {
            // Builds a full-width table with two single-cell rows: content1 goes in the upper row
            // (page figure) and content2 in the lower row (overall figure).
            var table = new Table { Width = Unit.Percentage(100) };

            table.Controls.Add(CreateTableRow());
            table.Controls.Add(CreateTableRow());

            table.Rows[0].Cells[0].Text = content1;
            table.Rows[1].Cells[0].Text = content2;

            return table;
        }


        /// <summary>
        /// 创建行
        /// </summary>
        private static TableRow CreateTableRow()
        {
            // Each row holds one cell, right-aligned through the HTML align attribute.
            var row = new TableRow();
            var cell = new TableCell();
            cell.Attributes.Add("align", "right");
            row.Cells.Add(cell);
            return row;
        }

	}
}
