/*
 * Shows overall sales figures for a date range: money, orders, hits, members, and ratios between
 * them. The first request defaults to the year up to today. Later searches use the dates from the
 * two pickers. Both paths go through BindControls, which builds one Bll.Shop.TotalSale for the
 * range and formats its totals and ratios into the labels.
 */
using System;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    [Control("Admin/Shop/ControlAdmin/ucShopAdminMenu.ascx", "TotalSale")]
    //所在位置：登录商店后台-市场推广分析-总括营销数据
    /// <summary>
    /// 数据分析
    /// </summary>
    public partial class TotalSale : AdminPage
    {
        
        #region 构件声明

       protected ExtendedSiteMapPath SmpNavigator;

       protected global::DradeZo.Framework.Controls.DatePicker DpkBeginDate;
       protected global::DradeZo.Framework.Controls.DatePicker DpkEndDate;
       protected Button BtnSearch;
       protected Label LblTotalMoney;
       protected Label LblTotalOrder;
       protected Label LblAverageMoneyByTotalOrder;
       protected Label LblTotalMoney1;
       protected Label LblTotalHits;
       protected Label LblAverageMoneyByTotalHits;
       protected Label LblTotalOrder1;
       protected Label LblTotalHits2;
       protected Label LblAverageOrderByHits;
       protected Label LblHaveOrderOfMember;
       protected Label LblTotalMember;
       protected Label LblAverageHaveOrderByMember;
       protected Label LblTotalOrder2;
       protected Label LblTotalMember1;
       protected Label LblAverageOrderOfMember;
        #endregion
        /// <summary>
        /// 页面装载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // On a postback the labels keep their text through view state. Only a search click
            // recalculates them.
            if(Page.IsPostBack)
            {
                return;
            }
            DateTime endDate = DateTime.Today;
            // Default window: example, if today is day D, the range runs from D minus one year
            // through D.
            DateTime beginDate = DateTime.Today.AddYears(-1);
            DpkBeginDate.Text = beginDate.ToString("yyyy-MM-dd");
            DpkEndDate.Text = endDate.ToString("yyyy-MM-dd");
            BindControls(beginDate,endDate);
        }
        /// <summary>
        /// 搜索
        /// </summary>
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            BindControls(DpkBeginDate.Date,DpkEndDate.Date);
        }
        /// <summary>
        /// 按条件绑定控件
        /// </summary>
        private void BindControls(DateTime beginDate,DateTime endDate)
        {
            // The end date is moved forward one day, so times during the chosen end date itself
            // fall before the bound that is passed on.
            Bll.Shop.TotalSale totalSale = new Bll.Shop.TotalSale(beginDate, endDate.AddDays(1));
            // Several totals fill more than one label: TotalMoney twice, TotalOrder three times,
            // TotalHits twice and TotalMember twice. Each appears beside a different ratio.
            LblTotalMoney.Text = totalSale.TotalMoney.ToString("0.00");
            LblTotalOrder.Text = totalSale.TotalOrder.ToString();
            LblAverageMoneyByTotalOrder.Text = totalSale.AverageMoneyByTotalOrder.ToString("0.00");
            LblTotalMoney1.Text = totalSale.TotalMoney.ToString("0.00");
            LblTotalHits.Text = totalSale.TotalHits.ToString();
            LblAverageMoneyByTotalHits.Text = totalSale.AverageMoneyByTotalHits.ToString("0.00");
            LblTotalOrder1.Text = totalSale.TotalOrder.ToString();
            LblTotalHits2.Text = totalSale.TotalHits.ToString();
            // Ratios come back as fractions and are shown as percentages. Example: 0.0375 × 100 =
            // 3.75, shown as "3.75%".
            LblAverageOrderByHits.Text = (totalSale.AverageOrderByHits*100).ToString("0.00")+"%";
            LblHaveOrderOfMember.Text = totalSale.HaveOrderOfMember.ToString();
            LblTotalMember.Text = totalSale.TotalMember.ToString();
            LblAverageHaveOrderByMember.Text = (totalSale.AverageHaveOrderByMember*100).ToString("0.00")+"%";
            LblTotalOrder2.Text = totalSale.TotalOrder.ToString();
            LblTotalMember1.Text = totalSale.TotalMember.ToString();
            LblAverageOrderOfMember.Text = (totalSale.AverageOrderOfMember*100).ToString("0.00") + "%";
        }
        
    }
}
