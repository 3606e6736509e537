using System;
using DradeZo.SiteFactory.Bll.AccessManage;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;
namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 总括营销数据指南
    /// </summary>


    [Control("Admin/Shop/ControlAdmin/ucShopAdminMenu.ascx", "TotalSaleGuide")]//《登录商店后台》 《显示左侧夹层菜单》
    //所在位置：商家管理-市场奇销 -总括营销数据

    public partial class TotalSaleGuide : AdminPage
    {
        #region 构件声明
        #endregion
        /// <summary>
        /// 页面装载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        
    }
}
