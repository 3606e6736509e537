/*
 * Admin guide page for generation model templates; its load handler does no work.
 */
using System;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Admin.Template
{
    /// <summary>
    /// 生成模型模板管理向导页
    /// </summary>
    public class ModelTemplateManageGuide : AdminPage
    {
	    protected void Page_Load(object sender, System.EventArgs e)
	    {

	    }
    }
}
