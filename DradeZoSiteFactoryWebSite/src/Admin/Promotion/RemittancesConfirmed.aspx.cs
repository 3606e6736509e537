/*
 * Admin page for confirming that a withdrawal request has been paid out. Page_Load loads the
 * request named by the query string Id and the requesting user's bank details into labels on every
 * request. It also keeps in ViewState the account or card number that the remark will quote.
 * BtnUpdate_Click loads the same request again, sets state 2 with the remittance time, the
 * operator and a remark, and saves it through ApplyGathering.UpdateApply.
 */
using System;
using System.Data.SqlClient;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Promotion;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class RemittancesConfirmed : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = RequestString("Id");
            ApplyGatheringInfo info = ApplyGathering.GetApplyGatheringInfoById(id);
            string username = info.UserName;

            UserAccountInfo uInfo = UserAccount.GetUserAccountInfoByUserName(username);
            ELblAmount.Text = info.Amount.ToString("0.00");
            ELblUserName.Text = username;
            ELblTime.Text = info.CreateTime.ToString();
            ELbBalance.Text = ApplyGathering.GetUserNameBalance(username).ToString("0.00");
            ELbActuallyAmount.Text = info.RealityAmount.ToString("0.00");
            ELblOpeningBank.Text = uInfo.OpeningBank;
            ELblBankName.Text = uInfo.Bank;
            ELblCardNum.Text = uInfo.CardNum;
            ELblHolderName.Text = uInfo.HolderName;
            ELblAccount.Text = uInfo.Account;
            // Card number is checked after account, so when both are filled the card number is
            // stored; Account "A" with CardNum "C" leaves "C".
            if (!string.IsNullOrEmpty(uInfo.Account))
            {
                ViewState["PMCardNum"] = uInfo.Account;
            }

            if (!string.IsNullOrEmpty(uInfo.CardNum))
            {
                ViewState["PMCardNum"] = uInfo.CardNum;
            }
            
        }

        protected void BtnUpdate_Click(object sender, EventArgs e)
        {
            string id = RequestString("Id");


            ApplyGatheringInfo info = ApplyGathering.GetApplyGatheringInfoById(id);
            // The request is read again by the query-string Id instead of being kept from
            // Page_Load, and state 2 is set together with the remittance fields.
            info.State = 2;
            info.RemittancesTime = System.DateTime.Now;
            info.Sender = PEContext.Current.Admin.AdminName;
            // Convert.ToString turns a missing ViewState entry into an empty string, so with
            // neither number present the remark ends with an empty account.
            info.Remark = "已于" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "汇款，操作员：" + PEContext.Current.Admin.AdminName + "，汇款帐号：" + Convert.ToString(ViewState["PMCardNum"]);


            bool result = ApplyGathering.UpdateApply(info);
            if (result)
            {
                WriteSuccessMsg("处理成功！", "ApplyGatheringLog.aspx");
            }
            else
            {
                WriteErrMsg("处理失败！", "ApplyGatheringLog.aspx");
            }
        }

    }
}
