/*
 * Lists mail subscriptions in a paged grid, lets the admin delete or mail the checked rows, and
 * narrows the list to the subscription items ticked in a checkbox list. The grid, the pager and
 * the checkbox list are the shared state. Each handler rebuilds the grid's data source from the
 * pager's current page and, after the first load, from the ticked items, then sets the pager's
 * record count and binds. Unfiltered rows come from MailSubscribe by row offset, filtered rows
 * from MailSubscriptionItem by page index. Delete and send read the checked rows that the grid
 * restores from view state.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    public partial class MailSubscribes : AdminPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on first load keeps postbacks from replacing the rows and checkbox
            // states that the button handlers read.
            if (!Page.IsPostBack)
            {
                try
                {

                    // The pager counts pages from 1, so page 3 with a page size of 20 gives an
                    // offset of 40, the number of rows skipped.
                    var PageCurrent = (anpMailList.CurrentPageIndex - 1)*anpMailList.PageSize;
                    EgvMailSubscribes.DataSource = MailSubscribe.GetListMailSubscribe(PageCurrent,
                                                                                        anpMailList.PageSize);
                    // The pager needs the total, not this page's row count, to know how many pages
                    // to show.
                    anpMailList.RecordCount = MailSubscribe.GetTotalOfMailSubcribe();
                    EgvMailSubscribes.DataBind();

                    cblSubscriptionItems.DataSource = MailSubscriptionItem.GetSubscriptionItems();
                    cblSubscriptionItems.DataBind();
                }
                catch (Exception ex)
                {
                    WriteErrMsg(ex.Message);
                }
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            string errorinitID = string.Empty;
            CheckBox chkSel;
            foreach (GridViewRow gr in EgvMailSubscribes.Rows)
            {
                chkSel = (CheckBox)gr.FindControl("CheckBoxButton");
                if (chkSel.Checked)
                {
                    // Builds a comma list with a trailing comma, so checked rows with IDs 3 and 7
                    // give "3,7,".
                    errorinitID += DataConverter.CLng(EgvMailSubscribes.DataKeys[gr.RowIndex]["ID"]) + ",";
                }
            }
            if (MailSubscribe.DeleteMailSubcribes(errorinitID))
            {
                WriteSuccessMsg("成功删除了指定的邮件订阅信息", "MailSubscribes.aspx");
                return;
            }
            else
            {
                WriteErrMsg("删除邮件订阅信息错误！", "MailSubscribes.aspx");
            }

        }
        protected void btnSendMail_Click(object sender, EventArgs e)
        {

            string sendMailList = string.Empty;
            CheckBox chkSel;
            Label lblEmail;
            foreach (GridViewRow gr in EgvMailSubscribes.Rows)
            {
                chkSel = (CheckBox)gr.FindControl("CheckBoxButton");
                if (chkSel.Checked)
                {
                    lblEmail = (Label) gr.FindControl("LblEmail");
                    // Addresses are collected the same way as the delete IDs, each one followed by
                    // a comma.
                    sendMailList += lblEmail.Text + ",";
                }
            }
            if (string.IsNullOrEmpty(sendMailList))
            {
                WriteErrMsg("请选择要发送的邮件订阅信息！", "MailSubscribes.aspx");
            }
            else
            {
                // The comma list goes to the send page in the query string as mailAddress.
                ResponseRedirect("MailListSend.aspx?mailAddress="+sendMailList);
            }
        }

        protected void cblSubscriptionItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            string itemIds = "";
            foreach (ListItem item in cblSubscriptionItems.Items)
            {
                if (item.Selected)
                {
                    // The comma goes before every value but the first, so ticking items 2 and 5
                    // gives "2,5" with no trailing comma.
                    if (!string.IsNullOrEmpty(itemIds))
                    {
                        itemIds += ",";
                    }
                    itemIds += item.Value;
                }
            }
            try
            {
                // With nothing ticked, the handler falls back to the unfiltered, offset-based
                // listing used on first load.
                if(string.IsNullOrEmpty(itemIds.Trim()))
                {
                    int PageCurrent = (anpMailList.CurrentPageIndex - 1) * anpMailList.PageSize;
                    EgvMailSubscribes.DataSource = MailSubscribe.GetListMailSubscribe(PageCurrent,
                                                                                        anpMailList.PageSize);
                    anpMailList.RecordCount = MailSubscribe.GetTotalOfMailSubcribe();
                }
                else
                {
                    
                    // This call passes the page index itself, not a row offset, and the current
                    // page is kept rather than reset when the ticked items change.
                    EgvMailSubscribes.DataSource = MailSubscriptionItem.GetMailList(itemIds, anpMailList.CurrentPageIndex, anpMailList.PageSize);
                    anpMailList.RecordCount = MailSubscriptionItem.GetTotalOfMailList();

                }
                EgvMailSubscribes.DataBind();
            }
            catch (Exception ex)
            {
                WriteErrMsg("获取邮件订阅列表出错，原因：" + ex.Message);
            }
        }
        protected void anpMailList_PageChanged(object sender, PageChangedEventArgs e)
        {
            // The ticked items are read again so that paging stays within the same filter.
            string itemIds = "";
            foreach (ListItem item in cblSubscriptionItems.Items)
            {
                if (item.Selected)
                {
                    if (!string.IsNullOrEmpty(itemIds))
                    {
                        itemIds += ",";
                    }
                    itemIds += item.Value;
                }
            }
            try
            {
                if (string.IsNullOrEmpty(itemIds.Trim()))
                {
                    // The new page must be stored before the offset is computed from it, or the
                    // old page would be fetched again.
                    anpMailList.CurrentPageIndex = e.NewPageIndex;
                    var PageCurrent = (anpMailList.CurrentPageIndex - 1) * anpMailList.PageSize;
                    EgvMailSubscribes.DataSource = MailSubscribe.GetListMailSubscribe(PageCurrent,
                                                                                        anpMailList.PageSize);
                    anpMailList.RecordCount = MailSubscribe.GetTotalOfMailSubcribe();
                }
                else
                {
                    anpMailList.CurrentPageIndex = e.NewPageIndex;
                    EgvMailSubscribes.DataSource = MailSubscriptionItem.GetMailList(itemIds, anpMailList.CurrentPageIndex, anpMailList.PageSize);
                    anpMailList.RecordCount = MailSubscriptionItem.GetTotalOfMailList();

                }
                EgvMailSubscribes.DataBind();
            }
            catch (Exception ex)
            {
                WriteErrMsg("获取邮件订阅列表出错，原因：" + ex.Message);
            }

        }
    }
}
