/*
 * Admin survey page whose Page_Load is empty, so no server-side data is prepared for it.
 */
using System;
using DradeZo.SiteFactory.Bll.Survey;
using DradeZo.SiteFactory.Bll;

namespace DradeZo.SiteFactory.WebSite.Admin.Survey
{
    public class SurveyCodeGuide : DradeZo.SiteFactory.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
