using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 合并订单：把从订单并入同一会员的另一个还能合并的订单（未付款、未发货、未确认），并在两个订单的操作历史中记下；
    /// 没有指定从订单时（会员中心）从会员还能合并的订单中选
    /// </summary>
    public class MergeOrder : BaseUserControl
    {
        protected Label LblSubordinateOrderNum;
        protected DropDownList DropMainOrder;
        protected DropDownList DropSubordinateOrder;
        protected Button BtnMerge;
        protected Label LblNoOrder;

        /// <summary>
        /// 是否在后台（管理员）使用
        /// </summary>
        public bool IsAdminPage
        {
            get { return ViewState["IsAdminPage"] != null && (bool)ViewState["IsAdminPage"]; }
            set { ViewState["IsAdminPage"] = value; }
        }

        /// <summary>
        /// 订单的会员
        /// </summary>
        public string OrderUserName
        {
            get { return (string)ViewState["OrderUserName"] ?? string.Empty; }
            set { ViewState["OrderUserName"] = value; }
        }

        /// <summary>
        /// 从订单（被合并的订单）的编号
        /// </summary>
        public string SubordinateOrderNum
        {
            get { return (string)ViewState["SubordinateOrderNum"] ?? string.Empty; }
            set { ViewState["SubordinateOrderNum"] = value; }
        }

        /// <summary>
        /// 会员合并后回到的页面（附上主订单的 OrderID），空时回到订单列表
        /// </summary>
        public string Returnurl
        {
            get { return (string)ViewState["Returnurl"] ?? string.Empty; }
            set { ViewState["Returnurl"] = value; }
        }

        protected void Page_PreRender(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LblSubordinateOrderNum.Text = SubordinateOrderNum;
                IList<OrderInfo> orders = Order.GetMergeableOrders(OrderUserName, SubordinateOrderNum);
                DropMainOrder.DataSource = orders;
                DropMainOrder.DataBind();
                DropSubordinateOrder.Visible = string.IsNullOrEmpty(SubordinateOrderNum);
                DropSubordinateOrder.DataSource = orders;
                DropSubordinateOrder.DataBind();
                LblNoOrder.Visible = orders.Count == 0;
                BtnMerge.Visible = orders.Count > 0;
            }
        }

        protected void BtnMerge_Click(object sender, EventArgs e)
        {
            BasePage page = (BasePage)Page;
            int mainOrderId = DataConverter.CLng(DropMainOrder.SelectedValue);
            if (string.IsNullOrEmpty(SubordinateOrderNum))
            {
                SubordinateOrderNum = DropSubordinateOrder.SelectedItem == null ? string.Empty : DropSubordinateOrder.SelectedItem.Text;
            }
            int result = Order.Merge(mainOrderId, SubordinateOrderNum);
            string returnUrl = IsAdminPage ? "OrderManage.aspx?OrderID=" + mainOrderId
                : (string.IsNullOrEmpty(Returnurl) ? "OrderList.aspx" : Returnurl + (Returnurl.IndexOf('?') >= 0 ? "&" : "?") + "OrderID=" + mainOrderId);
            switch (result)
            {
                case 0:
                    string mainOrderNum = DropMainOrder.SelectedItem.Text;
                    if (IsAdminPage)
                    {
                        OrderHistory.AddOrderHistory(mainOrderNum, "合并订单", "并入订单" + SubordinateOrderNum);
                        OrderHistory.AddOrderHistory(SubordinateOrderNum, "合并订单", "并入订单" + mainOrderNum + "后删除");
                    }
                    page.WriteSuccessMsg("订单" + SubordinateOrderNum + "已合并到订单" + mainOrderNum + "！", returnUrl);
                    break;
                case 2:
                    page.WriteErrMsg("<li>只能合并同一会员的订单！</li>", returnUrl);
                    break;
                case 3:
                    page.WriteErrMsg("<li>已付款、已发货或已确认的订单不能合并！</li>", returnUrl);
                    break;
                default:
                    page.WriteErrMsg("<li>找不到要合并的订单！</li>", returnUrl);
                    break;
            }
        }
    }
}
