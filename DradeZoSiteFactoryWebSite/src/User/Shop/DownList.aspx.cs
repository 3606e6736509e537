/*
 * Lists the downloadable products the signed-in user has bought. Each data row is bound from its
 * order item, and a second lookup by user name and order item id supplies the remark. The service
 * term decides the term text and, with the begin date, an expiry date. Once that date is before
 * today, the row is marked expired, and the link is kept only if the shop allows downloads after
 * expiry. The link leads to DownloadUrl.aspx, which repeats the expiry check before sending the
 * file.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public class DownList : UserPage
    {

        #region Web 窗体设计器生成的代码

        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvDownList;
        protected ObjectDataSource OdsDownList;
        protected HiddenField HdnUserName;

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Page.Title = GetGlobalDynamicPage("User_Shop_DownList_Page");
                // Set only on first load; the hidden field keeps the value across postbacks
                // through view state.
                HdnUserName.Value = PEContext.Current.User.UserName;
            }
        }

        protected void EgvDownList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                UserOrderCommonInfo info = e.Row.DataItem as UserOrderCommonInfo;
                // A second fetch per row, keyed by the current user name and the row's order item
                // id; only its remark is used below.
                UserOrderCommonInfo downloadinfo = DradeZo.SiteFactory.Bll.Shop.Order.GetDownloadInfo(PEContext.Current.User.UserName, info.OrderItemId);
                if (!info.IsNull)
                {
                    Label LblServiceTerm = e.Row.FindControl("LblServiceTerm") as Label;
                    Label LblTimeOut = e.Row.FindControl("LblTimeOut") as Label;
                    Label LblRemark = e.Row.FindControl("LblRemark") as Label;
                    Label LblBeginDate = e.Row.FindControl("LblBeginDate") as Label;
                    HyperLink HlnkDownUrl = e.Row.FindControl("HlnkDownUrl") as HyperLink;
                    bool IsShowLink = true;
                    if (LblServiceTerm != null)
                    {
                        // A term of zero or less means no time limit and shows the "no" text.
                        // Otherwise the number is followed by the unit's HTML text; for example, 3
                        // with Month gives "3" plus the month text.
                        if (info.ServiceTerm <= 0)
                            LblServiceTerm.Text = GetGlobalDynamicPage("User_Shop_DownList_No");
                        else
                            LblServiceTerm.Text = info.ServiceTerm + BasePage.EnumToHtml(info.ServiceTermUnit);
                    }
                    // The remark comes from the second lookup and is skipped when that lookup
                    // found nothing.
                    if (LblRemark != null && !downloadinfo.IsNull)
                    {
                        LblRemark.Text = downloadinfo.Remark;
                    }
                    if (LblBeginDate != null)
                    {
                        LblBeginDate.Text = info.BeginDate.ToString("yyyy-MM-dd");
                    }
                    // Expiry is worked out only for a positive term, so items without a limit are
                    // never marked expired.
                    if (LblTimeOut != null && info.ServiceTerm > 0)
                    {
                        DateTime overtime;
                        // Expiry is the begin date plus the term in its unit, and units other than
                        // Year and Month count in days. AddMonths clamps to the month's last day,
                        // so one month from the 31st can land on the 30th or earlier.
                        switch (info.ServiceTermUnit)
                        {
                            case ServiceTermUnit.Year:
                                overtime = info.BeginDate.AddYears(info.ServiceTerm);
                                break;
                            case ServiceTermUnit.Month:
                                overtime = info.BeginDate.AddMonths(info.ServiceTerm);
                                break;
                            case ServiceTermUnit.Day:
                                overtime = info.BeginDate.AddDays(info.ServiceTerm);
                                break;
                            default:
                                overtime = info.BeginDate.AddDays(info.ServiceTerm);
                                break;
                        }
                        // Compared with today at midnight, so an item still counts as valid on its
                        // expiry day and is expired from the next day on.
                        if (overtime < DateTime.Today)
                        {
                            // An expired row keeps its link only when AllowDownloadOvertime is on.
                            IsShowLink = SiteConfig.ShopConfig.AllowDownloadOvertime;
                            LblTimeOut.Text = GetGlobalDynamicPage("User_Shop_DownList_HasExpired");
                        }
                    }
                    // The link carries only the order item id; DownloadUrl.aspx looks the item up
                    // again for the current user.
                    if (HlnkDownUrl != null && IsShowLink)
                    {
                        HlnkDownUrl.NavigateUrl = "DownloadUrl.aspx?id=" + info.OrderItemId;
                        HlnkDownUrl.Text = GetGlobalDynamicPage("User_Shop_ShowDownload_DropDownload");
                    }
                    else
                        HlnkDownUrl.Visible = false;
                }
            }

        }
    }
}
