/*
 * Side guide for promotion schemes. getOperate returns an HTML list item that opens
 * PresentProject.aspx in Add mode in the main_right frame, but only when the current role passes
 * the PresentProjectManage access check; otherwise it returns an empty string and the link does
 * not appear.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class PresentProjectGuide : AdminPage
    {

        #region 页面加载
        /// <summary>
        /// 页面加载事件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        #endregion
   
        #region 帮助方法
        /// <summary>
        /// 操作显示
        /// </summary>
        /// <returns>操作的字符串</returns>
        protected string getOperate()
        {
            string strOper = "";
            if (RolePermissions.AccessCheck(OperateCode.PresentProjectManage))
            {
                strOper = "<li><a href=\"PresentProject.aspx?Action=Add\" target=\"main_right\">添加促销方案</a></li>";
            }
            return strOper;
        }
        #endregion
    }
}
