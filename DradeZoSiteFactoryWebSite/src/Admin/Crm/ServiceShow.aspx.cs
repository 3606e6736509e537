/*
 * Shows one service record read-only, given ItemId in the query string, and enables two action
 * buttons from the current admin's permissions. Page_Load fills the literals with encoded text and
 * lookup names and keeps the id in HdnItemId. Both click handlers use that id to redirect to the
 * edit page or the return-visit page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.ExtendedControls;

using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Bll.Crm;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ServiceShow : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                int ItemId = RequestInt32("ItemId");
                // A zero id stops with an error message before any lookup.
                if (ItemId == 0)
                {
                    WriteErrMsg("请指定要修改的服务记录的ID！", "");
                    return;
                }

                ServiceInfo info = Service.GetServiceById(ItemId);
                // The id is kept in a hidden field because the button handlers run on postback,
                // where this branch is skipped.
                HdnItemId.Value = ItemId.ToString();
                LtrClientName.Text = DataSecurity.HtmlEncode(info.ClientName);
                LtrServiceTime.Text = info.ServiceTime.ToString();
                LtrServiceType.Text = Service.GetFiledNameById("ServiceType", DataConverter.CLng(info.ServiceType));
                LtrServiceMode.Text = Service.GetFiledNameById("ServiceMode", DataConverter.CLng(info.ServiceMode));
                LtrServiceTitle.Text = DataSecurity.HtmlEncode(info.ServiceTitle);
                LtrServiceContent.Text = DataSecurity.HtmlEncode(info.ServiceContent);
                LtrServiceResult.Text = Service.GetFiledNameById("Result", info.ServiceResult);
                LtrTakeTime.Text = Service.GetFiledNameById("TakeTime",info.TakeTime);
                LtrProcessor.Text = DataSecurity.HtmlEncode(info.Processor);
                LtrInputer.Text = DataSecurity.HtmlEncode(info.Inputer);
                LtrFeedback.Text = DataSecurity.HtmlEncode(info.Feedback);
                LtrRemark.Text = DataSecurity.HtmlEncode(info.Remark);
               
                ContacterInfo contacter = Contacter.GetContacterById(info.ContacterId);
                // The contact's user name is shown when present, otherwise the true name.
                LtrContacterName.Text = DataSecurity.HtmlEncode(string.IsNullOrEmpty(contacter.UserName) == false ? contacter.UserName : contacter.TrueName);

                // Return-visit fields stay blank while ConfirmTime is null, meaning no return
                // visit has been recorded yet.
                LtrConfirmTime.Text = info.ConfirmTime == null ? "" : info.ConfirmTime.ToString();
                LtrConfirmCaller.Text = DataSecurity.HtmlEncode(info.ConfirmCaller);
                LtrConfirmScore.Text = Service.GetFiledNameById("ConfirmScore",info.ConfirmScore);
                LtrConfirmFeedback.Text = DataSecurity.HtmlEncode(info.ConfirmFeedback);
                LblServicePoint.Text = info.ServicePoint.ToString();
                
                //控制修改服务按钮
                BtnModifyService.Enabled = false;
                // Computed once and used by both button checks below.
                bool isProcessor = DradeZo.Framework.Components.PEContext.Current.Admin.AdminName == info.Processor;

                // Enabled for super admins, for modify-any permission, or for modify-own when the
                // current admin is the processor; && binds tighter than ||, so the processor test
                // applies only to modify-own.
                if (DradeZo.Framework.Components.PEContext.Current.Admin.IsSuperAdmin 
                    || RolePermissions.AccessCheck(OperateCode.ServiceOperate_Modify_Any) 
                    || RolePermissions.AccessCheck(OperateCode.ServiceOperate_Modify_Own) && isProcessor == true)
                {
                    BtnModifyService.Enabled = true;
                }


                //联系反馈按钮
                if (info.ConfirmTime == null)
                {
                    BtnModify.Text = "添加回访记录";
                    if (RolePermissions.AccessCheck(OperateCode.ServiceOperate_CallbackFeedback_Add) == true)
                    {
                        BtnModify.Enabled = true;
                    }
                    else
                    {
                        BtnModify.Enabled = false;
                    }
                }
                else
                {
                    if (RolePermissions.AccessCheck(OperateCode.ServiceOperate_CallbackFeedback_AnyProcessor) == true || (RolePermissions.AccessCheck(OperateCode.ServiceOperate_CallbackFeedback_OwnProcessor) == true && isProcessor == true))
                    {
                        BtnModify.Enabled = true;
                    }
                    else
                    {
                        BtnModify.Enabled = false;
                    }
                }
            }
        }
        protected void BtnModify_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ServiceConfirm.aspx?ItemId=" + HdnItemId.Value);
        }

        protected void BtnModifyService_Click(object sender, EventArgs e)
        {
            ResponseRedirect("Service.aspx?Action=Modify&ItemId=" + HdnItemId.Value);
        }

    }
}
