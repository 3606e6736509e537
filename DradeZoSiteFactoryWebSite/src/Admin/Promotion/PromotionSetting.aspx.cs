/*
 * Admin page that loads the site's promotion settings into form controls and saves the edited
 * values back. Page_Load fills the form only on the first request. On every request it then
 * enables or disables the amount and IP-interval inputs from the current radio selections.
 * ModifySiteInfo copies SiteConfig.PromotionConfig into the controls. BtnSubmit_Click copies the
 * controls onto the object returned by SiteConfig.PromotionConfig and saves it with
 * SiteConfig.UpdateConfig, turning a missing file or a missing write permission into an error
 * message.
 */
using System;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class PromotionSetting : AdminPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // Loading only when not a postback keeps the values the admin has just typed from
            // being overwritten by the stored ones.
            if (!IsPostBack)
            {
                ModifySiteInfo();
            }

            // This runs after any loading, on every request, so the enabled state follows the
            // pay-type radio value as posted. "true" locks the minimum amount, the unit amount and
            // its checkbox.
            if (RadlPayType.SelectedValue == "true")
            {
                TxtMinimumAmount.Enabled = false;
                TxtUnitAmount.Enabled = false;
                ChkUnitAmount.Enabled = false;
            }
            else
            {
                TxtMinimumAmount.Enabled = true;
                TxtUnitAmount.Enabled = true;
                ChkUnitAmount.Enabled = true;
            }
            // The IP interval and its date unit stay editable for any value except the string
            // "false".
            if (RadlIsExistIP.SelectedValue == "false")
            {
                TxtIPIntervalTime.Enabled = false;
                RadlDateUnits.Enabled = false;
            }
            else
            {
                TxtIPIntervalTime.Enabled = true;
                RadlDateUnits.Enabled = true;
            }
        }
        /// <summary>
        /// 加载数据。
        /// </summary>
        private void ModifySiteInfo()
        {
            PromotionConfig siteInfos = SiteConfig.PromotionConfig;

            TxtMinimumAmount.Text = siteInfos.MinimumAmount.ToString("0.00");
            TxtUnitAmount.Text = siteInfos.UnitAmount.ToString("0.00");
            // The radio lists are set from string fields, so each stored value must match one of
            // the list item values, such as "true".
            RadlPayType.SelectedValue = siteInfos.IsPayMonthly;
            TxtRegisterCommission.Text = siteInfos.RegisterCommission.ToString("0.00");
            RadlIsAdminApproval.SelectedValue = siteInfos.IsAdminApproval;
            RadlIsExistIP.SelectedValue = siteInfos.IsExistIP;
            TxtIPIntervalTime.Text = siteInfos.IPIntervalTime.ToString();
            RadlDateUnits.SelectedValue = siteInfos.DateUnits;
            ChkUnitAmount.Checked = siteInfos.IsEnabledUnitAmount;//是否启用会员推广基本单位金额
            if (siteInfos.IsPayMonthly == "true")
            {
                TxtMinimumAmount.Enabled = false;
                TxtUnitAmount.Enabled = false;
                ChkUnitAmount.Enabled = false;
            }
        }


        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            PromotionConfig config = SiteConfig.PromotionConfig;

            config.MinimumAmount = DataConverter.CDecimal(this.TxtMinimumAmount.Text);
            config.UnitAmount = DataConverter.CDecimal(this.TxtUnitAmount.Text);
            config.IsPayMonthly = RadlPayType.SelectedValue;
            config.IsEnabledUnitAmount = ChkUnitAmount.Checked;
            config.IsAdminApproval = RadlIsAdminApproval.SelectedValue;
            config.IsExistIP = RadlIsExistIP.SelectedValue;
            config.IPIntervalTime = DataConverter.CDouble(this.TxtIPIntervalTime.Text);
            config.RegisterCommission = DataConverter.CDecimal(this.TxtRegisterCommission.Text, 0.00m);
            config.DateUnits = RadlDateUnits.SelectedValue;
            // Only file-not-found and access-denied failures become messages here; any other
            // exception from UpdateConfig propagates out of the handler.
            try
            {
                SiteConfig.UpdateConfig(config);
                WriteSuccessMsg("推广参数配置成功！");

            }
            catch (System.IO.FileNotFoundException)
            {
                WriteErrMsg("<li>文件未找到！</li>");

            }
            catch (UnauthorizedAccessException)
            {

                WriteErrMsg("<li>" + "检查您的服务器是否给配置文件或文件夹写入权限。" + "</li>");

            }

        }

    }
}
