/*
 * Lets an admin view and edit the shop settings held in SiteConfig.ShopConfig. On the first
 * request, Page_Load attaches client script to the two partial-payment radio buttons and calls
 * ModifyConfig, which copies each setting into its control and shows each thumbnail-size table
 * only when its thumbnail option is on. The five SelectedIndexChanged handlers show or hide those
 * same tables on postback when the admin changes an option. BtnSubmit_Click reads the controls
 * back onto the ShopConfig object and passes it to SiteConfig.Update, then shows a success or
 * error message. ModifyConfig and BtnSubmit_Click must stay in step, because a setting handled by
 * only one of them is either never shown or never saved.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Model;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ShopConfigUI : AdminPage
    {
        #region 页面加载
        /// <summary>
        /// Initialisation runs only on the first load. On postbacks ModifyConfig is skipped, so
        /// stored values do not overwrite what the admin has just entered or toggled.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The "0" button hides and the "1" button shows the element that the script calls
                // partAgeTR. This happens in the browser with no postback, so the age field
                // appears as soon as partial payment is chosen.
                RadlEnablePartPay0.Attributes.Add("onclick", "javascript:partAgeTR.style.display='none';");
                RadlEnablePartPay1.Attributes.Add("onclick", "javascript:partAgeTR.style.display='';");
                ModifyConfig();
            }
        }
        #endregion

        #region "BtnSubmit按钮 提交"
        /// <summary>
        /// Writes each control's value onto the ShopConfig returned by SiteConfig.ShopConfig and
        /// saves it with SiteConfig.Update. A setting whose control is not read here keeps the
        /// value it already had on that object.
        /// </summary>
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            // Page.IsValid is false when any of the page's validators rejected its input. In that
            // case nothing is written or saved and the page re-renders with the validator
            // messages. The Convert.ToInt32 calls below sit outside the try block, so they depend
            // on that check having rejected text that is not an integer.
            if (Page.IsValid)
            {
                new SiteConfig();
                ShopConfig objConfig = SiteConfig.ShopConfig;
                objConfig.EnableGuestBuy = DataConverter.CBoolean(RadlEnableGuestBuy.SelectedValue);
                // PartPayAge is read only when partial payment is on. When it is off, the age box
                // is ignored and the stored age stays as it was.
                if (RadlEnablePartPay1.Checked)
                {
                    objConfig.EnablePartPay = true;
                    objConfig.PartPayAge = Convert.ToInt32(txtAge.Text.Trim());
                }
                else
                {
                    objConfig.EnablePartPay = false;
                }
                objConfig.OrderProductNumber = Convert.ToInt32(txtOrderProductNumber.Text.Trim());
                // The tax-rate type comes from the TaxRateTypeSet control's enum value stored as
                // an int. ModifyConfig casts that int back to TaxRateType when loading.
                objConfig.TaxRateType = (int)TaxRateTypeSet.TaxRate;
                // The tax-rate text is converted to double by DataConverter and then narrowed to
                // single precision. It is not trimmed first, unlike the prefixes and post code.
                objConfig.TaxRate = Convert.ToSingle(DataConverter.CDouble(TxtTaxRate.Text));
                objConfig.PrefixOrderFormNum = TxtPrefixOrderFormNum.Text.Trim();
                objConfig.PrefixPaymentNum = TxtPrefixPaymentNum.Text.Trim();
                objConfig.Country = Region1.Country;
                objConfig.Province = Region1.Province;
                objConfig.City = Region1.City;
                objConfig.PostCode = TxtPostCode.Text.Trim();
                // Both shopping URLs are stored exactly as typed, with no Trim.
                objConfig.AgainBuyUrl = TxtAgainBuy.Text;
                objConfig.ContinueBuy = TxtContinueBuy.Text;
                objConfig.MoneyPresentPoint = DataConverter.CDecimal(TxtMoneyPresentPoint.Text);
                objConfig.EnableCoupon = DataConverter.CBoolean(RadlEnableCoupon.SelectedValue);
                objConfig.IsThumb = DataConverter.CBoolean(RadlThumb.SelectedValue);
                objConfig.IsWatermark = DataConverter.CBoolean(RadlWatermark.SelectedValue);
                objConfig.IsSetFunctionary = DataConverter.CBoolean(RadlSetFunctionary.SelectedValue);
                objConfig.IsGwcShowProducdtThumb = DataConverter.CBoolean(RadGwcProducdtThumb.SelectedValue);
                objConfig.IsPayPassword = DataConverter.CBoolean(RadPayPassword.SelectedValue);
                objConfig.IsShowGwcProductType = DataConverter.CBoolean(RadGwcProductType.SelectedValue);
                objConfig.IsShowGwcSaleType = DataConverter.CBoolean(RadGwcSaleType.SelectedValue);
                objConfig.IsShowGwcMarkPrice = DataConverter.CBoolean(RadGwcMarkPrice.SelectedValue);
                objConfig.IsShowPaymentProductType = DataConverter.CBoolean(RadPaymentProductType.SelectedValue);
                objConfig.IsShowPaymentSaleType = DataConverter.CBoolean(RadPaymentSaleType.SelectedValue);
                objConfig.IsShowPaymentMarkPrice = DataConverter.CBoolean(RadPaymentMarkPrice.SelectedValue);
                objConfig.IsShowPreviewProductType = DataConverter.CBoolean(RadPreviewProductType.SelectedValue);
                objConfig.IsShowPreviewSaleType = DataConverter.CBoolean(RadPreviewSaleType.SelectedValue);
                objConfig.IsShowPreviewMarkPrice = DataConverter.CBoolean(RadPreviewMarkPrice.SelectedValue); 
                // Each thumbnail size pair is read only when its show option is on. For example,
                // with IsGwcShowProducdtThumb false, the values in txtGwcProductThumbWidth and
                // txtGwcProductThumbHeight are ignored and the stored sizes are kept.
                if (objConfig.IsGwcShowProducdtThumb)
                {
                    objConfig.GwcThumbsWidth = DataConverter.CLng(txtGwcProductThumbWidth.Text);
                    objConfig.GwcThumbsHeight = DataConverter.CLng(txtGwcProductThumbHeight.Text);
                }
                objConfig.IsOrderProductListShowThumb = DataConverter.CBoolean(RadShowOrderProductListThumb.SelectedValue);
                if (objConfig.IsOrderProductListShowThumb)
                {
                    objConfig.OrderProductListThumbsWidth = DataConverter.CLng(txtOrderProductListThumbWidth.Text);
                    objConfig.OrderProductListThumbsHeight = DataConverter.CLng(txtOrderProductListThumbHeight.Text);
                }
                objConfig.IsProductListThumb = DataConverter.CBoolean(RadShowProducdtListThumb.SelectedValue);
                if (objConfig.IsProductListThumb)
                {
                    objConfig.ProductListThumbsWidth = DataConverter.CLng(txtProductListThumbWidth.Text);
                    objConfig.ProductListThumbsHeight = DataConverter.CLng(txtProductListThumbHeight.Text); 
                }
                objConfig.IsPaymentShowProducdtThumb = DataConverter.CBoolean(RadPaymentProductThumb.SelectedValue);
                if (objConfig.IsPaymentShowProducdtThumb)
                {
                    objConfig.PaymentThumbsHeight = DataConverter.CLng(txtPaymentProductThumbHeight.Text);
                    objConfig.PaymentThumbsWidth = DataConverter.CLng(txtPaymentProductThumbWidth.Text);
                }

                objConfig.IsPreviewShowProducdtThumb = DataConverter.CBoolean(RadPreviewProductThumb.SelectedValue);
                if (objConfig.IsPreviewShowProducdtThumb)
                {
                    objConfig.PreviewThumbsHeight = DataConverter.CLng(txtPreviewProductThumbHeight.Text);
                    objConfig.PreviewThumbsWidth = DataConverter.CLng(txtPreviewProductThumbWidth.Text);
                }
                // These four checkboxes map one-to-one onto boolean settings and are saved
                // whatever their state.
                objConfig.ShoppingCartSendPresent = chkShoppingCartSendPresent.Checked;  
                objConfig.CardOnlinePayMessage = chkCardOnlinePayMessage.Checked;
                objConfig.CardOnlinePayMobilePhone = chkCardOnlinePayMobilePhone.Checked;
                objConfig.CardOnlinePayMail = chkCardOnlinePayMail.Checked;
                // Only SecurityException and UnauthorizedAccessException are turned into an error
                // message through WriteErrMsg. Any other exception from Update propagates. On
                // success, the message links back to ShopConfig.aspx.
                try
                {

                    SiteConfig.Update(objConfig);
                    WriteSuccessMsg("商店参数配置成功!", "ShopConfig.aspx");
                }
                catch (System.Security.SecurityException ex)
                {
                    WriteErrMsg(ex.Message);
                }
                catch (System.UnauthorizedAccessException ex)
                {
                    WriteErrMsg(ex.Message);
                }
            }
        }
        #endregion

        #region 读取配置数据
        /// <summary>
        /// Copies every stored setting into its control and then sets the visibility of the five
        /// thumbnail-size tables. It is called only on the first load, from Page_Load.
        /// </summary>
        private void ModifyConfig()
        {
            ShopConfig objConfig = SiteConfig.ShopConfig;
            #region 初始化数据


            // Every yes/no RadioButtonList here assumes item 0 means true and item 1 means false.
            // BtnSubmit_Click reads them back through DataConverter.CBoolean(SelectedValue), so
            // the item values in the markup must follow the same order. For example,
            // EnableGuestBuy true selects Items[0].
            RadlEnableGuestBuy.Items[objConfig.EnableGuestBuy ? 0 : 1].Selected = true;

            // Both radio buttons are set explicitly because they are separate RadioButton
            // controls, not one list. When partial payment is off, txtAge keeps its markup
            // default.
            if (objConfig.EnablePartPay == true)
            {
                RadlEnablePartPay1.Checked = true;
                RadlEnablePartPay0.Checked = false;
                txtAge.Text = objConfig.PartPayAge.ToString();
            }
            else
            {
                RadlEnablePartPay1.Checked = false;
                RadlEnablePartPay0.Checked = true;
            }

            txtOrderProductNumber.Text = objConfig.OrderProductNumber.ToString();
            TxtTaxRate.Text = objConfig.TaxRate.ToString();
            TaxRateTypeSet.TaxRate = (TaxRateType)objConfig.TaxRateType;
            TxtPrefixOrderFormNum.Text = objConfig.PrefixOrderFormNum;
            TxtPrefixPaymentNum.Text = objConfig.PrefixPaymentNum;
            Region1.Country = objConfig.Country;
            Region1.Province = objConfig.Province;
            Region1.City = objConfig.City;
            Region1.Action = "Modify";
            TxtPostCode.Text = objConfig.PostCode;
            TxtAgainBuy.Text = objConfig.AgainBuyUrl;
            TxtContinueBuy.Text = objConfig.ContinueBuy;
            // The amount is formatted with two decimals, so 1.5 is shown as "1.50".
            TxtMoneyPresentPoint.Text = objConfig.MoneyPresentPoint.ToString("0.00");
            RadlEnableCoupon.Items[objConfig.EnableCoupon ? 0 : 1].Selected = true;
            RadlThumb.Items[objConfig.IsThumb ? 0 : 1].Selected = true;
            RadlWatermark.Items[objConfig.IsWatermark ? 0 : 1].Selected = true;
            RadlSetFunctionary.Items[objConfig.IsSetFunctionary ? 0 : 1].Selected = true;
            RadGwcProducdtThumb.Items[objConfig.IsGwcShowProducdtThumb ? 0 : 1].Selected = true;
            // Size boxes are filled even when their option is off. If the admin later switches the
            // option on, the table then appears with the stored sizes.
            txtGwcProductThumbWidth.Text = objConfig.GwcThumbsWidth.ToString() ;
            txtGwcProductThumbHeight.Text = objConfig.GwcThumbsHeight.ToString();
            RadPaymentProductThumb.Items[objConfig.IsPaymentShowProducdtThumb ? 0 : 1].Selected = true;
            txtPaymentProductThumbWidth.Text =objConfig.PaymentThumbsWidth .ToString();
            txtPaymentProductThumbHeight.Text =objConfig.PaymentThumbsHeight .ToString();
            RadPreviewProductThumb.Items[objConfig.IsPreviewShowProducdtThumb ? 0 : 1].Selected = true;
            txtPreviewProductThumbWidth.Text = objConfig.PreviewThumbsWidth.ToString();
            txtPreviewProductThumbHeight.Text = objConfig.PreviewThumbsHeight.ToString();
            RadShowOrderProductListThumb.Items[objConfig.IsOrderProductListShowThumb ? 0 : 1].Selected = true;
            txtOrderProductListThumbWidth.Text = objConfig.OrderProductListThumbsWidth.ToString();
            txtOrderProductListThumbHeight.Text = objConfig.OrderProductListThumbsHeight.ToString();
            RadShowProducdtListThumb.Items[objConfig.IsProductListThumb ? 0 : 1].Selected = true;
            txtProductListThumbWidth.Text = objConfig.ProductListThumbsWidth.ToString();
            txtProductListThumbHeight.Text = objConfig.ProductListThumbsHeight.ToString();

            RadPayPassword.Items[objConfig.IsPayPassword ? 0 : 1].Selected = true;
            RadGwcProductType.Items[objConfig.IsShowGwcProductType ? 0 : 1].Selected = true;
            RadGwcSaleType.Items[objConfig.IsShowGwcSaleType ? 0 : 1].Selected = true;
            RadGwcMarkPrice.Items[objConfig.IsShowGwcMarkPrice ? 0 : 1].Selected = true;
            RadPaymentProductType.Items[objConfig.IsShowPaymentProductType ? 0 : 1].Selected = true;
            RadPaymentSaleType.Items[objConfig.IsShowPaymentSaleType ? 0 : 1].Selected = true;
            RadPaymentMarkPrice.Items[objConfig.IsShowPaymentMarkPrice ? 0 : 1].Selected = true;
            RadPreviewProductType.Items[objConfig.IsShowPreviewProductType ? 0 : 1].Selected = true;
            RadPreviewSaleType.Items[objConfig.IsShowPreviewSaleType ? 0 : 1].Selected = true;
            RadPreviewMarkPrice.Items[objConfig.IsShowPreviewMarkPrice ? 0 : 1].Selected = true;

            chkShoppingCartSendPresent.Checked = objConfig.ShoppingCartSendPresent;
            chkCardOnlinePayMessage.Checked = objConfig.CardOnlinePayMessage;
            chkCardOnlinePayMobilePhone.Checked = objConfig.CardOnlinePayMobilePhone;
            chkCardOnlinePayMail.Checked = objConfig.CardOnlinePayMail;


            // Sets each table's starting visibility from the stored flag. The SelectedIndexChanged
            // handlers apply the same rule to later changes in the form.
            if (objConfig.IsGwcShowProducdtThumb==false)
                tblGwcProductThumbSize.Visible = false;
            else
                tblGwcProductThumbSize.Visible = true;

            if (objConfig.IsOrderProductListShowThumb == false)
                tblOrderProductListThumbSize.Visible = false;
            else
                tblOrderProductListThumbSize.Visible = true;

            if (objConfig.IsProductListThumb == false)
                tblProductListThumbSize.Visible = false;
            else
                tblProductListThumbSize.Visible = true;
            
            if (objConfig.IsPaymentShowProducdtThumb == false)
                tblPaymentProductThumbSize.Visible = false;
            else
                tblPaymentProductThumbSize.Visible = true;
            if (objConfig.IsPreviewShowProducdtThumb == false)
                tblPreviewProductThumbSize.Visible = false;
            else
                tblPreviewProductThumbSize.Visible = true;
            #endregion
        }
        #endregion
        /// <summary>
        /// Runs on the postback raised by a change to this list. It shows the size table only when
        /// the newly selected value converts to true. A hidden HtmlTable is not rendered at all.
        /// </summary>
        protected void RadGwcProducdtThumb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DataConverter.CBoolean(RadGwcProducdtThumb.SelectedValue))
            {
                tblGwcProductThumbSize.Visible = true;
            }
            else
                tblGwcProductThumbSize.Visible = false;
        }
        /// <summary>
        /// Same rule as the cart-thumbnail handler, applied to the payment-page thumbnail sizes.
        /// </summary>
        protected void RadPaymentProductThumb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DataConverter.CBoolean(RadPaymentProductThumb.SelectedValue))
            {
                tblPaymentProductThumbSize.Visible = true;
            }
            else
                tblPaymentProductThumbSize.Visible = false;
        }
        /// <summary>
        /// Same rule, applied to the preview-page thumbnail sizes.
        /// </summary>
        protected void RadPreviewProductThumb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DataConverter.CBoolean(RadPreviewProductThumb.SelectedValue))
            {
                tblPreviewProductThumbSize.Visible = true;
            }
            else
                tblPreviewProductThumbSize.Visible = false;
        }
        /// <summary>
        /// Same rule, applied to the order product list thumbnail sizes.
        /// </summary>
        protected void RadShowOrderProductListThumb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DataConverter.CBoolean(RadShowOrderProductListThumb.SelectedValue))
            {
                tblOrderProductListThumbSize.Visible = true;
            }
            else
                tblOrderProductListThumbSize.Visible = false;
        }
        /// <summary>
        /// Same rule, applied to the product list thumbnail sizes.
        /// </summary>
        protected void RadShowProducdtListThumb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DataConverter.CBoolean(RadShowProducdtListThumb.SelectedValue))
            {
                tblProductListThumbSize.Visible = true;
            }
            else
                tblProductListThumbSize.Visible = false;
        }
    }
}
