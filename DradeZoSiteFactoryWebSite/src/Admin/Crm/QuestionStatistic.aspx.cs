/*
 * Code-behind for a question statistics page that only declares its breadcrumb, grid and
 * ObjectDataSource controls and does no work of its own when it loads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Bll.Crm;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class QuestionStatistic : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvQuestionStat;
        protected ObjectDataSource OdsQuestionStat;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
