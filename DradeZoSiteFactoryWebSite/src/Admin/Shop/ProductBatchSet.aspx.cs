/*
 * Applies one set of admin-chosen attribute values to many products at once. Products are chosen
 * either by a typed ID list or by selected nodes filtered by checked shop models, which
 * ProductCommon turns into an ID list. For each ID, the page loads the product through one reused
 * Product object and rebuilds its field table with GetDataTable. It then adds special and
 * related-node rows and applies form values through SetProductInfo, which calls SetAlarmNum,
 * SetWholesale and SetSalePromotion. Each product is saved with Product.Update. Each attribute has
 * its own Chk checkbox, and an attribute whose box is unchecked keeps its stored value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Collections.ObjectModel;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;


namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class ProductBatchSet : AdminPage
    {
        /// <summary>
        /// Filled from the ModelID query value on every request.
        /// </summary>
        protected int m_ModelId;
        protected ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager ScriptManager1;
        protected RadioButton RadGeneralIdList;
        protected TextBox TxtGeneralIdList;
        protected RadioButton RadNode;
        protected ListBox LstNodes;
        protected ExtendedCheckBoxList ChblModelNameList;
        protected CheckBox ChkBarCode;
        protected TextBox TxtBarCode;
        protected CheckBox ChkUnit;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.ProductUnitPicker ProductUnitPick;
        protected CheckBox ChkKeyword;
        protected DradeZo.SiteFactory.WebSite.Controls.FieldControl.KeywordType Keyword;
        protected CheckBox ChkStocksProject;
        protected RadioButtonList RadlStocksProject;
        protected CheckBox ChkAlarmNum;
        protected TextBox TxtAlarmNum;
        protected CheckBox ChkTaxRateTypeSetting;
        protected DradeZo.SiteFactory.WebSite.Controls.TaxRateSetting TaxRateTypeSetting;
        protected CheckBox ChkTaxRate;
        protected TextBox TxtTaxRate;
        protected CheckBox ChkWeight;
        protected TextBox TxtWeight;
        protected CheckBox ChkProductType;
        protected RadioButtonList RadlProductType;
        protected CheckBox ChkSetIsNew;
        protected CheckBox ChkIsNew;
        protected CheckBox ChkSetIsHot;
        protected CheckBox ChkIsHot;
        protected CheckBox ChkSetIsBest;
        protected CheckBox ChkIsBest;
        protected CheckBox ChkServiceTerm;
        protected TextBox TxtServiceTerm;
        protected DropDownList DropServiceTermUnit;
        protected CheckBox ChkDownloadUrl;
        protected TextBox TxtDownloadUrl;
        protected DradeZo.Framework.Controls.UrlValidator VurlDownloadUrl;
        protected CheckBox ChkDownloadUrlRemark;
        protected TextBox TxtDownloadUrlRemark;
        protected CheckBox ChkProducer;
        protected DradeZo.SiteFactory.WebSite.Controls.FieldControl.Producer Producer;
        protected CheckBox ChkTrademark;
        protected DradeZo.SiteFactory.WebSite.Controls.FieldControl.Trademark Trademark;
        protected CheckBox ChkSetEnableSale;
        protected CheckBox ChkEnableSale;
        protected CheckBox ChkSetEnableBuyWhenOutofstock;
        protected CheckBox ChkEnableBuyWhenOutofstock;
        protected CheckBox ChkLimitNum;
        protected UpdatePanel UpnlLimitNum;
        protected TextBox TxtLimitNum;
        protected CheckBox ChkStars;
        protected DropDownList DropStars;
        protected CheckBox ChkPrice_Market;
        protected TextBox TxtPrice_Market;
        protected DradeZo.Framework.Controls.PositiveNumValidator VpnumPrice_Market;
        protected CheckBox ChkPrice;
        protected TextBox TxtPrice;
        protected DradeZo.Framework.Controls.PositiveNumValidator VpnumPrice;
        protected CheckBox ChkWholesale;
        protected UpdatePanel UpnlWholesale;
        protected CheckBox ChkEnableWholesale;
        protected HtmlTable tbWholesale;
        protected TextBox TxtNumber_Wholesale1;
        protected TextBox TxtPrice_Wholesale1;
        protected TextBox TxtNumber_Wholesale2;
        protected TextBox TxtPrice_Wholesale2;
        protected TextBox TxtNumber_Wholesale3;
        protected TextBox TxtPrice_Wholesale3;
        protected CheckBox ChkEnableSingleSell;
        protected RadioButton RadEnableSingleSell;
        protected RadioButton RadDisabledSingleSell;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.DependentProduct DependentProduct;
        protected CheckBox ChkSalePromotion;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.SalePromotion SalePromotion;
        protected CheckBox ChkPresentPoint;
        protected DradeZo.SiteFactory.ExtendedControls.ShowPointName ShowPointName1;
        protected TextBox TxtPresentPoint;
        protected DradeZo.SiteFactory.ExtendedControls.ShowPointName ShowPointName2;
        protected DradeZo.SiteFactory.ExtendedControls.ShowPointName ShowPointName3;
        protected CheckBox ChkPresentExp;
        protected TextBox TxtPresentExp;
        protected CheckBox ChkPresentMoney;
        protected TextBox TxtPresentMoney;
        protected CheckBox ChkEliteLevel;
        protected TextBox TxtEliteLevel;
        protected CheckBox ChkPriority;
        protected TextBox TxtPriority;
        protected CheckBox ChkHits;
        protected TextBox TxtHits;
        protected CheckBox ChkDayHits;
        protected TextBox TxtDayHits;
        protected CheckBox ChkWeekHits;
        protected TextBox TxtWeekHits;
        protected CheckBox ChkMonthHits;
        protected TextBox TxtMonthHits;
        protected CheckBox ChkUpdateTime;
        protected DradeZo.Framework.Controls.DatePicker PickDate;
        protected CheckBox ChkTemplateFile;
        protected DradeZo.SiteFactory.ExtendedControls.TemplateSelectControl FscTemplate;
        protected CheckBox ChkProductPic;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.ProductPic ProductPic1;
        protected CheckBox ChkProductIntro;
        protected TextBox TxtProductIntro;
        protected CheckBox ChkProductExplain;
        protected DradeZo.Framework.Controls.Editor.PEeditor ProductExplain;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnBacthSet;
        protected Button BtnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A one-item settings collection holding "50" is given to the keyword, producer and
            // trademark controls on every request, before the first-load branch; on first load the
            // keyword control's settings are then replaced.
            Collection<string> setting = new Collection<string>();
            setting.Add("50");
            Keyword.Settings = setting;
            Producer.Settings = setting;
            Trademark.Settings = setting;


            // Read on postbacks as well, because it sits outside the IsPostBack check.
            m_ModelId = RequestInt32("ModelID");
            if (!Page.IsPostBack)
            {
                // Prefills the ID box on first load only, so an edited value survives postback.
                TxtGeneralIdList.Text = RequestString("GeneralIdList");

                IList<NodeInfo> nodeList = Nodes.GetNodeNameForContainerItems();
                ListItem item;
                // With no container nodes, a single disabled placeholder item with value "0" is
                // added instead of binding an empty list.
                if (nodeList.Count < 1)
                {
                    item = new ListItem("无节点，请先添加节点", "0");
                    item.Enabled = false;
                    LstNodes.Items.Add(item);
                }
                else
                {
                    LstNodes.DataSource = nodeList;
                    LstNodes.DataBind();
                }
                Collection<string> collection = new Collection<string>();
                // Replaces the keyword control's settings with the keyword list returned by
                // Keywords.GetStrArrayKeywords(4).
                collection.Add(Keywords.GetStrArrayKeywords(4));
                Keyword.Settings = collection;

                // Both radios get the same script, which tests the disable radio: the
                // 'trDependentProduct' row is shown when single sell is disabled and hidden
                // otherwise, whichever radio was clicked.
                RadEnableSingleSell.Attributes.Add("onclick", "if (document.getElementById('" + RadDisabledSingleSell.ClientID + "').checked == true) {document.getElementById('trDependentProduct').style.display='';} else {document.getElementById('trDependentProduct').style.display='none';}");
                RadDisabledSingleSell.Attributes.Add("onclick", "if (document.getElementById('" + RadDisabledSingleSell.ClientID + "').checked == true) {document.getElementById('trDependentProduct').style.display='';} else {document.getElementById('trDependentProduct').style.display='none';}");

                // Shop models are shown by ModelName with ModelId as value; the checked ones later
                // narrow the node-based product selection.
                ChblModelNameList.DataSource = ModelManager.GetShopModelList(ModelShowType.InfoSearch);
                ChblModelNameList.DataTextField = "ModelName";
                ChblModelNameList.DataValueField = "ModelId";
                ChblModelNameList.DataBind();
            }
        }

        protected void BtnBacthSet_Click(object sender, EventArgs e)
        {
            string generalIdList = string.Empty;
            // The ID box is the first source of IDs; if the node radio is also checked, the node
            // branch below runs afterwards and replaces generalIdList.
            if (RadGeneralIdList.Checked)
            {
                if (string.IsNullOrEmpty(TxtGeneralIdList.Text))
                {
                    this.WriteErrMsg("对不起，您还没指定要批量设置属性的商品的ID！", "");
                }
                else
                {
                    generalIdList = TxtGeneralIdList.Text;
                }
            }
            if (RadNode.Checked)
            {
                // Gathers the values of every selected node through StringHelper.AppendString.
                StringBuilder nodeIdList = new StringBuilder();
                foreach (ListItem litem in LstNodes.Items)
                {
                    if (litem.Selected)
                    {
                        StringHelper.AppendString(nodeIdList, litem.Value);
                    }
                }
                // The checked model IDs are read even when empty and passed along with the nodes.
                string modelIdList = ChblModelNameList.SelectList();

                if (string.IsNullOrEmpty(nodeIdList.ToString()))
                {
                    this.WriteErrMsg("对不起，您还没指定要批量设置属性的商品的栏目！", "");
                }
                else
                {
                    // The result is split on commas below, so it is expected to be a
                    // comma-separated ID list.
                    generalIdList = ProductCommon.GetGeneralIdList(nodeIdList.ToString(), modelIdList);
                }
            }

            #region
            int generalId;
            ProductInfo productInfo;
            DataTable fieldValueDataTable;
            IList<FieldInfo> fieldInfoList;
            DataTable newFieldValueDataTable;
            string specialId;
            string reletedInfoIdList;
            IList<CommonModelInfo> infoList;
            IList<ProductDataInfo> productDataInfoList;
            IList<ProductPriceInfo> productPriceInfoList;

            // One Product instance serves the whole loop; each GetProductAllDataById call reloads
            // it, so ProductInfoData and the two lists must be read after that call for the same
            // ID.
            Product product = new Product();

            // Empty entries are dropped, so "12,,15," yields 12 and 15; an empty list means no
            // product is updated.
            foreach (string id in generalIdList.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
            {
                generalId = DataConverter.CLng(id);

                //根据ID获得商品信息、数据表信息、规格信息            
                product.GetProductAllDataById(generalId);
                productInfo = product.ProductInfoData;
                fieldValueDataTable = productInfo.Fields;
                // The model ID comes from the ModelID column of the first row of the product's
                // field table, and that model's field list decides which columns are copied.
                fieldInfoList = Field.GetFieldList(DataConverter.CLng(fieldValueDataTable.Rows[0]["ModelID"].ToString()), false);
                newFieldValueDataTable = GetDataTable(fieldInfoList, fieldValueDataTable);
                // The product's special IDs are stored later as a LinkField row named SpecialId.
                specialId = Special.GetSpecialInfoIds(generalId);

                reletedInfoIdList = string.Empty;
                infoList = ContentManage.GetInfoList(DataConverter.CLng(id));
                foreach (CommonModelInfo info in infoList)
                {
                    // Only related items with Status of 90 or more add their node; for example,
                    // items at nodes 3 (status 99) and 7 (status 0) give "3,", which is trimmed to
                    // "3" below.
                    if (info.Status >= 90)
                    {
                        reletedInfoIdList = reletedInfoIdList + info.NodeId.ToString() + ",";
                    }
                }
                AddNewRows(newFieldValueDataTable, "SpecialId", specialId, FieldType.LinkField, 0);
                AddNewRows(newFieldValueDataTable, "InfoId", reletedInfoIdList.TrimEnd(new char[] { ',' }), FieldType.MultiLinkField, 0);
                // The rebuilt table replaces the loaded one, so Update receives the copied model
                // fields plus every appended row.
                productInfo.Fields = newFieldValueDataTable;
                productDataInfoList = product.ProductDataInfoList;
                productPriceInfoList = product.ProductPriceInfoList;

                //设置商品属性
                SetProductInfo(productInfo, productDataInfoList, DataConverter.CLng(id));

                // Each product is saved on its own, inside the loop.
                Product.Update(generalId, productInfo, productDataInfoList, productPriceInfoList);
            }
            WriteSuccessMsg("批量编辑成功！", "ProductManage.aspx");
            #endregion

        }

        /// <summary>
        /// Builds a four-column table (FieldName, FieldValue, FieldType, FieldLevel). Each model
        /// field except Attachment and DownloadLink is copied from row 0 of the content table and
        /// converted with ContentManage.ToFieldType. Then one row is appended for each checked
        /// statistics, date or template box. Appended rows are added after the copied rows, not
        /// merged into them.
        /// </summary>
        private DataTable GetDataTable(IList<FieldInfo> fieldInfoList, DataTable contentDataTable)
        {
            DataTable newFieldValueDataTable = new DataTable();
            newFieldValueDataTable.Columns.Add("FieldName");
            newFieldValueDataTable.Columns.Add("FieldValue");
            newFieldValueDataTable.Columns.Add("FieldType");
            newFieldValueDataTable.Columns.Add("FieldLevel");
            DataRow newRow;
            foreach (FieldInfo fieldInfo in fieldInfoList)
            {
                if (fieldInfo.FieldType != FieldType.Attachment && fieldInfo.FieldType != FieldType.DownloadLink)
                {
                    newRow = newFieldValueDataTable.NewRow();
                    newRow["FieldName"] = fieldInfo.FieldName;
                    // A model field with no matching column in the content table makes the DataRow
                    // indexer throw.
                    newRow["FieldValue"] = ContentManage.ToFieldType(contentDataTable.Rows[0][fieldInfo.FieldName].ToString(), fieldInfo.FieldType);
                    newRow["FieldType"] = fieldInfo.FieldType;
                    newRow["FieldLevel"] = fieldInfo.FieldLevel;
                    newFieldValueDataTable.Rows.Add(newRow);
                }
            }

            // The box text is stored as entered, with FieldLevel 0; no number or date conversion
            // happens here.
            if (ChkEliteLevel.Checked)
            {
                AddNewRows(newFieldValueDataTable, "EliteLevel", TxtEliteLevel.Text, FieldType.NumberField, 0);
            }
            if (ChkPriority.Checked)
            {
                AddNewRows(newFieldValueDataTable, "Priority", TxtPriority.Text, FieldType.NumberField, 0);
            }
            if (ChkHits.Checked)
            {
                AddNewRows(newFieldValueDataTable, "Hits", TxtHits.Text, FieldType.NumberField, 0);
            }
            if (ChkDayHits.Checked)
            {
                AddNewRows(newFieldValueDataTable, "DayHits", TxtDayHits.Text, FieldType.NumberField, 0);
            }
            if (ChkWeekHits.Checked)
            {
                AddNewRows(newFieldValueDataTable, "WeekHits", TxtWeekHits.Text, FieldType.NumberField, 0);
            }
            if (ChkMonthHits.Checked)
            {
                AddNewRows(newFieldValueDataTable, "MonthHits", TxtMonthHits.Text, FieldType.NumberField, 0);
            }
            if (ChkUpdateTime.Checked)
            {
                AddNewRows(newFieldValueDataTable, "UpdateTime", PickDate.Text, FieldType.DateField, 0);
            }
            if (ChkTemplateFile.Checked)
            {
                AddNewRows(newFieldValueDataTable, "TemplateFile", FscTemplate.Text, FieldType.Template, 0);
            }
            return newFieldValueDataTable;
        }

        /// <summary>
        /// 添加新行
        /// </summary>
        /// <param name="dataTable">数据表</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="fieldValue">字段值</param>
        /// <param name="fieldType">字段类型</param>
        /// <param name="fieldLevel">字段指定的级别</param>
        private void AddNewRows(DataTable dataTable, string fieldName, string fieldValue, FieldType fieldType, int fieldLevel)
        {
            // The table must already have the four columns made in GetDataTable, or the column
            // assignments below throw.
            DataRow newRow = dataTable.NewRow();
            newRow["FieldName"] = fieldName;
            newRow["FieldValue"] = fieldValue;
            newRow["FieldType"] = fieldType;
            newRow["FieldLevel"] = fieldLevel;
            dataTable.Rows.Add(newRow);
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            BasePage.ResponseRedirect("ProductManage.aspx");
        }

        /// <summary>
        /// 设置商品属性
        /// </summary>
        /// <param name="productInfo">商品属性</param>
        /// <param name="productDataInfoList">商品规格</param>
        /// <param name="generalId">通用ID</param>
        private void SetProductInfo(ProductInfo productInfo, IList<ProductDataInfo> productDataInfoList, int generalId)
        {
            // Each block changes its property only when its checkbox is checked; otherwise the
            // loaded value is kept.
            if (ChkBarCode.Checked)
            {
                productInfo.BarCode = TxtBarCode.Text;
            }
            if (ChkUnit.Checked)
            {
                productInfo.Unit = ProductUnitPick.ProductUnit;
            }
            // The "50" settings are assigned again here, before the controls' FieldValue is read.
            Collection<string> setting = new Collection<string>();
            setting.Add("50");
            Keyword.Settings = setting;
            Producer.Settings = setting;
            Trademark.Settings = setting;
            if (ChkKeyword.Checked)
            {
                // The keyword value is split on "|" with empty parts dropped, so "a||b|" gives "a"
                // and "b".
                string[] fieldValues = Keyword.FieldValue.ToString().Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                KeywordInfo keywordInfo;

                foreach (string keyword in fieldValues)
                {
                    keywordInfo = new KeywordInfo();
                    // An unknown keyword is added as type 1 with QuoteTimes 1; a known one goes
                    // through UpdateQuoteTimes with 1.
                    if (!Keywords.Exists(keyword))
                    {
                        keywordInfo.KeywordText = keyword;
                        keywordInfo.KeywordType = 1;//商品关键字
                        keywordInfo.LastUseTime = DateTime.Now;
                        keywordInfo.Priority = 0;
                        keywordInfo.QuoteTimes = 1;
                        Keywords.Add(keywordInfo);
                    }
                    else
                    {
                        Keywords.UpdateQuoteTimes(keyword, 1);
                    }
                    // In both branches the keyword is looked up by name, so the relationship uses
                    // the stored KeywordId.
                    keywordInfo = Keywords.GetKeywordByKeywordName(keyword);
                    // Runs for every product in the batch, linking each keyword to the current
                    // product's ID.
                    Keywords.AddToKeyworRelationShip(keywordInfo.KeywordId, generalId);
                }
                // The whole "|"-separated string is stored, not the split parts.
                productInfo.Keyword = Keyword.FieldValue.ToString();
            }
            if (ChkStocksProject.Checked)
            {
                // The selected radio value is converted to a number and cast straight to the enum.
                productInfo.StocksProject = (StocksProject)DataConverter.CLng(RadlStocksProject.SelectedValue);
            }
            if (ChkAlarmNum.Checked)
            {
                // Alarm numbers go to spec rows or to the product; see SetAlarmNum.
                SetAlarmNum(productInfo, productDataInfoList);
            }
            if (ChkTaxRateTypeSetting.Checked)
            {
                productInfo.IncludeTax = TaxRateTypeSetting.TaxRate;
            }
            if (ChkTaxRate.Checked)
            {
                productInfo.TaxRate = DataConverter.CDouble(TxtTaxRate.Text);
            }
            if (ChkWeight.Checked)
            {
                productInfo.Weight = DataConverter.CDouble(TxtWeight.Text);
            }
            if (ChkProductType.Checked)
            {
                productInfo.ProductType = (ProductType)DataConverter.CLng(RadlProductType.SelectedValue);
            }
            if (ChkSetIsNew.Checked)
            {
                productInfo.IsNew = ChkIsNew.Checked;
            }
            if (ChkSetIsHot.Checked)
            {
                productInfo.IsHot = ChkIsHot.Checked;
            }
            if (ChkSetIsBest.Checked)
            {
                productInfo.IsBest = ChkIsBest.Checked;
            }

            if (ChkServiceTerm.Checked)
            {
                // Term and unit are set together from the one checkbox.
                productInfo.ServiceTerm = DataConverter.CLng(TxtServiceTerm.Text);
                productInfo.ServiceTermUnit = (ServiceTermUnit)DataConverter.CLng(DropServiceTermUnit.SelectedValue);
            }

            if (ChkDownloadUrl.Checked)
            {
                productInfo.DownloadUrl = TxtDownloadUrl.Text;
            }
            if (ChkDownloadUrlRemark.Checked)
            {
                productInfo.Remark = TxtDownloadUrlRemark.Text;
            }

            if (ChkSetEnableSale.Checked)
            {
                productInfo.EnableSale = ChkEnableSale.Checked;
            }

            if (ChkProductIntro.Checked)
            {
                // The intro is limited to 255 characters.
                if (TxtProductIntro.Text.Length > 255)
                {
                    WriteErrMsg("<li>商品简介不能超过255字符！</li>");
                }
                productInfo.ProductIntro = TxtProductIntro.Text;
            }

            if (ChkProductExplain.Checked)
            {
                productInfo.ProductExplain = ProductExplain.Value;
            }

            if (ChkProductPic.Checked)
            {
                // The picture control writes its values straight into productInfo.
                ProductPic1.GetProductPic(productInfo);
            }

            if (ChkProducer.Checked)
            {
                productInfo.ProducerName = Producer.FieldValue.ToString();
            }

            if (ChkTrademark.Checked)
            {
                productInfo.TrademarkName = Trademark.FieldValue.ToString();
            }

            if (ChkSetEnableBuyWhenOutofstock.Checked)
            {
                productInfo.EnableBuyWhenOutofstock = ChkEnableBuyWhenOutofstock.Checked;
            }

            if (ChkLimitNum.Checked)
            {
                productInfo.LimitNum = DataConverter.CLng(TxtLimitNum.Text);
            }

            //设置推荐星级
            if (ChkStars.Checked)
            {
                productInfo.Stars = DataConverter.CLng(DropStars.SelectedValue);
            }
            if (ChkPrice_Market.Checked)
            {
                productInfo.PriceMarket = DataConverter.CDecimal(TxtPrice_Market.Text);
            }
            if (ChkPrice.Checked)
            {
                // The sale price lives on the PriceInfo sub-object, unlike the market price above.
                productInfo.PriceInfo.Price = DataConverter.CDecimal(TxtPrice.Text);
            }
            if (ChkWholesale.Checked)
            {
                // Wholesale also depends on the limit number; see SetWholesale.
                SetWholesale(productInfo);
            }
            if (ChkEnableSingleSell.Checked)
            {
                // The single-sell flag and the dependent product list are set together.
                productInfo.EnableSingleSell = RadEnableSingleSell.Checked;
                productInfo.DependentProducts = DependentProduct.DependentProducts;
            }
            // Called whatever the boxes above hold; each promotion and gift field checks its own
            // box.
            SetSalePromotion(productInfo);
        }

        /// <summary>
        /// 设置促销活动
        /// </summary>
        /// <param name="productInfo">商品信息</param>
        private void SetSalePromotion(ProductInfo productInfo)
        {
            if (ChkSalePromotion.Checked)
            {
                productInfo.SalePromotionType = SalePromotion.SalePromotionType;
                productInfo.MinNumber = SalePromotion.MinNumber;
                productInfo.PresentNumber = SalePromotion.PresentNumber;
                // PresentId is converted to a number here, unlike the other promotion values.
                productInfo.PresentId = DataConverter.CLng(SalePromotion.PresentId);
            }
            if (ChkPresentPoint.Checked)
            {
                productInfo.PresentPoint = DataConverter.CLng(TxtPresentPoint.Text);
            }
            if (ChkPresentExp.Checked)
            {
                productInfo.PresentExp = DataConverter.CLng(TxtPresentExp.Text);
            }
            if (ChkPresentMoney.Checked)
            {
                productInfo.PresentMoney = DataConverter.CDecimal(TxtPresentMoney.Text);
            }
        }

        /// <summary>
        /// If the product has spec rows, every row gets the alarm number and the product-level
        /// value is left alone. For example, 3 rows all receive it, while a null or empty list sets
        /// productInfo.AlarmNum instead.
        /// </summary>
        private void SetAlarmNum(ProductInfo productInfo, IList<ProductDataInfo> productDataInfoList)
        {
            int alarmNum = DataConverter.CLng(TxtAlarmNum.Text);
            if (productDataInfoList != null && productDataInfoList.Count > 0)
            {
                foreach (ProductDataInfo dataInfo in productDataInfoList)
                {
                    dataInfo.AlarmNum = alarmNum;
                }
            }
            else
            {
                productInfo.AlarmNum = alarmNum;
            }
        }

        /// <summary>
        /// 设置批发信息
        /// </summary>
        /// <param name="productInfo">商品信息</param>
        private void SetWholesale(ProductInfo productInfo)
        {
            // Wholesale is turned on only when its box is checked and the limit text converts to
            // 0; for example, limit "5" turns it off even if the box is checked. TxtLimitNum is
            // read even when ChkLimitNum is unchecked, and on the false path the tier values stay
            // as loaded.
            if (ChkEnableWholesale.Checked && DataConverter.CLng(TxtLimitNum.Text) == 0)
            {
                productInfo.EnableWholesale = true;
                productInfo.PriceInfo.NumberWholesale1 = DataConverter.CLng(TxtNumber_Wholesale1.Text);
                productInfo.PriceInfo.NumberWholesale2 = DataConverter.CLng(TxtNumber_Wholesale2.Text);
                productInfo.PriceInfo.NumberWholesale3 = DataConverter.CLng(TxtNumber_Wholesale3.Text);
                productInfo.PriceInfo.PriceWholesale1 = DataConverter.CDecimal(TxtPrice_Wholesale1.Text);
                productInfo.PriceInfo.PriceWholesale2 = DataConverter.CDecimal(TxtPrice_Wholesale2.Text);
                productInfo.PriceInfo.PriceWholesale3 = DataConverter.CDecimal(TxtPrice_Wholesale3.Text);
            }
            else
            {
                productInfo.EnableWholesale = false;
            }
        }

        /// <summary>
        /// Disables the enable-wholesale box on the server whenever the limit is above 0, the same
        /// condition SetWholesale uses.
        /// </summary>
        protected void TxtLimitNum_TextChanged(object sender, EventArgs e)
        {
            if (DataConverter.CLng(TxtLimitNum.Text) > 0)
            {
                ChkEnableWholesale.Enabled = false;
            }
            else
            {
                ChkEnableWholesale.Enabled = true;
            }
        }

        /// <summary>
        /// Shows the tier table only while wholesale is enabled.
        /// </summary>
        protected void ChkEnableWholesale_CheckedChanged(object sender, EventArgs e)
        {
            if (ChkEnableWholesale.Checked)
            {
                tbWholesale.Visible = true;
            }
            else
            {
                tbWholesale.Visible = false;
            }
        }
    }
}
