/*
 * Read-only admin view of one withdrawal request, chosen by the query string Id, together with the
 * requesting user's bank account details. Page_Load fills every label on each request from the
 * ApplyGatheringInfo and UserAccountInfo records. It formats amounts to two decimals and times as
 * yyyy-MM-dd HH:mm:ss, adds the user's balance from ApplyGathering.GetUserNameBalance, and turns
 * the numeric state into text with ApplyGathering.GetState.
 */
using System;
using System.Data.SqlClient;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Promotion;
using DradeZo.SiteFactory.Model.Promotion;

namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class ShowGatheringDetail : AdminPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            string id = RequestString("Id");
            ApplyGatheringInfo info = ApplyGathering.GetApplyGatheringInfoById(id);
            string username = info.UserName;

            UserAccountInfo uInfo = UserAccount.GetUserAccountInfoByUserName(username);
            ELblAmount.Text = info.Amount.ToString("0.00");
            ELblUserName.Text = username;
            ELblTime.Text = info.CreateTime.ToString("yyyy-MM-dd HH:mm:ss");
            ELbBalance.Text = ApplyGathering.GetUserNameBalance(username).ToString("0.00");
            ELbActuallyAmount.Text = info.RealityAmount.ToString("0.00");
            ELblOpeningBank.Text = uInfo.OpeningBank;
            ELblBankName.Text = uInfo.Bank;
            ELblCardNum.Text = uInfo.CardNum;
            ELblHolderName.Text = uInfo.HolderName;
            ELblAccount.Text = uInfo.Account;
            ELbApprovalHuman.Text = info.ApprovalHuman;
            ELbProcessingTime.Text = info.ProcessingTime.ToString("yyyy-MM-dd HH:mm:ss");
            ELbSender.Text = info.Sender;
            ELbRemittancesTime.Text = info.RemittancesTime.ToString("yyyy-MM-dd HH:mm:ss");
            ELblRemark.Text = info.Remark;
            ELblState.Text = ApplyGathering.GetState(info.State);


        }

    }
}
