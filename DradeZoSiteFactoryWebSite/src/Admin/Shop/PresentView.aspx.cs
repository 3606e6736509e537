/*
 * Read-only detail page for one present or points product. Page_Load reads presentId and Type from
 * the query, where Type 1 switches the wording to points products. On the first request it loads
 * the record and copies its fields into labels, formatting prices as currency, enums through
 * EnumToHtml and the explanation through ParseLabelToVirtualPath. It then picks the image from the
 * picture or, failing that, the thumbnail. GetStocksProject is a public helper that delegates to
 * Product.GetStocksProjectName.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 查看礼品属性
    /// </summary>
    public class PresentView : AdminPage
    {
        /// <summary>
        /// 礼品类型名称
        /// </summary>
        protected string m_TypeName;

        /// <summary>
        /// 礼品类型：1、积分商品 其他、礼品
        /// </summary>
        protected int m_PresentType;

        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager SmgeProperties;
        protected Label LblPresentName;
        protected System.Web.UI.WebControls.Image ImgProductThumb;
        protected Label LblMarkPrice;
        protected Label LblPrice;
        protected Label LblNeedCredits;
        protected Label LblWeight;
        protected Label LblDownUrl;
        protected Label LblDownRemark;
        protected Label LblStocks;
        protected Label LblUnit;
        protected Label LblAlarmNum;
        protected Label LblPresentType;
        protected Label LblServiceNum;
        protected Label LblPresentIntro;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblPresentExplain;

        #region 页面加载事件
        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {        
            int presentId = RequestInt32("presentId");
            // Only Type 1 changes the name and page title; every other value, including a missing
            // one, reads as a gift.
            m_PresentType = RequestInt32("Type");
            m_TypeName = "礼品";
            if (m_PresentType == 1)
            {
                m_TypeName = "积分商品";
                Page.Title = "查看积分商品";
            }
            if (!IsPostBack)
            {
                // An id of 0 stops here with an error, using the type name chosen above.
                if (presentId == 0)
                {
                    WriteErrMsg("<li>没有找到对应ID的" + m_TypeName + "信息！</li>");
                    return;
                }
                var info = Bll.Shop.Present.GetPresentById(presentId);

                // An IsNull record leaves every label empty rather than showing an error.
                if (!info.IsNull)
                {
                    LblPresentName.Text = HttpUtility.HtmlEncode(info.PresentName);  
                    LblServiceNum.Text = info.ServiceTerm.ToString() + EnumToHtml(info.ServiceTermUnit); 
                    // The "c" format renders the price in the current culture's currency style.
                    LblMarkPrice.Text = info.PriceMarket.ToString("c");
                    LblPrice.Text = info.Price.ToString("c");
                    LblWeight.Text = info.Weight.ToString() + " Kg";
                    LblDownUrl.Text = info.DownloadUrl;
                    LblDownRemark.Text =info.Remark;
                    LblStocks.Text = info.Stocks.ToString();
                    LblUnit.Text = info.Unit;
                    LblAlarmNum.Text = info.AlarmNum.ToString();
                    LblPresentType.Text = EnumToHtml(info.ProductCharacter);
                    LblPresentIntro.Text = info.PresentIntro;
                    LblPresentExplain.Text = ParseLabelToVirtualPath(info.PresentExplain);
                    LblNeedCredits.Text = info.NeedCredits.ToString();

                    // The full picture is preferred over the thumbnail; both are resolved under
                    // the site's virtual path plus the upload directory with a trailing slash, and
                    // with neither the image URL is left unset.
                    if (!string.IsNullOrEmpty(info.PresentPic))
                    {
                        ImgProductThumb.ImageUrl =
                            Utility.ConvertAbsolutePath(
                                SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), info.PresentPic);
                    }
                    else if (!string.IsNullOrEmpty(info.PresentThumb))
                    {
                        ImgProductThumb.ImageUrl =
                            Utility.ConvertAbsolutePath(
                                SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), info.PresentThumb);
                    }
                }
            }
        }
        #endregion

        #region 帮助方法
        /// <summary>
        /// 查看库存预警方式
        /// </summary>
        /// <returns>返回库存预警方式</returns>
        public string GetStocksProject(StocksProject stocksProject)
        {
            // Maps a stock-warning enum value to its display name by delegating to
            // Product.GetStocksProjectName.
            return Product.GetStocksProjectName(stocksProject);
        }
        #endregion

    }
}
