/*
 * Sets the localized page title on the first request only; the page's code does not touch the
 * SourceList1 control it hosts.
 */
using System;

using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Model;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.User.Accessories
{
    public partial class SourceList : DynamicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Page.Title = GetGlobalDynamicPage("User_Accessories_SourceList_Page"); ;
            }
        }

    }
}
