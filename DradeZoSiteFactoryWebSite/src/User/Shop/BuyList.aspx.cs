/*
 * Lists products linked to the current member through OdsProductList. The grid is bound on the
 * first request after the user name has been stored in HdnUserName. Each data row gets a
 * thumbnail, sized by the shop settings, and shows the product's market price.
 */
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    /// <summary>
    /// BuyList 的摘要说明。
    /// </summary>
    public class BuyList : UserPage
	{
        protected Localize LocalizePageTitle;
        protected UserNavigation UserCenterNavigation;
        protected UserAccordionNavigation UserAccordionNavigation;
        protected HtmlForm form1;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected DradeZo.Framework.Controls.ExtendedGridView GdvProductList;
        protected ObjectDataSource OdsProductList;
        protected HiddenField HdnUserName;

	    protected void Page_Load(object sender, EventArgs e)
	    {
	        if (!Page.IsPostBack)
	        {
	            Page.Title = GetGlobalDynamicPage("User_BuyList_PageTitle");
                HdnUserName.Value = PEContext.Current.User.UserName;
                // The grid is bound explicitly, and only on the first request.
                GdvProductList.DataBind();
	        }
	    }

        /// <summary>
        /// 行数据绑定
        /// </summary>
        protected void GdvProductList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            var config = SiteConfig.ShopConfig;
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var productInfo = (ProductInfo)e.Row.DataItem;
                var eImg = (ExtendedImage)e.Row.FindControl("extendedImage");
                var lblProductPrice = (Label)e.Row.FindControl("LblProductPrice");
                // A product with no thumbnail shows nopic.gif from the upload directory under the
                // site's virtual path.
                if (string.IsNullOrEmpty(productInfo.ProductThumb))
                    eImg.Src = Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), "nopic.gif");
                else
                    eImg.Src = Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), productInfo.ProductThumb);
            
                // Height takes precedence over width; only one dimension is set, and neither is
                // set when both settings are zero.
                if (config.ProductListThumbsHeight != 0)
                    eImg.ImageHeight = config.ProductListThumbsHeight;
                else if (config.ProductListThumbsWidth != 0)
                    eImg.ImageWidth = config.ProductListThumbsWidth;

                // This list shows PriceMarket.
                lblProductPrice.Text = productInfo.PriceMarket.ToString("N2");
            }
        }
	}
}
