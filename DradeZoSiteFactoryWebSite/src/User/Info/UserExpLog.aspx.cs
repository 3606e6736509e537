/*
 * Lists the signed-in user's exp log in a grid and rewrites its footer with totals. HdnUserName is
 * set on every request, postbacks included. As each data row binds, its amount is shown signed and
 * added to the page's income or payout sum; DataBound, raised after the rows, then writes those
 * page sums, the all-time totals and the remaining exp into the footer.
 */
using System;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Bll.UserManage;

namespace DradeZo.SiteFactory.WebSite.User.Info
{
	/// <summary>
	/// 用户积分记录
	/// </summary>
	public partial class UserExpLog : UserPage
	{
		#region 收入和支出合
		/// <summary>
		/// Running sums for the rows of the current grid page; the page object is new on each
		/// request, so they start at zero.
		/// </summary>
		int m_CurrentPageIncome;
		int m_CurrentPagePayout;
		#endregion


		protected void Page_Load(object sender, EventArgs e)
		{
            HdnUserName.Value = PEContext.Current.User.UserName;
			if (!IsPostBack)
			{
				Page.Title = "积分明细";
			}
		}

		protected void EgvUserExpLog_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				var userExpLog = e.Row.DataItem as UserExpLogInfo;
				if (userExpLog != null)
				{
				    var lblIncomePayOut = e.Row.Cells[2].FindControl("LblIncomePayOut") as Label;
				    // IncomePayout 1 counts as income and any other value as payout: rows +5, -3,
				    // +2 give 7 and 3.
				    if (userExpLog.IncomePayout == 1)
				    {
				        m_CurrentPageIncome += userExpLog.ExpNum;
				        lblIncomePayOut.Text = " <span style='color:blue'> +" + userExpLog.ExpNum.ToString("D") + "</span>";
				    }
				    else
				    {
				        m_CurrentPagePayout += userExpLog.ExpNum;
				        lblIncomePayOut.Text = " <span style='color:red'> -" + userExpLog.ExpNum.ToString("D") + "</span>";
				    }
				}
			}
		}

		protected void EgvUserExpLog_DataBound(object sender, EventArgs e)
		{
			// The footer is rewritten only when the current page has rows.
			if (EgvUserExpLog.Rows.Count > 0)
			{
				var gv = EgvUserExpLog.FooterRow;
				// Cells are removed from the front until three remain, then spanned 1, 2 and 1.
				while (gv.Cells.Count != 3)
				{
					gv.Cells.RemoveAt(0);
				}
				// Index 0 holds all-time income and index 1 all-time payout.
				var totalIncomeAndPayOut = DradeZo.SiteFactory.Bll.UserManage.UserExpLog.GetTotalInComeAndPayOutAll(PEContext.Current.User.UserName);
				gv.CssClass = EgvUserExpLog.RowStyle.CssClass;
				gv.Cells[0].ColumnSpan = 1;
				gv.Cells[1].ColumnSpan = 2;
				gv.Cells[2].ColumnSpan = 1;
				gv.HorizontalAlign = HorizontalAlign.Center;
				gv.Cells[0].Text = "本页合计：<br />总计：";
				gv.Cells[1].Text = "收入：" + m_CurrentPageIncome + " 支出：" + m_CurrentPagePayout +
					"<br />收入：" + totalIncomeAndPayOut[0] + " 支出：" + totalIncomeAndPayOut[1];
				gv.Cells[2].Text = "剩余积分：" + PEContext.Current.User.UserInfo.UserExp;
			}
		}
	}
}
