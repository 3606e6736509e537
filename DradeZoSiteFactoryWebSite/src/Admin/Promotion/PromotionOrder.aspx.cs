/*
 * Lists promotion orders for administrators, one order status at a time, and keeps each admin's
 * chosen status in a cookie named after that admin. Page_Load restores the stored status on the
 * first request, and the tab link buttons call ShowBookmarks. Both go through Bind, which
 * highlights the matching tab, stores the status in HdnOrderType and the cookie, and rebinds the
 * grid from page 0. While the grid binds, GdvPromotionOrder_RowDataBound fills each row and adds
 * to two page totals held in fields. GdvPromotionOrder_DataBound then runs and writes those
 * totals, plus database totals for the stored status, into the footer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;
using PEnum = DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class PromotionOrder : AdminPage
    {
        #region 内部变量

        //当前页总计
        private decimal m_CurrentPageMoneyTotal;
        //当前页佣金合计
        private decimal m_CurrentPageMoneyCommission;

        /// <summary>
        /// Cookie name built in Page_Load from the admin name plus a fixed suffix, so each admin
        /// keeps a separate status choice. It must be set before Bind or the DataBound handler read
        /// it.
        /// </summary>
        private string m_AdminShowType;//cookie名
        /// <summary>
        /// Holds the cookie read from the request; Page_Load and GdvPromotionOrder_DataBound both
        /// assign it, and it lives only as long as this page object.
        /// </summary>
        private HttpCookie m_Cookie;//Cookie

        #endregion 内部变量

        #region Page_Load事件

        protected void Page_Load(object sender, EventArgs e)
        {
            this.m_AdminShowType = PEContext.Current.Admin.AdminName + "_PromotionOrderList_ShowType";

            // ListType 1 searches by promoter name and 2 by order number; any other value leaves
            // the navigator without an extra node. The keyword is HTML-encoded because it is
            // placed inside markup.
            switch (RequestInt32("ListType"))
            {
                case 1:
                    this.SmpNavigator.AdditionalNode = "搜索推广人名称为 <span style='color:red'>" + HttpUtility.HtmlEncode(RequestString("KeyWord")) + "</span> 的记录";
                    break;
                case 2:
                    this.SmpNavigator.AdditionalNode = "搜索指定订单编号为 <span style='color:red'>" + HttpUtility.HtmlEncode(RequestString("KeyWord")) + "</span> 的记录";
                    break;
            }
            // Only the first request restores the saved status; postbacks get it from the tab
            // clicked. With no cookie the All tab is marked current and Bind is not called, so no
            // cookie is written until a tab is chosen.
            if (!Page.IsPostBack)
            {
                this.m_Cookie = this.Request.Cookies[this.m_AdminShowType];
                if (this.m_Cookie != null)
                {
                    this.Bind(DataConverter.CLng(this.m_Cookie.Value));
                }
                else
                {
                    this.LtrAll.Text = "id=\"current\"";
                }
            }
        }

        #endregion Page_Load事件

        #region 事件

        /// <summary>
        /// Click handler for the status tab link buttons: each button's CommandArgument carries the
        /// status number passed to Bind.
        /// </summary>
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            LinkButton linkButton = (LinkButton)sender;
            this.Bind(DataConverter.CLng(linkButton.CommandArgument));
        }

        #endregion 事件

        #region 数据绑定

        /// <summary>
        /// Selects one order status view. argument is an OrderStatus number, and any value without
        /// a matching case, such as 0 or an unknown number, marks the All tab. The steps run in
        /// order: clear every tab marker, set one, store the number in HdnOrderType and the
        /// per-admin cookie, then restart the grid at page 0 so a page index from the previous
        /// status is not carried over.
        /// </summary>
        private void Bind(int argument)
        {
            // All twelve literals are cleared first, so only the one set by the switch below
            // carries id="current".
            this.LtrAll.Text = String.Empty;
            this.LtrUnSureOrder.Text = String.Empty;
            this.LtrUnPayOrder.Text = String.Empty;
            this.LtrUnPayFinish.Text = String.Empty;
            this.LtrUnSend.Text = String.Empty;
            this.LtrUnSign.Text = String.Empty;
            this.LtrUnFinish.Text = String.Empty;
            this.Ltrzf.Text = String.Empty;
            this.LtrStop.Text = String.Empty;
            this.LtrSend.Text = String.Empty;
            this.LtrSign.Text = String.Empty;
            this.LtrFinish.Text = String.Empty;
            string text = "id=\"current\"";
            DradeZo.SiteFactory.Enumerations.OrderStatus orderStatus = (DradeZo.SiteFactory.Enumerations.OrderStatus)argument;
            switch (orderStatus)
            {
                case DradeZo.SiteFactory.Enumerations.OrderStatus.UnSure:
                    this.LtrUnSureOrder.Text = text;
                    break;
                case DradeZo.SiteFactory.Enumerations.OrderStatus.UnPayOrder:
                    this.LtrUnPayOrder.Text = text;
                    break;
                case DradeZo.SiteFactory.Enumerations.OrderStatus.UnPayFinish:
                    this.LtrUnPayFinish.Text = text;
                    break;
                case DradeZo.SiteFactory.Enumerations.OrderStatus.UnSend:
                    this.LtrUnSend.Text = text;
                    break;
                case DradeZo.SiteFactory.Enumerations.OrderStatus.UnSign:
                    this.LtrUnSign.Text = text;
                    break;
                case DradeZo.SiteFactory.Enumerations.OrderStatus.UnFinish:
                    this.LtrUnFinish.Text = text;
                    break;
                case DradeZo.SiteFactory.Enumerations.OrderStatus.InvalidOrder:
                    // The InvalidOrder status marks the Ltrzf tab.
                    this.Ltrzf.Text = text;
                    break;
                case DradeZo.SiteFactory.Enumerations.OrderStatus.StopOrder:
                    this.LtrStop.Text = text;
                    break;
                case DradeZo.SiteFactory.Enumerations.OrderStatus.Send:
                    this.LtrSend.Text = text;
                    break;
                case DradeZo.SiteFactory.Enumerations.OrderStatus.Sign:
                    this.LtrSign.Text = text;
                    break;
                case DradeZo.SiteFactory.Enumerations.OrderStatus.Finish:
                    this.LtrFinish.Text = text;
                    break;
                default:
                    this.LtrAll.Text = text;
                    break;
            }
            this.HdnOrderType.Value = argument.ToString();
            // An existing request cookie is updated rather than replaced; either way it is added
            // to the response so the browser keeps the new status. No expiry is set, so the
            // browser treats it as a session cookie.
            HttpCookie cookie = this.Request.Cookies[this.m_AdminShowType];
            if (cookie == null)
            {
                cookie = new HttpCookie(this.m_AdminShowType, argument.ToString());
            }
            else
            {
                cookie.Value = argument.ToString();
            }
            base.Response.Cookies.Add(cookie);
            this.GdvPromotionOrder.PageIndex = 0;
            this.GdvPromotionOrder.DataBind();
        }


        /// <summary>
        /// 获取订单付款状态
        /// </summary>
        /// <param name="dataRowView"></param>
        /// <returns></returns>
        private static PEnum.PayStatus GetPayStatus(DataRowView dataRowView)
        {
            // Compares MoneyTotal with MoneyReceipt. A total above the receipt with some money
            // received is PartPayed; with nothing received but bankroll items recorded for the
            // order it is Fail; otherwise it is NoPay. A receipt equal to or above the total is
            // Payed. Example: total 100 and receipt 30 gives PartPayed, and a receipt of 100 or
            // 120 gives Payed.
            PEnum.PayStatus payStatus;
            //总金额大于已付款金额
            if (DataConverter.CDecimal(dataRowView["MoneyTotal"].ToString()) > DataConverter.CDecimal(dataRowView["MoneyReceipt"].ToString()))
            {
                //已付款金额大于0（订金或部分付款）
                if (DataConverter.CDecimal(dataRowView["MoneyReceipt"].ToString()) > 0)
                {
                    payStatus = PEnum.PayStatus.PartPayed;
                }
                else if (Bll.Accessories.BankrollItem.GetBrankrollItemListByOrderID(DataConverter.CLng(dataRowView["OrderId"].ToString())).Count > 0)
                {
                    payStatus = PEnum.PayStatus.Fail;
                }
                else
                {
                    payStatus = PEnum.PayStatus.NoPay;
                }
            }
            else
            {
                payStatus = PEnum.PayStatus.Payed;
            }
            return payStatus;
        }

        /// <summary>
        /// Fills one data row and adds its amount and commission to the page totals; header and
        /// footer rows are skipped by the RowType check.
        /// </summary>
        protected void GdvPromotionOrder_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView rowv = (DataRowView)e.Row.DataItem;
                ExtendedLabel inputCommission = (ExtendedLabel)e.Row.FindControl("LblCommission");
                ExtendedLabel inputLblStatus = (ExtendedLabel)e.Row.FindControl("LblOrderStatus");
                ExtendedLabel inputLblMoneyTotal = (ExtendedLabel)e.Row.FindControl("LblOrderMoney");
                ExtendedLabel inputPayStatus = (ExtendedLabel)e.Row.FindControl("LblPayStatus");
                ExtendedLabel inputDeliverStatus = (ExtendedLabel)e.Row.FindControl("LblDeliverStatus");

                decimal orderPrice = 0;//订单金额
                decimal orderCommission = 0;//订单佣金

                // The order amount is recomputed from the order's promotion line items as price
                // times amount rather than read from the row. Example: items 12.50 x 2 and 5.00 x
                // 1 give 30.00.
                DataTable dt = Bll.Promotion.PromotionOrder.GetPromotionList(DataConverter.CLng(rowv["OrderId"].ToString()));
                foreach (DataRow item in dt.Rows)
                {
                    orderPrice += DataConverter.CDecimal(item["Price"].ToString()) * DataConverter.CLng(item["Amount"].ToString());
                }

                inputLblMoneyTotal.Text = orderPrice.ToString("0.00");//订单金额
                inputLblStatus.Text = EnumToHtml((PEnum.OrderStatus)DataConverter.CLng(rowv["Status"].ToString()));//订单状态
                // Commission comes from the commission records for this order's promoter. It is
                // shown with N2 group separators, while the amount uses plain 0.00.
                orderCommission = Bll.Promotion.CommissionDetailManage.GetOrderCommission(rowv["PromotionUser"].ToString(), DataConverter.CLng(rowv["OrderId"].ToString()));
                inputCommission.Text = orderCommission.ToString("N2");//获取该订单佣金

                // GetPayStatus returns only these four values, so the pay status label is always
                // set.
                switch (GetPayStatus(rowv))
                {
                    case PEnum.PayStatus.NoPay:
                        inputPayStatus.Text = EnumToHtml(PEnum.PayStatus.NoPay);
                        break;
                    case PEnum.PayStatus.PartPayed:
                        inputPayStatus.Text = EnumToHtml(PEnum.PayStatus.PartPayed);
                        break;
                    case PEnum.PayStatus.Payed:
                        inputPayStatus.Text = EnumToHtml(PEnum.PayStatus.Payed);
                        break;
                    case PEnum.PayStatus.Fail:
                        inputPayStatus.Text = EnumToHtml(PEnum.PayStatus.Fail);
                        break;
                }

                inputDeliverStatus.Text = EnumToHtml((PEnum.DeliverStatus)DataConverter.CLng(rowv["DeliverStatus"].ToString()));//配送状态


                //显示本页总计
                this.m_CurrentPageMoneyTotal += orderPrice;//订单总计
                // These sums cover only the rows bound in this pass, that is the current page.
                // They start at zero on each request because the page object is new.
                this.m_CurrentPageMoneyCommission += orderCommission;//订单佣金总计
            }
        }

        /// <summary>
        /// 添加页脚统计
        /// </summary>
        protected void GdvPromotionOrder_DataBound(object sender, EventArgs e)
        {
            // argument stays 0 when no cookie exists, and that 0 is passed to both database total
            // queries.
            int argument = 0;

            this.m_Cookie = this.Request.Cookies[this.m_AdminShowType];

            if (this.m_Cookie != null)
            {
                argument = DataConverter.CLng(this.m_Cookie.Value);
            }
            // With no rows the footer is left untouched.
            if (this.GdvPromotionOrder.Rows.Count > 0)
            {
                GridViewRow footerRow = this.GdvPromotionOrder.FooterRow;
                // Cells are removed from the left until four remain. The first is then spanned
                // across four columns and the last across three, leaving a label cell, an amount
                // cell, a commission cell and a trailing cell.
                while (footerRow.Cells.Count != 4)
                {
                    footerRow.Cells.RemoveAt(0);
                }

                footerRow.Cells[0].ColumnSpan = 4;
                footerRow.HorizontalAlign = HorizontalAlign.Right;

                //获取数据库 总计金额
                decimal totalOrderPrice = Bll.Promotion.PromotionOrder.GetTotalofMoney(argument);
                //获取数据库 总佣金
                decimal totalOrderCommission = Bll.Promotion.CommissionDetailManage.GetCommission(argument);
                // Each of the first three cells holds two lines: the page sum on top and, after
                // <br />, the database total for the stored status.
                footerRow.Cells[0].Text = "本页合计：";
                footerRow.Cells[1].Text = this.m_CurrentPageMoneyTotal.ToString("N2");
                footerRow.Cells[2].Text = this.m_CurrentPageMoneyCommission.ToString("N2");

                footerRow.Cells[0].Text += "<br />总计金额：";
                footerRow.Cells[1].Text += "<br />" + totalOrderPrice.ToString("N2");
                footerRow.Cells[2].Text += "<br />" + totalOrderCommission.ToString("N2");
                footerRow.Cells[3].ColumnSpan = 3;
            }

        }
        #endregion 数据绑定
    }
}
