/*
 * Rejects withdrawal requests with a reason, in one of two modes chosen by the Action query value.
 * With Action=NoPerson, as sent by the batch button on ApplyGatheringLog.aspx, the details panel
 * is hidden and every key in Id is rejected in one AllUpdate call. Otherwise the single request
 * named by Id is loaded and shown, and on submit its remark and approver are saved before its
 * state is set to -1. Both outcomes send the admin back to ApplyGatheringLog.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Bll.Promotion;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    /// <summary>
    /// 拒绝原因
    /// </summary>
    
    public partial class DenyReasons : AdminPage
    {
        /// <summary>
        /// Loaded in Page_Load, which runs before BtnAction_Click on the same postback, so the
        /// click handler updates the record that was shown. In NoPerson mode it stays a blank
        /// instance.
        /// </summary>
        ApplyGatheringInfo applyGatheringInfo;
        protected void Page_Load(object sender, EventArgs e)
        {
            applyGatheringInfo = new ApplyGatheringInfo();

            string ID = BasePage.RequestString("Id");
            string actionString = BasePage.RequestString("Action");
            if (actionString == "NoPerson")
            {
                PnlPerson.Visible = false;
                return;
            }
            else
            {
                PnlPerson.Visible = true;
            }

            applyGatheringInfo = ApplyGathering.GetApplyGatheringInfoById(ID);
            
            LblAmount.Text = applyGatheringInfo.Amount.ToString("0.00")+"元";
            LblTime.Text = applyGatheringInfo.CreateTime.ToString("yyyy-MM-dd HH:mm:ss");
            LblBalance.Text = ApplyGathering.GetUserNameBalance(applyGatheringInfo.UserName).ToString("0.00")+"元";
            LblUserName.Text = applyGatheringInfo.UserName; 
        }

        protected void BtnAction_Click(object sender, EventArgs e)
        {
            int state = -1;
            string ID = BasePage.RequestString("Id");
            string actionString = BasePage.RequestString("Action");
            string remark=TxtReasons.Text;
            bool result=false;
            if (actionString == "NoPerson")
            {
                result = ApplyGathering.AllUpdate(ID, remark, -1);
            }
            else
            {

                applyGatheringInfo.Remark = remark;
                applyGatheringInfo.ApprovalHuman= DradeZo.Framework.Components.PEContext.Current.Admin.AdminName;
                applyGatheringInfo.State = -1;
                ApplyGathering.UpdateApply(applyGatheringInfo);
                // The message shown depends only on this state update; the result of UpdateApply
                // is not consulted.
                result = ApplyGathering.UpdateState(ID, state);
            }
            if (result)
            {               
                WriteSuccessMsg("提交成功！", "ApplyGatheringLog.aspx");
                return;
            }
            WriteErrMsg("提交失败", "ApplyGatheringLog.aspx");

        }
    }
}
