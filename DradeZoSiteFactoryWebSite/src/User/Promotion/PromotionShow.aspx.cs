/*
 * Shows one promotion's product, its price and the commission the user earns, and builds a
 * personal promotion link the user can copy. The PromotionId query value selects the promotion,
 * whose ProductId selects the product shown. The link comes from the virtualUrl attribute of the
 * rewrite rule named RewritePromotion, with the product id and the current user id filled in. When
 * that yields nothing, it falls back to a Promotion.aspx query-string link.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

using DradeZo.Framework.UrlRewriter;
using DradeZo.Framework.UrlRewriter.Configuration;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.SiteFactory.Bll.Promotion;

namespace DradeZo.SiteFactory.WebSite.User.Promotion
{
    public partial class PromotionShow : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Page.Title = Resources.DynamicPageResources.User_Promotion_PromotionShow_Title;

            }

            // The copy button selects the client element named getCode, copies it with
            // execCommand('Copy'), then shows a confirmation.
            LitBtn.Text = "<input type='button' value='"+Resources.DynamicPageResources.User_Promotion_PromotionShow_12+"' onclick=\"getCode.select();document.execCommand('Copy');alert('"+Resources.DynamicPageResources.User_Promotion_PromotionShow_13+"')\" />";

            if (UserAccount.Exists(PEContext.Current.User.UserName) == false)
            { WriteErrMsg(Resources.DynamicPageResources.User_Promotion_ListItem1, "Account.aspx"); }

            // The account check and the promotion lookup run on every request, postbacks included.
            int PromotionId = RequestInt32("PromotionId");
            PromotionInfo Model = DradeZo.SiteFactory.Bll.Promotion.Promotion.GetPromotionInfoById(PromotionId);
            if (Model.IsNull == false)
            {
                ProductInfo ModelProduct = Product.GetProductById(Model.ProductId);
                if (ModelProduct.IsNull)
                {
                    WriteErrMsg("<li>" + Resources.DynamicPageResources.User_Promotion_PromotionShow_1 + "</li>");
                }
                // Same thumbnail rules as the product list: nopic.gif when the product has no
                // thumbnail, and a configured height takes precedence over width.
                ShopConfig ShopConfig = SiteConfig.ShopConfig;
                if (ShopConfig.IsProductListThumb)
                {
                    if (string.IsNullOrEmpty(ModelProduct.ProductThumb))
                    {
                        extendedImage.Src = Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), "nopic.gif");
                    }
                    else
                    {
                        extendedImage.Src = Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir),
                                                             ModelProduct.ProductThumb);
                    }
                    if (ShopConfig.ProductListThumbsHeight != 0)
                    {
                        extendedImage.ImageHeight = ShopConfig.ProductListThumbsHeight;
                    }
                    else if (ShopConfig.ProductListThumbsWidth != 0)
                    {
                        extendedImage.ImageWidth = ShopConfig.ProductListThumbsWidth;
                    }

                }
                LitTitle.Text = ModelProduct.ProductName;
                // The product detail link opens Item/{ProductId}.aspx under BasePath in a new
                // window.
                LitShowProduct.Text = "  [ <a href='" + BasePath + "Item/" + ModelProduct.ProductId + ".aspx' target='_blank'>"+Resources.DynamicPageResources.User_Promotion_PromotionShow_2+"</a> ] ";

                StringBuilder SbShow = new StringBuilder();
                SbShow.Append(Resources.DynamicPageResources.User_Promotion_PromotionShow_3+ "<span style='color:red'>" + ModelProduct.PriceInfo.Price.ToString("0.00") + "</span>"+Resources.DynamicPageResources.User_Promotion_PromotionProduct_29);
                SbShow.Append("&nbsp;&nbsp;");
                // For CommissionType 0 the rate is a percentage of the product price and the
                // amount is worked out here: price 200 at rate 5 gives 200 × 5 / 100 = 10.00.
                // Other types show Rate itself as the commission amount.
                if (Model.CommissionType == 0)
                {
                    SbShow.Append(Resources.DynamicPageResources.User_Promotion_PromotionShow_4 + "<span style='color:red'>" + Model.Rate.ToString("0.00") + "</span>%");
                    SbShow.Append("&nbsp;&nbsp;");
                    SbShow.Append(Resources.DynamicPageResources.User_Promotion_PromotionShow_5 + "<span style='color:red'>" + (ModelProduct.PriceInfo.Price * Model.Rate / 100).ToString("0.00") + "</span>"+Resources.DynamicPageResources.User_Promotion_PromotionProduct_29);
                }
                else
                {
                    SbShow.Append(Resources.DynamicPageResources.User_Promotion_PromotionShow_5 + "<span style='color:red'>" + Model.Rate.ToString("0.00") + "</span>"+Resources.DynamicPageResources.User_Promotion_PromotionProduct_29);
                }
                SbShow.Append("&nbsp;&nbsp;");
                LitShowInfo.Text = SbShow.ToString();

               
            }
            else
            {
                WriteErrMsg("<li>"+Resources.DynamicPageResources.User_Promotion_PromotionShow_7+"</li>");
            }

             string formatUrl = "";
            // When several rewrite rules share the name, the last match wins; with no match,
            // formatUrl stays empty.
            foreach (RewriteSettings rewrite in UrlRewriting.Configuration.Rewrites)
            {
                if (rewrite.Name == "RewritePromotion")
                {
                    formatUrl = rewrite.GetAttribute("virtualUrl", "");
                }
            }
            // The pattern is split on the literal text (\d+), with empty pieces dropped. The
            // product id is appended after the first piece and the user id after the second. For
            // ~/Promo/(\d+)-(\d+).aspx, product 12 and user 5, the pieces ~/Promo/, - and .aspx
            // give ~/Promo/12-5.aspx.
            string[] msg = formatUrl.Split(new string[] { @"(\d+)" }, StringSplitOptions.RemoveEmptyEntries);
            string sLink = "";
            for (int i = 0; i < msg.Length; i++)
            {
                sLink += msg[i];
                if (i == 0)
                {
                    sLink += Model.ProductId.ToString();
                }
                else if(i==1)
                {
                    sLink += PEContext.Current.User.UserId.ToString();
                }
            }
            // An empty result falls back to Promotion.aspx with id and userId query values.
            // Otherwise everything up to and including the first slash is cut, so
            // ~/Promo/12-5.aspx becomes Promo/12-5.aspx, and FullBasePath is put in front.
            if (string.IsNullOrEmpty(sLink))
            { sLink = FullBasePath + "Promotion.aspx?id=" + Model.ProductId.ToString() + "&userId=" + PEContext.Current.User.UserId; } else { sLink = sLink.Substring(sLink.IndexOf('/') + 1); sLink = FullBasePath + sLink; }

            LitGetCode.Text = sLink;
        }


     }
}
