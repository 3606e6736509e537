/*
 * Renders a read-only admin view of one shop product, chosen by the GeneralID query value, and
 * handles the actions run from that view. On the first request, Page_Load loads the content row
 * into ViewState and checks node permissions. InitPage then fills the labels, the custom-field
 * repeater, the price panels, the child-product grid and the related-item list. On postbacks only
 * m_GeneralId is re-read from the query, so the button handlers depend on the row and the NodeID
 * kept in ViewState. The status value written by the delete button decides which buttons appear:
 * either edit and flag buttons, or restore and clear buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Bll.Work;

using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.UserManage;

using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.ModelControls;

using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// Most of these controls are declared for the markup and filled once, on the first request.
    /// The button click handlers below redirect through WriteSuccessMsg or WriteErrMsg instead of
    /// re-rendering the data.
    /// </summary>
    public class ProductView : AdminPage
    {
        /// <summary>
        /// Child product rows, one per property combination; set only in InitProduct, so it is null
        /// on postbacks and the grid binder then hides the grid.
        /// </summary>
        private IList<ProductDataInfo> m_ProductDataInfoList;
        /// <summary>
        /// The loaded product, set by InitProduct; EgdvChildProducts_RowDataBound reads its price
        /// modes and skips its per-row work when this is null.
        /// </summary>
        private ProductInfo m_ProductInfo;
        /// <summary>
        /// Read from the GeneralID query value on every request, including postbacks, so the click
        /// handlers can use it without ViewState.
        /// </summary>
        private int m_GeneralId;

        protected ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager SmgeProperties;
        protected ExtendedLabel LblNodeNavigation;
        protected System.Web.UI.WebControls.Image ImgProductThumb;
        protected HtmlGenericControl DivNode;
        protected HtmlGenericControl DivSpecial;
        protected Label LblProductNum;
        protected Label LblBarCode;
        protected Label LblProductName;
        protected Label LblKeyword;
        protected Label LblUnit;
        protected Label LblProductCharacter;
        protected Label LblPropertySetting;
        protected Label LblProductType;
        protected Label LblStocks;
        protected Label LblStocksProject;
        protected Label LblWeight;
        protected Label LblAlarmNum;
        protected Label LblBuyTimes;
        protected Label LblLimitNum;
        protected Label LblTaxRateType;
        protected Label LblTaxRate;
        protected Label LblEnableSale;
        protected Label LblEnableBuyWhenOutofstock;
        protected Label LblProducerName;
        protected Label LblTrademarkName;
        protected Label LblServiceTerm;
        protected Label LblServiceTermUnit;
        protected ShowPointName ShowPointName1;
        protected Label LblPresentPoint;
        protected Label LblPresentMoney;
        protected Label LblPresentExp;
        protected Label LblEliteLevel;
        protected Label LblPriority;
        protected Label LblHits;
        protected Label LblDayHits;
        protected Label LblWeekHits;
        protected Label LblMonthHits;
        protected Label LblUpdateTime;
        protected Label LblTemplate;
        protected Label LblStars;
        protected Label LblMinimum;
        protected PlaceHolder PlhDownloadUrl;
        protected Label LblDownloadUrl;
        protected Label LblRemark;
        protected ExtendedLabel LblSalePromotionType;
        protected Label LblProductIntro;
        protected ExtendedLabel LblProductExplain;
        protected Label LblPrice_Market;
        protected Label LblPrice;
        protected Label LblPrice_Member;
        protected Panel PnlMember;
        protected Repeater RptGroupPrice;
        protected Label LblPrice_Agent;
        protected Panel PnlAgent;
        protected Repeater RptAgentGroupPrice;
        protected Label LblWholesale;
        protected Panel PnlWholesale;
        protected Label LblNumberWholesale1;
        protected Label LblPriceWholesale1;
        protected Label LblNumberWholesale2;
        protected Label LblPriceWholesale2;
        protected Label LblNumberWholesale3;
        protected Label LblPriceWholesale3;
        protected Label LblEnableSingleSell;
        protected Repeater RptProduct;
        protected ExtendedGridView EgvChildProducts;
        protected Repeater RptCorrelativeItem;
        protected ExtendedNodeButton EBtnModify;
        protected ExtendedNodeButton EBtnDelete;
        protected ExtendedNodeButton EBtnClear;
        protected ExtendedNodeButton EbtnBack;
        protected ExtendedNodeButton BtnStartSale;
        protected ExtendedNodeButton BtnStopSale;
        protected ExtendedNodeButton BtnSetHot;
        protected ExtendedNodeButton BtnStopHot;
        protected ExtendedNodeButton BtnSetBest;
        protected ExtendedNodeButton BtnStopBest;
        protected ExtendedNodeButton BtnSetNew;
        protected ExtendedNodeButton BtnStopNew;
        protected HyperLink LnkGetPrevInfo;
        protected HyperLink LnkGetNextInfo;
        protected DradeZo.SiteFactory.WebSite.Controls.CommentManage CommentManage;


        /// <summary>
        /// 表格的一行数据
        /// </summary>
        protected DataTable ContentDataTableProduct
        {
            get
            {
                // Kept in ViewState so postback handlers can still read Rows[0] (NodeId, ModelID,
                // LinkType, ItemID) after the first render; every reader assumes at least one row.
                return (DataTable)ViewState["ContentDataTableProduct"];
            }
            set
            {
                ViewState["ContentDataTableProduct"] = value;
            }
        }

    
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or unparsable GeneralID reaches the zero check below.
            m_GeneralId = RequestInt32("GeneralID");
            int nodeId = 0;
            // All loading and binding happens only on the first request; a postback only runs the
            // click handler that raised it.
            if (!Page.IsPostBack)
            {
                if (m_GeneralId == 0)
                {
                    this.WriteErrMsg("<li>没有找到对应ID的商品信息！</li>");
                }
                else
                {
                    // This first load provides NodeId and ModelID for the permission check and
                    // InitContent; InitProduct later replaces the table with the product's own
                    // Fields table.
                    ContentDataTableProduct = ContentManage.GetContentDataById(m_GeneralId);
                    if (ContentDataTableProduct == null || ContentDataTableProduct.Rows.Count == 0)
                    {
                        WriteErrMsg("<li>指定商品不存在！</li>");
                    }
                    // NodeId must be read before InitPage, because the node permission check needs
                    // it.
                    nodeId = DataConverter.CLng(ContentDataTableProduct.Rows[0]["NodeId"]);
                    // Super administrators skip the node check; everyone else needs the
                    // ManageProductView right on the product's node.
                    if (!PEContext.Current.Admin.IsSuperAdmin && !RolePermissions.AccessCheckNodePermission(OperateCode.ManageProductView, nodeId))
                    {
                        this.WriteErrMsg("您没有查看该商品的权限！");
                    }
                    // InitPage fills the whole view, including the prev/next links and the button
                    // visibility.
                    InitPage();

                }
                // Thumbnail width and height are each applied only when configured above zero, so
                // a zero setting keeps the image's own size in that dimension.
                if (SiteConfig.ThumbsConfig.ThumbsWidth > 0)
                {
                    ImgProductThumb.Width = SiteConfig.ThumbsConfig.ThumbsWidth;
                }
                if (SiteConfig.ThumbsConfig.ThumbsHeight > 0)
                {
                    ImgProductThumb.Height = SiteConfig.ThumbsConfig.ThumbsHeight;
                }
                // Re-read from the table, which InitProduct may have replaced, and kept in
                // ViewState so ExecuteCommand can clear that node's page cache on a postback.
                nodeId = DataConverter.CLng(ContentDataTableProduct.Rows[0]["NodeId"]);
                ViewState["NodeID"] = nodeId;
                // Edit and delete need the separate InfoManageArchive right on the node; without
                // it the buttons stay visible but disabled.
                bool result = RolePermissions.AccessCheckNodePermission(OperateCode.InfoManageArchive, nodeId);
                EBtnDelete.Enabled = result;
                EBtnModify.Enabled = result;

                BindCorrelativeItem();
                
            }
        }

        /// <summary>
        /// Builds a three-column table (GeneralId, Title, ModelId) of the items linked to this
        /// product and binds it to RptCorrelativeItem. RptCorrelativeItem_ItemDataBound then
        /// rebuilds each displayed title.
        /// </summary>
        private void BindCorrelativeItem()
        {
            IList<CorrelativeItemInfo> itemInfoList = CorrelativeItem.GetCorrelativeItem(m_GeneralId);
            DataTable dataTable = new DataTable();
            DataColumn dataCol = new DataColumn("GeneralId");
            dataTable.Columns.Add(dataCol);
            dataCol = new DataColumn("Title");
            dataTable.Columns.Add(dataCol);
            dataCol = new DataColumn("ModelId");
            dataTable.Columns.Add(dataCol);

            foreach (CorrelativeItemInfo correlativeItemInfo in itemInfoList)
            {

                DataRow dataRow = dataTable.NewRow();
                dataRow[0] = correlativeItemInfo.CorrelativeGeneralId;
                CommonModelInfo commonModelInfo = ModelManager.GetCommonModelByGeneralId(correlativeItemInfo.CorrelativeGeneralId);
                // When no common model is found for the linked id, the Title cell stays DBNull.
                if(commonModelInfo!=null)
                    dataRow[1] = commonModelInfo.Title;
                dataRow[2] = correlativeItemInfo.ModelId;
                dataTable.Rows.Add(dataRow);
            }
            // The table is also kept in ViewState under "CorrelativeTable".
            ViewState["CorrelativeTable"] = dataTable;
            RptCorrelativeItem.DataSource = dataTable;
            RptCorrelativeItem.DataBind();

        }

      
        /// <summary>
        /// Runs once for each related item row. It rewrites the title with the item's model name in
        /// bold as a prefix, and shows the sort order kept for the link.
        /// </summary>
        protected void RptCorrelativeItem_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {

                HiddenField generalIdHdnField = (HiddenField)e.Item.FindControl("GeneralId");
                // The id comes from the row's hidden field, so each row makes its own model
                // lookup.
                CommonModelInfo commonModelInfo = ModelManager.GetCommonModelByGeneralId(DataConverter.CLng(generalIdHdnField.Value));
                Label titleLbl = e.Item.FindControl("LblTitle") as Label;
                if (commonModelInfo != null)
                {
                    ModelInfo modelInfo = ModelManager.GetModelInfoById(commonModelInfo.ModelId);
                    // Example: a model named Article and the title Foo give "<B>[Article]</B>Foo";
                    // when no model is found, the label keeps its markup text.
                    titleLbl.Text = "<B>[" + modelInfo.ModelName + "]</B>" + commonModelInfo.Title;
                }

                // Looks up the link between this product and the related item to show its OrderId;
                // if no link is found, LblOrderId is left untouched.
                CorrelativeItemInfo correlativeItem = CorrelativeItem.GetCorrelative(m_GeneralId, DataConverter.CLng(generalIdHdnField.Value));
                if (correlativeItem != null)
                {
                    Label lblOrderID = (Label)e.Item.FindControl("LblOrderId");
                    lblOrderID.Text = correlativeItem.OrderId.ToString();
                }
            }

        }

        #region 成员事件

        /// <summary>
        /// 设定图片路径
        /// </summary>        
        private string GetProductPic(string productPic)
        {

            // An empty path falls back to Images/nopic.gif under BasePath; any other path is taken
            // as relative to the configured upload folder.
            if (string.IsNullOrEmpty(productPic))
            {
                return BasePath + "Images/nopic.gif";
            }
            else
            {
                return BasePath + SiteConfig.SiteOption.UploadDir + "/" + productPic;
            }

        }
        /// <summary>
        /// 初始化页面
        /// </summary>
        private void InitPage()
        {
            // The referrer is saved only when the browser sent one.
            if (Request.UrlReferrer != null)
            {
                ViewState["UrlReferrer"] = Request.UrlReferrer.ToString();
            }
            // InitContent must run before InitProduct, because it reads ModelID and NodeID from
            // the table that Page_Load loaded, and InitProduct replaces that table.
            InitContent();
            InitProduct();
         
            // The previous and next items are searched within the same node; each link gets its
            // target from the item model's PreviewInfoFilePath plus the item's GeneralID.
            CommonModelInfo commonModelInfo = ContentManage.GetPrevInfo(DataConverter.CLng(ContentDataTableProduct.Rows[0]["NodeId"]), m_GeneralId);
            // When no previous item exists, the link keeps no URL and shows the "no more" text.
            if (!commonModelInfo.IsNull)
            {
                LnkGetPrevInfo.Text = commonModelInfo.Title;
                LnkGetPrevInfo.NavigateUrl = ModelManager.GetModelInfoById(commonModelInfo.ModelId).PreviewInfoFilePath + "?GeneralID=" + commonModelInfo.GeneralId;
            }
            else
            {
                LnkGetPrevInfo.Text = "没有了";
            }
            CommonModelInfo commonModelInfo1 = ContentManage.GetNextInfo(DataConverter.CLng(ContentDataTableProduct.Rows[0]["NodeId"]), m_GeneralId);
            if (!commonModelInfo1.IsNull)
            {
                LnkGetNextInfo.Text = commonModelInfo1.Title;
                LnkGetNextInfo.NavigateUrl = ModelManager.GetModelInfoById(commonModelInfo1.ModelId).PreviewInfoFilePath + "?GeneralID=" + commonModelInfo1.GeneralId;
            }
            else
            {
                LnkGetNextInfo.Text = "没有了";
            }
            // Button visibility is decided after InitProduct, which has already hidden one button
            // of each set/stop pair by the product's flags.
            if (!IsPostBack)
            {
                // Status -3 is the value EBtnDelete_Click writes. For such a product only the
                // restore (EbtnBack) and clear buttons remain; for any other status those two are
                // hidden.
                if (DataConverter.CLng(ContentDataTableProduct.Rows[0]["Status"]) == -3)
                {
                    EBtnModify.Visible = false;
                    EBtnDelete.Visible = false;
                    BtnSetBest.Visible = false;
                    BtnStopBest.Visible = false;
                    BtnStartSale.Visible = false;
                    BtnStopSale.Visible = false;
                    BtnSetHot.Visible = false;
                    BtnStopHot.Visible = false;
                    BtnSetNew.Visible = false;
                    BtnStopNew.Visible = false;
                }
                else
                {
                    EbtnBack.Visible = false;
                    EBtnClear.Visible = false;
                }
            }
        }


        /// <summary>
        /// Loads the product, its child rows and its group price list in a single Product call. It
        /// then fills every field label, the member, agent and wholesale price panels, and, when
        /// the product has properties, the child grid.
        /// </summary>
        private void InitProduct()
        {
            Product product = new Product();
            product.GetProductAllDataById(m_GeneralId);
            ProductInfo prodProductInfo = product.ProductInfoData;
            m_ProductDataInfoList = product.ProductDataInfoList;
            m_ProductInfo = prodProductInfo;
            ContentDataTableProduct = prodProductInfo.Fields;
            SetCommonModelInfo(product.CommonModelInfo);
            // Each button pair is ANDed with its current visibility, so a button that is already
            // hidden stays hidden. Example: with EnableSale true, StartSale is hidden and StopSale
            // keeps its visibility.
            BtnStartSale.Visible = BtnStartSale.Visible && !m_ProductInfo.EnableSale;
            BtnStopSale.Visible = BtnStopSale.Visible && m_ProductInfo.EnableSale;
            BtnSetBest.Visible = BtnSetBest.Visible && (!m_ProductInfo.IsBest);
            BtnStopBest.Visible = BtnStopBest.Visible && m_ProductInfo.IsBest;
            BtnSetHot.Visible = BtnSetHot.Visible && (!m_ProductInfo.IsHot);
            BtnStopHot.Visible = BtnStopHot.Visible && m_ProductInfo.IsHot;
            BtnSetNew.Visible = BtnSetNew.Visible && (!m_ProductInfo.IsNew);
            BtnStopNew.Visible = BtnStopNew.Visible && m_ProductInfo.IsNew;

            LblProductNum.Text = prodProductInfo.ProductNum;
            LblBarCode.Text = prodProductInfo.BarCode;
            LblProductCharacter.Text = GetCharacter((int)prodProductInfo.ProductCharacter);
            //是否开启下载功能
            if (Product.CharacterIsExists(prodProductInfo.ProductCharacter,
                ProductCharacter.Downland))
            {
                // The download URL section is shown only when the Downland flag is among the
                // product's character flags.
                PlhDownloadUrl.Visible = true;
            }
            else
            {
                PlhDownloadUrl.Visible = false;
            }
            LblProductName.Text = prodProductInfo.ProductName;

            // When there is no thumbnail, the ImageUrl is left unset.
            if (!string.IsNullOrEmpty(prodProductInfo.ProductThumb))
                ImgProductThumb.ImageUrl = Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteOption.UploadDir), prodProductInfo.ProductThumb);


            LblKeyword.Text = StringHelper.ReplaceDoubleChar(prodProductInfo.Keyword, '|', ' ');
            LblUnit.Text = prodProductInfo.Unit;
            LblStocks.Text = prodProductInfo.Stocks.ToString();
            LblStocksProject.Text = Product.GetStocksProjectName(prodProductInfo.StocksProject);
            LblWeight.Text = prodProductInfo.Weight.ToString();
            LblBuyTimes.Text = prodProductInfo.BuyTimes.ToString();
            LblProducerName.Text = prodProductInfo.ProducerName;
            LblTrademarkName.Text = prodProductInfo.TrademarkName;

            LblTaxRateType.Text = EnumToHtml<TaxRateType>(prodProductInfo.IncludeTax);
            LblTaxRate.Text = prodProductInfo.TaxRate.ToString();

            LblServiceTerm.Text = prodProductInfo.ServiceTerm.ToString();
            LblServiceTermUnit.Text = EnumToHtml<ServiceTermUnit>(prodProductInfo.ServiceTermUnit);

            LblEnableSale.Text = GetBoolString(prodProductInfo.EnableSale);

            LblDownloadUrl.Text = prodProductInfo.DownloadUrl;
            LblRemark.Text = prodProductInfo.Remark;

            LblEnableBuyWhenOutofstock.Text = GetBoolString(prodProductInfo.EnableBuyWhenOutofstock);

            LblPresentPoint.Text = prodProductInfo.PresentPoint.ToString();
            LblPresentMoney.Text = prodProductInfo.PresentMoney.ToString("0.00");
            LblPresentExp.Text = prodProductInfo.PresentExp.ToString();
            LblAlarmNum.Text = prodProductInfo.AlarmNum.ToString();
            // A limit of zero or below is shown as the "no purchase limit" text instead of a
            // number.
            if (prodProductInfo.LimitNum <= 0)
            {
                LblLimitNum.Text = "不限购";
            }
            else
            {
                LblLimitNum.Text = prodProductInfo.LimitNum.ToString();
            }
            // The present id is passed as a string; GetPresent turns it back into a number.
            LblSalePromotionType.Text = GetSalePromotionType(prodProductInfo.SalePromotionType, prodProductInfo.MinNumber, prodProductInfo.PresentNumber, prodProductInfo.PresentId.ToString());

            LblProductIntro.Text = prodProductInfo.ProductIntro;
            // The stored description holds a placeholder token for the application path and the
            // upload folder; it is replaced with the site's virtual path followed by the upload
            // folder.
            LblProductExplain.Text = prodProductInfo.ProductExplain.Replace("{PE.SiteConfig.ApplicationPath/}{PE.SiteConfig.uploaddir/}", SiteConfig.SiteInfo.VirtualPath + SiteConfig.SiteOption.UploadDir);
            LblProductType.Text = EnumToHtml<ProductType>(prodProductInfo.ProductType);
            LblPropertySetting.Text = GetPropertySetting(prodProductInfo.IsHot, prodProductInfo.IsNew, prodProductInfo.IsBest);

            LblStars.Text = GetStars(prodProductInfo.Stars);

            // When single sale is not allowed, the label appends the names of the products that
            // must be bought along with this one.
            if (prodProductInfo.EnableSingleSell)
            {
                LblEnableSingleSell.Text = "是";
            }
            else
            {
                LblEnableSingleSell.Text = "不允许，需购买从属商品 " + GetDependentProduct(prodProductInfo.DependentProducts);
            }
            LblPrice_Market.Text = prodProductInfo.PriceMarket.ToString("0.00");
            LblPrice.Text = prodProductInfo.PriceInfo.Price.ToString("0.00");
            // A member price of -1 switches to per-group pricing: one repeater row per personal
            // user group, each filled from the product's price list.
            if (prodProductInfo.PriceInfo.PriceMember == -1)
            {

                LblPrice_Member.Visible = false;
                PnlMember.Visible = true;
                RptGroupPrice.Visible = true;
                RptGroupPrice.DataSource = UserGroups.GetGroupTable(GroupType.Personal);
                RptGroupPrice.DataBind();
                SetGroupPrice(product.ProductPriceInfoList);

            }
            else if (prodProductInfo.PriceInfo.PriceMember == 0)
            {
                // A member price of 0 shows the "use member group discount" text; any other value
                // is shown as a fixed amount with two decimals.
                LblPrice_Member.Text = "使用会员组折扣率";
            }
            else
            {
                LblPrice_Member.Text = prodProductInfo.PriceInfo.PriceMember.ToString("0.00") + " 元";
            }
            // Agent prices follow the same rule with agent groups: -1 gives the per-group
            // repeater, 0 gives the discount text, and any other value is a fixed amount.
            if (prodProductInfo.PriceInfo.PriceAgent == -1)
            {
                LblPrice_Agent.Visible = false;
                PnlAgent.Visible = true;
                RptAgentGroupPrice.DataSource = UserGroups.GetGroupTable(GroupType.Agents);
                RptAgentGroupPrice.DataBind();
                SetAgentGroupPrice(product.ProductPriceInfoList);
            }
            else if (prodProductInfo.PriceInfo.PriceAgent == 0)
            {
                LblPrice_Agent.Text = "使用代理商组折扣率";
            }
            else
            {
                LblPrice_Agent.Text = prodProductInfo.PriceInfo.PriceAgent.ToString("0.00") + " 元";
            }
            // With wholesale enabled, the three quantity and price tiers replace the "no
            // wholesale" label.
            if (prodProductInfo.EnableWholesale)
            {
                LblWholesale.Visible = false;
                PnlWholesale.Visible = true;
                LblNumberWholesale1.Text = prodProductInfo.PriceInfo.NumberWholesale1.ToString();
                LblNumberWholesale2.Text = prodProductInfo.PriceInfo.NumberWholesale2.ToString();
                LblNumberWholesale3.Text = prodProductInfo.PriceInfo.NumberWholesale3.ToString();
                LblPriceWholesale1.Text = prodProductInfo.PriceInfo.PriceWholesale1.ToString("0.00");
                LblPriceWholesale2.Text = prodProductInfo.PriceInfo.PriceWholesale2.ToString("0.00");
                LblPriceWholesale3.Text = prodProductInfo.PriceInfo.PriceWholesale3.ToString("0.00");
            }
            else
            {
                LblWholesale.Text = "不允许批发";
            }
            // Only products with a non-empty Properties string build the child-product grid.
            if (!string.IsNullOrEmpty(prodProductInfo.Properties))
            {
                SetChildProductVisible(prodProductInfo);
            }
            LblMinimum.Text = prodProductInfo.Minimum.ToString();

        }
        /// <summary>
        /// Returns the yes text for true and the no text for false.
        /// </summary>
        private string GetBoolString(bool value)
        {
            string result = "否";
            if (value)
            {
                result = "是";
            }
            return result;
        }
        /// <summary>
        /// 得到促销类型
        /// </summary>        
        private string GetSalePromotionType(int salePromotionType, int minNumber, int presentNumber, string PresentID)
        {
            string result = "";
            // Promotion types 0 to 4 each have a template, and any other value yields an empty
            // string. Types 2 and 4 add the present's name and image through GetPresent.
            switch (salePromotionType)
            {
                case 0:
                    result = "不促销";
                    break;
                case 1:
                    // Example: type 1 with minNumber 3 and presentNumber 1 yields "买3送1同样的商品".
                    result = "买" + minNumber.ToString() + "送" + presentNumber + "同样的商品";
                    break;
                case 2:
                    result = "买" + minNumber.ToString() + "送" + presentNumber + " " + GetPresent(PresentID);
                    break;
                case 3:
                    result = "买 就 送" + presentNumber + "同样的商品";
                    break;
                case 4:
                    result = "买 就 送" + presentNumber + " " + GetPresent(PresentID) + " ";
                    break;

            }
            return result;
        }
        /// <summary>
        /// 得到赠品
        /// </summary>        
        private string GetPresent(string productNum)
        {
            // The argument is the present's ID. Without a thumbnail, nopic.gif is taken from the
            // upload folder.
            PresentInfo presentInfo = Bll.Shop.Present.GetPresentById(DataConverter.CLng(productNum));
            // An unknown present id yields an empty string, so the promotion text ends after the
            // quantity.
            if (!presentInfo.IsNull)
            {
                string result = presentInfo.PresentName;
                // The image URL goes into the src attribute without quotes; the result is HTML for
                // the label.
                if (string.IsNullOrEmpty(presentInfo.PresentThumb))
                {
                    result += "<br/><img src=" + Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteOption.UploadDir), "nopic.gif") + " border=\"0\"/>";
                }
                else
                {
                    result += "<br/><img src=" + Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteOption.UploadDir), presentInfo.PresentThumb) + " border=\"0\"/>";
                }
                return result;
            }
            else
            {
                return string.Empty;
            }
        }


        private string GetPropertySetting(bool isIsHot, bool isNew, bool isBest)
        {
            // Each true flag adds its label followed by two non-breaking spaces; when all three
            // are false, the result is empty.
            StringBuilder strStringBuilder = new StringBuilder();

            if (isIsHot)
            {
                strStringBuilder.Append("热销");
                strStringBuilder.Append("&nbsp;&nbsp;");
            }
            if (isNew)
            {
                strStringBuilder.Append("新品");
                strStringBuilder.Append("&nbsp;&nbsp;");
            }
            if (isBest)
            {
                strStringBuilder.Append("精品");
                strStringBuilder.Append("&nbsp;&nbsp;");
            }

            return strStringBuilder.ToString();
        }


        private string GetStars(int stars)
        {
            string result = "";

            // Only values 1 to 5 produce stars; zero, negative or larger values give an empty
            // string.
            switch (stars)
            {
                case 1:
                    result = "★";
                    break;
                case 2:
                    result = "★★";
                    break;
                case 3:
                    result = "★★★";
                    break;
                case 4:
                    result = "★★★★";
                    break;
                case 5:
                    result = "★★★★★";
                    break;
            }

            return result;
        }

        /// <summary>
        /// 获取性质
        /// </summary>
        /// <param name="characterValue"></param>
        /// <returns></returns>
        private string GetCharacter(int characterValue)
        {
            // The int is cast back to the flag enum, and each flag is tested on its own, so
            // several labels can appear together. DianKa, tested last, gets no trailing spaces.
            StringBuilder result = new StringBuilder();


            if (Product.CharacterIsExists((ProductCharacter)characterValue, ProductCharacter.RealObj))
            {
                result.Append("实物");
                result.Append("&nbsp;&nbsp;");
            }
            if (Product.CharacterIsExists((ProductCharacter)characterValue, ProductCharacter.Service))
            {
                result.Append("服务");
                result.Append("&nbsp;&nbsp;");
            }
            if (Product.CharacterIsExists((ProductCharacter)characterValue, ProductCharacter.Downland))
            {
                result.Append("下载");
                result.Append("&nbsp;&nbsp;");
            }
            if (Product.CharacterIsExists((ProductCharacter)characterValue, ProductCharacter.DianKa))
            {
                result.Append("点卡");
            }
            return result.ToString();
        }


        private string GetDependentProduct(string dependentProduct)
        {
            StringBuilder result = new StringBuilder();
            // Only the dictionary's values (product names) are used; each name is appended to the
            // builder through StringHelper.AppendString.
            IDictionary<int, string> productdic = ProductCommon.GetProductList(dependentProduct);
            foreach (string productName in productdic.Values)
            {
                StringHelper.AppendString(result, productName);
            }

            return result.ToString();
        }

        /// <summary>
        /// 设置会员组零售价格
        /// </summary>
        private void SetGroupPrice(IList<ProductPriceInfo> priceInfoList)
        {
            // A null list leaves the repeater's price labels unchanged.
            if (priceInfoList != null)
            {
                for (int i = 0; i < RptGroupPrice.Items.Count; i++)
                {
                    // Each repeater row carries its group ID in HdnGroupID; that ID is matched
                    // against the price list.
                    int groupId = DataConverter.CLng(((HiddenField)RptGroupPrice.Items[i].FindControl("HdnGroupID")).Value);
                    foreach (ProductPriceInfo pinfo in priceInfoList)
                    {
                        // The first matching price wins; a group with no entry keeps the label's
                        // markup text.
                        if (pinfo.GroupId == groupId)
                        {
                            ((Label)RptGroupPrice.Items[i].FindControl("LblGroupPrice")).Text = pinfo.Price.ToString("0.00");
                            break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 设置代理商零售价格
        /// </summary>
        private void SetAgentGroupPrice(IList<ProductPriceInfo> priceInfoList)
        {
            if (priceInfoList != null)
            {
                // Same matching as SetGroupPrice, but on the agent repeater and its
                // LblAgentGroupPrice labels.
                for (int i = 0; i < RptAgentGroupPrice.Items.Count; i++)
                {
                    int groupId = DataConverter.CLng(((HiddenField)RptAgentGroupPrice.Items[i].FindControl("HdnGroupID")).Value);
                    foreach (ProductPriceInfo pInfo in priceInfoList)
                    {
                        if (pInfo.GroupId == groupId)
                        {
                            ((Label)RptAgentGroupPrice.Items[i].FindControl("LblAgentGroupPrice")).Text = pInfo.Price.ToString("0.00");
                            break;
                        }
                    }
                }
            }
        }

        protected void InitContent()
        {

            // Loads the model's field list, leaving out Price and Prop fields, which have their
            // own panels on this page, and binds the rest to RptProduct.
            IList<FieldInfo> fieldList = Field.GetFieldList(DataConverter.CLng(ContentDataTableProduct.Rows[0]["ModelID"].ToString()), false);

            IList<FieldInfo> fieldinfolist = new List<FieldInfo>();

            foreach (FieldInfo fieldInfo in fieldList)
            {
                if (fieldInfo.FieldType != DradeZo.SiteFactory.Enumerations.FieldType.Price && fieldInfo.FieldType != DradeZo.SiteFactory.Enumerations.FieldType.Prop)
                {
                    fieldinfolist.Add(fieldInfo);
                }

            }

            RptProduct.DataSource = fieldinfolist;
            RptProduct.DataBind();
            // The node breadcrumb links back to ProductManage.aspx.
            LblNodeNavigation.Text = Nodes.ShowNodeNavigation(DataConverter.CLng(ContentDataTableProduct.Rows[0]["NodeID"]), "ProductManage.aspx");
            InitSpecial();
            InitInfoType();
        }

        /// <summary>
        /// 初始化 节点关联
        /// </summary>
        private void InitInfoType()
        {
            // This local reads GeneralId straight from the current request and hides the field of
            // the same name; zero or a missing value skips the lookup.
            int m_GeneralId = DataConverter.CLng(HttpContext.Current.Request["GeneralId"]);
            StringBuilder strStr = new StringBuilder();
            if (m_GeneralId > 0)
            {
                IList<CommonModelInfo> infoList = ContentManage.GetInfoList(m_GeneralId);
                foreach (CommonModelInfo commonModelInfo in infoList)
                {
                    strStr.Append("<span>");
                    strStr.Append(Nodes.ShowNodesAndRootNavigation(commonModelInfo.NodeId));
                    strStr.Append("<br /></span>");
                }
            }
            // With no extra nodes, a single placeholder line is shown.
            if (strStr.Length <= 0)
            {
                strStr.Append("<span>无其它节点<br /></span>");
            }
            DivNode.InnerHtml = strStr.ToString();
        }
        /// <summary>
        /// 初始化 专题关联
        /// </summary>
        private void InitSpecial()
        {
            // Uses the same request-based local id as InitInfoType.
            int m_GeneralId = DataConverter.CLng(HttpContext.Current.Request["GeneralId"]);
            StringBuilder strStr = new StringBuilder();
            if (m_GeneralId > 0)
            {
                string idlist = Special.GetSpecialInfoIds(m_GeneralId);

                // The ids arrive as one comma-separated string; RemoveEmptyEntries skips empty
                // parts, so an empty string or trailing commas add no lines.
                foreach (string id in idlist.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {

                    SpecialInfo specialInfo = Special.GetSpecialInfoById(DataConverter.CLng(id));
                    // Each special is shown as "category>>special", one span per id.
                    SpecialCategoryInfo specialCategoryInfo = Special.GetSpecialCategoryInfoById(specialInfo.SpecialCategoryId);
                    strStr.Append("\n<span>");
                    strStr.Append(specialCategoryInfo.SpecialCategoryName + ">>" + specialInfo.SpecialName);
                    strStr.Append("<br /></span>");

                }
            }
            if (strStr.Length <= 0)
            {
                strStr.Append("<span>无专题<br /></span>");
            }
            DivSpecial.InnerHtml = strStr.ToString();
        }
        /// <summary>
        /// Handles the ItemDataBound event of the RptProduct control.
        /// </summary>        
        protected void RptProduct_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header and footer items are skipped; every data item is a FieldInfo from
            // InitContent's filtered list.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                FieldInfo fieldInfo = e.Item.DataItem as FieldInfo;
                Literal LitContentText = e.Item.FindControl("LitProductText") as Literal;
                // A region field is stored in four columns named after the field with _Country,
                // _Province, _City and _Area suffixes; they are joined with commas before being
                // formatted.
                if (fieldInfo.FieldType == DradeZo.SiteFactory.Enumerations.FieldType.Region_Area)
                {
                    string fieldValue = ContentDataTableProduct.Rows[0][fieldInfo.FieldName + "_Country"] + "," + ContentDataTableProduct.Rows[0][fieldInfo.FieldName + "_Province"] + "," + ContentDataTableProduct.Rows[0][fieldInfo.FieldName + "_City"] + "," + ContentDataTableProduct.Rows[0][fieldInfo.FieldName + "_Area"];
                    // The display mode comes from the field's second setting and defaults to 3
                    // when that setting cannot be converted.
                    LitContentText.Text = InitRegionTypeValue(fieldValue, DataConverter.CLng(fieldInfo.Settings[1], 3));
                }

                else if (fieldInfo.FieldType != DradeZo.SiteFactory.Enumerations.FieldType.Price && fieldInfo.FieldType != DradeZo.SiteFactory.Enumerations.FieldType.Prop)
                {
                    // Any other field shows its raw column value from the first row.
                    LitContentText.Text = ContentDataTableProduct.Rows[0][fieldInfo.FieldName].ToString();
                }

            }
        }


        protected void EBtnModify_Click(object sender, EventArgs e)
        {
            // Product models open the shop product editor, and other models open the generic
            // content editor. Both receive Action=Modify plus NodeID, GeneralID, ModelID and
            // LinkType from the ViewState row.
            StringBuilder strStr = new StringBuilder();
            //需要判断是不是商品
            if (ModelManager.GetModelInfoById(DataConverter.CLng(ContentDataTableProduct.Rows[0]["ModelID"].ToString())).ModelType == ModelType.ProductModel)
            {
                strStr.Append("../shop/Product.aspx");
            }
            else
            {
                strStr.Append("Content.aspx");
            }
            strStr.Append("?Action=Modify");
            strStr.Append("&NodeID=");
            strStr.Append(ContentDataTableProduct.Rows[0]["NodeId"]);
            strStr.Append("&GeneralID=" + m_GeneralId.ToString());
            strStr.Append("&ModelID=");
            strStr.Append(ContentDataTableProduct.Rows[0]["ModelID"]);
            strStr.Append("&LinkType=");
            strStr.Append(ContentDataTableProduct.Rows[0]["LinkType"]);
            // Example: node 5, id 12, model 3 and LinkType 0 lead to
            // "../shop/Product.aspx?Action=Modify&NodeID=5&GeneralID=12&ModelID=3&LinkType=0".
            ResponseRedirect(strStr.ToString());
        }

        protected void EBtnDelete_Click(object sender, EventArgs e)
        {
            // Delete only sets the status to -3 and does not remove the record. On success the
            // page returns to the product list for the same node.
            if (ContentManage.UpdateStatus(m_GeneralId, -3))
            {
                this.WriteSuccessMsg("<li>删除成功！</li>", "ProductManage.aspx?NodeID=" + ContentDataTableProduct.Rows[0]["NodeId"]);
            }
            else
            {
                this.WriteErrMsg("<li>删除失败！</li>");
            }
        }

        //通过表达式增加字段
        private void AddTemplateField(string controlId, string headerText, bool visible)
        {
            // Every column is 150 pixels wide and centered, and its item template holds a Label
            // whose ID is controlId. EgdvChildProducts_RowDataBound finds the label by that ID.
            GridViewTemplateField field = new GridViewTemplateField();
            field.HeaderText = headerText;
            field.Visible = visible;
            field.HeaderStyle.Width = Unit.Pixel(150);
            field.ItemStyle.Width = Unit.Pixel(150);
            field.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            field.ItemTemplate = new GridViewTemplate(controlId, "Label");
            // Columns are appended, so the order of AddTemplateField calls is the column order of
            // the grid.
            EgvChildProducts.Columns.Add(field);

        }
        #endregion

        /// <summary>
        /// Builds the child grid's columns from the parent's price modes, then binds the rows. Each
        /// column ID must match a label that EgdvChildProducts_RowDataBound looks up by name.
        /// </summary>
        private void SetChildProductVisible(ProductInfo productInfo)
        {

            // Property, stock, alarm and retail price columns are always visible.
            AddTemplateField("LblProperty", "商品属性", true);
           
            AddTemplateField("LblChildStocks", "库存数量", true);
            AddTemplateField("LblChildAlarmNum", "库存报警下限", true);
            AddTemplateField("LblChildPrice", "零售价格", true);

            bool isLblUserPriceVisible = false;
            bool isLblAgentPriceVisible = false;

            // The prices are compared as formatted text. Example: 12.5 formats to "12.50", which
            // is neither "0.00" nor "-1.00", so the single member price column is shown. "-1.00"
            // shows the per-group columns instead, through isLblAgentPriceVisible, and "0.00"
            // hides both.
            if (productInfo.PriceInfo.PriceMember.ToString("0.00") != "0.00")
            {
                if (productInfo.PriceInfo.PriceMember.ToString("0.00") == "-1.00")
                {
                    isLblAgentPriceVisible = true;
                }
                else
                {
                    isLblUserPriceVisible = true;
                }
            }

            AddTemplateField("LblUserPrice", "会员价格", isLblUserPriceVisible);


            IList<UserGroupsInfo> groupsInfoList = UserGroups.GetGroupTable(GroupType.Personal);
            foreach (UserGroupsInfo info in groupsInfoList)
            {
                // One column per personal group, each with an ID such as LblGroupPrice7, where the
                // group ID makes the label name unique in the row.
                AddTemplateField("LblGroupPrice" + info.GroupId, info.GroupName, isLblAgentPriceVisible);
            }
            bool result = false;
            bool isResult = false;
            // Agent columns use the same rule: "-1.00" shows the per-agent-group columns
            // (isResult), any other non-zero value shows the single agent price column (result).
            if (productInfo.PriceInfo.PriceAgent.ToString("0.00") != "0.00")
            {
                if (productInfo.PriceInfo.PriceAgent.ToString("0.00") == "-1.00")
                {
                    isResult = true;
                }
                else
                {
                    result = true;
                }
            }

            AddTemplateField("LblAgentPrice", "代理商价格", result);
            groupsInfoList = UserGroups.GetGroupTable(GroupType.Agents);
            foreach (UserGroupsInfo info in groupsInfoList)
            {
                AddTemplateField("LblAgentGroupPrice" + info.GroupId, info.GroupName, isResult);
            }
            // The six wholesale columns are shown only when the parent enables wholesale.
            AddTemplateField("LblNumber_Wholesale1", "批发数量一", productInfo.EnableWholesale);
            AddTemplateField("LblPrice_Wholesale1", "批发价格一", productInfo.EnableWholesale);

            AddTemplateField("LblNumber_Wholesale2", "批发数量二", productInfo.EnableWholesale);
            AddTemplateField("LblPrice_Wholesale2", "批发价格二", productInfo.EnableWholesale);

            AddTemplateField("LblNumber_Wholesale3", "批发数量三", productInfo.EnableWholesale);
            AddTemplateField("LblPrice_Wholesale3", "批发价格三", productInfo.EnableWholesale);

            // The columns must exist before binding, or the row handler cannot find its labels.
            EgdvChildProductsDataBind();
        }
        /// <summary>
        /// The grid is shown only when InitProduct set a child list.
        /// </summary>
        private void EgdvChildProductsDataBind()
        {
            if (m_ProductDataInfoList != null)
            {
                EgvChildProducts.DataSource = m_ProductDataInfoList;
                EgvChildProducts.DataBind();
                EgvChildProducts.Visible = true;
            }
            else
            {
                EgvChildProducts.Visible = false;
            }
        }



        /// <summary>
        /// Fills one grid row from its ProductDataInfo; the property text is set first, and the
        /// other values only on a first load.
        /// </summary>
        protected void EgdvChildProducts_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ProductDataInfo dataInfo = e.Row.DataItem as ProductDataInfo;
                Label lblProperty = (Label)e.Row.FindControl("LblProperty");
                lblProperty.Text = dataInfo.PropertyValue;
                // m_ProductInfo is set only by InitProduct, so prices are filled only during the
                // first-load binding.
                if (m_ProductInfo != null && !Page.IsPostBack)
                {
                    Label lblChildStocks = (Label)e.Row.FindControl("LblChildStocks");
                    lblChildStocks.Text = dataInfo.Stocks.ToString();
                    Label lblChildAlarmNum = (Label)e.Row.FindControl("LblChildAlarmNum");
                    lblChildAlarmNum.Text = dataInfo.AlarmNum.ToString();
                    Label lblChildPrice = (Label)e.Row.FindControl("LblChildPrice");
                    lblChildPrice.Text = dataInfo.PriceInfo.Price.ToString("0.00");

                    Label lblUserPrice = (Label)e.Row.FindControl("LblUserPrice");
                    lblUserPrice.Text = dataInfo.PriceInfo.PriceMember.ToString("0.00");

                    Label lblAgentPrice = (Label)e.Row.FindControl("LblAgentPrice");
                    lblAgentPrice.Text = dataInfo.PriceInfo.PriceAgent.ToString("0.00");

                    Label lblNumber_Wholesale1 = (Label)e.Row.FindControl("LblNumber_Wholesale1");
                    lblNumber_Wholesale1.Text = dataInfo.PriceInfo.NumberWholesale1.ToString();

                    Label lblNumber_Wholesale2 = (Label)e.Row.FindControl("LblNumber_Wholesale2");
                    lblNumber_Wholesale2.Text = dataInfo.PriceInfo.NumberWholesale2.ToString();

                    Label lblNumber_Wholesale3 = (Label)e.Row.FindControl("LblNumber_Wholesale3");
                    lblNumber_Wholesale3.Text = dataInfo.PriceInfo.NumberWholesale3.ToString();

                    Label lblPrice_Wholesale1 = (Label)e.Row.FindControl("LblPrice_Wholesale1");
                    lblPrice_Wholesale1.Text = dataInfo.PriceInfo.PriceWholesale1.ToString("0.00");

                    Label lblPrice_Wholesale2 = (Label)e.Row.FindControl("LblPrice_Wholesale2");
                    lblPrice_Wholesale2.Text = dataInfo.PriceInfo.PriceWholesale2.ToString("0.00");
                    Label lblPrice_Wholesale3 = (Label)e.Row.FindControl("LblPrice_Wholesale3");
                    lblPrice_Wholesale3.Text = dataInfo.PriceInfo.PriceWholesale3.ToString("0.00");

                    // Per-group prices for this property value are fetched only when member or
                    // agent pricing uses groups, which means one lookup per row.
                    IList<ProductPriceInfo> productPriceInfoList = new List<ProductPriceInfo>();
                    if (m_ProductInfo.PriceInfo.PriceMember == -1 || m_ProductInfo.PriceInfo.PriceAgent == -1)
                    {
                        productPriceInfoList = ProductPrice.GetProductPrice(m_ProductInfo.ProductId, m_ProductInfo.TableName, dataInfo.PropertyValue);

                    }
                    if (m_ProductInfo.PriceInfo.PriceMember == -1)
                    {
                        IList<UserGroupsInfo> groupsInfoList = UserGroups.GetGroupTable(GroupType.Personal);
                        foreach (UserGroupsInfo info in groupsInfoList)
                        {
                            // The label may be missing when the group list changed since the
                            // columns were built, so a null label is skipped.
                            Label lclInfo = (Label)e.Row.FindControl("LblGroupPrice" + info.GroupId);
                            if (lclInfo != null)
                            {
                                lclInfo.Text = GetChildGroupPrice(info.GroupId, productPriceInfoList).ToString("0.00");

                            }

                        }
                    }
                    if (m_ProductInfo.PriceInfo.PriceAgent == -1)
                    {
                        IList<UserGroupsInfo> groupsInfoList = UserGroups.GetGroupTable(GroupType.Agents);
                        foreach (UserGroupsInfo info in groupsInfoList)
                        {
                            Label lclInfo = (Label)e.Row.FindControl("LblAgentGroupPrice" + info.GroupId);
                            if (lclInfo != null)
                            {
                                lclInfo.Text = GetChildGroupPrice(info.GroupId, productPriceInfoList).ToString("0.00");

                            }

                        }
                    }



                }

            }

        }

        /// <summary>
        /// Returns the first price whose GroupId matches, or 0 when the group has no entry, so a
        /// missing group shows as 0.00.
        /// </summary>
        private decimal GetChildGroupPrice(int groupId, IList<ProductPriceInfo> productPriceInfoList)
        {

            foreach (ProductPriceInfo productPriceInfo in productPriceInfoList)
            {
                if (productPriceInfo.GroupId == groupId)
                {
                    return productPriceInfo.Price;
                }
            }
            return new decimal(0);
        }


        /// <summary>
        /// Copies the shared content fields (level, priority, hit counters, update time, template)
        /// into their labels.
        /// </summary>
        private void SetCommonModelInfo(CommonModelInfo commonInfo)
        {
            LblEliteLevel.Text = commonInfo.EliteLevel.ToString();
            LblPriority.Text = commonInfo.Priority.ToString();
            LblHits.Text = commonInfo.Hits.ToString();
            LblDayHits.Text = commonInfo.DayHits.ToString();
            LblWeekHits.Text = commonInfo.WeekHits.ToString();
            LblMonthHits.Text = commonInfo.MonthHits.ToString();
            LblUpdateTime.Text = commonInfo.UpdateTime.ToString();
            LblTemplate.Text = commonInfo.TemplateFile;
        }

        /// <summary>
        /// Restore sets the status to 99 and shows the success message without checking the
        /// update's result, then returns to ProductRecycle.aspx.
        /// </summary>
        protected void EbtnBack_Click(object sender, EventArgs e)
        {
            ContentManage.UpdateStatus(m_GeneralId, 99);
            this.WriteSuccessMsg("<li>还原成功！</li>", "ProductRecycle.aspx");
        }

        protected void EBtnClear_Click(object sender, EventArgs e)
        {
            // Stock items are deleted only after the content delete reports success; the success
            // message and the redirect to ProductRecycle.aspx follow either way.
            if (ContentManage.Delete(m_GeneralId.ToString()))
            {
                StockItem.Delete(m_GeneralId);
            }

            this.WriteSuccessMsg("<li>删除成功！</li>", "ProductRecycle.aspx");
        }

        /// <summary>
        /// Shared click handler for the sale, hot, best and new buttons; the button's CommandName
        /// selects the flag and the new value.
        /// </summary>
        protected void ExecuteCommand(object sender, EventArgs e)
        {

            int generalId = m_GeneralId;
            // With LinkType 1 the flags are written to the item given by ItemID instead of this
            // GeneralID.
            if (DataConverter.CLng(ContentDataTableProduct.Rows[0]["LinkType"]) == 1)
            {
                generalId = DataConverter.CLng(ContentDataTableProduct.Rows[0]["ItemID"]);
            }
            Button button = sender as Button;
            bool result = false;
            // A CommandName outside these eight cases leaves result false, which leads to the
            // failure message.
            switch (button.CommandName)
            {
                case "BtnStartSale":
                    result = Product.SetSale(generalId.ToString(), true);
                    break;
                case "BtnStopSale":
                    result = Product.SetSale(generalId.ToString(), false);
                    break;
                case "BtnStopHot":
                    result = Product.SetHot(generalId.ToString(), false);
                    break;
                case "BtnSetHot":
                    result = Product.SetHot(generalId.ToString(), true);
                    break;
                case "BtnStopBest":
                    result = Product.SetBest(generalId.ToString(), false);

                    break;
                case "BtnSetBest":
                    result = Product.SetBest(generalId.ToString(), true);
                    break;
                case "BtnStopNew":
                    result = Product.SetNew(generalId.ToString(), false);
                    break;
                case "BtnSetNew":
                    result = Product.SetNew(generalId.ToString(), true);
                    break;
            }

            if (result)
            {
                 // On success the cached category page of the stored node is dropped, and the
                 // success message links back to this view.
                 SiteCache.Remove("CK_Page_Category_" + DataConverter.CLng(ViewState["NodeID"]));
                this.WriteSuccessMsg("<li>操作成功！</li>", "ProductView.aspx?GeneralID=" + m_GeneralId);
            }
            else
            {
                this.WriteErrMsg("<li>操作失败！</li>", "ProductView.aspx?GeneralID=" + m_GeneralId);
            }
        }

        /// <summary>
        /// Picks parts of a four-part comma-separated region (country, province, city, area) by
        /// mode. Modes 1 to 3 start at the country, modes 4 and 5 start at the province, and any
        /// other value returns city plus area.
        /// </summary>
        private string InitRegionTypeValue(string fieldValue, int m_Mode)
        {
            // Split keeps empty parts, so the four values joined by RptProduct_ItemDataBound
            // always give four entries, even when some are empty.
            string[] strArr = fieldValue.Split(new char[] { ',' });

            // Example: "CN,GD,SZ,NS" gives "CNGD" for mode 1, "GDSZ" for mode 4 and "SZNS" for
            // mode 6.
            if (m_Mode == 1)
            {
                return strArr[0] + strArr[1];
            }
            else if (m_Mode == 2)
            {
                return strArr[0] + strArr[1] + strArr[2];
            }
            else if (m_Mode == 3)
            {
                return strArr[0] + strArr[1] + strArr[2] + strArr[3];
            }
            else if (m_Mode == 4)
            {
                return strArr[1] + strArr[2];
            }
            else if (m_Mode == 5)
            {
                return strArr[1] + strArr[2] + strArr[3];
            }
            else
            {
                return strArr[2] + strArr[3];
            }
        }
    }
}
