/*
 * Fills the year and month drop-down lists once on first load, defaulting to the current year and
 * month.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CategorySaleroomGuide : AdminPage
    {
        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitDataBind();
            }
        } 
        #endregion

        private void InitDataBind()
        {
            //统计年份
            Dictionary<int, string> yearDic = new Dictionary<int, string>();
            // Years run from 2000 through the current year inclusive, giving the current year
            // minus 1999 entries. Each key is the year, and its text has the year suffix.
            for (int startYear = 2000; startYear <= DateTime.Today.Year; ++startYear)
            {
                yearDic.Add(startYear, startYear.ToString() + "年");
            }

            DropYear.DataSource = yearDic;
            DropYear.DataBind();
            // Selection uses the plain number as a string, matching the dictionary keys.
            DropYear.SelectedValue = DateTime.Today.Year.ToString();

            //统计开始月份

            Dictionary<int, string> monthDic = new Dictionary<int, string>();
            for (int month = 1; month <= 12; ++month)
            {
                monthDic.Add(month, month.ToString() + "月");  
            }

            DropMonth.DataSource = monthDic;
            DropMonth.DataBind();
            // Month.ToString() has no leading zero, so it matches the keys 1–12.
            DropMonth.SelectedValue = DateTime.Today.Month.ToString();
        
        }
    }
}
