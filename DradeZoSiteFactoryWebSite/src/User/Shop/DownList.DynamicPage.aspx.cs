/*
 * Lists what the signed-in user has bought and decides for each row whether to offer a download
 * link. On first load it checks the purchased-info purview, sets the title and stores the user
 * name in a hidden field. Each data row is filled from the bound order record and from a second
 * lookup by user name and order item id. That lookup supplies the remark and the download URL. The
 * link is shown only when the service term has not run out and the lookup returned a record.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;


using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using System.Web.UI.HtmlControls;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    /// <summary>
    /// 用户已购买的信息列表
    /// </summary>
    public class DownList : DynamicPage
    {
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvDownList;
        protected ObjectDataSource OdsDownList;
        protected HiddenField HdnUserName;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The purview check, the title and the hidden user name are set only on first load, so
            // postbacks skip them.
            if (!IsPostBack)
            {
                UserPurviewInfo CurrentUserPurviewInfo = (UserPurviewInfo)PEContext.Current.User.PurviewInfo;
                if (!UserPermissions.CheckPurview(CheckCode.已购信息, CurrentUserPurviewInfo))
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_DownList_ErrorPurview"));
                }
                Page.Title = GetGlobalDynamicPage("User_Shop_DownList_Page");
                HdnUserName.Value = PEContext.Current.User.UserName;
            }
        }
        /// <summary>
        /// 循环输出下载地址
        /// </summary>
        protected void EgvDownList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                UserOrderCommonInfo DataItem = e.Row.DataItem as UserOrderCommonInfo;

                // Download details are fetched once per row. The remark and the link are filled
                // only when this call returns a record.
                UserOrderCommonInfo UserOrderCommon = Order.GetDownloadInfo(PEContext.Current.User.UserName, DataItem.OrderItemId);
                if (DataItem != null)
                {
                    Label LblServiceTerm = e.Row.FindControl("LblServiceTerm") as Label;
                    Label LblTimeOut = e.Row.FindControl("LblTimeOut") as Label;
                    Label LblRemark = e.Row.FindControl("LblRemark") as Label;
                    Label LblBeginDate = e.Row.FindControl("LblBeginDate") as Label;
                    HyperLink HlnkDownUrl = e.Row.FindControl("HlnkDownUrl") as HyperLink;

                    // IsDown starts true and is cleared only when a positive term has ended, so
                    // rows with no term stay downloadable.
                    bool IsDown = true;
                    if (LblServiceTerm != null)
                    {
                        // A term of zero or less is shown as the no-term text, and the expiry
                        // check below skips it.
                        if (DataItem.ServiceTerm <= 0)
                        {
                            LblServiceTerm.Text = GetGlobalDynamicPage("User_Shop_DownList_No");
                        }
                        else
                        {
                            // The count is followed by the unit text from EnumToHtml, e.g. 12 and
                            // the unit for months.
                            LblServiceTerm.Text = DataItem.ServiceTerm.ToString() + EnumToHtml(DataItem.ServiceTermUnit);
                        }
                    }
                    if (LblRemark != null && UserOrderCommon != null)
                    {
                        LblRemark.Text = UserOrderCommon.Remark;
                    }
                    if (LblBeginDate != null)
                    {
                        LblBeginDate.Text = DataItem.BeginDate.ToString("yyyy-MM-dd");
                    }
                    if (LblTimeOut != null && DataItem.ServiceTerm > 0)
                    {
                        DateTime ValueDate;
                        // The end date is the begin date plus the term in its unit, and any
                        // unlisted unit counts as days. For example, a 3-month term moves the end
                        // date three calendar months past the begin date.
                        switch (DataItem.ServiceTermUnit)
                        {
                            case ServiceTermUnit.Year: ValueDate = DataItem.BeginDate.AddYears(DataItem.ServiceTerm);
                                break;
                            case ServiceTermUnit.Month: ValueDate = DataItem.BeginDate.AddMonths(DataItem.ServiceTerm);
                                break;
                            case ServiceTermUnit.Day: ValueDate = DataItem.BeginDate.AddDays(DataItem.ServiceTerm);
                                break;
                            default: ValueDate = DataItem.BeginDate.AddDays(DataItem.ServiceTerm);
                                break;
                        }
                        // The end date is compared with today at midnight, so an item whose end
                        // falls later today still counts as valid. Only an end date before today
                        // marks the row expired.
                        if (ValueDate < DateTime.Today)
                        {
                            IsDown = false;
                            LblTimeOut.Text = GetGlobalDynamicPage("User_Shop_DownList_HasExpired");
                        }
                    }

                    // The early return keeps the link visible. Every other path falls through to
                    // the next line, which hides the link.
                    if ((HlnkDownUrl != null) && IsDown && (UserOrderCommon != null))
                    {
                        HlnkDownUrl.NavigateUrl = UserOrderCommon.DownloadUrl;
                        HlnkDownUrl.Text = GetGlobalDynamicPage("User_Shop_ShowDownload_DropDownload");
                        return;
                    }
                    HlnkDownUrl.Visible = false;
                }
            }
        }
    }
}
