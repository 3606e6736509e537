/*
 * Lists orders for shipping work with tab-style filters. Each tab button posts a numeric type
 * code. That code marks the matching tab as current, is stored in a hidden field and in a
 * per-administrator cookie, and triggers a rebind of the order grid from its first page. On a
 * later first visit the cookie restores the last chosen tab. Each grid row then shows print state,
 * print date, payment status and delivery status.
 */
using System;
using System.Web;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ConsignmentList : AdminPage
    {
        /// <summary>
        /// 后台保存订单显示类型cookies名称
        /// </summary>
        private string m_AdminShowType;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The cookie name includes the admin's name, so each administrator keeps a separate
            // choice; it is set on every request because ShowBookmarks needs it on postbacks too.
            m_AdminShowType = PEContext.Current.Admin.AdminName + "_ConsignmentList_ShowType";
            if (!Page.IsPostBack)
            {
                //如果存在状态Cookie
                HttpCookie m_CookieW = Request.Cookies[m_AdminShowType];
                if (m_CookieW != null)
                {
                    BindConsignmentList(DataConverter.CLng(m_CookieW.Value));
                }
                else
                {
                    // Without a cookie only the all-orders tab is marked; the grid is not rebound
                    // here.
                    LtrAllOrder.Text = "id=\"current\"";
                }
            }
        }

        protected void ShowBookmarks(object sender, EventArgs e)
        {
            var lib = (LinkButton)sender;
            BindConsignmentList(DataConverter.CLng(lib.CommandArgument));
        }

        private void BindConsignmentList(int argument)
        {
            // All markers are cleared first so that only one tab carries the current id
            // afterwards.
            LtrAllOrder.Text = string.Empty;
            LtrUnSender.Text = string.Empty;
            LtrUnSign.Text = string.Empty;
            LtrSend.Text = string.Empty;
            LtrSign.Text = string.Empty;
            LtrParticalSend.Text = string.Empty;

            const string current = "id=\"current\"";
            // For example, code 13 marks the shipped tab; any code outside 7, 8, 13, 14 and 21,
            // including 0, falls back to all orders.
            switch (argument)
            {
                case 7://待发货
                    LtrUnSender.Text = current;
                    break;
                case 8://待收货
                    LtrUnSign.Text = current;
                    break;
                case 13://已发货
                    LtrSend.Text = current;
                    break;
                case 14://已签收
                    LtrSign.Text = current;
                    break;
                case 21://部分发货
                    LtrParticalSend.Text = current;
                    break;
                default://全部订单
                    LtrAllOrder.Text = current;
                    break;
            }
            // The hidden field keeps the code in the posted form across later postbacks.
            HdnOrderType.Value = argument.ToString();

            //保存显示类型Cookies
            HttpCookie m_CookieW = Request.Cookies[m_AdminShowType];
            // No expiry is set, so the browser keeps the cookie only for its session.
            if (m_CookieW == null)
                m_CookieW = new HttpCookie(m_AdminShowType, argument.ToString());
            else
                m_CookieW.Value = argument.ToString();
            Response.Cookies.Add(m_CookieW);


            // Returning to page one keeps a new filter from opening on a page index left over from
            // the previous one.
            GdvOrderList.PageIndex = 0;
            GdvOrderList.DataBind();
        }

        protected void GdvOrderList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows carry an order; cells 7, 8 and 9 are fixed positions, so reordering
            // grid columns means updating these indexes.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var orderInfo = e.Row.DataItem as OrderInfo;

                //付款状态
                var lblPayStatus = (Label)e.Row.Cells[7].FindControl("LblPayStatus");

                //打印状态
                e.Row.Cells[8].Text = orderInfo.PrintState ? "<font color=green>√</font>" : "<font color=red>×</font>";

                //打印时间
                var lblPrintTime = (Label)e.Row.Cells[9].FindControl("LblPrintTime");
                // Unprinted orders get an empty date instead of the stored print time.
                if (orderInfo.PrintState)
                {
                    lblPrintTime.Text = orderInfo.PrintTime.ToString("yyyy-MM-dd");
                }
                else
                {
                    lblPrintTime.Text = "";
                }


                //支付状态
                PayStatus payStatus = Order.GetPayStatus(orderInfo);

                // Only these three states set the label; any other value leaves its markup text
                // unchanged.
                switch (payStatus)
                {
                    case PayStatus.Unpaid:
                        lblPayStatus.Text = EnumToHtml<PayStatus>(PayStatus.Unpaid);
                        break;
                    case PayStatus.NotArrival:
                        lblPayStatus.Text = EnumToHtml<PayStatus>(PayStatus.NotArrival);
                        break;
                    case PayStatus.Paid:
                        lblPayStatus.Text = EnumToHtml<PayStatus>(PayStatus.Paid);
                        break;
                }

                var lblDeliverStatus = (Label)e.Row.Cells[7].FindControl("LblDeliverStatus");
                lblDeliverStatus.Text = EnumToHtml<DeliverStatus>(orderInfo.DeliverStatus);
            }

        }
    }
}
