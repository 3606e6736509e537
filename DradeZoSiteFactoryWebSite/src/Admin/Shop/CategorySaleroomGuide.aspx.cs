/*
 * Fills year and month drop-downs for choosing a sales report period, preselecting today's year
 * and month on the first request.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CategorySaleroomGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitDataBind();
            }
        }

        private void InitDataBind()
        {
            var dicYear = new Dictionary<int, string>();
            // Years run from 2000 through the current year, so the list gains one entry each new
            // year.
            for (int i = 2000; i <= DateTime.Today.Year; i++)
            {
                dicYear.Add(i, (i.ToString() + "年"));
            }
            DropYear.DataSource = dicYear;
            DropYear.DataBind();
            // These selections only match if each item's value is its key as text, for example
            // month 5 matching key 5.
            DropYear.SelectedValue = DateTime.Today.Year.ToString();

            var dicMonth = new Dictionary<int, string>();
            for (int i = 1; i <= 12; i++)
            {
                dicMonth.Add(i, (i.ToString() + "月"));
            }
            DropMonth.DataSource = dicMonth;
            DropMonth.DataBind();
            DropMonth.SelectedValue = DateTime.Today.Month.ToString();
        }
    }
}
