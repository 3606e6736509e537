/*
 * Records the follow-up confirmation of one service record. On first load the record named by
 * ItemId is fetched, kept in ViewState and shown read-only, and the confirm fields are prefilled.
 * The save handler reads that same object back from ViewState, so it depends on the first load
 * having run for this page. Save writes the confirm date, time, caller, score and feedback onto it
 * and sends the whole record to Service.Update.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Enumerations;
using OperateCode = DradeZo.SiteFactory.Enumerations.OperateCode;


namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ServiceConfirm : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                int itemId = RequestInt32("ItemId");
                // A zero id stops the load with an error message before any lookup.
                if (itemId == 0)
                {
                    WriteErrMsg("请指定要回访的服务记录的ID！");
                    return;
                }
                ServiceInfo info = Service.GetServiceById(itemId);
                // Kept so the postback can update the full record without fetching it again.
                ViewState["serviceInfo"] = info;
                HdnItemId.Value = itemId.ToString();                
                LtrClientName.Text = info.ClientName;
                ContacterInfo contacterInfo = Contacter.GetContacterById(info.ContacterId);
                // Shows the contact's user name, falling back to the true name when that is empty.
                LtrContacterName.Text = string.IsNullOrEmpty(contacterInfo.UserName) ? contacterInfo.TrueName : contacterInfo.UserName;
                LtrServiceTime.Text = info.ServiceTime.ToString();
                LtrServiceType.Text = Service.GetFiledNameById("ServiceType", DataConverter.CLng(info.ServiceType));
                LtrServiceMode.Text = Service.GetFiledNameById("ServiceMode", DataConverter.CLng(info.ServiceMode));
                LtrServiceTitle.Text = info.ServiceTitle;
                LtrServiceContent.Text = info.ServiceContent;
                LtrServiceResult.Text = Service.GetFiledNameById("Result", info.ServiceResult);
                LtrTakeTime.Text = Service.GetFiledNameById("TakeTime", info.TakeTime);
                LtrProcessor.Text = info.Processor;
                LtrFeedback.Text = info.Feedback;
                LtrRemark.Text = info.Remark;
                // Confirm date and time default to now, not to any confirmation time already
                // stored on the record.
                DpkConfirmDate.Text = DateTime.Today.ToString("yyyy-MM-dd");
                TxtConfirmTime.Text = DateTime.Now.ToLongTimeString();
                TxtConfirmCaller.Text = info.ConfirmCaller;
                Choiceset.DropDownListDataBind("PE_ServiceItem", "ConfirmScore", DropConfirmScore);
                // The score list must be bound first so its saved value can be selected.
                DropConfirmScore.SelectedValue = info.ConfirmScore.ToString();
                ConfirmFeedback.Value = info.ConfirmFeedback;
                // Rule below: once confirmed, an admin holding only the self right can save only
                // if their name equals the record's Processor; holding the all right is enough for
                // anyone.
                if (!info.ConfirmTime.HasValue)//如果回访时间为空，即未回访，则该操作权限为普通管理员拥有的权限，超级管理员可操作
                    BtnSave.Enabled = RolePermissions.AccessCheck(OperateCode.CrmServiceConfirm);
                else//如果回访时间不为空，即已回访，则该操作权限为：回访积分修改权，或回访积分修改权限拥有者也可操作(只限当前客户服务操作人，登陆者为服务操作人时有效)
                    BtnSave.Enabled = RolePermissions.AccessCheck(OperateCode.CrmServiceConfirmAll) || (RolePermissions.AccessCheck(OperateCode.CrmServiceConfirmSelf) && info.Processor == PEContext.Current.Admin.AdminName) ? true : false;
            }
        }


        /// <summary>
        /// 保存回访积分
        /// </summary>
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                int itemId = DataConverter.CLng(HdnItemId.Value);
                if (itemId == 0)
                {
                    WriteErrMsg("请指定ItemID！");
                    return;
                }
                ServiceInfo info = ViewState["serviceInfo"] as ServiceInfo;
                // Rebuilds one date-time from the picker's date in yyyy-MM-dd form, a space and
                // the typed time text, then converts it.
                info.ConfirmTime = DataConverter.CDate(DpkConfirmDate.Date.ToString("yyyy-MM-dd") + " " + TxtConfirmTime.Text);
                info.ConfirmCaller = TxtConfirmCaller.Text;
                info.ConfirmScore = DataConverter.CLng(DropConfirmScore.SelectedValue);
                info.ConfirmFeedback = ConfirmFeedback.Value;
                // Redirects to the service list only when the update succeeds; otherwise the page
                // stays as it is.
                if (Service.Update(info))
                    ResponseRedirect("ServiceManage.aspx");
            }
        }
    }
}
