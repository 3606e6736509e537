/*
 * An admin list of consignment orders that highlights one of five filter tabs and rebinds the
 * order grid for that filter. The chosen filter is stored in a cookie whose name includes the
 * admin's name, restored on the first request, and copied into HdnOrderType before the grid is
 * rebound. Row binding fills the pay and deliver status labels and disables the first cell of a
 * row whose payment is unconfirmed or confirmed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ConsignmentList : AdminPage
    {
        /// <summary>
        /// Cookie name for this admin's last chosen tab; it must be set before BindConsignmentList
        /// runs, because that method reads and writes the cookie under this name.
        /// </summary>
        string m_AdminShowType;

        protected ExtendedSiteMapPath SmpNavigator;
        protected ExtendedLiteral LtrAllOrder;
        protected LinkButton LinkAll;
        protected ExtendedLiteral LtrUnSender;
        protected LinkButton LinkUnSend;
        protected ExtendedLiteral LtrUnSign;
        protected LinkButton LinkUnSign;
        protected ExtendedLiteral LtrSend;
        protected LinkButton LinkSend;
        protected ExtendedLiteral LtrSign;
        protected LinkButton LinkSign;
        protected ExtendedGridView GdvOrderList;
        protected HiddenField HdnOrderType;
        protected ObjectDataSource OdsOrder;

        /// <summary>
        /// 加载时
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Built on every request, postbacks included, because a tab click reaches
            // BindConsignmentList on a postback; an admin named "admin" gets
            // "admin_ConsignmentList_ShowType".
            m_AdminShowType = Framework.Components.PEContext.Current.Admin.AdminName + "_ConsignmentList_ShowType";

            if (!Page.IsPostBack)
            {
                HttpCookie cookie = Request.Cookies[m_AdminShowType];
                if (cookie != null)
                {
                    // The stored value is converted with DataConverter.CLng, and a value that
                    // matches no tab falls to the default "all orders" case in
                    // BindConsignmentList.
                    BindConsignmentList(DataConverter.CLng(cookie.Value));
                }
                else
                {
                    // Without a cookie, only the "all orders" tab is highlighted and the grid is
                    // not explicitly rebound here.
                    LtrAllOrder.Text = "id=\"current\"";
                }
            }
        }

        /// <summary>
        /// 订单书签
        /// </summary>
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            LinkButton link = (LinkButton)sender;
            // Each tab's CommandArgument holds a ShowOrderType value as text, so one handler
            // serves all five links.
            BindConsignmentList(DataConverter.CLng((link.CommandArgument)));
        }

        /// <summary>
        /// 绑定订单列表
        /// </summary>
        private void BindConsignmentList(int argument)
        {
            //将所有标签样式设为“空”
            LtrAllOrder.Text = string.Empty;
            LtrUnSender.Text = string.Empty;
            LtrUnSign.Text = string.Empty;
            LtrSend.Text = string.Empty;
            LtrSign.Text = string.Empty;

            // Written into the tab markup by the literal, so the active tab gets the "current" id.
            const string currentText = "id=\"current\"";

            switch (argument)
            {
                case (int)ShowOrderType.UnSenderOrder:
                    LtrUnSender.Text = currentText;
                    break;
                case (int)ShowOrderType.UnSignOrder:
                    LtrUnSign.Text = currentText;
                    break;
                case (int)ShowOrderType.SendOrder:
                    LtrSend.Text = currentText;
                    break;
                case (int)ShowOrderType.SignOrder:
                    LtrSign.Text = currentText;
                    break;
                // Covers the all-orders tab and any unmatched value, such as a cookie holding text
                // that converts to no known type.
                default:
                    LtrAllOrder.Text = currentText;
                    break;
            }

            // Keeps the active filter in the page so it survives postbacks.
            HdnOrderType.Value = argument.ToString();

            //保存cookie
            HttpCookie cookie = Request.Cookies[m_AdminShowType];
            if (cookie == null)
            {
                cookie = new HttpCookie(m_AdminShowType, argument.ToString());
            }
            else
            {
                cookie.Value = argument.ToString();
            }
            // Sends the filter back to the browser; no expiry is set, so it lasts for the browser
            // session.
            Response.Cookies.Add(cookie);
            // A new filter can yield fewer pages, so paging restarts at the first page before
            // rebinding.
            GdvOrderList.PageIndex = 0;
            GdvOrderList.DataBind();
        }
        /// <summary>
        /// 绑定订单列表的行
        /// </summary>
        protected void GdvOrderList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                OrderInfo info = e.Row.DataItem as OrderInfo;
                //付款状态
                Label lblPayStatus = (Label)e.Row.Cells[7].FindControl("LblPayStatus");
                // NoPay and any status not listed here, such as Returned, leave the label empty
                // and cell 0 enabled.
                switch (Order.GetPayStatus(info))
                {
                    case PayStatus.NoPay:
                        lblPayStatus.Text = EnumToHtml(PayStatus.NoPay);
                        break;
                    case PayStatus.UnConfirm:
                        lblPayStatus.Text = EnumToHtml(PayStatus.UnConfirm);
                        //未审核之前无法签收
                        e.Row.Cells[0].Enabled = false;
                        break;
                    case PayStatus.Confirmed:
                        lblPayStatus.Text = EnumToHtml(PayStatus.Confirmed);
                        // Confirmed payment also disables cell 0, the same as UnConfirm.
                        e.Row.Cells[0].Enabled = false;
                        break;
                }

                //发货状态
                Label lblDeliverStatus = (Label)e.Row.Cells[8].FindControl("LblDeliverStatus");
                // Deliver status is shown for every data row, whatever the payment status.
                lblDeliverStatus.Text = EnumToHtml(info.DeliverStatus);
            }
        }
    }
}
