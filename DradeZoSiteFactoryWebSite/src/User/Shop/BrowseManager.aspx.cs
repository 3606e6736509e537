/*
 * Shows the products recorded in the ViewProductLog cookie and lets the member remove chosen ones
 * from that record or send them to the shopping cart. The cookie holds a URL-encoded,
 * comma-separated list of product ids, which Product.GetListByViewProductLog turns into the grid's
 * rows. The delete handler rebuilds that list without the selected ids, writes it to the response
 * cookie and redirects back to this page. The cart handler redirects to the configured cart page
 * with the selected ids in the query string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    /// <summary>
    /// BrowseManager 的摘要说明。
    /// </summary>
    public class BrowseManager : UserPage
	{
        protected Localize LocalizePageTitle;
        protected UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        protected DradeZo.Framework.Controls.ExtendedGridView GdvBrowseList;
        protected Localize Localize3;
        protected Button BtnBatchDelete;
        protected Button BtnAddShoppingCart;
        protected HiddenField HdnUserName;

        /// <summary>
        /// 页面载入
        /// </summary>
	    protected void Page_Load(object sender, EventArgs e)
	    {
	        if (!Page.IsPostBack)
	        {
	            Page.Title = GetGlobalDynamicPage("User_BrowseList_PageTitle");
	            HdnUserName.Value = PEContext.Current.User.UserName;

                // With no ViewProductLog cookie the grid is left unbound.
                if (Request.Cookies["ViewProductLog"] != null)
                {
                    GdvBrowseList.DataSource =
                        Product.GetListByViewProductLog(HttpUtility.UrlDecode(Request.Cookies["ViewProductLog"].Value));
                    GdvBrowseList.DataBind();
                }
	        }
	    }

        /// <summary>
        /// 行数据绑定
        /// </summary>
        protected void GdvBrowseList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            var config = SiteConfig.ShopConfig;
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var productInfo = (ProductInfo)e.Row.DataItem;
                var eImg = (ExtendedImage)e.Row.FindControl("extendedImage");
                var lblProductPrice = (Label)e.Row.FindControl("LblProductPrice");
                // A product with no thumbnail falls back to nopic.gif. Both paths are resolved
                // under the site's virtual path plus the upload directory, which is given a
                // trailing slash.
                if (string.IsNullOrEmpty(productInfo.ProductThumb))
                    eImg.Src = Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), "nopic.gif");
                else
                    eImg.Src = Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), productInfo.ProductThumb);
            
                // At most one dimension is set: the height when it is non-zero, otherwise the
                // width when that is non-zero. When both are zero, neither is set.
                if (config.ProductListThumbsHeight != 0)
                    eImg.ImageHeight = config.ProductListThumbsHeight;
                else if (config.ProductListThumbsWidth != 0)
                    eImg.ImageWidth = config.ProductListThumbsWidth;

                // This list shows PriceInfo.Price.
                lblProductPrice.Text = productInfo.PriceInfo.Price.ToString("N2");
            }


        }

        /// <summary>
        /// 批量删除按钮点击
        /// </summary>
        protected void BtnBatchDelete_Click(object sender, EventArgs e)
        {

            // SelectList holds the checked rows' ids joined by commas, as the Split below relies
            // on.
            StringBuilder selectList = GdvBrowseList.SelectList;
            if (selectList.Length == 0)
            {
                WriteErrMsg("<li>对不起，您没有选择任何商品！</li>", "");
                return;
            }

            var cookie = Request.Cookies["ViewProductLog"];
            cookie.Expires = DateTime.Now.AddMinutes(20);

            // Each selected id and each logged id is converted with DataConverter.CLng.
            var arrTempStr = GdvBrowseList.SelectList.ToString().Split(',');
            IList<int> selectedIdList = new List<int>();
            for (int i = 0; i < arrTempStr.Length; i++)
            {
                selectedIdList.Add(DataConverter.CLng(arrTempStr[i]));
            }
            var arr = Server.UrlDecode(cookie.Value).Split(',');
            // Unchanged copy of the logged ids, used only for matching.
            IList<int> idListOnBrowse = new List<int>();//浏览过的记录
            for (int i = 0; i < arr.Length; i++)
            {
                idListOnBrowse.Add(DataConverter.CLng(arr[i]));
            }

            // Second copy that loses each deleted id; its order stays as in the cookie.
            IList<int> browseResult = new List<int>();//浏览后剩余的记录
            for (int i = 0; i < arr.Length; i++)
            {
                browseResult.Add(DataConverter.CLng(arr[i]));
            }

            //移除Idlist中已删除的记录
            for (int i = 0; i < selectedIdList.Count; i++)
            {
                // For each selected id, the first equal logged id is removed from browseResult.
                // List.Remove drops only the first occurrence, so with the cookie "5,8,5" and 5
                // selected the result is "8,5".
                for (int j = 0; j < idListOnBrowse.Count; j++)
                {
                    if (selectedIdList[i] == idListOnBrowse[j])
                    {
                        browseResult.Remove(idListOnBrowse[j]);
                        break;
                    }
                }
            }
            // Joins the remaining ids with commas; if every id was removed, the value is an empty
            // string.
            string finalValue = string.Empty;
            foreach (int productId in browseResult)
            {
                if (string.IsNullOrEmpty(finalValue))
                    finalValue += productId.ToString();
                else
                    finalValue += "," + productId.ToString();
            }
            Response.Cookies["ViewProductLog"].Value = finalValue;
            if (Request.Cookies["ViewProductLog"] != null)
            {
                GdvBrowseList.DataSource =
                    Product.GetListByViewProductLog(HttpUtility.UrlDecode(Request.Cookies["ViewProductLog"].Value));
                GdvBrowseList.DataBind();
            }
            // The redirect reloads the page, so Page_Load binds the grid again from the cookie on
            // a fresh request.
            DynamicResponseRedirect("~/User/Shop/BrowseManager.aspx");
        }

        /// <summary>
        /// 添加到购物车按钮
        /// </summary>
        protected void BtnAddShoppingCart_Click(object sender, EventArgs e)
        {
            var selectList = GdvBrowseList.SelectList;
            var btn = sender as Button;
            // The error message is written only when nothing is selected and the sender's
            // CommandName differs from "BtnAddShoppingCart". The redirect passes the selection as
            // IDList with Action=batchadd.
            if (selectList.Length == 0 && btn.CommandName != "BtnAddShoppingCart")
            {
                WriteErrMsg("<li>对不起，您没有选择任何商品！</li>", "");
            }
            DynamicResponseRedirect("~/Shop/" + SiteConfig.ShopConfig.ShoppingCartPage + "?Action=batchadd&IDList=" + selectList);
        }
	}
}
