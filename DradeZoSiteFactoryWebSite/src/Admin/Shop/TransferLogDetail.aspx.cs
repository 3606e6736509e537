/*
 * Shows one ownership-transfer record, read by the TransferLogID query parameter, in read-only
 * labels. It loads only on the first request and shows an error when no record matches.
 */
using System;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    [Control("Admin/Shop/ControlAdmin/ucShopAdminMenu.ascx", "TransferLogDetail")]
    /// <summary>
    /// 订单过户记录详情
    /// </summary>
    public partial class TransferLogDetail : AdminPage
    {
        #region 构件声明
        /// <summary>
        /// smp 导航
        /// </summary>
        protected ExtendedSiteMapPath SmpNavigator;
        /// <summary>
        /// 过户时间
        /// </summary>
        protected Label LblTransferTime;
        /// <summary>
        /// 订单编号
        /// </summary>
        protected Label LblOrderNum;
        /// <summary>
        /// 用户名
        /// </summary>
        protected Label LblUserName;
        /// <summary>
        /// 余额原持有者
        /// </summary>
        protected Label LblOwnerUserName;
        /// <summary>
        /// 余额接收者
        /// </summary>
        protected Label LblTargetUserName;
        /// <summary>
        /// 手续费
        /// </summary>
        protected Label LblPoundage;
        /// <summary>
        /// 谁承担手续费
        /// </summary>
        protected Label LblPayerUserName;
        /// <summary>
        /// 操作过户的管理员
        /// </summary>
        protected Label LblInputer;
        /// <summary>
        /// 备注
        /// </summary>
        protected Label LblRemark;

        #endregion
        /// <summary>
        /// 页面装载
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // TransferLog.GetTransferLogById returns an object whose IsNull flag marks a
                // missing record, and that flag is checked below.
                TransferLogInfo modelTransferLogInfo  = TransferLog.GetTransferLogById(RequestInt32("TransferLogID"));
                if (!modelTransferLogInfo.IsNull)
                {
                    // The transfer time uses DateTime's default string form for the current
                    // culture.
                    LblTransferTime.Text = modelTransferLogInfo.TransferTime.ToString();
                    LblOrderNum.Text = modelTransferLogInfo.OrderNum;
                    LblUserName.Text = modelTransferLogInfo.UserName;
                    LblOwnerUserName.Text = modelTransferLogInfo.OwnerUserName;
                    LblTargetUserName.Text = modelTransferLogInfo.TargetUserName;
                    // The fee is shown with two decimals. Example: 5 becomes "5.00".
                    LblPoundage.Text = modelTransferLogInfo.Poundage.ToString("0.00");
                    LblPayerUserName.Text = modelTransferLogInfo.PayerUserName;
                    LblInputer.Text = modelTransferLogInfo.Inputer;
                    LblRemark.Text = modelTransferLogInfo.Remark;
                }
                else
                {
                    this.WriteErrMsg("<li>未找到对应过户记录</li>");
                }
            }
        }
    }
}
