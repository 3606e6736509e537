/*
 * Lists orders for the signed-in user: either orders the user placed or orders where the user is
 * the agent, chosen by the OrderType request value. Page_Load first runs CheckPurview, which
 * checks the matching permission and sets the data source's "field" parameter. The footer handler
 * later reads that same parameter. Client-side tab switches post back with the "ClientDoPostBack"
 * event target, and the tab index is mapped to a code stored in HdnType. Row binding renders order
 * and delivery status as HTML, and the footer is reshaped into a totals row.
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
using DradeZo.Framework;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public class CreditsProductOrderList : UserPage
    {
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.SiteFactory.WebSite.Controls.UserAccordionNavigation UserAccordionNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.Literal Literal2;
        protected System.Web.UI.WebControls.Literal Literal4;
        protected System.Web.UI.WebControls.Literal Literal5;
        protected System.Web.UI.WebControls.Literal Literal7;
        protected System.Web.UI.WebControls.HiddenField HdnTabId;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvOrders;
        protected System.Web.UI.WebControls.HiddenField HdnType;
        protected System.Web.UI.WebControls.ObjectDataSource OdsOrders;
        protected System.Web.UI.WebControls.HiddenField HdnUserName;

        protected void Page_Load(object sender, EventArgs e)
        {
            // CheckPurview runs on every request, postbacks included, so the "field" parameter is
            // set before the data source selects.
            UserPurviewInfo purviewinfo = PEContext.Current.User.PurviewInfo;
            CheckPurview(purviewinfo);
            if (!IsPostBack)
                Page.Title = GetGlobalDynamicPage("User_Shop_OrderList_Page");

            // Refreshed on every request, so the hidden field always holds the current user name.
            HdnUserName.Value = PEContext.Current.User.UserName;
            // Case-insensitive match on the event target raised by client script. Any other
            // postback leaves HdnType unchanged.
            if (string.Compare(Request.Form["__EVENTTARGET"], "ClientDoPostBack", true) == 0)
            {
                // The tab index comes from the event argument, converted by DataConverter.CLng.
                // Index 1 gives "4", 3 gives "7", 4 gives "13" and 6 gives "12"; 0, 2, 5 or any
                // other index gives "0".
                int index = DataConverter.CLng(Request.Form["__EVENTARGUMENT"]);
                switch (index)
                {
                    case 1:
                        HdnType.Value = "4";
                        break;
                    case 3:
                        HdnType.Value = "7";
                        break;
                    case 4:
                        HdnType.Value = "13";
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
                // The as cast yields null for an item of another type, and the check below skips
                // such rows.
                OrderInfo info = e.Row.DataItem as OrderInfo;
                if (info != null)
                {
                    Label LblOrderStatus = e.Row.FindControl("LblOrderStatus") as Label;
                    if (LblOrderStatus != null)
                    {
                        // EnumToHtml turns the status enum into display markup. Each label is set
                        // only when the row's template contains it.
                        LblOrderStatus.Text = EnumToHtml(info.Status);//订单状态
                    }
                    Label LblDeliverStatus = e.Row.FindControl("LblDeliverStatus") as Label;
                    if (LblDeliverStatus != null)
                    {
                        LblDeliverStatus.Text = EnumToHtml(info.DeliverStatus);//配送状态LblDeliverStatus
                    }
                }
            }
        }
        protected void EgvOrders_DataBound(object sender, EventArgs e)
        {
            // The footer is reshaped only when the grid has at least one data row.
            if (EgvOrders.Rows.Count > 0)
            {
                GridViewRow TotalRow = EgvOrders.FooterRow;
                // Removes leading footer cells until exactly four remain, so the footer must start
                // with four or more cells.
                while (TotalRow.Cells.Count != 4)
                {
                    TotalRow.Cells.RemoveAt(0);
                }
                // The field value set by CheckPurview picks the totals call: by agent name for
                // agent orders, by user name otherwise.
                if (OdsOrders.SelectParameters["field"].DefaultValue == "AgentName")
                {
                    Order.GetTotalofMoneyAndReceiptByAgentName(PEContext.Current.User.UserName);
                }
                else
                    Order.GetTotalofMoneyAndReceiptByUserName(PEContext.Current.User.UserName);

                // The footer takes the normal row style and right alignment. Cells 0 to 2 are
                // cleared, and the last cell spans five columns.
                TotalRow.CssClass = EgvOrders.RowStyle.CssClass;
                TotalRow.Cells[0].ColumnSpan = 1;
                TotalRow.Cells[3].ColumnSpan = 5;
                TotalRow.HorizontalAlign = HorizontalAlign.Right;
                TotalRow.Cells[0].Text = "";
                TotalRow.Cells[1].Text = "";
                TotalRow.Cells[2].Text = "";

            }
            else
                Page.ClientScript.GetPostBackEventReference(this, "");
        }


        /// <summary>
        /// Checks the permission for the requested order type and points the data source at the
        /// matching name column. OrderType 1 needs code _101001020 and filters on "AgentName".
        /// OrderType 0 needs _101001011 and filters on "RealUserName". Any other value, including a
        /// missing one read as something other than 0 or 1, shows a parameter error.
        /// </summary>
        private void CheckPurview(UserPurviewInfo PurviewInfo)
        {
            if (BasePage.RequestInt32("OrderType") == 1)
            {
                if (!DradeZo.SiteFactory.Bll.AccessManage.UserPermissions.CheckPurview(CheckCode._101001020, PurviewInfo))
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_AgentOrderList_ErrorPurview"));
                OdsOrders.SelectParameters["field"].DefaultValue = "AgentName";
            }
            else if (BasePage.RequestInt32("OrderType") == 0)
            {
                if (!DradeZo.SiteFactory.Bll.AccessManage.UserPermissions.CheckPurview(CheckCode._101001011, PurviewInfo))
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_OrderList_ErrorPurview"));
                OdsOrders.SelectParameters["field"].DefaultValue = "RealUserName";
            }
            else
            {
                WriteErrMsg(GetGlobalDynamicPage("User_Shop_OrderList_ErrParameter"));
            }
        }
    }
}
