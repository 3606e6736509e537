/*
 * Backs a static guide page; its load handler performs no work.
 */
using System;
using DradeZo.SiteFactory.Web.UI;
namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    public class MoodGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
