/*
 * Lists the current user's orders, either as customer or as agent, with status text per row and a
 * footer of totals. CheckPurview reads OrderType, checks the matching permission and sets the data
 * source's "field" parameter to AgentName or RealUserName. EgvOrders_DataBound later reads that
 * same parameter to choose which grand totals to fetch. EgvOrders_RowDataBound adds each bound
 * row's amounts into two fields, which EgvOrders_DataBound then shows beside the grand totals in
 * the footer, so the row events must come first. A client postback with target ClientDoPostBack
 * sets HdnType from a tab number.
 */
using System;
using DradeZo.Framework.Common;
using System.Data;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using System.Collections;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class OrderList : DynamicPage
    {
        /// <summary>
        /// Sums over only the rows bound in this request, that is the page of orders currently
        /// shown, not all of the user's orders.
        /// </summary>
        private decimal m_CurrentPageMoneyTotal = 0;
        private decimal m_CurrentPageMoneyReceipt = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            //编辑会员订单权限通过，且访问的为会员订单列表show;编辑代理商订单权限通过，或访问的为代理商订单列表
            UserPurviewInfo PurviewInfo = PEContext.Current.User.PurviewInfo as UserPurviewInfo;
            // Runs on every request, before the data source selects, so the "field" parameter is
            // in place both for the query and for the footer check.
            CheckPurview(PurviewInfo);
            if (!Page.IsPostBack)
            {
                Page.Title = GetGlobalDynamicPage("User_Shop_OrderList_Page");
                HdnUserName.Value = PEContext.Current.User.UserName;
            }
            // Case-insensitive match; when there is no __EVENTTARGET the compare is non-zero and
            // HdnType keeps its value.
            if (string.Compare(Request.Form["__EVENTTARGET"], "ClientDoPostBack", true) == 0)
            {
                // Tab numbers 1 to 6 map to the listed values, e.g. argument "3" gives "7"; any
                // other number, or an argument CLng turns into one, gives "0".
                int scrollItemNumber = DataConverter.CLng(Request.Form["__EVENTARGUMENT"]);
                switch (scrollItemNumber)
                {
                    case 1:
                        HdnType.Value = "4";
                        break;
                    case 2:
                        HdnType.Value = "5";
                        break;
                    case 3:
                        HdnType.Value = "7";
                        break;
                    case 4:
                        HdnType.Value = "13";
                        break;
                    case 5:
                        HdnType.Value = "16";
                        break;
                    case 6:
                        HdnType.Value = "12";
                        break;
                    default:
                        HdnType.Value = "0";
                        break;
                }
            }
        }

        protected void EgvOrders_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Rows whose data item is not an OrderInfo are left as bound and add nothing to
                // the totals.
                OrderInfo info = e.Row.DataItem as OrderInfo;
                if (info != null)
                {
                    m_CurrentPageMoneyTotal += info.MoneyTotal;
                    m_CurrentPageMoneyReceipt += info.MoneyReceipt;

                    Label LblOrderStatus = e.Row.FindControl("LblOrderStatus") as Label;
                    if (LblOrderStatus != null)
                    {
                        LblOrderStatus.Text = BasePage.EnumToHtml<OrderStatus>(info.Status);
                    }
                    Label LblPayStatus = e.Row.FindControl("LblPayStatus") as Label;
                    if (LblPayStatus != null)
                    {
                        // Each of the four handled PayStatus values is rendered as its own HTML;
                        // any other value leaves the label text unchanged.
                        switch (Bll.Shop.Order.GetPayStatus(info))
                        {
                            case PayStatus.Paid:
                                LblPayStatus.Text = BasePage.EnumToHtml<PayStatus>(PayStatus.Paid);
                                break;
                            case PayStatus.HalfPaid:
                                LblPayStatus.Text = BasePage.EnumToHtml<PayStatus>(PayStatus.HalfPaid);
                                break;
                            case PayStatus.NotPay:
                                LblPayStatus.Text = BasePage.EnumToHtml<PayStatus>(PayStatus.NotPay);
                                break;
                            case PayStatus.Unknown:
                                LblPayStatus.Text = BasePage.EnumToHtml<PayStatus>(PayStatus.Unknown);
                                break;
                        }
                    }
                    Label LblDeliverStatus = e.Row.FindControl("LblDeliverStatus") as Label;
                    if (LblDeliverStatus != null)
                    {
                        LblDeliverStatus.Text = BasePage.EnumToHtml<DeliverStatus>(info.DeliverStatus);
                    }
                }
            }

        }

        protected void EgvOrders_DataBound(object sender, EventArgs e)
        {
            // With no rows the footer is left as is, since there is nothing to total on this page.
            if (EgvOrders.Rows.Count > 0)
            {
                GridViewRow FooterRow = EgvOrders.FooterRow;
                //只保留4个需要的单元格,删除赠送的单元格
                while (FooterRow.Cells.Count != 4)
                {
                    FooterRow.Cells.RemoveAt(0);
                }

                ArrayList Values;
                // Reads the value CheckPurview set earlier in this request to pick agent totals or
                // customer totals.
                if (OdsOrders.SelectParameters["field"].DefaultValue == "AgentName")
                {
                    Values = Bll.Shop.Order.GetTotalofMoneyAndReceiptByAgentName(PEContext.Current.User.UserName);
                }
                else
                {
                    Values = Bll.Shop.Order.GetTotalofMoneyAndReceiptByUserName(PEContext.Current.User.UserName);
                }
                
                FooterRow.CssClass = EgvOrders.RowStyle.CssClass;
                // With these spans the four cells cover 2 + 1 + 1 + 5 = 9 columns.
                FooterRow.Cells[0].ColumnSpan = 2;
                FooterRow.Cells[3].ColumnSpan = 5;
                FooterRow.HorizontalAlign = HorizontalAlign.Right;

                FooterRow.Cells[0].Text = BasePage.GetGlobalDynamicPage("User_Shop_OrderList_Sum");


                // Each money cell shows the page subtotal over the grand total; Values[0] is the
                // money total and Values[1] the amount received. With "N2" and a culture that uses
                // comma grouping, 1234.5 shows as "1,234.50".
                FooterRow.Cells[1].Text = m_CurrentPageMoneyTotal.ToString("N2") + "<br />" + DataConverter.CDecimal(Values[0]).ToString("N2");
                FooterRow.Cells[2].Text = m_CurrentPageMoneyReceipt.ToString("N2") + "<br />" + DataConverter.CDecimal(Values[1]).ToString("N2");
            }
            else
            {                
                Page.ClientScript.GetPostBackEventReference(this, "");
            }
        }
        /// <summary>
        /// 判断权限..
        /// </summary>
        private void CheckPurview(UserPurviewInfo PurviewInfo)
        {
            switch (RequestInt32("OrderType"))
            {
                case 1:    //代理商订单
                    // Agent orders need the MyShopManage permission, customer orders below need
                    // MyOrder.
                    if (!Bll.AccessManage.UserPermissions.CheckPurview(CheckCode.MyShopManage, PurviewInfo))
                    {
                        this.WriteErrMsg(GetGlobalDynamicPage("User_Shop_AgentOrderList_ErrorPurview"));
                    }
                    // This value both filters the query and, in EgvOrders_DataBound, selects the
                    // agent totals.
                    OdsOrders.SelectParameters["field"].DefaultValue = "AgentName";
                    break;
                case 0:    //客户订单
                    if (!Bll.AccessManage.UserPermissions.CheckPurview(CheckCode.MyOrder, PurviewInfo))
                    {
                        this.WriteErrMsg(GetGlobalDynamicPage("User_Shop_OrderList_ErrorPurview"));
                    }
                    OdsOrders.SelectParameters["field"].DefaultValue = "RealUserName";
                    break;
                // Any OrderType other than 0 or 1 is treated as a bad parameter and sets no
                // "field" value.
                default:
                    this.WriteErrMsg(GetGlobalDynamicPage("User_Shop_OrderList_ErrParameter"));
                    break;
            }
        }
    }
}
