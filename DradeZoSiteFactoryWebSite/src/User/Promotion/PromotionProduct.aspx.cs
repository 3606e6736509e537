/*
 * Fills each row of the promotable-products grid: model icon, node name, product link, commission
 * type and rate, sale price with a tooltip of the other price levels, and an optional thumbnail.
 * Page_Load sets the title once, and on every request it resets the keyword box text and writes a
 * client-side search button that calls OpenMainRight. Everything else happens in
 * EgvPromotion_RowDataBound, one data row at a time. It reads columns from the bound DataRowView
 * and the shop settings from SiteConfig.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.SiteFactory.Bll.Promotion;

namespace DradeZo.SiteFactory.WebSite.User.Promotion
{
    public partial class PromotionProduct : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Page.Title = Resources.DynamicPageResources.User_Promotion_PromotionProduct_Title;
            }
            // These two assignments run on postbacks too, so whatever was typed into TxtKeyWord is
            // replaced by the resource text on each request.
            TxtKeyWord.Value = Resources.DynamicPageResources.User_Promotion_PromotionProduct_27;
            // The search button is plain HTML with no server event; it runs OpenMainRight on the
            // client, and that function's return value decides whether the click proceeds.
            LitBtnSearch.Text = "<input id='BtnSearch' type='button' class='inputbutton' value='" + Resources.DynamicPageResources.User_Promotion_PromotionProduct_Search + "' onclick=\"return OpenMainRight()\" />";
            // Here the account check comes after the title and controls are set up, not before
            // them.
            if (UserAccount.Exists(PEContext.Current.User.UserName) == false)
            { WriteErrMsg(Resources.DynamicPageResources.User_Promotion_ListItem1, "Account.aspx"); }
        }

        protected void EgvPromotion_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ShopConfig ShopConfig = SiteConfig.ShopConfig;
                DataRowView row = (DataRowView)e.Row.DataItem;
                ExtendedLabel LblNodeName = ((ExtendedLabel)e.Row.FindControl("LblNodeName"));
                HyperLink LnkProductName = e.Row.FindControl("LnkProductName") as HyperLink;
                Label LblPrice = e.Row.FindControl("LblProductPrice") as Label;
                Label LblCommissionType = e.Row.FindControl("LblCommissionType") as Label;
                Label LblRate = e.Row.FindControl("LblRate") as Label;
                ExtendedLiteral LblPromotionCode = e.Row.FindControl("LblPromotionCode") as ExtendedLiteral;
                ExtendedImage TumbImg;
                LinkImage LinkImageModel = e.Row.FindControl("LinkImageModel") as LinkImage;
                // The icon comes from the cached model for the row's ModelId; an empty icon falls
                // back to Product.gif.
                string ModelIcon = ModelManager.GetCacheModelById(DataConverter.CLng(row["ModelId"].ToString())).ItemIcon;
                if (string.IsNullOrEmpty(ModelIcon))
                {
                    ModelIcon = "Product.gif";
                }
                LinkImageModel.Icon = ModelIcon;
                // Any non-zero LinkType makes the icon a link.
                LinkImageModel.IsShowLink = DataConverter.CLng(row["LinkType"].ToString()) != 0;
                LblNodeName.BeginTag = "[";
                LblNodeName.Text = row["NodeName"].ToString();
                LblNodeName.EndTag = "]";
                LnkProductName.Text = row["ProductName"].ToString();
                // Both the product name link and the button below open PromotionShow.aspx with the
                // row's ID as PromotionId, which that page reads to build the promotion link.
                LnkProductName.NavigateUrl = "PromotionShow.aspx?PromotionId=" + row["ID"].ToString();
                LnkProductName.ToolTip = row["ProductName"].ToString();
                LblPromotionCode.Text = "<input type='button' value=' " + Resources.DynamicPageResources.User_Promotion_PromotionProduct_1 + " ' onclick=\"location.href='PromotionShow.aspx?PromotionId=" + row["ID"].ToString() + "'\">";


                // CommissionType 0 means Rate is a percentage and is shown with a % sign, so 5
                // gives 5.00%. Any other type shows Rate as a plain amount, so 5 gives 5.00.
                decimal dePrice = DataConverter.CDecimal(row["Rate"].ToString());
                if (DataConverter.CLng(row["CommissionType"].ToString()) == 0)
                {
                    LblCommissionType.Text = Resources.DynamicPageResources.User_Promotion_PromotionProduct_2;
                    LblRate.Text = dePrice.ToString("0.00") + "%";
                }
                else
                {
                    LblCommissionType.Text = Resources.DynamicPageResources.User_Promotion_PromotionProduct_3;
                    LblRate.Text = dePrice.ToString("0.00");
                }


                float FPriceMember = DataConverter.CSingle(row["Price_Member"]);
                float FPrice = DataConverter.CSingle(row["Price"]); ;
                float FPriceAgent = DataConverter.CSingle(row["Price_Agent"]);
                string toolTip = Resources.DynamicPageResources.User_Promotion_PromotionProduct_4 + row["Price_Market"].ToString();
                toolTip += Resources.DynamicPageResources.User_Promotion_PromotionProduct_5 + FPrice.ToString("0.00");
                // Member and agent prices are compared after formatting to two decimals. The
                // strings -1.00 and 0.00 each pick their own resource text, and any other value is
                // appended as a number. The market price goes into the tooltip unformatted.
                switch (FPriceMember.ToString("0.00"))
                {
                    case "-1.00":
                        toolTip += Resources.DynamicPageResources.User_Promotion_PromotionProduct_6;
                        break;
                    case "0.00":
                        toolTip += Resources.DynamicPageResources.User_Promotion_PromotionProduct_7;
                        break;
                    default:
                        toolTip += Resources.DynamicPageResources.User_Promotion_PromotionProduct_8 + FPriceMember.ToString("0.00");
                        break;
                }
                switch (FPriceAgent.ToString("0.00"))
                {
                    case "-1.00":
                        toolTip += Resources.DynamicPageResources.User_Promotion_PromotionProduct_9;
                        break;
                    case "0.00":
                        toolTip += Resources.DynamicPageResources.User_Promotion_PromotionProduct_10;
                        break;
                    default:
                        toolTip += Resources.DynamicPageResources.User_Promotion_PromotionProduct_11 + FPriceAgent.ToString("0.00");
                        break;
                }
                LblPrice.ToolTip = toolTip;

                // The label shows only the regular price; the member and agent levels appear only
                // in the tooltip.
                LblPrice.Text = FPrice.ToString("0.00");

                TumbImg = (ExtendedImage)e.Row.FindControl("extendedImage");
                // Thumbnails are set only when the shop shows list thumbnails; otherwise the image
                // control is left as the markup declares it.
                if (ShopConfig.IsProductListThumb)
                {
                    // An empty ProductThumb uses nopic.gif. Both paths are made absolute from the
                    // site virtual path plus the upload directory with a trailing slash.
                    if (string.IsNullOrEmpty(row["ProductThumb"].ToString()))
                    {
                        TumbImg.Src = Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), "nopic.gif");
                    }
                    else
                    {
                        TumbImg.Src = Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir),
                                                             row["ProductThumb"].ToString());
                    }
                    // Height wins over width: when a height is configured only the height is set,
                    // and width is used only when height is 0. With both at 0, neither is set.
                    if (ShopConfig.ProductListThumbsHeight != 0)
                    {
                        TumbImg.ImageHeight = ShopConfig.ProductListThumbsHeight;
                    }
                    else if (ShopConfig.ProductListThumbsWidth != 0)
                    {
                        TumbImg.ImageWidth = ShopConfig.ProductListThumbsWidth;
                    }

                }

            }
        }
    }
}
