/*
 * Builds the guide panel's operation links: getOperate returns an "add" link to Present.aspx aimed
 * at the main_right frame when the current role passes the access check, and an empty string
 * otherwise.
 */
using System;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class PresentGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected string getOperate()
        {
            string Str = "";
            if (RolePermissions.AccessCheck(OperateCode.试用积分商品_添加))
            {
                Str += "<li><a href=\"Present.aspx?Action=Add\" target=\"main_right\">添加促销商品</a></li>";
            }
            return Str;
        }
    }
}
