namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    using DradeZo.SiteFactory.Web.UI;
    using DradeZo.Framework.Common;
    using System;

    /// <summary>
    /// 目标成绩导航
    /// </summary>
    public partial class TargetScoreGuide : AdminPage
    {
        /// <summary>
        /// 页面装载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        { }
    }
}
