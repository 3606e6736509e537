using System;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.Shop
{
    /// <summary>
    /// 商品的促销方式：0 不促销，1 买满 MinNumber 送 PresentNumber 件同样的商品，2 买满送促销商品 PresentId，
    /// 3 买就送同样的商品，4 买就送促销商品
    /// </summary>
    public class SalePromotion : BaseUserControl
    {
        protected RadioButtonList RadlSalePromotionType;
        protected TextBox TxtMinNumber;
        protected TextBox TxtPresentNumber;
        protected DropDownList DropPresent;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack && DropPresent.Items.Count == 1)
            {
                BindPresent();
            }
        }

        private void BindPresent()
        {
            DropPresent.DataSource = DradeZo.SiteFactory.Bll.Shop.Present.GetPresentList();
            DropPresent.DataBind();
        }

        /// <summary>
        /// 促销方式
        /// </summary>
        public int SalePromotionType
        {
            get { return DataConverter.CLng(RadlSalePromotionType.SelectedValue); }
        }

        /// <summary>
        /// 参加促销的最低购买数量
        /// </summary>
        public int MinNumber
        {
            get { return DataConverter.CLng(TxtMinNumber.Text); }
        }

        /// <summary>
        /// 赠送的数量
        /// </summary>
        public int PresentNumber
        {
            get { return DataConverter.CLng(TxtPresentNumber.Text); }
        }

        /// <summary>
        /// 赠送的促销商品ID
        /// </summary>
        public string PresentId
        {
            get { return DropPresent.SelectedValue; }
        }

        /// <summary>
        /// 显示商品的促销方式
        /// </summary>
        public void SetPresent(ProductInfo productInfo)
        {
            if (DropPresent.Items.Count == 1)
            {
                BindPresent();
            }
            RadlSalePromotionType.SelectedValue = productInfo.SalePromotionType.ToString();
            TxtMinNumber.Text = productInfo.MinNumber.ToString();
            TxtPresentNumber.Text = productInfo.PresentNumber.ToString();
            if (DropPresent.Items.FindByValue(productInfo.PresentId.ToString()) != null)
            {
                DropPresent.SelectedValue = productInfo.PresentId.ToString();
            }
        }
    }
}
