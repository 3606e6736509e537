/*
 * Shows an admin a grid of member point records and fills its footer with per-page and overall
 * totals. RowDataBound fires for each bound row before DataBound fires once for the grid, so the
 * two running fields are complete by the time the footer is written. The overall totals come from
 * a business-layer call, not from the rows shown.
 */
using System;
using System.Collections;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class UserExpLog : AdminPage
    {
        /// <summary>
        /// Per-page sums built row by row during binding; a new page instance for each request
        /// starts them at zero.
        /// </summary>
        private int m_TotalIncome;
        private int m_TotalPayout;

        protected void Page_Load(object sender, EventArgs e)
        {
            string userName = RequestString("UserName");
            if (!string.IsNullOrEmpty(userName))
            {
                SmpNavigator.CurrentNode = "会员“" + userName + "”的积分记录";
            }
        }

        protected void EgvUserExpLog_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow || e.Row.RowType == DataControlRowType.Separator)
            {
                var userexplog = e.Row.DataItem as UserExpLogInfo;
                // 1 counts as income, 2 as payout, and any other value is skipped; rows 1/10, 2/4,
                // 1/5 give income 15 and payout 4.
                switch (userexplog. IncomePayout)
                {
                    case 1:
                        m_TotalIncome += userexplog.ExpNum;
                        break;
                    case 2:
                        m_TotalPayout += userexplog.ExpNum;
                        break;
                }
            }
        }

        protected void EgvUserExpLog_DataBound(object sender, EventArgs e)
        {
            if (EgvUserExpLog.Rows.Count > 0)
            {
                //取消分页的第一列 使其和下面三列等长 
                GridViewRow footerrow = EgvUserExpLog.FooterRow;
                // Drops leading cells until four remain, so the first can span three columns.
                while (footerrow.Cells.Count != 4)
                {
                    footerrow.Cells.RemoveAt(0);
                }
                ArrayList md = Bll.UserManage.UserExpLog.GetTotalInComeAndPayOutAll();
                footerrow.Cells[0].ColumnSpan = 3;
                footerrow.Cells[0].HorizontalAlign = footerrow.Cells[1].HorizontalAlign = footerrow.Cells[2].HorizontalAlign =
                    HorizontalAlign.Right;
                footerrow.Cells[0].Text = "本页合计：<br />总计积分：";
                footerrow.Cells[1].Text = string.Concat(m_TotalIncome.ToString(), "<br />", md[0].ToString());
                footerrow.Cells[2].Text = string.Concat(m_TotalPayout.ToString(), "<br />", md[1].ToString());
            }
        }
    }
}
