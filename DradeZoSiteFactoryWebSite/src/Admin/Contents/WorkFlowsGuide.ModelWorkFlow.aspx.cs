/*
 * Admin page that, on every load, fetches the list of workflows from the business layer and binds
 * it to a repeater shown beside the manage and add links.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Model.WorkFlow;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    public partial class WorkFlowsGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // There is no IsPostBack check, so the list is queried and bound again on postbacks as
            // well.
            IList<WorkFlowsInfo> list = WorkFlow.GetWorkFlowsList();
            RptWorkFlowsList.DataSource = list;
            RptWorkFlowsList.DataBind();
        }
    }
}
