/*
 * A guide menu for appointment reminders. GetOperation builds the HTML list items of links to
 * RemindItemManage.aspx, each with a SearchType code, and each link opens in the main_right frame.
 * Which set of links an admin gets depends on whether they are a super admin or hold either
 * reminder permission.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class RemindItemGuide : AdminPage
    {
        protected ExtendedAnchor RemindItemAdd;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns raw HTML list items, not a control. Super admins and holders of either the
        /// RemindService or the RemindBooking permission get three links: all records (SearchType
        /// -1), within 10 days (4) and within a month (5).
        /// </summary>
        protected string GetOperation()
        {
            String sb = "";
            if (PEContext.Current.Admin.IsSuperAdmin || RolePermissions.AccessCheck(OperateCode.PEManage_ClientSite_Crm_RemindService) ||
                RolePermissions.AccessCheck(OperateCode.PEManage_ClientSite_Crm_RemindBooking))
            {
                sb = "<li><a href='RemindItemManage.aspx?SearchType=-1' target='main_right'>全部预约提醒记录</a></li>\r\n                                <li><a href='RemindItemManage.aspx?SearchType=4' target='main_right'>10天内的预约提醒记录</a></li>\r\n                                <li><a href='RemindItemManage.aspx?SearchType=5' target='main_right'>1个月内预约提醒记录</a></li>";
            }
            else
            {
                // Everyone else gets only the 10-day and one-month links, with different codes, 8
                // and 9, instead of 4 and 5.
                sb = "<li><a href='RemindItemManage.aspx?SearchType=8' target='main_right'>10天内的预约提醒记录</a></li>\r\n                                <li><a href='RemindItemManage.aspx?SearchType=9' target='main_right'>1个月内预约提醒记录</a></li>";
            }
            return sb;
        }
    }
}
