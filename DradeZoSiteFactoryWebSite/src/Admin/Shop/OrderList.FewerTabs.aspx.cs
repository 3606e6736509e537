/*
 * Lists orders for administrators, with a row of status tabs whose number is remembered per admin
 * in a cookie and written to HdnOrderType before the grid rebinds from page 0. While rows bind,
 * each row's order total and receipt are summed into fields and its status labels are filled. When
 * binding ends, the footer is cut down to four cells and filled with page, query and grand totals
 * according to SearchType, and only if the admin may operate on orders. Without that right paging
 * is switched off. Deleting sends the grid's selected ids to Order.Delete and turns its reply into
 * a message.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Model.Shop;

using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class OrderList : Web.UI.AdminPage
    {
        /// <summary>
        /// These running sums cover only the rows bound during this request, since the page object
        /// is new on every request; GdvOrderList_DataBound reads them after the last RowDataBound.
        /// </summary>
        private decimal m_CurrentPageMoneyTotal;
        private decimal m_CurrentPageMoneyReceipt;

        /// <summary>
        /// Read from the query string on every load; they decide the permission check and the
        /// footer layout in GdvOrderList_DataBound.
        /// </summary>
        private string s_SearchType;
        private string s_Field;
        private string m_AdminShowType;

        protected Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected ExtendedControls.ExtendedLiteral LtrAll;
        protected LinkButton LinkAll;
        protected ExtendedControls.ExtendedLiteral LtrUnSureOrder;
        protected LinkButton LinkUnSureOrder;
        protected ExtendedControls.ExtendedLiteral LtrUnPayOrder;
        protected LinkButton LinkUnPay;
        protected ExtendedControls.ExtendedLiteral LtrUnPayFinish;
        protected LinkButton LinkUnPayFinish;
        protected ExtendedControls.ExtendedLiteral LtrUnSend;
        protected LinkButton LinkUnSend;
        protected ExtendedControls.ExtendedLiteral LtrUnSign;
        protected LinkButton LinkUnSign;
        protected ExtendedControls.ExtendedLiteral LtrUnFinish;
        protected LinkButton LinkUnFinish;
        protected ExtendedControls.ExtendedLiteral LtrUnInvoice;
        protected LinkButton LinkUnInvoice;
        protected ExtendedControls.ExtendedLiteral Ltrzf;
        protected LinkButton Linkzf;
        protected ExtendedControls.ExtendedLiteral LtrStop;
        protected LinkButton LinkStop;
        protected ExtendedControls.ExtendedLiteral LtrSend;
        protected LinkButton LinkSend;
        protected ExtendedControls.ExtendedLiteral LtrSign;
        protected LinkButton LinkSign;
        protected ExtendedControls.ExtendedLiteral LtrFinish;
        protected LinkButton LinkFinish;
        protected Framework.Controls.ExtendedGridView GdvOrderList;
        protected HiddenField HdnOrderType;
        protected ObjectDataSource OdsOrder;
        protected ExtendedControls.ExtendedButton BtnDelete;
        protected ExtendedControls.ExtendedButton BtnAddOrder;

        protected void Page_Load(object sender, EventArgs e)
        {
            s_SearchType = RequestString("SearchType");
            s_Field = RequestString("Field");
            // The per-admin cookie name keeps each admin's last tab separate from other admins.
            m_AdminShowType = Framework.Components.PEContext.Current.Admin.AdminName + "_OrderList_ShowType";
            if (!IsPostBack)
            {
                var cookie = Request.Cookies[m_AdminShowType];
                if (cookie != null)
                    Bind(DataConverter.CLng(cookie.Value));
                else
                    LtrAll.Text = "id=\"current\"";
            }
        }
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            LinkButton lbtn = (LinkButton)sender;
            // Every tab link button shares this handler; its CommandArgument is the tab number
            // passed to Bind.
            Bind(DataConverter.CLng(lbtn.CommandArgument));
        }

        private void Bind(int argument)
        {
            // All thirteen markers are cleared first so that only the selected tab is marked after
            // the switch.
            LtrAll.Text = string.Empty;
            LtrUnSureOrder.Text = string.Empty;
            LtrUnPayOrder.Text = string.Empty;
            LtrUnPayFinish.Text = string.Empty;
            LtrUnSend.Text = string.Empty;
            LtrUnSign.Text = string.Empty;
            LtrUnFinish.Text = string.Empty;
            LtrUnInvoice.Text = string.Empty;
            Ltrzf.Text = string.Empty;
            LtrStop.Text = string.Empty;
            LtrSend.Text = string.Empty;
            LtrSign.Text = string.Empty;
            LtrFinish.Text = string.Empty;

            const string flag = "id=\"current\"";
            // Tab numbers are not consecutive: 4 to 9 and 11 to 14 map to the tabs below, as do 16
            // and 17, and any other value, such as 0 or 10, falls back to the all tab; a cookie
            // holding "11" marks LtrUnFinish.
            switch (argument)
            {
                case 4:
                    LtrUnSureOrder.Text = flag;
                    break;
                case 5:
                    LtrUnPayOrder.Text = flag;
                    break;
                case 6:
                    LtrUnPayFinish.Text = flag;
                    break;
                case 7:
                    LtrUnSend.Text = flag;
                    break;
                case 8:
                    LtrUnSign.Text = flag;
                    break;
                case 11:
                    LtrUnFinish.Text = flag;
                    break;
                case 9:
                    LtrUnInvoice.Text = flag;
                    break;
                case 16:
                    Ltrzf.Text = flag;
                    break;
                case 17:
                    LtrStop.Text = flag;
                    break;
                case 13:
                    LtrSend.Text = flag;
                    break;
                case 14:
                    LtrSign.Text = flag;
                    break;
                case 12:
                    LtrFinish.Text = flag;
                    break;
                default:
                    LtrAll.Text = flag;
                    break;
            }

            HdnOrderType.Value = argument.ToString();
            // The cookie is reused or created and always added to the response, with no expiry, so
            // the tab lasts for the browser session.
            var cookie = Request.Cookies[m_AdminShowType];
            if (cookie == null)
                cookie = new System.Web.HttpCookie(m_AdminShowType, argument.ToString());
            else
                cookie.Value = argument.ToString();
            Response.Cookies.Add(cookie);

            // The page index is reset because the new tab's result set may be shorter than the
            // page last shown.
            GdvOrderList.PageIndex = 0;
            GdvOrderList.DataBind();
        }

        protected void GdvOrderList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)  //如果是数据行
            {
                OrderInfo orderInfo = e.Row.DataItem as OrderInfo;
                // These sums feed the "current page" line of the footer.
                m_CurrentPageMoneyTotal += orderInfo.MoneyTotal;
                m_CurrentPageMoneyReceipt += orderInfo.MoneyReceipt;

                // The cell indexes 9, 10 and 11 are tied to the grid's column order, so adding or
                // moving columns means changing them here.
                Label lbl = (Label)e.Row.Cells[9].FindControl("LblOrderStatus");
                lbl.Text = BasePage.EnumToHtml(orderInfo.Status);

                lbl = (Label)e.Row.Cells[10].FindControl("LblPayStatus");

                // Paid orders, and part-paid orders that have already received money, get their
                // first cell disabled.
                switch (Order.GetPayStatus(orderInfo))
                {
                    case PayStatus.UnPaid:  //未付款
                        lbl.Text = BasePage.EnumToHtml(PayStatus.UnPaid);
                        break;
                    case PayStatus.Paid:  //已付款
                        lbl.Text = BasePage.EnumToHtml(PayStatus.Paid);
                        e.Row.Cells[0].Enabled = false;
                        break;
                    case PayStatus.Part:  //部分付款
                        lbl.Text = BasePage.EnumToHtml(PayStatus.Part);
                        if (orderInfo.MoneyReceipt > 0)
                            e.Row.Cells[0].Enabled = false;
                        break;
                    case PayStatus.Refund:  //已退款
                        lbl.Text = BasePage.EnumToHtml(PayStatus.Refund);
                       break;
                }

                lbl = (Label)e.Row.Cells[11].FindControl("LblDeliverStatus");
                lbl.Text = BasePage.EnumToHtml(orderInfo.DeliverStatus);
            }
        }

        protected void GdvOrderList_DataBound(object sender, EventArgs e)
        {
            //客服可以搜索出所有订单，但是列表中看不到订单的操作 
            bool hasOperationPermission = (s_SearchType == "18" || RolePermissions.AccessCheck(Enumerations.OperateCode.SHOPMANAGE_ORDERCENTER_ALL));
            if (GdvOrderList.Rows.Count > 0)
            {
                //显示列表页脚
                if (hasOperationPermission)
                {
                    GridViewRow row = GdvOrderList.FooterRow;

                    // Leading footer cells are removed until four remain; the first then spans
                    // five columns for the labels, cells 1 and 2 take the money columns, and the
                    // last spans five more.
                    while (row.Cells.Count != 4)
                    {
                        row.Cells.RemoveAt(0);
                    }

                    row.Cells[0].ColumnSpan = 5;
                    row.HorizontalAlign = HorizontalAlign.Right;
                    // Grand totals over all orders: index 0 is the order money, index 1 the
                    // received money.
                    ArrayList totalList = Order.GetTotalofMoneyAndReceipt();
                    double totalMoney = DataConverter.CDouble(totalList[0]);
                    double totalReceipt = DataConverter.CDouble(totalList[1]);
                    // Financial search ("20") shows page and grand totals; combined search ("18")
                    // shows page and this-query totals; any other type shows all three lines, for
                    // example page, query and grand totals stacked with line breaks.
                    if (s_SearchType != "20") //不是财务搜索
                    {
                        ArrayList moneyList = Order.GetTotalofthisMoneyAndReceipt(s_Field);
                        row.Cells[0].Text = "本页合计：<br />本次查询合计：";
                        // "N2" gives two decimals with group separators, so 1234.5 shows as
                        // 1,234.50 under an English culture.
                        row.Cells[1].Text = m_CurrentPageMoneyTotal.ToString("N2") + "<br />" + DataConverter.CDouble(moneyList[0]).ToString("N2");
                        row.Cells[2].Text = m_CurrentPageMoneyReceipt.ToString("N2") + "<br />" + DataConverter.CDouble(moneyList[1]).ToString("N2");
                        if (s_SearchType != "18")  //如果不是组合搜索时
                        {
                            row.Cells[0].Text += "<br />总计金额：";
                            row.Cells[1].Text += "<br />" + totalMoney.ToString("N2");
                            row.Cells[2].Text += "<br />" + totalReceipt.ToString("N2");
                        }
                    }
                    else
                    {
                        row.Cells[0].Text = "本页合计：<br />总计金额：";
                        row.Cells[1].Text = m_CurrentPageMoneyTotal.ToString("N2") + "<br />" + totalMoney.ToString("N2");
                        row.Cells[2].Text = m_CurrentPageMoneyReceipt.ToString("N2") + "<br />" + totalReceipt.ToString("N2");
                    }
                    row.Cells[3].ColumnSpan = 5;
                }
            }
            // Admins without operation rights get every matching row on a single page.
            GdvOrderList.AllowPaging = hasOperationPermission;
        }

        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            StringBuilder orderIDList = new StringBuilder("");
            // The selected ids come from the grid, replacing the empty builder created just above.
            orderIDList = GdvOrderList.SelectList;

            if (orderIDList.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要删除的订单！</li>", "OrderList.aspx");
                return;
            }

            // The reply is "ok", "notOk", or otherwise a comma-separated list of order numbers,
            // each reported as already paid and not deletable.
            string returnMessage = Order.Delete(orderIDList.ToString());
            if (returnMessage == "ok")
            {
                WriteSuccessMsg("删除成功！", "OrderList.aspx");
            }
            else if (returnMessage == "notOk")
            {
                WriteErrMsg("<li>删除失败！！</li>", "OrderList.aspx");
            }
            else
            {
                StringBuilder errMsg = new StringBuilder("");
                string[] orderNumList = returnMessage.Split(new char[] { ',' });
                for (int i = 0; i < orderNumList.Length; i++)
                {
                    errMsg.Append("<li>订单：" + orderNumList[i] + "已经付款，不能再删除！</li>");
                }
                WriteErrMsg(errMsg.ToString(), "OrderList.aspx");
            }
        }
        protected void BtnAddOrder_Click(object sender, EventArgs e)
        {
            // Adding an order is handled on a separate page.
            ResponseRedirect("OrderAdd.aspx");
        }
    }
}
