using System;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 订单中的商品及其合计；ShowOptions 为 0 时（后台）还列出订单的操作记录
    /// </summary>
    public class ShowOrder : BaseUserControl
    {
        protected GridView GdvOrderItem;
        protected PlaceHolder PhHistory;
        protected GridView GdvHistory;

        private decimal m_SubTotal;

        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }

        /// <summary>
        /// 显示选项：0 为后台（带操作记录），其余为前台
        /// </summary>
        public int ShowOptions { get; set; }

        /// <summary>
        /// 是否为积分商品订单（金额以积分计）
        /// </summary>
        public bool IsCreditProduct { get; set; }

        /// <summary>
        /// 订单的客户名称
        /// </summary>
        public string ClientName { get; set; }

        protected void Page_PreRender(object sender, EventArgs e)
        {
            OrderInfo orderInfo = Order.GetOrderById(DataConverter.CLng(OrderId));
            GdvOrderItem.DataSource = OrderItem.GetInfoListByOrderId(orderInfo.OrderId);
            GdvOrderItem.DataBind();
            PhHistory.Visible = ShowOptions == 0;
            if (PhHistory.Visible && !orderInfo.IsNull)
            {
                GdvHistory.DataSource = OrderHistory.SelectHistoryByOrderNum(orderInfo.OrderNum).Tables[0];
                GdvHistory.DataBind();
            }
        }

        protected void GdvOrderItem_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                m_SubTotal += ((OrderItemInfo)e.Row.DataItem).SubTotal;
            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                e.Row.Cells[6].Text = IsCreditProduct ? "积分合计：" : "合计：";
                e.Row.Cells[7].Text = m_SubTotal.ToString("N2");
            }
        }
    }
}
