/*
 * Shows sales statistics for a date range. The first request defaults to the year up to today and
 * fills the pickers with that range, and the search button rereads the pickers. Both paths go
 * through BindControls, which builds one TotalSale statistics object and copies its totals and
 * ratios into labels, several of which repeat the same total.
 */
using System;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class TotalSale : AdminPage
    {
        /// <summary>
        /// 页面加载。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                var nowDate = DateTime.Today;
                var beginDate = DateTime.Today.AddYears(-1);
                DpkBeginDate.Text = beginDate.ToString("yyyy-MM-dd");
                DpkEndDate.Text = nowDate.ToString("yyyy-MM-dd");
                BindControls(beginDate, nowDate);

            }
        }
        /// <summary>
        /// 按时间段搜索。
        /// </summary>
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            var beginDate = DpkBeginDate.Date;
            var endDate = DpkEndDate.Date;
            BindControls(beginDate, endDate);
        }
        private void BindControls(DateTime beginDate, DateTime endDate)
        {
            // The end passed is the day after the picked end date. A range ending on day D is
            // therefore queried up to the start of D+1, which covers all of day D.
            var infoBll = new Bll.Shop.TotalSale(beginDate, endDate.AddDays(1));

            LblTotalMoney.Text = infoBll.TotalMoney.ToString("0.00");
            LblTotalOrder.Text = infoBll.TotalOrder.ToString();
            LblAverageMoneyByTotalOrder.Text = infoBll.AverageMoneyByTotalOrder.ToString("0.00");
            LblTotalMoney1.Text = infoBll.TotalMoney.ToString("0.00");
            LblTotalHits.Text = infoBll.TotalHits.ToString();
            LblAverageMoneyByTotalHits.Text = infoBll.AverageMoneyByTotalHits.ToString("0.00");
            LblTotalOrder1.Text = infoBll.TotalOrder.ToString();
            LblTotalHits2.Text = infoBll.TotalHits.ToString();
            // Ratios arrive as fractions and are shown as percentages with two decimals, e.g.
            // 0.0325 becomes "3.25%".
            LblAverageOrderByHits.Text = (infoBll.AverageOrderByHits * 100).ToString("0.00") + "%";
            LblHaveOrderOfMember.Text = infoBll.HaveOrderOfMember.ToString();
            LblTotalMember.Text = infoBll.TotalMember.ToString();
            LblAverageHaveOrderByMember.Text = (infoBll.AverageHaveOrderByMember * 100).ToString("0.00") + "%";
            LblTotalOrder2.Text = infoBll.TotalOrder.ToString();
            LblTotalMember1.Text = infoBll.TotalMember.ToString();
            LblAverageOrderOfMember.Text = (infoBll.AverageOrderOfMember * 100).ToString("0.00") + "%";
        }
    }
}
