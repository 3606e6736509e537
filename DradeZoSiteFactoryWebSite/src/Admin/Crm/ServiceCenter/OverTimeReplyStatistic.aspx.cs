/*
 * Code-behind for the overtime reply statistics page. Besides declaring its grid, data source and
 * hidden search fields, it only sets the breadcrumb's extra node text on first load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm.ServiceCenter
{
    public class OverTimeReplyStatistic : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.Framework.Controls.ExtendedGridView Egv;
        protected ObjectDataSource OdsOvertimeReplyStat;
        protected HiddenField HdnSearchType;
        protected HiddenField HdnKeyword;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                SmpNavigator.AdditionalNode = "客户问题超时回复统计";
        }
    }
}
