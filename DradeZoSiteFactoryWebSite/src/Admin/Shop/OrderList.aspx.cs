/*
 * Lists orders in the admin area under a row of status tabs, with footer money totals and bulk
 * delete, permanent delete and resume actions. A tab number reaches Bind from the query string, a
 * per-admin cookie or a tab link. Bind highlights that tab, stores its number in a hidden field
 * and the cookie, and rebinds the grid. While the grid binds, each row adds its amounts to two
 * page-level sums, and the DataBound handler writes these into a rebuilt footer together with
 * query and overall totals. An Action value of CreditProduct switches to a points-order mode that
 * hides the money tabs and columns; the message overrides keep that value across redirects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using System.Text;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class OrderList : AdminPage
    {
        protected ExtendedSiteMapPath SmpNavigator;
        protected ExtendedLiteral LtrAll;
        protected LinkButton LinkAll;
        protected ExtendedLiteral LtrUnSureOrder;
        protected LinkButton LinkUnSureOrder;
        protected ExtendedLiteral LtrUnPayOrder;
        protected LinkButton LinkUnPay;
        protected ExtendedLiteral LtrUnPayFinish;
        protected LinkButton LinkUnPayFinish;
        protected ExtendedLiteral LtrUnSend;
        protected LinkButton LinkUnSend;
        protected ExtendedLiteral LtrUnSign;
        protected LinkButton LinkUnSign;
        protected ExtendedLiteral LtrUnFinish;
        protected LinkButton LinkUnFinish;
        protected ExtendedLiteral LtrUnInvoice;
        protected LinkButton LinkUnInvoice;
        protected ExtendedLiteral Ltrzf;
        protected LinkButton Linkzf;
        protected ExtendedLiteral LtrStop;
        protected LinkButton LinkStop;
        protected ExtendedLiteral LtrPartialSend;
        protected LinkButton LinkPartialSend;
        protected ExtendedLiteral LtrSend;
        protected LinkButton LinkSend;
        protected ExtendedLiteral LtrSign;
        protected LinkButton LinkSign;
        protected ExtendedLiteral LtrFinish;
        protected LinkButton LinkFinish;
        protected ExtendedLiteral LtrDelete;
        protected LinkButton LinkDelete;
        protected ExtendedGridView GdvOrderList;
        protected HiddenField HdnOrderType;
        protected ObjectDataSource OdsOrder;
        protected ExtendedButton BtnDelete;
        protected ExtendedButton BtnDeleteTrue;
        protected ExtendedButton BtnResume;
        protected Button BtnAddOrder;

        protected void Page_Load(object sender, EventArgs e)
        {
            s_SearchType = RequestString("SearchType");
            s_Field = RequestString("Field");
            m_AdminShowType = PEContext.Current.Admin.AdminName + "_OrderList_ShowType";
            if (!Page.IsPostBack)
            {
                HttpCookie cookies = Request.Cookies[m_AdminShowType];
                // Search types 4 and 7 open their tab directly from the query string. Otherwise
                // the tab this admin chose last is restored from the cookie. With no cookie, the
                // All tab is only highlighted and Bind is not called.
                if (s_SearchType == "4" || s_SearchType == "7")
                {
                    Bind(DataConverter.CLng(s_SearchType));
                }
                else
                {
                    if (cookies != null)
                    {
                        Bind(DataConverter.CLng(cookies.Value));
                    }
                    else
                    {
                        LtrAll.Text = "id=\"current\"";
                    }
                }
                // Runs only on the first request, after any Bind.
                CreditProductOrder_OnLoad();
            }
        }

        /// <summary>
        /// Shared click handler for the tab links. Each link carries its tab number in
        /// CommandArgument, and that number must match a case in Bind to get the highlight.
        /// </summary>
        protected void ShowBookmarks(Object sender, EventArgs e)
        {
            LinkButton linkBtn = (LinkButton)sender;
            Bind(DataConverter.CLng(linkBtn.CommandArgument));
        }

        /// <summary>
        /// Highlights exactly one tab, picks the button set for it, remembers the number, and
        /// rebinds from the first page.
        /// </summary>
        private void Bind(int argument)
        {
            //清空样式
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
            LtrPartialSend.Text = string.Empty;
            LtrDelete.Text = string.Empty;

            // Normal tabs show Delete and Add, and only tab 19 swaps in DeleteTrue and Resume.
            // This reset must come before the switch so that a tab chosen after 19 gets the normal
            // buttons back.
            BtnDeleteTrue.Visible = false;
            BtnDelete.Visible = true;
            BtnResume.Visible = false;
            BtnAddOrder.Visible = true;
            string currentCSS = "id=\"current\"";
            switch (argument)
            {
                case 4: //待处理订单
                    LtrUnSureOrder.Text = currentCSS;
                    break;
                case 5: //待付款订单
                    LtrUnPayOrder.Text = currentCSS;
                    break;
                case 6: //部分付款
                    LtrUnPayFinish.Text = currentCSS;
                    break;
                case 7: //待发货订单
                    LtrUnSend.Text = currentCSS;
                    break;
                case 8: //未签收
                    LtrUnSign.Text = currentCSS;
                    break;
                case 11: //待完成
                    LtrUnFinish.Text = currentCSS;
                    break;
                case 9: //未开发票
                    LtrUnInvoice.Text = currentCSS;
                    break;
                case 16: // 作废订单
                    Ltrzf.Text = currentCSS;
                    break;
                case 17://暂停订单
                    LtrStop.Text = currentCSS;
                    break;
                case 13:  //已发货
                    LtrSend.Text = currentCSS;
                    break;
                case 14:  //已签收
                    LtrSign.Text = currentCSS;
                    break;
                case 12:  //已完成
                    LtrFinish.Text = currentCSS;
                    break;
                case 19://删除订单
                    LtrDelete.Text = currentCSS;
                    BtnDeleteTrue.Visible = true;
                    BtnDelete.Visible = false;
                    BtnResume.Visible = true;
                    BtnAddOrder.Visible = false;
                    break;
                case 21://部分发货订单
                    LtrPartialSend.Text = currentCSS;
                    break;
                // A number with no case, such as 18 or 20, highlights the All tab but is still
                // stored and used as it is.
                default:
                    LtrAll.Text = currentCSS;
                    break;
            }
            HdnOrderType.Value = argument.ToString();
            HttpCookie cookies = Request.Cookies[m_AdminShowType];
            // The cookie from the request is reused if present. No expiry is set in either branch,
            // so the browser keeps it only for the session.
            if (cookies == null)
            {
                cookies = new HttpCookie(m_AdminShowType, argument.ToString());
            }
            else
            {
                cookies.Value = argument.ToString();
            }
            Response.Cookies.Add(cookies);
            // Going back to page 0 stops a page number from the previous tab carrying over to a
            // tab that may have fewer rows.
            GdvOrderList.PageIndex = 0;
            GdvOrderList.DataBind();
        }

        /// <summary>
        /// Runs once per row during DataBind. Besides filling the status labels, it adds MoneyTotal
        /// and MoneyReceipt to the page sums that GdvOrderList_DataBound prints in the footer.
        /// Those sums start at zero with each page instance.
        /// </summary>
        protected void GdvOrderList_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                OrderInfo orderInfo = e.Row.DataItem as OrderInfo;
                m_CurrentPageMoneyTotal += orderInfo.MoneyTotal;
                m_CurrentPageMoneyReceipt += orderInfo.MoneyReceipt;
                // Cells 9, 10 and 11 must be the grid's status template columns, so moving a
                // column breaks these lookups.
                Label LblOrderStatus = (Label)e.Row.Cells[9].FindControl("LblOrderStatus");
                LblOrderStatus.Text = EnumToHtml(orderInfo.Status);

                Label LblPayStatus = (Label)e.Row.Cells[10].FindControl("LblPayStatus");

                PayStatus payStatus = Order.GetPayStatus(orderInfo);

                // Credit product orders show only deducted or not deducted, based on whether the
                // status is Payed.
                if (IsCreditProductOrder)
                {
                    LblPayStatus.Text = payStatus == PayStatus.Payed
                                            ? "<font color='blue'>已扣除</font>"
                                            : "<font color='red'>未扣除</font>";
                }
                else
                {
                    switch (payStatus)
                    {
                        case PayStatus.Unpaid: LblPayStatus.Text = EnumToHtml(PayStatus.Unpaid); break;
                        case PayStatus.Payed:
                            {
                                LblPayStatus.Text = EnumToHtml(PayStatus.Payed);
                                if (orderInfo.MoneyReceipt > 0)
                                {
                                    // The first cell is disabled for a paid row only when money
                                    // was actually received. A part-paid row is disabled whatever
                                    // the amount. Unpaid and CancelMoney rows stay enabled.
                                    e.Row.Cells[0].Enabled = false;
                                }
                                break;
                            }
                        case PayStatus.PartPayed:
                            {
                                LblPayStatus.Text = EnumToHtml(PayStatus.PartPayed);
                                e.Row.Cells[0].Enabled = false;
                                break;

                            }
                        case PayStatus.CancelMoney: LblPayStatus.Text = EnumToHtml(PayStatus.CancelMoney); break;
                    }
                }

                Label LblDeliverStatus = (Label)e.Row.Cells[11].FindControl("LblDeliverStatus");
                LblDeliverStatus.Text = EnumToHtml(orderInfo.DeliverStatus);
            }
        }

        /// <summary>
        /// Runs once after all rows are bound, so the page sums are complete here. Credit product
        /// mode returns early, which leaves the footer off and AllowPaging unchanged.
        /// </summary>
        protected void GdvOrderList_DataBound(Object sender, EventArgs e)
        {
            if (RequestStringToLower("Action") == "creditproduct")
            {
                return;
            }

            // Totals appear only for search type 18 or for admins with the PE_MO_SHOP_ORDER
            // permission. The same flag decides paging at the end.
            var showTotalRow = s_SearchType == "18" || RolePermissions.AccessCheck(OperateCode.PE_MO_SHOP_ORDER);
            if (GdvOrderList.Rows.Count > 0)
            {
                if (showTotalRow)
                {
                    GridViewRow gvr = GdvOrderList.FooterRow;
                    // Removes leading footer cells until four remain, then widens the first and
                    // last to five columns each. For a twelve-column grid, eight cells are removed
                    // and 5+1+1+5 covers twelve again.
                    while (gvr.Cells.Count != 4)
                    {
                        gvr.Cells.RemoveAt(0);
                    }
                    gvr.Cells[0].ColumnSpan = 5;
                    gvr.HorizontalAlign = HorizontalAlign.Right;

                    // Element 0 is the amount total and element 1 the received total, taken over
                    // all orders. The call below returns the same pair for the current Field
                    // query.
                    ArrayList oArraylist = Order.GetTotalofMoneyAndReceipt();
                    double iallmoneyTotal = DataConverter.CDouble(oArraylist[0]);
                    double iallmoneyReceipt = DataConverter.CDouble(oArraylist[1]);
                    // Type 20 shows only page and overall totals. Other types show page and query
                    // totals, plus overall totals unless the type is 18. Each cell stacks its
                    // lines with <br />, and the N2 format prints 1234.5 as 1,234.50 under a
                    // culture that groups digits with commas.
                    if (s_SearchType != "20")//不为今日到款订单
                    {
                        ArrayList oArraylist2 = Order.GetTotalofthisMoneyAndReceipt(s_Field);
                        gvr.Cells[0].Text = "本页合计：<br />本次查询合计：";
                        gvr.Cells[1].Text = m_CurrentPageMoneyTotal.ToString("N2") + "<br />" + (DataConverter.CDouble(oArraylist2[0])).ToString("N2");
                        gvr.Cells[2].Text = m_CurrentPageMoneyReceipt.ToString("N2") + "<br />" + (DataConverter.CDouble(oArraylist2[1])).ToString("N2");
                        if (s_SearchType != "18")//不为积分商品订单
                        {
                            gvr.Cells[0].Text = gvr.Cells[0].Text + "<br />总计金额：";
                            gvr.Cells[1].Text = gvr.Cells[1].Text + "<br />" + iallmoneyTotal.ToString("N2");
                            gvr.Cells[2].Text = gvr.Cells[2].Text + "<br />" + iallmoneyReceipt.ToString("N2");
                        }
                    }
                    else
                    {
                        gvr.Cells[0].Text = "本页合计：<br />总计金额：";
                        gvr.Cells[1].Text = m_CurrentPageMoneyTotal.ToString("N2") + "<br />" + iallmoneyTotal.ToString("N2");
                        gvr.Cells[2].Text = m_CurrentPageMoneyReceipt.ToString("N2") + "<br />" + iallmoneyReceipt.ToString("N2");
                    }
                    gvr.Cells[3].ColumnSpan = 5;
                }
            }
            // This is set after the current bind has run, so it affects the grid's later binds
            // rather than the rows just shown.
            GdvOrderList.AllowPaging = showTotalRow;
        }

        /// <summary>
        /// Order.Delete returns "ok", "notOk", or a comma-separated list of orders that were
        /// refused because they are already paid. Each case shows its own message, and the
        /// overrides below add the Action value to the return link.
        /// </summary>
        protected void BtnDelete_Click(Object sender, EventArgs e)
        {
            StringBuilder SelectList = new StringBuilder("");
            SelectList = GdvOrderList.SelectList;
            if (SelectList.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要删除的订单！</li>", "OrderList.aspx");
                return;
            }
            string iResult = Order.Delete(SelectList.ToString());
            if (iResult == "ok")
            {
                // Each selected ID is mapped to its order number for the history log. For example,
                // the selection "3,8" writes two entries, for orderNumList[3] and orderNumList[8].
                IDictionary<int, string> orderNumList = Order.GetOrderNumByID(SelectList.ToString());
                foreach (string num in SelectList.ToString().Split(','))
                {
                    OrderHistory.AddOrderHistory(orderNumList[DataConverter.CLng(num)], "删除订单", "");
                }
                WriteSuccessMsg("删除成功！", "OrderList.aspx");
            }
            else if (iResult == "notOk")
            {
                WriteErrMsg("<li>删除失败！！</li>", "OrderList.aspx");
            }
            else
            {
                StringBuilder msg = new StringBuilder("");
                string[] tempList = iResult.Split(',');
                for (int i = 0; i < tempList.Length; i++)
                {
                    msg.Append("<li>订单：" + tempList[i] + "已经付款，不能再删除！</li>");
                }
                WriteErrMsg(msg.ToString(), "OrderList.aspx");
            }
        }

        /// <summary>
        /// Same flow as BtnDelete_Click but through Order.DeleteTrue. The button is visible only on
        /// tab 19, and this handler writes no order history.
        /// </summary>
        protected void BtnDeleteTrue_Click(Object sender, EventArgs e)
        {
            StringBuilder SelectList = new StringBuilder("");
            SelectList = GdvOrderList.SelectList;
            if (SelectList.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要删除的订单！</li>", "OrderList.aspx");
                return;
            }
            string iResult = Order.DeleteTrue(SelectList.ToString());
            if (iResult == "ok")
            {
                WriteSuccessMsg("删除成功！", "OrderList.aspx");
            }
            else if (iResult == "notOk")
            {
                WriteErrMsg("<li>删除失败！！</li>", "OrderList.aspx");
            }
            else
            {
                StringBuilder msg = new StringBuilder("");
                string[] tempList = iResult.Split(',');
                for (int i = 0; i < tempList.Length; i++)
                {
                    msg.Append("<li>订单：" + tempList[i] + "已经付款，不能再删除！</li>");
                }
                WriteErrMsg(msg.ToString(), "OrderList.aspx");
            }
        }

        protected void BtnAddOrder_Click(Object sender, EventArgs e)
        {
            // Passes the Action value on so the add page opens in the same order mode.
            ResponseRedirect("OrderAdd.aspx?Action=" + RequestString("Action"));
        }

        /// <summary>
        /// Restores the selected orders and writes one history entry per order, mapping IDs to
        /// order numbers in the same way as the delete handler.
        /// </summary>
        protected void BtnResume_Click(Object sender, EventArgs e)
        {
            StringBuilder SelectList = new StringBuilder("");
            SelectList = GdvOrderList.SelectList;
            if (SelectList.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要恢复的订单！</li>", "OrderList.aspx");
                return;
            }
            if (Order.Resume(SelectList.ToString()))
            {
                IDictionary<int, string> orderNumList = Order.GetOrderNumByID(SelectList.ToString());
                foreach (string num in SelectList.ToString().Split(','))
                {
                    OrderHistory.AddOrderHistory(orderNumList[DataConverter.CLng(num)], "恢复订单", "");
                }
                WriteSuccessMsg("恢复订单成功！", "OrderList.aspx");
            }
            else
            {
                WriteErrMsg("<li>恢复订单失败！！</li>", "OrderList.aspx");
            }
        }

        /// <summary>
        /// Adds the current Action to a return URL unless the URL already contains "action" in any
        /// case. For example, "OrderList.aspx" becomes "OrderList.aspx?Action=CreditProduct", and a
        /// URL that already has '?' gets "&amp;Action=" appended instead.
        /// </summary>
        public override void WriteErrMsg(string errorMessage, string returnurl)
        {
            if (!returnurl.ToLower().Contains("action"))
            {
                returnurl = returnurl + (returnurl.Contains("?") ? "&" : "?") + "Action=" + RequestString("Action");
            }
            base.WriteErrMsg(errorMessage, returnurl);
        }

        /// <summary>
        /// Carries the Action value on success redirects in the same way as WriteErrMsg.
        /// </summary>
        public override void WriteSuccessMsg(string successMessage, string returnurl)
        {
            if (!returnurl.ToLower().Contains("action"))
            {
                returnurl = returnurl + (returnurl.Contains("?") ? "&" : "?") + "Action=" + RequestString("Action");
            }
            base.WriteSuccessMsg(successMessage, returnurl);
        }

        #region 积分产品销售记录

        /// <summary>
        /// Called only on the first request. In credit product mode it hides the payment, invoice
        /// and completion tabs and grid columns 4 to 7, relabels column 9, and turns the footer
        /// off.
        /// </summary>
        private void CreditProductOrder_OnLoad()
        {
            if (IsCreditProductOrder)
            {
                LinkUnPay.Visible = false;
                LinkUnInvoice.Visible = false;
                LinkUnPayFinish.Visible = false;
                LinkFinish.Visible = false;
                LinkUnFinish.Visible = false;
                GdvOrderList.Columns[4].Visible = false;
                GdvOrderList.Columns[5].Visible = false;
                GdvOrderList.Columns[6].Visible = false;
                GdvOrderList.Columns[7].Visible = false;
                GdvOrderList.Columns[9].HeaderText = "积分状态";
                GdvOrderList.ShowFooter = false;
                BtnAddOrder.Text = "添加积分商品订单";
            }
        }

        private bool IsCreditProductOrder
        {
            // Read from the query on every access, so the mode follows each request's Action
            // value.
            get { return RequestStringToLower("Action") == "creditproduct"; }
        }
        #endregion
        //本页订单金额合计
        private decimal m_CurrentPageMoneyTotal;
        //本页已收款合计
        private decimal m_CurrentPageMoneyReceipt;
        /// <summary>
        /// Raw SearchType query value. Types 4 and 7 open their tab directly, and types 18 and 20
        /// change which footer totals appear.
        /// </summary>
        private string s_SearchType;
        /// <summary>
        /// Field query value, passed to the query-total lookup in the footer.
        /// </summary>
        private string s_Field;
        /// <summary>
        /// Per-admin cookie name, for example "admin_OrderList_ShowType", so each admin's last tab
        /// is remembered separately. It is set on every load before Bind uses it.
        /// </summary>
        private string m_AdminShowType;
    }
}
