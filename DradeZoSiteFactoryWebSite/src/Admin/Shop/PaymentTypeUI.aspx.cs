/*
 * Add-or-edit form for a payment method. Page_Load stores the mode, Add or Modify, in ViewState;
 * for Modify, FillData loads the record named by the TypeId query value and also keeps that id in
 * ViewState. BtnSave_Click rebuilds a PaymentTypeInfo from the form and those ViewState values,
 * then calls Add or Update. On success it returns to the list page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 代码：PaymentTypeUI
    /// 功能说明：付款方式增加修改界面
    /// </summary>
    public partial class PaymentTypeUI : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                string action = RequestString("Action", "Add");
                // The match is exact and case-sensitive; any other value, such as modify, is
                // stored as Add and leaves the default title.
                switch (action)
                {
                    case "Add":
                        ViewState["action"] = "Add";
                        break;
                    case "Modify":
                        ViewState["action"] = "Modify";
                        LblTitle.Text = "修改付款方式";
                        FillData();
                        break;
                    default:
                        ViewState["action"] = "Add";
                        break;
                }
            }
        }

        private void FillData()
        {
            // Keeping the id in ViewState lets BtnSave_Click know which record to update after the
            // postback; in add mode this key is never set.
            ViewState["typeId"] = RequestString("TypeId");
            PaymentTypeInfo payTypeInfo = new PaymentTypeInfo();
            payTypeInfo = DradeZo.SiteFactory.Bll.Shop.PaymentType.GetPaymentTypeById(Convert.ToInt32(ViewState["typeId"]));
            TxtTypeName.Text = payTypeInfo.TypeName;
            TxtIntro.Text = payTypeInfo.Intro;
            TxtDiscount.Text = Convert.ToString(payTypeInfo.Discount);
            ChkIsDefault.Checked = payTypeInfo.IsDefault;
            // The category is selected by its number as text, e.g. Category 2 selects the list
            // item whose value is "2".
            DropCategory.SelectedValue = payTypeInfo.Category.ToString();
        }

        /// <summary>
        /// 保存付款方式
        /// </summary>
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                PaymentTypeInfo payTypeInfo = new PaymentTypeInfo();
                // Add mode never sets ViewState typeId, so TypeId becomes 0 and no stored record
                // is loaded below.
                payTypeInfo.TypeId = ViewState["typeId"] == null ? 0 : Convert.ToInt32(ViewState["typeId"].ToString());
                payTypeInfo.TypeName = TxtTypeName.Text;
                payTypeInfo.Intro = TxtIntro.Text;
                // Discount is parsed as a single-precision number; the RangeValidator on the
                // discount box is part of the Page.IsValid test above.
                payTypeInfo.Discount = DataConverter.CSingle(TxtDiscount.Text);
                // A new method gets OrderId 0 and IsDisabled false; an edit keeps the stored
                // sort order and disabled flag.
                PaymentTypeInfo oldInfo = payTypeInfo.TypeId == 0 ? null : DradeZo.SiteFactory.Bll.Shop.PaymentType.GetPaymentTypeById(payTypeInfo.TypeId);
                payTypeInfo.OrderId = oldInfo == null ? 0 : oldInfo.OrderId;
                payTypeInfo.IsDefault = ChkIsDefault.Checked;
                payTypeInfo.IsDisabled = oldInfo == null ? false : oldInfo.IsDisabled;
                payTypeInfo.Category = DataConverter.CLng(DropCategory.SelectedValue);
                bool blnResult = false;
                // The mode comes from ViewState, which Page_Load only ever sets to Add or Modify
                // on first load.
                switch (ViewState["action"].ToString())
                {
                    case "Add":
                        blnResult = DradeZo.SiteFactory.Bll.Shop.PaymentType.Add(payTypeInfo);
                        break;
                    case "Modify":
                        blnResult = DradeZo.SiteFactory.Bll.Shop.PaymentType.Update(payTypeInfo);
                        break;
                    default:
                        blnResult = DradeZo.SiteFactory.Bll.Shop.PaymentType.Update(payTypeInfo);
                        break;
                }
                if (blnResult)
                {

                    // Success goes straight back to the list without a message; failure shows a
                    // generic error.
                    ResponseRedirect("PaymentTypeManage.aspx");
                }
                else
                {
                    WriteErrMsg("操作失败!!");
                }
            }
        }
    }
}
