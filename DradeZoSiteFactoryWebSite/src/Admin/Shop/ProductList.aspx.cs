/*
 * Admin popup page that lists shop products by model, with keyword search and paging; clicking a
 * product calls a JavaScript function on the opener window with the product name, id and
 * optionally a property value, then closes the popup. Page_Load refills the fields from the query
 * string on every request, and the first load binds the model list and the first product page.
 * Pager, search and model-command postbacks set the model id and keyword again, then rebind
 * through DlstProductBindData and CommonProductBindData. HdnModelId carries the chosen model
 * across postbacks.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductList : AdminPage
    {
        /// <summary>
        /// Set from the query string in Page_Load on every request; postback handlers override the
        /// model id and keyword before rebinding.
        /// </summary>
        private string m_ProductType;
        private string m_ProductName;
        private int m_ModelId;
        private bool m_ShowPropertyProduct;
        private string m_FunctionName;
        private string m_ProductId;

        protected void Page_Load(object sender, EventArgs e)
        {
            m_ProductType = RequestString("ProductType");
            m_ProductName = RequestString("ProductName");
            m_FunctionName = RequestString("FunctionName");
            m_ProductId = RequestString("ProductID");
            // The function name is placed straight into client script by GetReturnValue, so only
            // identifier-like names (letters, digits, _, $ and dots) are kept; an empty or
            // non-matching value falls back to DoProductListPostBack.
            if (string.IsNullOrEmpty(m_FunctionName) || !Regex.IsMatch(m_FunctionName, @"^[A-Za-z_$][\w$.]*$"))
            {
                m_FunctionName = "DoProductListPostBack";
            }
            // Any value other than exactly "False", including a missing parameter, turns property
            // expansion on.
            if (RequestString("ShowProperty") == "False")
            {
                m_ShowPropertyProduct = false;
            }
            else
            {
                m_ShowPropertyProduct = true;
            }
            m_ModelId = RequestInt32("ModelID");
            Pager.PageSize = 20;

            if (!Page.IsPostBack)
            {
                HdnModelId.Value = m_ModelId.ToString();
                RptModelListBindData();
                DlstProductBindData();
            }
        }

        private void DlstProductBindData()
        {
            // Converts the 1-based page index to a row offset: page 3 with 20 per page starts at
            // row 40.
            IList<ProductInfo> infoList = Product.GetProductInfoList(m_ModelId, (Pager.CurrentPageIndex - 1) * Pager.PageSize,
                                                                     Pager.PageSize, m_ProductName, m_ProductType);
            CommonProductBindData(infoList);
        }

        private void CommonProductBindData(IList<ProductInfo> infoList)
        {
            IList<ProductInfo> resultList = new List<ProductInfo>();
            int removeProductOfTotal = 0;
            // Expansion runs only when property rows or an excluded product are needed; otherwise
            // the fetched list is bound unchanged.
            if (m_ShowPropertyProduct || !string.IsNullOrEmpty(m_ProductId))
            {
                foreach (ProductInfo productInfo in infoList)
                {
                    // The product named by the ProductID query value is left out, and each skipped
                    // row is counted so the pager total can be reduced.
                    if(!string.IsNullOrEmpty(m_ProductId) && productInfo.ProductId == DataConverter.CLng(m_ProductId))
                    {
                        removeProductOfTotal ++;
                        continue;
                    }
                    if (m_ShowPropertyProduct && !string.IsNullOrEmpty(productInfo.Properties))
                    {
                        // Each property value becomes its own row named like "Name（value）" with
                        // '#' shown as '|'; a page of 20 products where one has 3 values yields 22
                        // rows.
                        IList<string> propertyList = Product.GetProductPropertiesList(productInfo.Properties, '#');
                        foreach (string propertyValue in propertyList)
                        {
                            ProductInfo tempInfo = new ProductInfo();
                            tempInfo.ProductId = productInfo.ProductId;
                            tempInfo.TableName = productInfo.TableName;
                            tempInfo.ProductName = productInfo.ProductName + "（" + propertyValue.Replace('#', '|') + "）";
                            tempInfo.Properties = propertyValue;
                            tempInfo.PriceInfo.Price = productInfo.PriceInfo.Price;
                            tempInfo.ProductThumb = productInfo.ProductThumb;
                            resultList.Add(tempInfo);
                        }
                    }
                    else
                    {
                        resultList.Add(productInfo);
                    }
                }
            }
            else
            {
                resultList = infoList;
            }
            DlstProduct.DataSource = resultList;
            // The total is Product.GetTotalOfProducts less the rows skipped above; expanded
            // property rows are not added to it.
            Pager.RecordCount = Product.GetTotalOfProducts() - removeProductOfTotal;
            DlstProduct.DataBind();

            // With no rows the list is hidden and the TbEmpty table is shown instead.
            DlstProduct.Visible = (resultList.Count != 0);
            TbEmpty.Visible = !DlstProduct.Visible;
        }

        protected void Pager_PageChanged(object src, Framework.Controls.PageChangedEventArgs e)
        {
            Pager.CurrentPageIndex = e.NewPageIndex;
            // Fields do not survive postbacks, so the model comes back from the hidden field; the
            // keyword replaces the query-string name only when the box is not empty.
            m_ModelId = DataConverter.CLng(HdnModelId.Value);
            if (!string.IsNullOrEmpty(TxtKeyWord.Text)) m_ProductName = TxtKeyWord.Text;
            DlstProductBindData();
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            // Unlike paging, the search takes the box text even when it is empty.
            m_ProductName = TxtKeyWord.Text;
            m_ModelId = DataConverter.CLng(HdnModelId.Value);
            DlstProductBindData();
        }

        #region 模型列表事件

        private void RptModelListBindData()
        {
            RptModelList.DataSource = ModelManager.GetShopModelList(ModelShowType.General);
            RptModelList.DataBind();
        }

        /// <summary>
        /// 处理模型列表中LinkButton的Command事件
        /// </summary>
        protected void RptModelList_ItemCommand(object sender, CommandEventArgs e)
        {
            if (e.CommandName == "ShowPresentList")
            {
                m_ModelId = DataConverter.CLng(e.CommandArgument);
                DlstProductBindData();
                // Storing the model id lets later paging and searches stay on this model.
                HdnModelId.Value = m_ModelId.ToString();
            }
        }

        #endregion

        #region 商品列表事件

        protected void DlstProduct_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Header, footer and separator items carry no product and are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                ImageButton imgbtn = e.Item.FindControl("Imgbtn") as ImageButton;
                LinkButton lbtn = e.Item.FindControl("LbtnProductName") as LinkButton;
                ProductInfo productItem = e.Item.DataItem as ProductInfo;
                if (!productItem.IsNull)
                {
                    if (imgbtn != null)
                    {
                        int width = DradeZo.Framework.Components.SiteConfig.ThumbsConfig.ThumbsWidth;
                        int height = DradeZo.Framework.Components.SiteConfig.ThumbsConfig.ThumbsHeight;
                        // A zero configured size leaves the control's own width or height in
                        // place.
                        if (width != 0) imgbtn.Width = width;
                        if (height != 0) imgbtn.Height = height;
                        
                        //如果商品缩略图不为空
                        if (!string.IsNullOrEmpty(productItem.ProductThumb))
                        {
                            // Without a thumbnail, ImageUrl stays as set in the markup.
                            imgbtn.ImageUrl = Framework.Common.Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath +
                                              VirtualPathUtility.AppendTrailingSlash(DradeZo.Framework.Components.SiteConfig.SiteOption.UploadDir), productItem.ProductThumb);
                        }
 
                        imgbtn.OnClientClick = GetReturnValue(productItem);
                    }

                    if (lbtn != null)
                    {
                        lbtn.Text = productItem.ProductName;
                        lbtn.OnClientClick = GetReturnValue(productItem);
                    }
                }

            }
        }

        /// <summary>
        /// Builds the click script for a row: for name "Pen", id 7 and properties "Red" with
        /// expansion on, it gives
        /// window.opener.DoProductListPostBack('Pen$$$7|Red');window.close(); with expansion off,
        /// the "|Red" part is left out. Name and properties are JavaScript-string encoded; the id
        /// is written as is.
        /// </summary>
        private string GetReturnValue(ProductInfo info)
        {
            if (m_ShowPropertyProduct)
            {
                return
                    string.Format("window.opener." + m_FunctionName + "('{0}$$${1}|{2}');window.close();", HttpUtility.JavaScriptStringEncode(info.ProductName),
                                  info.ProductId, HttpUtility.JavaScriptStringEncode(info.Properties));
            }
            else
            {
                return string.Format("window.opener." + m_FunctionName + "('{0}$$${1}');window.close();", HttpUtility.JavaScriptStringEncode(info.ProductName),
                                     info.ProductId);
            }
        }


        #endregion

    }
}
