/*
 * Produces the link menu for the CRM contact-record section: GetOperation returns HTML list items
 * that open ClientAnnalManage.aspx in the main_right frame, with SearchType choosing the range and
 * keyword=all added only for privileged admins. Page_Load does no work here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Configuration;

using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.IDal;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.TemplateEngine;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ClientAnnalGuide : AdminPage
    {
        #region 载入事假
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        #endregion

        #region 得到操作
        /// <summary>
        /// Super admins and holders of CRM0304 or CRM0305 also get the "all records" link, and
        /// every link they get carries keyword=all. Other admins get only the 10-day and one-month
        /// links, without keyword=all.
        /// </summary>
        protected string GetOperation()
        {
            string strGuide = "";
            // Any one of the three checks is enough, and || short-circuits, so a super admin
            // triggers no permission lookup.
            if (PEContext.Current.Admin.IsSuperAdmin ||
                RolePermissions.AccessCheck(OperateCode.CRM0304) ||
                RolePermissions.AccessCheck(OperateCode.CRM0305))
            {
                // Verbatim string: the line breaks and leading spaces between items are part of
                // the returned HTML.
                strGuide = @"<li><a href='ClientAnnalManage.aspx?SearchType=0&keyword=all' target='main_right'>全部联系记录</a></li>
                            <li><a href='ClientAnnalManage.aspx?SearchType=1&keyword=all' target='main_right'>10天内的联系记录</a></li>
                            <li><a href='ClientAnnalManage.aspx?SearchType=2&keyword=all' target='main_right'>1个月内联系记录</a></li>";
            }
            else
            {
                strGuide = @"<li><a href='ClientAnnalManage.aspx?SearchType=1' target='main_right'>10天内的联系记录</a></li>
                            <li><a href='ClientAnnalManage.aspx?SearchType=2' target='main_right'>1个月内联系记录</a></li>";
            }
            // The result is bare li elements with no enclosing list, so it has to be placed inside
            // a ul or ol.
            return strGuide;
        }
        #endregion
    }
}
