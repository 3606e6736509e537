/*
 * Totals a reply statistics grid. As each data row binds, its QuestionCount and ReplyCount values
 * are added to two running sums. Once binding finishes, the sums are written into the grid's
 * footer under a total label.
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
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ReplyStatistic : AdminPage
    {
        private int m_QuestionCount;
        private int m_ReplyCount;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Header, footer and pager rows are skipped, so only bound data rows feed the sums.
        /// </summary>
        protected void EgvReplyStat_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;
                m_QuestionCount += DataConverter.CLng(drv["QuestionCount"]);
                m_ReplyCount += DataConverter.CLng(drv["ReplyCount"]);
            }
        }

        protected void EgvReplyStat_DataBound(object sender, EventArgs e)
        {
            // With no data rows the footer is left untouched; otherwise it takes the body row
            // style so the totals look like the rows above.
            if (EgvReplyStat.Rows.Count > 0)
            {
                GridViewRow row = EgvReplyStat.FooterRow;
                row.CssClass = EgvReplyStat.RowStyle.CssClass;
                row.Cells[0].Text = "总  计";
                row.Cells[1].Text = m_QuestionCount.ToString();
                row.Cells[2].Text = m_ReplyCount.ToString();
            }
        }
    }
}
