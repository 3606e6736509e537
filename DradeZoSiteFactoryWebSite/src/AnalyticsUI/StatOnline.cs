/*
 * Records one visitor hit in the online statistics on every page load. Caching is turned off, then
 * Counter.StatOnlineAdd receives the client address, user agent and referring URL.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model;

using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Model.Accessories;

using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Model.Analytics;
using DradeZo.SiteFactory.Bll.Analytics;

namespace DradeZo.SiteFactory.WebSite.AnalyticsUI
{
    public class StatOnline : BasePage
    {
        protected Localize Localize1;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Expiring the response at once keeps the browser from reusing a cached copy.
            Response.Expires = 0;
            // A missing user agent or referrer is stored as an empty string, and single quotes are
            // removed from both values.
            Counter.StatOnlineAdd(new StatOnlineInfo
            {
                UserIP = PEContext.Current.UserHostAddress,
                UserAgent = Request.UserAgent == null ? string.Empty : Request.UserAgent.Replace("'", ""),
                UserPage = Request.UrlReferrer == null ? string.Empty : Request.UrlReferrer.ToString().Replace("'", "")
            });
        }
    }
}
