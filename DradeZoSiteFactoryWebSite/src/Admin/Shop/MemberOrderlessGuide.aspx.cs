/*
 * Fills the year and month picker for member shopping lists on first load and preselects the
 * current year and month.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using System.Collections.Generic;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class MemberOrderlinessGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.InitDataBind();
            }
        }

        /// <summary>
        /// Builds both lists as int-to-text dictionaries, with the number as key and the number
        /// plus a unit character as text.
        /// </summary>
        private void InitDataBind()
        {
            var yearCollection = new Dictionary<int, string>();
            // Years start at 2000 and end at the current year inclusive, so there are current year
            // minus 1999 entries.
            for (int year = 2000; year <= DateTime.Today.Year; year++)
            {
                yearCollection.Add(year, year.ToString() + "年");
            }
            this.DropYear.DataSource = yearCollection;
            this.DropYear.DataBind();
            // Preselects by the string form of the current year, which has to equal a bound item
            // value for the selection to take.
            this.DropYear.SelectedValue = DateTime.Today.Year.ToString();

            var monthCollection = new Dictionary<int, string>();
            for (int month = 1; month <= 12; month++)
            {
                monthCollection.Add( month, month.ToString() + "月");
            }
            this.DropMonth.DataSource = monthCollection;
            this.DropMonth.DataBind();
            this.DropMonth.SelectedValue = DateTime.Today.Month.ToString();
        }
    }
}
