/*
 * Runs a wizard that applies the same edits to many shop products at once. The admin picks a
 * model, searches for products and moves them into a target list, then picks fields from a list
 * built from a fixed table of system fields plus the model's custom fields that hold a value.
 * Moving to the next step shows one input row per chosen system field and binds an editor for each
 * chosen custom field; both name lists are kept in ViewState. On finish, each target product is
 * reloaded and its field table is rebuilt with the edited values. Its ProductInfo and data records
 * receive the chosen system values, and its static HTML is regenerated after a successful Update.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.WebSite.Controls.FieldControl;
using DradeZo.SiteFactory.Bll.StaticHtml;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.ModelControls;
using FieldControl = DradeZo.SiteFactory.ExtendedControls.FieldControl;
using DradeZo.Framework.Components;
using ContentManage = DradeZo.SiteFactory.Bll.Contents.ContentManage;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductBatchModify : AdminPage
    {
         #region 系统字段
        /// <summary>
        /// Each entry is "Name|Label". The name is the key in LstField and also the suffix of a
        /// "tr"+Name row inside the wizard, so a new entry needs a matching row control. The
        /// PresentPoint label appends the configured point name each time a page instance is
        /// created.
        /// </summary>
        private string[] m_SystemFields = new string[] 
           { 
                "BarCode|条形码",
                "Unit|商品单位",                
                "Keyword|关键字",
                "StocksProject|前台库存计算方式",
                "AlarmNum|库存报警下限",
                "IncludeTax|税率设置",
                "TaxRate|商品税率",
                "Weight|商品重量",
                "ProductType|商品类型",
                "IsNew|是否新品",
                "IsHot|是否热销",
                "IsBest|是否精品",
                "ServiceTerm|服务期限",
                "DownloadUrl|下载地址",
                "DownloadUrlRemark|下载说明",
                "EnableSale|销售操作",
                "ProductIntro|商品简介",
                "ProductExplain|详细介绍",
                "ProductPic|商品图片设置",
                "Producer|生产商",
                "Trademark|品牌/商标",
                "EnableBuyWhenOutofstock|缺货时允许购买",
                "LimitNum|限购数量",
                "Stars|商品推荐等级",
                "Price_Market|市场参考价",
                "Price|当前零售价",
                "Wholesale|批发设置",
                "SingleSell|单独销售",
                "SalePromotion|促销方案",
                "PresentPoint|赠送"+SiteConfig.UserConfig.PointName,               
                "PresentExp|购物积分",
                "PresentMoney|赠送现金券",
                "EliteLevel|推荐级别",
                "Priority|优先级",
                "Hits|点击数",
                "DayHits|日点击数",
                "WeekHits|周点击数",
                "MonthHits|月点击数",
                "UpdateTime|更新时间",
                "Template|内容页模板"
           };
        #endregion

        #region 页面加载事件
        protected void Page_Load(object sender, EventArgs e)
        {
            // The model list, keyword settings and radio scripts are set up only on the first
            // request, not on postbacks.
            if (!IsPostBack)
            {
                //绑定模型下拉列表
                DropProductModel.DataSource = Bll.CommonModel.ModelManager.GetShopModelList(Enumerations.ModelShowType.Brow);
                DropProductModel.DataBind();
                // The placeholder's value "0" is what SelectedValue returns until a model is
                // picked. It is passed unchanged to GetProductList and GetFieldList as model ID 0.
                DropProductModel.Items.Insert(0, new ListItem("请选择...", "0"));

                //Keyword等字段设置参数
                Collection<string> keywordTypeSettings = new Collection<string>();
                keywordTypeSettings.Add("50");
                KeywordType.Settings = keywordTypeSettings;
                Producer.Settings = keywordTypeSettings;
                Trademark.Settings = keywordTypeSettings;

                // Both radios get the same script. It reads the disabled radio rather than the
                // clicked one, so the dependent-products row is shown exactly when single sale is
                // disabled, whichever radio was clicked.
                RadEnableSingleSell.Attributes.Add("onclick",
                    "if (document.getElementById('" + RadDisabledSingleSell.ClientID +
                    "').checked == true) {document.getElementById('" + trDependentProducts.ClientID +
                    "').style.display='';} else {document.getElementById('" + trDependentProducts.ClientID +
                    "').style.display='none';}");
                RadDisabledSingleSell.Attributes.Add("onclick",
                    "if (document.getElementById('" + RadDisabledSingleSell.ClientID +
                    "').checked == true) {document.getElementById('" + trDependentProducts.ClientID +
                    "').style.display='';} else {document.getElementById('" + trDependentProducts.ClientID +
                    "').style.display='none';}");
            }
        }
        #endregion

        #region 选择模型切换
        protected void DropProductModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The source list is rebuilt from the model, the search type and both keyword boxes;
            // the second box is passed untrimmed.
            IDictionary<int, string> sourceProduct = Bll.Shop.Product.GetProductList(DataConverter.CLng(DropProductModel.SelectedValue), DataConverter.CLng(DropSearchType.SelectedValue), TxtKeyWord.Text.Trim(), TxtKeyWord2.Text);
            LstSourceProduct.DataSource = sourceProduct;
            LstSourceProduct.DataBind();

            // The field list is reloaded for the new model, and the target list is cleared so
            // products chosen under another model's fields are not carried over.
            LstField.DataSource = GetAddField();
            LstField.DataBind();

            //清空要编辑的商品
            LstTargetProduct.Items.Clear();
        }

        /// <summary>
        /// System fields are added first, then the model's custom fields. Dictionary.Add throws
        /// ArgumentException on a duplicate key, so a custom field whose name equals a system key
        /// such as "Price" makes this call throw.
        /// </summary>
        private IDictionary<string,string> GetAddField()
        {
            IDictionary<string, string> addFields = new Dictionary<string, string>();

            string[] fieldParts;
            foreach (string fieldExpress in m_SystemFields)
            {
                fieldParts = fieldExpress.Split('|');

                addFields.Add(fieldParts[0], fieldParts[1]);
            }

            IList<FieldInfo> fieldInfoList = Field.GetFieldList(DataConverter.CLng(DropProductModel.SelectedValue), false);

            foreach (FieldInfo fi in fieldInfoList)
            {
                // NoValue and Function fields have nothing to edit. GetDataTable applies the same
                // filter when it rebuilds the field table.
                if (fi.FieldType != Enumerations.FieldType.NoValue && fi.FieldType != Enumerations.FieldType.Function)
                    addFields.Add(fi.FieldName, fi.FieldAlias);
            }
            return addFields;
        }
        #endregion

        #region 商品选择相关
        //选择
        protected void BtnChoose_Click(object sender, EventArgs e)
        {
            foreach (ListItem li in LstSourceProduct.Items)
            {
                // ListItemCollection.Contains compares items by Text and Value, so a product
                // already in the target list is not added twice.
                if (li.Selected && !LstTargetProduct.Items.Contains(li))
                {
                    // The same ListItem object is added, so it keeps its Selected flag;
                    // ClearSelection below resets the flags in the target list.
                    LstTargetProduct.Items.Add(li);
                }
            }
            LstTargetProduct.ClearSelection();
        }

        //移除
        protected void BtnDelChoose_Click(object sender, EventArgs e)
        {
            // Only unselected items are kept. Keying by the numeric ID means two target items with
            // the same ID would make Add throw.
            IDictionary<int, string> hsLtarget = new Dictionary<int, string>();
            foreach (ListItem li in LstTargetProduct.Items)
            {
                if(!li.Selected)
                    hsLtarget.Add(DataConverter.CLng(li.Value), li.Text);
            }

            LstTargetProduct.DataSource = hsLtarget;
            LstTargetProduct.DataBind();
        }

        //查询方式改变
        protected void DropSearchType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Search types "1" and "4" use only the first keyword box. Types "2" and "3" also show
            // the second box and the hint literal. Any other value hides all three.
            switch (DropSearchType.SelectedValue)
            {
                case "1":
                case "4":
                    TxtKeyWord.Visible = true;
                    TxtKeyWord2.Visible = false;
                    LtrMsg.Visible = false;
                    break;

                case "2":
                case "3":
                    TxtKeyWord.Visible = true;
                    TxtKeyWord2.Visible = true;
                    LtrMsg.Visible = true;
                    break;

                default:
                    TxtKeyWord.Visible = false;
                    TxtKeyWord2.Visible = false;
                    LtrMsg.Visible = false;
                    break;
            }
        }

        //异步搜索源商品列表
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            // Runs the same query as a model change but leaves the field list and the target list
            // alone, so targets picked in earlier searches remain.
            IDictionary<int, string> sourceProduct = Bll.Shop.Product.GetProductList(DataConverter.CLng(DropProductModel.SelectedValue), DataConverter.CLng(DropSearchType.SelectedValue), TxtKeyWord.Text.Trim(), TxtKeyWord2.Text);
            LstSourceProduct.DataSource = sourceProduct;
            LstSourceProduct.DataBind();
        }
        #endregion

        #region Wizard事件
        protected void WzdProductBachModify_NextButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // Reports an empty selection through WriteErrMsg.
            if (LstTargetProduct.Items.Count == 0)
            {
                this.WriteErrMsg("<li>请选择要编辑的商品！</li>");
            }
            // Copies the targets into a dictionary keyed by ID to bind the summary list on the
            // next step.
            IDictionary<int, string> tempTarget = new Dictionary<int, string>();
            foreach (ListItem li in LstTargetProduct.Items)
            {
                tempTarget.Add(DataConverter.CLng(li.Value), li.Text);
            }

            DlstProductList.DataSource = tempTarget;
            DlstProductList.DataBind();

            // The selected model's custom field metadata is fetched once and then matched by name
            // against each selected item.
            IList<FieldInfo> fieldInfoList =  Field.GetFieldList(DataConverter.CLng(DropProductModel.SelectedValue), false);
            IList<FieldInfo> addFields = new List<FieldInfo>();

            IList<string> systemSelectedFields = new List<string>();
            IList<string> customSelectedFields = new List<string>();

            bool isSystemField;
            string[] fieldParts;
            //获得选择的所有字段
            foreach (ListItem li in LstField.Items)
            {
                if (li.Selected)
                {
                    isSystemField = false;
                    // Every system entry is compared with the selected value. A match marks the
                    // item as a system field, so the custom-field search below is skipped.
                    foreach (string fieldExpress in m_SystemFields)
                    {
                        fieldParts = fieldExpress.Split('|');
                        if (li.Value == fieldParts[0])
                        {
                            isSystemField = true;
                            //设置批量修改的字段显示
                            WzdProductBachModify.FindControl("tr" + fieldParts[0]).Visible = true;
                            systemSelectedFields.Add(li.Value);

                            // The dependent-products row is rendered but hidden by CSS. The radio
                            // scripts from Page_Load then show or hide it on the client, and
                            // hidden matches the default "enable single sale" choice.
                            if (fieldParts[0] == "SingleSell")
                            {
                                trDependentProducts.Visible = true;
                                trDependentProducts.Style.Value = "display:none";
                            }
                        }
                    }

                    // A selected item that is not a system field is matched to its FieldInfo by
                    // name; the break stops at the first match.
                    if (!isSystemField)
                    {
                        foreach (FieldInfo fieldInfo in fieldInfoList)
                        {
                            if (fieldInfo.FieldName == li.Value)
                            {
                                addFields.Add(fieldInfo);
                                customSelectedFields.Add(li.Value);
                                break;
                            }
                        }
                    }
                }
            }
            // Both lists go into ViewState so the Previous and Finish postbacks know which fields
            // were chosen.
            ViewState.Add("ChooseSystemField", systemSelectedFields);
            ViewState.Add("ChooseCustomField", customSelectedFields);

            // Each chosen custom field gets a FieldControl in the repeater.
            // RepModel_OnItemDataBound configures photo-set editors, and GetDataTable later reads
            // their values by FieldName.
            RepModel.DataSource = addFields;
            RepModel.DataBind();
        }

        protected void WzdProductBachModify_PreviousButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // Expects the List<string> stored by the Next handler; the as-cast gives null for any
            // other stored value.
            IList<string> systemSelectedFields = ViewState["ChooseSystemField"] as List<string>;
            foreach (string fieldName in systemSelectedFields)
            {
                // Hides each row shown by Next, so a later Next starts again from hidden rows.
                WzdProductBachModify.FindControl("tr" + fieldName).Visible = false;
                if (fieldName == "SingleSell")
                {
                    trDependentProducts.Visible = false;

                    //重置为"启用单独销售"
                    RadDisabledSingleSell.Checked = false;
                    RadEnableSingleSell.Checked = true;
                }
            }

            // The stored list is replaced; the next Next click stores a fresh list.
            ViewState["ChooseSystemField"] = "";
        }

        protected void WzdProductBachModify_FinishButtonClick(object sender, WizardNavigationEventArgs e)
        {
            if (Page.IsValid)
            {
                // The system field names chosen when leaving the field-selection step.
                IList<string> chooseSystemField = ViewState["ChooseSystemField"] as List<string>;

                // One BLL instance is reused for every product. GetProductAllDataById refills
                // ProductInfoData, ProductDataInfoList and ProductPriceInfoList, so each must be
                // read right after that call and before the next product is loaded.
                Bll.Shop.Product productBll = new Bll.Shop.Product();

                //循环所有选择的商品
                foreach (ListItem li in LstTargetProduct.Items)
                {
                    // 商品ID
                    int productId = DataConverter.CLng(li.Value);

                    Bll.Shop.Product.GetProductById(productId);

                    productBll.GetProductAllDataById(productId);
                    ProductInfo productInfo = productBll.ProductInfoData;
                    DataTable contentDataTable = productInfo.Fields;
                    // The field metadata comes from the model stored in the product's own field
                    // row, so Rows[0] must exist.
                    IList<FieldInfo> fieldInfoList = Field.GetFieldList(DataConverter.CLng(contentDataTable.Rows[0]["ModelID"].ToString()), false);
                    // Produces a full field table: edited values for the chosen fields, stored
                    // values for the rest, plus rows for chosen system fields that live in the
                    // field table.
                    DataTable dataTable = GetDataTable(fieldInfoList, contentDataTable, chooseSystemField);

                    // 专题ID
                    string specialId = Bll.Contents.Special.GetSpecialInfoIds(productId);

                    // 栏目ID
                    string infoId = String.Empty;
                    // Only entries with Status of at least 90 contribute their node. For example,
                    // statuses 99 on node 5 and 0 on node 7 build "5,", which the TrimEnd below
                    // turns into "5".
                    IList<CommonModelInfo> commonModelInfoList = ContentManage.GetInfoList(DataConverter.CLng(productId));
                    foreach (CommonModelInfo ci in commonModelInfoList)
                    {
                        if (ci.Status >= 90)
                        {
                            infoId = infoId + ci.NodeId + ",";
                        }
                    }
                    // Special and node IDs are appended as level-0 rows after the model fields.
                    AddNewRows(dataTable, "SpecialId", specialId, Enumerations.FieldType.Special, 0);
                    AddNewRows(dataTable, "InfoId", infoId.TrimEnd(','), Enumerations.FieldType.Node, 0);

                    // The rebuilt table replaces the product's fields before Update is called.
                    productInfo.Fields = dataTable;

                    //商品其他数据
                    IList<ProductDataInfo> productDataInfoList = productBll.ProductDataInfoList;
                    IList<ProductPriceInfo> productPriceInfoList = productBll.ProductPriceInfoList;
                    // Writes the chosen system values into productInfo and the data list, which
                    // are the same objects passed to Update.
                    SetProductInfo(productInfo, productDataInfoList, chooseSystemField);

                    // Static HTML is regenerated only when Update returns true. A failed update is
                    // skipped silently and the loop moves on to the next product.
                    if (Bll.Shop.Product.Update(productId, productInfo, productDataInfoList, productPriceInfoList))
                    {
                        //同步生成静态文件
                        HtmlContent.CreateHtml(productInfo.Fields);
                    }                
                }
                // Reached after the loop whatever the individual Update results were.
                this.WriteSuccessMsg("批量编辑成功！", "ProductBatchModify.aspx");
            }
        }

        /// <summary>
        /// Selects the row whose FieldName is 'generalId' and converts its value. An empty Select
        /// result makes dataRows[0] throw IndexOutOfRangeException.
        /// </summary>
        private static int GetGeneralId(DataTable dataTable)
        {
            DataRow[] dataRows =  dataTable.Select("FieldName = 'generalId'");
            return DataConverter.CLng(dataRows[0]["FieldValue"].ToString());
        }

        /// <summary>
        /// The columns are added without a type, so each is a string column. The table holds one
        /// row per value-bearing model field, then one row per chosen system field handled in the
        /// switch.
        /// </summary>
        private DataTable GetDataTable(IList<FieldInfo> fieldInfoList,DataTable contentDataTable, IList<string> chooseSystemField)
        {
            // The custom field names chosen in the Next step, read back from ViewState.
            IList<string> customSelectedFields = ViewState["ChooseCustomField"] as List<string>;

            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("FieldName");
            dataTable.Columns.Add("FieldValue");
            dataTable.Columns.Add("FieldType");
            dataTable.Columns.Add("FieldLevel");

            //处理自定义字段
            DataRow dataRow;
            bool editField;
            // Every value-bearing field gets a row, including unchosen ones, so the whole field
            // set is written back on Update and not only the edited fields.
            foreach (FieldInfo fi in fieldInfoList)
            {
                if (fi.FieldType != Enumerations.FieldType.NoValue && fi.FieldType != Enumerations.FieldType.Function)
                {
                    dataRow = dataTable.NewRow();
                    dataRow["FieldName"] = fi.FieldName;
                    editField = false;
                    foreach (string fieldName in customSelectedFields)
                    {
                        if (fieldName == fi.FieldName)
                        {
                            // Searches the repeater for the editor whose FieldName matches; the
                            // break exits only this inner loop.
                            foreach (RepeaterItem ri in RepModel.Items)
                            {
                                FieldControl fc = (FieldControl) ri.FindControl("Field");
                                
                                if (fc.FieldName == fi.FieldName)
                                {
                                    dataRow["FieldValue"] = fc.Value;
                                    editField = true; 
                                    break;
                                }
                            }
                        }
                    }

                    // If no editor matched, the stored value is used instead. It is read from the
                    // column named after the field in the product's first row, so a missing column
                    // throws.
                    if(!editField)
                    {
                        dataRow["FieldValue"] =  ContentManage.ToFieldType(contentDataTable.Rows[0][fi.FieldName].ToString(),fi.FieldType);
                    }

                    dataRow["FieldType"] = fi.FieldType;
                    dataRow["FieldLevel"] = fi.FieldLevel;
                    dataTable.Rows.Add(dataRow);
                }
            }

            //处理系统字段
            foreach (string fieldName in chooseSystemField)
            {
                 // Only system fields stored in the field table are handled here; names without a
                 // case are left to SetProductInfo. "Template" is written under the row name
                 // "TemplateFile".
                 switch (fieldName)
                 {
                     case "EliteLevel":
                         AddNewRows(dataTable, "EliteLevel", TxtEliteLevel.Text, Enumerations.FieldType.Number, 0);
                         break;
                     case "Priority":
                         AddNewRows(dataTable, "Priority", TxtPriority.Text, Enumerations.FieldType.Number, 0);
                         break;
                     case "Hits":
                         AddNewRows(dataTable, "Hits", TxtHits.Text, Enumerations.FieldType.Number, 0); 
                         break;
                     case "DayHits":
                         AddNewRows(dataTable, "DayHits", TxtDayHits.Text, Enumerations.FieldType.Number, 0);
                         break;
                     case "WeekHits":
                         AddNewRows(dataTable, "WeekHits", TxtWeekHits.Text, Enumerations.FieldType.Number, 0);
                         break;
                     case "MonthHits":
                         AddNewRows(dataTable, "MonthHits", TxtMonthHits.Text, Enumerations.FieldType.Number, 0);
                         break;
                     case "UpdateTime":
                         AddNewRows(dataTable, "UpdateTime", PickDate.Text, Enumerations.FieldType.DateTime, 0);
                         break;
                     case "Template":
                         AddNewRows(dataTable, "TemplateFile", FscTemplate.Text, Enumerations.FieldType.SelectOnly, 0);
                         break;
                 }
            }
            return dataTable;
        }

        /// <summary>
        /// Appends one row with the four columns GetDataTable creates. The table must come from
        /// GetDataTable or have the same column names.
        /// </summary>
        private void AddNewRows(DataTable dataTable, string fieldName, string fieldValue, Enumerations.FieldType fieldType, int fieldLevel)
        {
            DataRow dataRow = dataTable.NewRow();
            dataRow["FieldName"] = fieldName;
            dataRow["FieldValue"] = fieldValue;
            dataRow["FieldType"] = fieldType;
            dataRow["FieldLevel"] = fieldLevel;
            dataTable.Rows.Add(dataRow);
        }

        /// <summary>
        /// Each chosen name with a case copies its control value onto the product. Names with no
        /// case here, such as EliteLevel or Template, were already handled in GetDataTable. Text
        /// inputs go through DataConverter before they are assigned.
        /// </summary>
        private void SetProductInfo(ProductInfo productInfo, IList<ProductDataInfo> productDataInfoList, IList<string> chooseSystemField)
        {
            foreach(string fieldName in chooseSystemField)
            {
                switch (fieldName)
                {
                    case "BarCode":
                        productInfo.BarCode = TxtBarCode.Text;
                        break;
                    case "Unit":
                        productInfo.Unit = ProductUnitPick.ProductUnit;
                        break;
                    case "Keyword":
                        productInfo.Keyword = KeywordType.FieldValue;
                        break;
                    case "StocksProject":
                        // The radio value is converted to a number and cast to the enum without a
                        // range check.
                        productInfo.StocksProject =
                            (Enumerations.StocksProject)
                            DataConverter.CLng(RadlStocksProject.SelectedValue);
                        break;
                    case "AlarmNum":
                        SetAlarmNum(productInfo, productDataInfoList);
                        break;
                    case "IncludeTax":
                        productInfo.IncludeTax =
                            TaxRateTypeSetting.TaxRate;
                        break;
                    case "TaxRate":
                        productInfo.TaxRate = DataConverter.CDouble(TxtTaxRate.Text);
                        break;
                    case "Weight":
                        productInfo.Weight = DataConverter.CDouble(TxtWeight.Text);
                        break;
                    case "ProductType":
                        productInfo.ProductType =
                            (Enumerations.ProductType)
                            DataConverter.CLng(RadlProductType.SelectedValue);
                        break;
                    case "IsNew":
                        productInfo.IsNew = ChkIsNew.Checked;
                        break;
                    case "IsHot":
                        productInfo.IsHot = ChkIsHot.Checked;
                        break;
                    case "IsBest":
                        productInfo.IsBest = ChkIsBest.Checked;
                        break;
                    case "ServiceTerm":
                        productInfo.ServiceTerm = DataConverter.CLng(TxtServiceTerm.Text);
                        // ServiceTerm sets both the amount and its unit from the dropdown.
                        productInfo.ServiceTermUnit =
                            (Enumerations.ServiceTermUnit)
                            DataConverter.CLng(
                                DropServiceTermUnit.SelectedValue);
                        break;
                    case "DownloadUrl":
                        productInfo.DownloadUrl = TxtDownloadUrl.Text;
                        break;
                    case "DownloadUrlRemark":
                        // The download remark is stored in the product's Remark property.
                        productInfo.Remark = TxtDownloadUrlRemark.Text;
                        break;
                    case "EnableSale":
                        productInfo.EnableSale = ChkEnableSale.Checked;
                        break;
                    case "ProductIntro":
                       // Text longer than 255 characters is reported through WriteErrMsg.
                       if (TxtProductIntro.Text.Length > 255)
                        {
                            this.WriteErrMsg("<li>商品简介不能超过255字符！</li>");
                        }
                        productInfo.ProductIntro = TxtProductIntro.Text;
                        break;
                    case "ProductExplain":
                        productInfo.ProductExplain = ProductExplain.Value;
                        break;
                    case "ProductPic":
                        // The picture-setting control writes its values directly into productInfo.
                        trProductPic.GetProductPic(productInfo);
                        break;
                    case "Producer":
                        productInfo.ProducerName = Producer.FieldValue;
                        break;
                    case "Trademark":
                        productInfo.TrademarkName = Trademark.FieldValue;
                        break;
                    case "EnableBuyWhenOutofstock":
                        productInfo.EnableBuyWhenOutofstock = ChkEnableBuyWhenOutofstock.Checked;
                        break;
                    case "LimitNum":
                        productInfo.LimitNum = DataConverter.CLng(TxtLimitNum.Text);
                        break;
                    case "Stars":
                        productInfo.Stars = DataConverter.CLng(DropStars.SelectedValue);
                        break;
                    case "Price_Market":
                        productInfo.PriceMarket = DataConverter.CDecimal(TxtPrice_Market.Text);
                        break;
                    case "Price":
                        // The retail price is stored on PriceInfo, which is saved together with
                        // the product.
                        productInfo.PriceInfo.Price = DataConverter.CDecimal(TxtPrice.Text);
                        break;
                    case "Wholesale":
                        // SetWholesale reads TxtLimitNum even when LimitNum was not chosen for
                        // editing.
                        SetWholesale(productInfo);
                        break;
                    case "SingleSell":
                        // The enable flag comes from the radio pair; DependentProducts is copied
                        // from its control whichever radio is checked.
                        productInfo.EnableSingleSell = RadEnableSingleSell.Checked;
                        productInfo.DependentProducts = DependentProduct.DependentProducts;
                        break;
                    case "SalePromotion":
                        productInfo.SalePromotionType = SalePromotion.SalePromotionType;
                        productInfo.MinNumber = SalePromotion.MinNumber;
                        productInfo.PresentNumber = SalePromotion.PresentNumber;
                        productInfo.PresentId = DataConverter.CLng(SalePromotion.PresentId);
                        break;
                    case "PresentPoint":
                        productInfo.PresentPoint = DataConverter.CLng(TxtPresentPoint.Text);
                        break;
                    case "PresentExp":
                        productInfo.PresentExp = DataConverter.CLng(TxtPresentExp.Text);
                        break;
                    case "PresentMoney":
                        productInfo.PresentMoney =
                    DataConverter.CDecimal(TxtPresentMoney.Text);
                        break;
                }
            }     
        }

        /// <summary>
        /// When the product has data records, each record gets the new alarm level and
        /// productInfo.AlarmNum is left unchanged. For example, three records and "10" in the box
        /// give all three AlarmNum 10. With no records, the value goes on productInfo.
        /// </summary>
        private void SetAlarmNum(ProductInfo productInfo, IList<ProductDataInfo> productDataInfoList)
        {
            int alarmNum = DataConverter.CLng(TxtAlarmNum.Text);
            if (productDataInfoList != null && productDataInfoList.Count > 0)
            {
                foreach(ProductDataInfo pdi in productDataInfoList)
                {
                    pdi.AlarmNum = alarmNum;
                }
            }
            else
            {
                productInfo.AlarmNum = alarmNum;
            }
        }

        private void SetWholesale(ProductInfo productInfo)
        {
            //限购数量=0时才可批发
            if (ChkEnableWholesale.Checked &&DataConverter.CLng(TxtLimitNum.Text) == 0)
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
        #endregion

        #region 事件处理

        /// <summary>
        /// A limit above zero disables the wholesale checkbox without changing its checked state.
        /// SetWholesale checks the limit again when the batch is saved.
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

        protected void ChkEnableWholesale_CheckedChanged(object sender, EventArgs e)
        {
            // Shows the table of three wholesale tiers only while wholesale is checked.
            if (ChkEnableWholesale.Checked)
            {
                tbWholesale.Visible = true;
            }
            else
            {
                tbWholesale.Visible = false;
            }
        }
        #endregion

        #region 自定义字段
        protected void RepModel_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data rows contain the "Field" control; header, footer and separator items are
            // skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                FieldControl fc = (FieldControl)e.Item.FindControl("Field");
                Enumerations.FieldType ct = fc.ControlType;
                // Multi-photo fields need the current model ID so they can load their settings;
                // "DradeZo2007" is the inner control's ID.
                if (ct == Enumerations.FieldType.PhotoSetG)
                {
                    MultiplePhotoType g = (MultiplePhotoType)fc.FindControl("DradeZo2007");
                    // Gives the editor the selected model ID as the raw dropdown string.
                    g.ModelId = DropProductModel.SelectedValue;
                }
            }
        }
        #endregion
    }
}
