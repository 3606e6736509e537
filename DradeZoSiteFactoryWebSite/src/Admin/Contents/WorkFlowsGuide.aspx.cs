/*
 * On every request, postbacks included, the page fetches the whole workflow list from the business
 * layer and binds it to the repeater.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    public partial class WorkFlowsGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            IList<WorkFlowsInfo> info = WorkFlow.GetWorkFlowsList();
            RptWorkFlowsList.DataSource = info;
            RptWorkFlowsList.DataBind();
        }
    }
}
