/*
 * Records a transfer of an order to another user. Page_Load runs on every request, requires an
 * OrderID in the query string, and shows that order's number, user and client. It copies the id
 * into TxtOrderID. BtnSave_Click validates that id and the target user name, builds a
 * TransferLogInfo with the current admin as inputer, and stores it through
 * Bll.Shop.TransferLog.Add. It then shows that class's own success or error message.
 */
using System;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.ExtendedControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 订单过户常规方式
    /// </summary>
    [Control("Admin/Shop/ControlAdmin/ucOrderControl.ascx", "TransferLogUI")]
    public partial class TransferLogUI : AdminPage
    {
        #region 构件声明
        /// <summary>
        /// smp 导航
        /// </summary>
        protected ExtendedSiteMapPath SmpNavigator;
        /// <summary>
        /// 订单编号
        /// </summary>
        protected Literal LtrOrderNum;
        /// <summary>
        /// 客户姓名
        /// </summary>
        protected Literal LtrClientName;
        /// <summary>
        /// 用户名
        /// </summary>
        protected Literal LtrUserName;
        /// <summary>
        /// 接收人的用户名
        /// </summary>
        protected TextBox TxtTargetUserName;
        /// <summary>
        /// 非空验证
        /// </summary>
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        /// <summary>
        /// 手续费
        /// </summary>
        protected TextBox TxtPoundage;
        /// <summary>
        /// 数字类型验证
        /// </summary>
        protected RangeValidator RangeValidator1;

        /// <summary>
        /// 手续费承担方
        /// </summary>
        protected RadioButtonList RadlPayer;
        /// <summary>
        /// 备注
        /// </summary>
        protected TextBox TxtRemark;
        /// <summary>
        /// 隐藏域
        /// </summary>
        protected TextBox TxtOrderID;
        /// <summary>
        /// 保存按钮
        /// </summary>
        protected ExtendedButton BtnSave;
       /// <summary>
        /// 返回按钮
       /// </summary>
        protected System.Web.UI.WebControls.Button BtnReturn;

        #endregion

        /// <summary>
        /// 页面装载
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // There is no postback check, so the order is reloaded on each request, including the
            // save postback.
            int orderId=RequestInt32("OrderID");
            if(orderId!=0)
                DataBind(orderId);
            else
            {
                this.WriteErrMsg("<li>请指定OrderID！</li>");
            }

        }
        /// <summary>
        /// Loads the order and writes its id into TxtOrderID. BtnSave_Click reads the id from that
        /// box, not from the query string.
        /// </summary>
        protected void DataBind(int orderId)
        {
            OrderInfo modelOrder = Order.GetOrderById(orderId);
            LtrOrderNum.Text = modelOrder.OrderNum;
            LtrUserName.Text = modelOrder.UserName;
            LtrClientName.Text = modelOrder.ClientName;
            TxtOrderID.Text = orderId.ToString();
        }
        /// <summary>
        /// 保存按钮
        /// </summary>
        protected void BtnSave_Click(object sender, System.EventArgs e)
        {
            TransferLogInfo TransferLog = new TransferLogInfo();
            string PromptText = "";
            bool ErrorFlag = false;
            int orderID = DataConverter.CLng(TxtOrderID.Text);
            // Both checks run before stopping, so their messages add up. Example: a missing id and
            // an empty user name give one message containing both texts.
            if (orderID == 0)
            {
                ErrorFlag = true;
                PromptText += "请指定OrderID！";
            }
            if (string.IsNullOrEmpty(TxtTargetUserName.Text))
            {
                ErrorFlag = true;
                PromptText += "请指定接收人的用户名！";
            }
            if (ErrorFlag)
            {
                this.WriteErrMsg(PromptText);
                return;
            }
            TransferLog.OrderId = orderID;
            TransferLog.TargetUserName = TxtTargetUserName.Text;
            // The inputer is the name of the admin currently logged in.
            TransferLog.Inputer = PEContext.Current.Admin.AdminName;
            // PayerUserName is set to the numeric radio value as text, not to a user name.
            TransferLog.PayerUserName = DataConverter.CLng(RadlPayer.SelectedValue,1).ToString();
            TransferLog.Poundage = DataConverter.CDecimal(TxtPoundage.Text);
            TransferLog.Remark = TxtRemark.Text;
            TransferLog.TransferTime = System.DateTime.Now;
            bool isTrue = false;
            // The outcome messages shown below are the fixed texts defined on
            // Bll.Shop.TransferLog.
            isTrue = Bll.Shop.TransferLog.Add(TransferLog);
            if (isTrue)
            {
                this.WriteSuccessMsg(Bll.Shop.TransferLog.SuccessMsgOfAddTransferLog);
            }
            else
            {
                this.WriteErrMsg(Bll.Shop.TransferLog.ErrMsgOfAddTransferLog);
            }
        }
        /// <summary>
        /// 返回按钮
        /// </summary>
        protected void BtnReturn_Click(object sender, System.EventArgs e)
        {
            // Returns to the order management page with the same OrderID this page was opened
            // with.
            ResponseRedirect("OrderManage.aspx?OrderID=" + RequestInt32("OrderID"));
        }

    }
}
