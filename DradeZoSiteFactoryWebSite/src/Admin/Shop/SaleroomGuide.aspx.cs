/*
 * Fills the year and month choices for the sales statistics guide on the first request only, so a
 * postback keeps the user's selections.
 */
using System;
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class SaleroomGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
                InitDataBind();
        }

        private void InitDataBind()
        {
            Dictionary<int, string> yearDropDown = new Dictionary<int, string>();
            // Years run from 2000 through the current year, so the current year is always present
            // when it is selected below. The same dictionary feeds both year lists.
            for (int i = 2000; i <= DateTime.Today.Year; i++)
            {
                yearDropDown.Add(i, i.ToString() + "年");
            }

            DropYear.DataSource = yearDropDown;
            DropYear.DataBind();
            DropYear.SelectedValue = DateTime.Today.Year.ToString();

            DropYear2.DataSource = yearDropDown;
            DropYear2.DataBind();
            DropYear2.SelectedValue = DateTime.Today.Year.ToString();

            Dictionary<int, string> monthDropDown = new Dictionary<int, string>();
            for (int i = 1; i <= 12; i++)
            {
                monthDropDown.Add(i, i.ToString() + "月");
            }

            DropMonth.DataSource = monthDropDown;
            DropMonth.DataBind();
            // Months 1 to 12 always include today's month, so this selection always finds a match.
            DropMonth.SelectedValue = DateTime.Today.Month.ToString();
        }
    }
}
