/*
 * Builds a sales chart in a ReportViewer, either for one year month by month or for one month day
 * by day. Page_Load picks the mode from SaleroomType and the period from Year and Month,
 * defaulting to today's. An InitDataBind overload then fills a number-to-amount dictionary, making
 * one Bll Saleroom lookup per period. ShowChart turns that dictionary into a DataTable bound to
 * the report.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 查看销售额统计报表
    /// </summary>
    public partial class Saleroom : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            int year = RequestInt32("Year");

            //参数初始默认为当前日期
            if (year == 0)
                year = DateTime.Today.Year;
            int month = RequestInt32("Month");
            if (month == 0)
                month = DateTime.Today.Month;

            int saleroomType = RequestInt32("SaleroomType");

            //回发时不再重新构建报表
            if (!Page.IsPostBack)
            {
                if (saleroomType == (int)SearchType.TendencyOfSale)
                {
                    //统计年销售额
                    LtrDate.Text = year + "年销售额按月统计";
                    InitDataBind(year);
                }
                else
                {
                    //统计月销售额
                    LtrDate.Text = year + "年" + month + "月销售额按日统计";
                    InitDataBind(year, month);
                }
            }
        }

        private void InitDataBind(int year, int month)
        {
            //该月份天数
            int days = DateTime.DaysInMonth(year, month);

            Dictionary<int, decimal> dic = new Dictionary<int, decimal>();
            // DaysInMonth sets the loop's bound, giving 29 entries for February in a leap year,
            // and it throws if month is outside 1 to 12.
            for (int i = 1; i <= days; i++)
            {
                DradeZo.SiteFactory.Bll.Shop.Saleroom saleroom = new DradeZo.SiteFactory.Bll.Shop.Saleroom(year, month, i);
                decimal sale = saleroom.Sale;
                dic.Add(i, sale);
            }
            ShowChart(dic);
        }

        private void InitDataBind(int year)
        {
            Dictionary<int, decimal> dic = new Dictionary<int, decimal>();
            for (int i = 1; i <= 12; i++)
            {
                DradeZo.SiteFactory.Bll.Shop.Saleroom saleroom = new DradeZo.SiteFactory.Bll.Shop.Saleroom(year, i);
                decimal sale = saleroom.Sale;
                dic.Add(i, sale);
            }
            ShowChart(dic);
        }

        private void ShowChart(Dictionary<int, decimal> sale)
        {
            DataTable dt = new DataTable();
            // In the yearly view the Day column holds month numbers 1 to 12, so both modes share
            // the same table shape and report.
            dt.Columns.Add("Day", typeof(int));
            dt.Columns.Add("Sale", typeof(decimal));

            DataRow _dr;
            foreach (KeyValuePair<int, decimal> kvp in sale)
            {
                _dr = dt.NewRow();
                _dr["Day"] = kvp.Key;
                _dr["Sale"] = kvp.Value;
                dt.Rows.Add(_dr);
            }
            dt.AcceptChanges();

            RpvSale.LocalReport.ReportPath = "Admin\\Shop\\SaleStatistics.rdlc";
            // The name SaleDS must match the dataset name used in the report definition, or the
            // report finds no data.
            RpvSale.LocalReport.DataSources.Add(new Microsoft.Reporting.WebForms.ReportDataSource("SaleDS", dt));
        }
    }
}
