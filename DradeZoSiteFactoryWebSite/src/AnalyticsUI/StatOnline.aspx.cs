/*
 * Logs an online visit on each request by passing the client address, user agent and referring URL
 * to Counter.StatOnlineAdd, which records the referrer as the visited page.
 */
using System;
using DradeZo.SiteFactory.Bll.Analytics;
using DradeZo.SiteFactory.Model.Analytics;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.AnalyticsUI
{
    public partial class StatOnline : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A zero expiry stops the response from being cached, so each request reaches the
            // counter.
            Response.Expires = 0;
            // Single quotes are removed from the agent and referrer, and a missing value becomes
            // empty.
            Counter.StatOnlineAdd(new StatOnlineInfo
                                      {
                                          UserIP =
                                              DradeZo.Framework.Components.PEContext.Current.UserHostAddress,
                                          UserAgent = (Request.UserAgent ?? string.Empty).Replace("'", ""),
                                          UserPage =
                                              Request.UrlReferrer == null
                                                  ? string.Empty
                                                  : Request.UrlReferrer.ToString().Replace("'", "")
                                      });
        }
    }
}
