/*
 * Lists the current user's orders in a grid fed by OdsOrders, either as the buyer or as the agent,
 * chosen by the OrderType query value. Page_Load first checks the permission for that view and
 * sets the data source's field parameter. It then stores the user name in a hidden field and, on a
 * client postback named ClientDoPostBack, turns the event argument into a filter code in HdnType.
 * As rows bind, the row handler adds each order to this page's sums and fills its status labels.
 * Once binding ends, the footer shows those page sums above the overall sums for the user.
 */
using System;
using System.Collections;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public class OrderList : UserPage
    {
        /// <summary>
        /// Running sums of MoneyTotal and MoneyReceipt for the rows bound in this request. They
        /// start at 0 on each request and are read only by EgvOrders_DataBound, which fires after
        /// every row has been bound.
        /// </summary>
        private decimal m_CurrentPageMoneyTotal;
        private decimal m_CurrentPageMoneyReceipt;
        protected UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        protected Literal Literal1;
        protected Literal Literal2;
        protected Literal Literal3;
        protected Literal Literal4;
        protected Literal Literal5;
        protected Literal Literal6;
        protected Literal Literal7;
        protected HiddenField HdnTabId;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvOrders;
        protected HiddenField HdnType;
        protected ObjectDataSource OdsOrders;
        protected HiddenField HdnUserName;


        protected void Page_Load(object sender, EventArgs e)
        {
            var purviewInfo = PEContext.Current.User.PurviewInfo;
            // Runs before data binding, so the field parameter is set both before OdsOrders
            // selects and before the footer picks which totals to query.
            CheckPurview(purviewInfo);
            if (!Page.IsPostBack)
            {
                Page.Title = GetGlobalDynamicPage("User_Shop_OrderList_Page");
            }
            HdnUserName.Value = PEContext.Current.User.UserName;
            if (string.Compare(Request.Form["__EVENTTARGET"], "ClientDoPostBack", true) == 0)
            {
                // Arguments 1 to 6 each map to a fixed code and any other value gives "0"; for
                // example, an argument of 3 sets "7". A postback from any other target leaves
                // HdnType as it was.
                var type = DataConverter.CLng(Request.Form["__EVENTARGUMENT"]);
                switch (type)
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
                // Rows whose data item is not an OrderInfo are skipped and add nothing to the
                // sums.
                var info = e.Row.DataItem as OrderInfo;
                if (info != null)
                {
                    m_CurrentPageMoneyTotal += info.MoneyTotal;
                    m_CurrentPageMoneyReceipt += info.MoneyReceipt;
                    var lblOrderStatus = e.Row.FindControl("LblOrderStatus") as Label;
                    if (lblOrderStatus != null)
                    {
                        lblOrderStatus.Text = EnumToHtml(info.Status);
                    }
                    var lblPayStatus = e.Row.FindControl("LblPayStatus") as Label;
                    if (lblPayStatus != null)
                    {
                        // Only the four listed pay states set the label; any other result leaves
                        // it as the row template rendered it.
                        switch (Order.GetPayStatus(info))
                        {
                            case PayStatus.Paid:
                                lblPayStatus.Text = EnumToHtml(PayStatus.Paid);
                                break;
                            case PayStatus.Partial:
                                lblPayStatus.Text = EnumToHtml(PayStatus.Partial);
                                break;
                            case PayStatus.NoPay:
                                lblPayStatus.Text = EnumToHtml(PayStatus.NoPay);
                                break;
                            case PayStatus.Exceeded:
                                lblPayStatus.Text = EnumToHtml(PayStatus.Exceeded);
                                break;
                        }
                    }
                    var lblDeliverStatus = e.Row.FindControl("LblDeliverStatus") as Label;
                    if (lblDeliverStatus != null)
                    {
                        lblDeliverStatus.Text = EnumToHtml(info.DeliverStatus);
                    }
                }
            }
        }

        protected void EgvOrders_DataBound(object sender, EventArgs e)
        {
            if (EgvOrders.Rows.Count > 0)
            {
                var row = EgvOrders.FooterRow;
                // Drops cells from the front until exactly 4 remain. The column spans of 2 and 5
                // set below then stretch those 4 cells across the grid.
                while (row.Cells.Count != 4)
                {
                    row.Cells.RemoveAt(0);
                }
                ArrayList list;
                // Reads back the value CheckPurview set, so agent listings total by agent name and
                // buyer listings by user name. The returned list holds the overall money total at
                // index 0 and the receipt total at index 1.
                if (OdsOrders.SelectParameters["field"].DefaultValue == "AgentName")
                {
                    list = Order.GetTotalofMoneyAndReceiptByAgentName(PEContext.Current.User.UserName);
                }
                else
                {
                    list = Order.GetTotalofMoneyAndReceiptByUserName(PEContext.Current.User.UserName);
                }

                row.CssClass = EgvOrders.RowStyle.CssClass;
                row.Cells[0].ColumnSpan = 2;
                row.Cells[3].ColumnSpan = 5;
                row.HorizontalAlign = HorizontalAlign.Right;
                row.Cells[0].Text = GetGlobalDynamicPage("User_Shop_OrderList_Sum");
                // Each cell stacks the page sum and the overall sum with a line break, both
                // formatted N2. For example, rows of 100 and 50.5 give a page sum shown as 150.50.
                row.Cells[1].Text = m_CurrentPageMoneyTotal.ToString("N2") + "<br />" + DataConverter.CDecimal(list[0]).ToString("N2");
                row.Cells[2].Text = m_CurrentPageMoneyReceipt.ToString("N2") + "<br />" + DataConverter.CDecimal(list[1]).ToString("N2");
            }
            else
            {
                //当查询结果为空时  ie8兼容会报ClientDoPostBack找不到的错误
                Page.ClientScript.GetPostBackEventReference(this, "");
            }
        }

        private void CheckPurview(UserPurviewInfo PurviewInfo)
        {
            // OrderType 1 is the agent view and 0 the buyer view, each with its own permission
            // code and field value. Any other value gets the parameter error and sets no field. In
            // the code, the field assignment follows the permission check in both branches.
            if (RequestInt32("OrderType") == 1)
            {
                if (!UserPermissions.CheckPurview(CheckCode.User_Shop_AgentOrderList, PurviewInfo))
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_AgentOrderList_ErrorPurview"));
                }
                OdsOrders.SelectParameters["field"].DefaultValue = "AgentName";
            }
            else if (RequestInt32("OrderType") == 0)
            {
                if (!UserPermissions.CheckPurview(CheckCode.User_Shop_OrderList, PurviewInfo))
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_OrderList_ErrorPurview"));
                }
                OdsOrders.SelectParameters["field"].DefaultValue = "RealUserName";
            }
            else
            {
                WriteErrMsg(GetGlobalDynamicPage("User_Shop_OrderList_ErrParameter"));
            }
        }
    }
}
