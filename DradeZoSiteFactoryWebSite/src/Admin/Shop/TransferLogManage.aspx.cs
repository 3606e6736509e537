using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.Framework.Controls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 订单过户记录管理
    /// </summary>
    [Control("Admin/Shop/ControlAdmin/ucShopAdminMenu.ascx", "TransferLogManage")]
    public partial class TransferLogManage : AdminPage
    {
        #region 构件声明
        /// <summary>
        /// smp 导航
        /// </summary>
        protected ExtendedSiteMapPath SmpNavigator;
        /// <summary>
        /// 订单过户列表
        /// </summary>
        protected ExtendedGridView EgvTransferLog;
        /// <summary>
        /// 订单过户 ObjectDataSource
        /// </summary>
        protected ObjectDataSource OdsTransferLog;

        #endregion
    }
}
