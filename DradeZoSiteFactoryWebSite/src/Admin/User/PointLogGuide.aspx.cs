/*
 * Code-behind for an admin page that only declares a point-name display, a date picker and a regex
 * validator; its Page_Load does nothing.
 */
using System;
using System.Web.UI;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;
namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public class PointLogGuide : AdminPage
    {
        protected ShowPointName ShowPointName3;
        protected DatePicker Dpk;
        protected RegexValidator Vdate;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
