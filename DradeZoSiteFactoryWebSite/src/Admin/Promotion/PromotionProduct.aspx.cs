/*
 * Manages the products that pay promotion commission. On the first request Page_Load runs a
 * query-string Action (Delete or Save of one record by ID) and builds navigator text for the
 * search given by ListType and KeyWord. On any request it passes an AddProductButton postback's
 * event argument to AddProduct. The batch buttons act on the grid's checked rows, either deleting
 * them or saving each row's commission type and rate. EgvPromotion_RowDataBound fills each row,
 * including a per-row save link for a client-side SavePromotion call. Outcomes are reported
 * through WriteSuccessMsg or WriteErrMsg as lists of <li> messages.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Promotion;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class PromotionProduct : AdminPage
    {
        #region 内部变量

        /// <summary>
        /// Search kind and keyword from the query string; Page_Load sets them only when the request
        /// is not a postback, and the batch handlers put them into their return address.
        /// </summary>
        private int m_ListType;
        private string m_KeyWord;

        #endregion 内部变量

        #region Page_Load事件

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                this.m_ListType = RequestInt32("ListType");
                this.m_KeyWord = RequestString("KeyWord");
                int id = RequestInt32("ID");
                // Action Delete removes the record with the query-string ID. Action Save loads
                // that record, sets CommissionType and Rate from the query string and updates it.
                // A Save for an ID with no record does nothing.
                switch (RequestString("Action"))
                {
                    case "Delete":

                        // Delete takes ids as text; the batch delete handler passes the grid's
                        // selection list to the same method.
                        if (Bll.Promotion.Promotion.Delete(id.ToString()))
                        {
                            WriteSuccessMsg("<li>删除指定的记录成功！</li>", "PromotionProduct.aspx");
                        }
                        else
                        {
                            WriteErrMsg("<li>删除指定的记录失败！</li>", "PromotionProduct.aspx");
                        }
                        break;
                    case "Save":
                        Model.Promotion.PromotionInfo promotionInfo = Bll.Promotion.Promotion.GetPromotionInfoById(id);
                        if (!promotionInfo.IsNull)
                        {
                            promotionInfo.CommissionType = RequestInt32("CommissionType");
                            promotionInfo.Rate = DataConverter.CDecimal(RequestString("Rate"));
                            if (promotionInfo.Rate < 0)
                            {
                                WriteErrMsg("<li>指定记录的佣金设置不能为负数！</li>", "PromotionProduct.aspx");
                            }
                            if (Bll.Promotion.Promotion.Update(promotionInfo))
                            {
                                WriteSuccessMsg("<li>更新指定的记录成功！</li>", "PromotionProduct.aspx");
                            }
                            else
                            {
                                WriteErrMsg("<li>更新指定的记录失败！</li>", "PromotionProduct.aspx");
                            }

                        }
                        break;
                    default:
                        break;
                }

                // ListType 1 is a product name search, 2 a fixed commission search shown in 元, and
                // 3 a percentage search shown in %.
                switch (this.m_ListType)
                {
                    case 1:
                        //搜索商品名称
                        SmpNavigator.AdditionalNode = "搜索商品名称中含有 <span style='color:red'>" + HttpUtility.HtmlEncode(this.m_KeyWord) + "</span> 的记录";
                        break;
                    case 2:
                    case 3:     //搜索佣金百分比、固定佣金

                        var sb = new StringBuilder();
                        string vCommMun = "元";
                        if (this.m_ListType == 2)
                        {
                            sb.Append("搜索固定佣金");

                        }
                        else
                        {
                            sb.Append("搜索佣金百分比");
                            vCommMun = "%";
                        }

                        //判断是否是范围搜索
                        if (this.m_KeyWord.Contains("$$$"))
                        {
                            // A keyword such as "5$$$10" is a range from 5 to 10. Empty parts are
                            // kept, so both ends can always be read.
                            string[] searchRange = this.m_KeyWord.Split(new string[] { "$$$" }, StringSplitOptions.None);
                            decimal startNum = DataConverter.CDecimal(searchRange[0].ToString());
                            decimal endNum = DataConverter.CDecimal(searchRange[1].ToString());

                            if (startNum == endNum)
                            {
                                sb.Append("为<span style='color:red'>" + startNum.ToString() + vCommMun + "</span> 的记录");

                            }
                            else
                            {
                                sb.Append("范围从<span style='color:red'>" + startNum.ToString() + vCommMun + "</span> 到 <span style='color:red'>" + endNum.ToString() + vCommMun + "</span> 的记录");

                            }
                        }
                        else
                        {
                            sb.Append("为<span style='color:red'>" + HttpUtility.HtmlEncode(this.m_KeyWord.ToString()) + vCommMun + "</span> 的记录");

                        }

                        SmpNavigator.AdditionalNode = sb.ToString();

                        break;
                    default:
                        break;
                }





            }
            //添加商品回发事件处理
            string eventArgument = Request.Params.Get("__EVENTARGUMENT");

            // A postback whose __EVENTTARGET is AddProductButton carries the chosen products in
            // __EVENTARGUMENT. This check also runs on postbacks, and an empty argument is
            // ignored.
            if (Request.Params.Get("__EVENTTARGET") == "AddProductButton" && !string.IsNullOrEmpty(eventArgument))
            {
                this.AddProduct(eventArgument);
            }
        }

        #endregion Page_Load事件

        #region 添加商品

        /// <summary>
        /// 添加商品
        /// </summary>
        /// <param name="eventArgument">事件参数，编号逗号最小购入量构成的串，示例：编号,最小购入量$编号,最小购入量</param>
        private void AddProduct(string eventArgument)
        {
            // Splits the argument at $ and drops empty pieces, then takes the text before the
            // first comma of each piece as the product id. Example: "12,1$15,1$" gives products 12
            // and 15.
            string[] productInfoStr = eventArgument.Split(new string[] { "$" }, StringSplitOptions.RemoveEmptyEntries);
            bool isSuccess = true;
            StringBuilder resultInfo = new StringBuilder();

            foreach (string item in productInfoStr)
            {
                string[] iProductInfo = item.Split(new char[] { ',' });
                int iProductId = DataConverter.CLng(iProductInfo[0]);
                var product = Bll.Shop.Product.GetProductById(iProductId);//生成商品类
                // An id with no product is skipped without a message and does not change
                // isSuccess.
                if (!product.IsNull)
                {
                    // A product can be added only once. An existing promotion marks the batch as
                    // failed, but later products are still tried. New promotions start with Rate 0
                    // and CommissionType 0 until they are edited in the grid.
                    if (Bll.Promotion.Promotion.Exists(product.ProductId))//商品已经存在
                    {
                        isSuccess = false;
                        resultInfo.Append("<li>商品：" + product.ProductName + " 添加失败，该商品已经是推广商品！</li>");
                        continue;
                    }
                    else if (Bll.Promotion.Promotion.Add(new Model.Promotion.PromotionInfo { ProductId = product.ProductId, Rate = 0, CommissionType = 0 }))
                    {
                        resultInfo.Append("<li>商品：" + product.ProductName + " 添加成功！</li>");
                        continue;
                    }
                    else
                    {
                        isSuccess = false;
                        resultInfo.Append("<li>商品：" + product.ProductName + " 添加失败！</li>");
                        continue;
                    }
                }


            }

            // One failure turns the whole result into an error message, but that message still
            // lists the successes.
            if (isSuccess)
            {
                WriteSuccessMsg(resultInfo.ToString(), "PromotionProduct.aspx");
            }
            else
            {
                WriteErrMsg(resultInfo.ToString(), "PromotionProduct.aspx");
            }
        }

        #endregion 添加商品

        #region 事件处理

        /// <summary>
        /// Deletes every checked row in one call by passing the grid's SelectList text to Delete.
        /// On success the message links back with ListType and KeyWord; on failure it links to the
        /// plain list.
        /// </summary>
        protected void EBtnBatchDelete_Click(object sender, EventArgs e)
        {
            StringBuilder selectList = new StringBuilder();
            selectList = this.EgvPromotion.SelectList;
            bool bl = Bll.Promotion.Promotion.Delete(selectList.ToString());
            if (bl)
            {
                WriteSuccessMsg("<li>删除选中的推广商品操作成功！</li>", "PromotionProduct.aspx?ListType=" + this.m_ListType + "&KeyWord=" + this.m_KeyWord);
            }
            else
            {
                WriteErrMsg("<li>删除失败！</li>", "PromotionProduct.aspx");
            }
        }

        /// <summary>
        /// 批量保存
        /// </summary>
        protected void EBtnBatchSave_Click(object sender, EventArgs e)
        {
            CheckBox ico;

            Model.Promotion.PromotionInfo promotionInfo;
            Model.Shop.ProductInfo product;
            StringBuilder resultInfo = new StringBuilder();
            bool isSuccess = true;
            // Each checked row is saved on its own, so a bad row is reported while the others
            // still update. DataKeys[i] gives the promotion id of row i, and the row's
            // DropCommissionType and TxtRate supply the new values.
            for (int i = 0; i < this.EgvPromotion.Rows.Count; i++)
            {
                ico = (CheckBox)this.EgvPromotion.Rows[i].Cells[this.EgvPromotion.CheckBoxColumnIndex].FindControl("CheckBoxButton");

                if (ico.Checked == true)
                {

                    promotionInfo = Bll.Promotion.Promotion.GetPromotionInfoById(DataConverter.CLng(this.EgvPromotion.DataKeys[i].Value.ToString()));
                    product = Bll.Shop.Product.GetProductById(promotionInfo.ProductId);
                    if (promotionInfo.IsNull || product.IsNull)
                    {
                        resultInfo.Append("<li>商品：<span style='color:red'>" + product.ProductName + "</span>佣金设置保存失败！</li>");
                        isSuccess = false;
                        continue;
                    }
                    promotionInfo.CommissionType = DataConverter.CLng(((DropDownList)EgvPromotion.Rows[i].FindControl("DropCommissionType")).SelectedValue);
                    promotionInfo.Rate = DataConverter.CDecimal(((TextBox)EgvPromotion.Rows[i].FindControl("TxtRate")).Text);
                    // A negative rate is rejected for that row before Update is called.
                    if (promotionInfo.Rate < 0)
                    {
                        resultInfo.Append("<li>商品：<span style='color:red'>" + product.ProductName + "</span>佣金设置保存失败，指定佣金不能为负数！</li>");
                        isSuccess = false;
                        continue;
                    }
                    if (Bll.Promotion.Promotion.Update(promotionInfo))
                    {
                        resultInfo.Append("<li>商品：" + product.ProductName + "佣金设置保存成功！</li>");
                        continue;
                    }
                    else
                    {
                        resultInfo.Append("<li>商品：<span style='color:red'>" + product.ProductName + "</span>佣金设置保存失败！</li>");
                        isSuccess = false;
                        continue;
                    }

                }

            }
            if (isSuccess)
            {
                WriteSuccessMsg(resultInfo.ToString(), "PromotionProduct.aspx?ListType=" + this.m_ListType + "&KeyWord=" + this.m_KeyWord);
            }
            else
            {
                WriteErrMsg(resultInfo.ToString(), "PromotionProduct.aspx");
            }
        }

        #endregion 事件处理

        #region 绑定商品记录数据

        /// <summary>
        /// Fills each data row of EgvPromotion from the bound record; header and footer rows are
        /// skipped.
        /// </summary>
        protected void EgvPromotion_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var webSiteConfig = SiteConfig.ShopConfig;
                DataRowView rowv = (DataRowView)e.Row.DataItem;
                ExtendedLabel lblNodeName = (ExtendedLabel)e.Row.FindControl("LblNodeName");
                HyperLink LnkProductName = (HyperLink)e.Row.FindControl("LnkProductName");
                Label LblProductPrice = (Label)e.Row.FindControl("LblProductPrice");//商品价格
                DropDownList DropCommissionType = (DropDownList)e.Row.FindControl("DropCommissionType");//佣金类型
                TextBox TxtRate = (TextBox)e.Row.FindControl("TxtRate");//佣金数值
                ExtendedLiteral LitSave = (ExtendedLiteral)e.Row.FindControl("LitSave");  //保存按钮

                // The save link is a span whose onclick calls SavePromotion with the record ID and
                // the client IDs of this row's dropdown and textbox. Passing these IDs points the
                // call at this row's controls.
                LitSave.Text = "<span style='cursor: pointer;' onclick=\"SavePromotion('" + rowv["ID"].ToString()
                    + "','" + DropCommissionType.ClientID + "','" + TxtRate.ClientID + "')\">保存</span>";

                LinkImage linkImage = (LinkImage)e.Row.FindControl("LinkImageModel");
                // The icon comes from the product's model, looked up by ModelId, and falls back to
                // Product.gif when the model has no icon. LinkType 0 turns the icon link off, and
                // any other value turns it on.
                string linkImageIcon = Bll.CommonModel.ModelManager.GetCacheModelById(DataConverter.CLng(rowv["ModelId"].ToString())).ItemIcon;
                if (string.IsNullOrEmpty(linkImageIcon))
                {
                    linkImageIcon = "Product.gif";
                }
                linkImage.Icon = linkImageIcon;
                linkImage.IsShowLink = DataConverter.CLng(rowv["LinkType"].ToString()) == 0 ? false : true;

                lblNodeName.BeginTag = "[";
                lblNodeName.Text = rowv["NodeName"].ToString();
                lblNodeName.EndTag = "]";

                LnkProductName.Text = rowv["ProductName"].ToString();
                LnkProductName.NavigateUrl = "../Shop/ProductView.aspx?GeneralID=" + rowv["GeneralId"].ToString();//预览地址
                LnkProductName.ToolTip = rowv["ProductName"].ToString();

                // Selects the stored CommissionType in the dropdown; the rate below is shown with
                // two decimals.
                DropCommissionType.SelectedValue = rowv["CommissionType"].ToString();//初始化佣金类型

                TextBox txtRate = TxtRate;
                txtRate.Text = DataConverter.CDecimal(rowv["Rate"].ToString()).ToString("0.00");


                //==========实例化价格悬浮的信息================
                string priceTmp = "市场参考价：" + rowv["Price_Market"] + " 当前零售价：" + DataConverter.CSingle(rowv["Price"]).ToString("0.00");


                // Member and agent prices are compared as two-decimal text. -1.00 means prices are
                // set per group, 0.00 means the group discount rate applies, and any other value
                // is a single price printed in the tooltip. Example: 88 formats as 88.00 and falls
                // to the default case.
                switch (DataConverter.CSingle(rowv["Price_Member"]).ToString("0.00"))
                {
                    case "-1.00":
                        priceTmp += " 会员价：详细设置每个会员组的价格";
                        break;
                    case "0.00":
                        priceTmp += " 会员价：使用会员组中设定的折扣比率";
                        break;
                    default:
                        priceTmp += " 统一会员价格：" + DataConverter.CSingle(rowv["Price_Member"]).ToString("0.00");
                        break;
                }


                switch (DataConverter.CSingle(rowv["Price_Agent"]).ToString("0.00"))
                {
                    case "-1.00":
                        priceTmp += " 代理价：详细设置每个代理商组的价格";
                        break;
                    case "0.00":
                        priceTmp += " 代理价：使用代理商组中设定的折扣比率";
                        break;
                    default:
                        priceTmp += " 统一代理商价格：" + DataConverter.CSingle(rowv["Price_Agent"]).ToString("0.00");
                        break;
                }

                //===============================================


                LblProductPrice.ToolTip = priceTmp;
                // The label shows the retail price with two decimals; the full price breakdown is
                // in its tooltip.
                LblProductPrice.Text = DataConverter.CSingle(rowv["Price"]).ToString("0.00");

                //初始化产品缩略图片
                var e_Image = (ExtendedImage)e.Row.FindControl("extendedImage");
                // An empty ProductThumb shows nopic.gif. Either way, the file is resolved under
                // the site virtual path plus the upload directory with a trailing slash.
                if (string.IsNullOrEmpty(rowv["ProductThumb"].ToString()))
                {
                    e_Image.Src = Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), "nopic.gif");
                }
                else
                {
                    e_Image.Src = Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), rowv["ProductThumb"].ToString());
                }

                //显示宽度高度优先判断高度
                if (webSiteConfig.ProductListThumbsHeight != 0)
                {
                    // Only one dimension is set: a nonzero height takes precedence, and the width
                    // is used only when the height is 0. When both are 0, no size is set.
                    e_Image.ImageHeight = webSiteConfig.ProductListThumbsHeight;
                }
                else if (webSiteConfig.ProductListThumbsWidth != 0)
                {
                    e_Image.ImageWidth = webSiteConfig.ProductListThumbsWidth;
                }
            }
        }

        #endregion 绑定商品记录数据
    }
}
