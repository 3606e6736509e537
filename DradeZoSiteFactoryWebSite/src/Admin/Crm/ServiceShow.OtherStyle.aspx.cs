/*
 * Shows one service record read-only. On first load it reads ItemId from the request, loads the
 * service and its contacter, and fills the Literal controls, turning coded fields into display
 * names. The id is kept in a hidden field, so the modify button can later send the user to
 * ServiceConfirm.aspx with that same id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ServiceShow : AdminPage
    {
        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            // Fields are filled only on the first request, and postbacks keep the rendered values.
            if (!Page.IsPostBack)
            {
                int serviceId = RequestInt32("ItemId");
                // An id of 0 counts as no record chosen, so the page shows an error and stops
                // before any lookup.
                if (serviceId == 0)
                {
                    WriteErrMsg("请指定要修改的服务记录的ID！", "");
                    return;
                }
                ServiceInfo info = Service.GetServiceById(serviceId);
                // Kept here because BtnModify_Click runs on a postback, where this block is
                // skipped and the id must come from the page.
                HdnItemId.Value = serviceId.ToString();
                LtrClientName.Text = HttpUtility.HtmlEncode(info.ClientName);
                LtrServiceTime.Text = info.ServiceTime.ToString();
                // Each coded value is turned into its display text by field name and stored id.
                LtrServiceType.Text = Service.GetFiledNameById("ServiceType", DataConverter.CLng(info.ServiceType));
                LtrServiceMode.Text = Service.GetFiledNameById("ServiceMode", DataConverter.CLng(info.ServiceMode));
                LtrServiceTitle.Text = HttpUtility.HtmlEncode(info.ServiceTitle);
                LtrServiceContent.Text = HttpUtility.HtmlEncode(info.ServiceContent);
                LtrServiceResult.Text = Service.GetFiledNameById("Result", info.ServiceResult);
                LtrTakeTime.Text = Service.GetFiledNameById("TakeTime", info.TakeTime);
                LtrProcessor.Text = info.Processor;
                LtrInputer.Text = info.Inputer;
                LtrFeedback.Text = HttpUtility.HtmlEncode(info.Feedback);
                LtrRemark.Text = HttpUtility.HtmlEncode(info.Remark);

                ContacterInfo cInfo = Contacter.GetContacterById(info.ContacterId);
                // The contacter's UserName is shown, or TrueName when UserName is null or empty.
                LtrContacterName.Text = string.IsNullOrEmpty(cInfo.UserName) ? cInfo.TrueName : cInfo.UserName;

                // ConfirmTime is nullable, and with no value the label stays empty.
                LtrConfirmTime.Text = !info.ConfirmTime.HasValue ? "" : info.ConfirmTime.ToString();
                LtrConfirmCaller.Text = HttpUtility.HtmlEncode(info.ConfirmCaller);
                LtrConfirmScore.Text = Service.GetFiledNameById("ConfirmScore", info.ConfirmScore);
                LtrConfirmFeedback.Text = HttpUtility.HtmlEncode(info.ConfirmFeedback);
            }

        } 
        #endregion

        #region 修改回访信息按钮事件
        protected void BtnModify_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ServiceConfirm.aspx?ItemId=" + HdnItemId.Value);
        } 
        #endregion
    }
}
