/*
 * Admin style guide page; its load handler is empty, so this code adds no behavior.
 */
using System;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Admin.Template
{
    /// <summary>
    /// 样式向导页
    /// </summary>
    public class StyleGuide : AdminPage
    {
	    protected void Page_Load(object sender, System.EventArgs e)
	    {

	    }
    }
}
