/*
 * Admin page that only declares a date picker and a regex validator; its empty Page_Load adds no
 * server-side logic beyond AdminPage.
 */
using System;
using System.Web;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    /// <summary>
    /// 后台管理 - 有效期 - 日期导航（类似Outlook）
    /// </summary>
    public class ValidLogGuide : AdminPage
    {
        protected DradeZo.Framework.Controls.DatePicker Dpk;
        protected DradeZo.Framework.Controls.RegexValidator Vdate;

        protected void Page_Load(object sender, EventArgs e)
        {       
        }
    }
}
