using System;
using DradeZo.SiteFactory.Bll.AccessManage;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;
namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 订单过户指南
    /// </summary>
    [Control("Admin/Shop/ControlAdmin/ucShopAdminMenu.ascx", "TransferLogGuide")]
    public partial class TransferLogGuide : AdminPage
    {
        #region 构件声明
        #endregion
        /// <summary>
        /// 页面装载
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
        
    }
}
