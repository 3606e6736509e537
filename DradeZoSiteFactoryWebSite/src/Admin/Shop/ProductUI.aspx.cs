using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Collections.ObjectModel;
using System.Web.UI.WebControls;
using System.Data;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.StaticHtml;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using FieldInfo = DradeZo.SiteFactory.Model.CommonModel.FieldInfo;
using FieldType = DradeZo.SiteFactory.Enumerations.FieldType;
using GroupType = DradeZo.SiteFactory.Enumerations.GroupType;
using ProductType = DradeZo.SiteFactory.Enumerations.ProductType;
using ServiceTermUnit = DradeZo.SiteFactory.Enumerations.ServiceTermUnit;
using StocksProject = DradeZo.SiteFactory.Enumerations.StocksProject;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 商品独立页面模式
    /// </summary>
    public class ProductUI : AdminPage
    {
        #region field

        /// <summary>
        /// 商品模型ID
        /// </summary>
        protected int m_ModelId = 0;

        /// <summary>
        /// 栏目ID
        /// </summary>
        private int m_NodeId = 0;

        /// <summary>
        /// 操作
        /// </summary>
        private string m_Action;

        /// <summary>
        /// 商品GeneralId
        /// </summary>
        private int m_GeneralId;

        /// <summary>
        /// 商品模型的字段
        /// </summary>
        protected DataTable contentDataTable;

        /// <summary>
        /// 直接在地址栏改变该值无效
        /// </summary>
        private bool m_DownloadDisplay;
        /// <summary>
        /// Set by SetProductPrice when the product may not be sold alone, and read by
        /// IsShow("DependentProducts") to hide the dependent-products row. As a plain field it only
        /// holds for the request in which it was set.
        /// </summary>
        private bool m_DependentProductsDisplay;
        /// <summary>
        /// Group and agent-group prices collected during a save. SaveProduct replaces it with a new
        /// list before anything adds to it; GetPriceInfoList only adds entries while it is
        /// non-null, so calls made outside a save only refresh ViewState.
        /// </summary>
        private IList<ProductPriceInfo> m_ProductPriceInfoList;
        /// <summary>
        /// Loaded by ModifyInitialize and read afterwards in Page_Load and
        /// RepModel_OnItemDataBound; in add mode nothing assigns it.
        /// </summary>
        private ProductInfo m_ProductInfo;
        /// <summary>
        /// Comma-joined list of file paths built up by AddFilePath, AddMultiplePhotoPath,
        /// AddPropertiesPath and the editor scan in AddFilePaths, then handed to
        /// Files.AddInfoFilesRelation.
        /// </summary>
        private string m_FilePaths = "";
        /// <summary>
        /// Child-product rows of the stored product; ModifyInitialize fills it and also stores it
        /// in ViewState, and EgdvChildProducts_RowDataBound reloads it from there on later
        /// requests.
        /// </summary>
        private IList<ProductDataInfo> m_ProductDataInfoList;
        /// <summary>
        /// Copied from the shop configuration when the page object is created; it is protected, so
        /// the markup page class derived from this one can read it.
        /// </summary>
        protected int m_DiscountBasePriceComputeType = SiteConfig.ShopConfig.DiscountBasePriceComputeType;

        #endregion field

        #region controls

        /// <summary>
        /// Controls below are declared by hand and must match the ids in the page markup, since
        /// ASP.NET assigns them by name.
        /// </summary>
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager SmgeProperties;
        protected DradeZo.SiteFactory.WebSite.Controls.FieldControl.NodeType NodeType1;
        protected DradeZo.SiteFactory.WebSite.Controls.FieldControl.SpecialType SpecialType1;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.ProductNumBuilder ProductNumber1;
        protected TextBox TxtBarCode;
        protected TextBox TxtProductName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrProductName;
        protected DradeZo.SiteFactory.WebSite.Controls.FieldControl.KeywordType KeywordType;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.ProductUnitPicker ProductUnit;
        protected TextBox TxtWeight;
        protected TextBox TxtServiceTerm;
        protected DropDownList DropServiceTermUnit;
        protected RadioButtonList RadlProductType;
        protected CheckBox ChkIsNew;
        protected CheckBox ChkIsHot;
        protected CheckBox ChkIsBest;
        protected TextBox TxtDownloadUrl;
        protected TextBox TxtDownloadUrlRemark;
        protected CheckBox ChkEnableSale;
        protected TextBox TxtProductIntro;
        protected CustomValidator ValxProductIntro;
        protected DradeZo.Framework.Controls.Editor.PEeditor ProductExplain;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.ProductPic ProductPic1;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.MultiplePhoto MultiplePhoto1;
        protected DradeZo.SiteFactory.WebSite.Controls.FieldControl.Producer Producer;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.TrademarkPicker TrademarkPicker1;
        protected CheckBox ChkEnableBuyWhenOutofstock;
        protected UpdatePanel UpnlLimitNum;
        protected TextBox TxtLimitNum;
        protected TextBox TxtMinimum;
        protected TextBox TxtStocks;
        protected TextBox TxtAlarmNum;
        protected RadioButtonList RadlStocksProject;
        protected DradeZo.SiteFactory.WebSite.Controls.TaxRateSetting TaxRateTypeSetting;
        protected TextBox TxtTaxRate;
        protected DropDownList DropStars;
        protected TextBox TxtPrice_Market;
        protected DradeZo.Framework.Controls.RegexValidator VpnumPrice_Market;
        protected TextBox TxtPrice;
        protected DradeZo.Framework.Controls.RequiredFieldValidator RequiredFieldValidator1;
        protected DradeZo.Framework.Controls.RegexValidator VpnumPrice;
        protected UpdatePanel UpnlGroupPrice;
        protected RadioButton RadMemberDiscount;
        protected RadioButton RadMemberPrice;
        protected TextBox TxtPrice_Member;
        protected DradeZo.Framework.Controls.RegexValidator VpnumPrice_Member;
        protected RadioButton RadGroupPrice;
        /// <summary>
        /// Each item of this repeater is expected to hold a HiddenField HdnGroupID and a TextBox
        /// TxtGroupPrice; SetGroupPrice and GetPriceInfoList look them up by those ids.
        /// </summary>
        protected Repeater RptGroupPrice;
        protected UpdatePanel UpnlAgentGroupPrice;
        protected RadioButton RadAgentDiscount;
        protected RadioButton RadAgentPrice;
        protected TextBox TxtPrice_Agent;
        protected DradeZo.Framework.Controls.RegexValidator VpnumPrice_Agent;
        protected RadioButton RadAgentGroupPrice;
        /// <summary>
        /// Same layout as RptGroupPrice but with a TextBox TxtAgentGroupPrice; the hidden field id
        /// HdnGroupID is shared.
        /// </summary>
        protected Repeater RptAgentGroupPrice;
        protected UpdatePanel UpnlWholesale;
        protected CheckBox ChkEnableWholesale;
        /// <summary>
        /// Table of the three wholesale tiers; shown or hidden together with ChkEnableWholesale and
        /// forced hidden when a purchase limit is set.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTable tbWholesale;
        protected TextBox TxtNumber_Wholesale1;
        protected TextBox TxtPrice_Wholesale1;
        protected TextBox TxtNumber_Wholesale2;
        protected TextBox TxtPrice_Wholesale2;
        protected TextBox TxtNumber_Wholesale3;
        protected TextBox TxtPrice_Wholesale3;
        protected RadioButton RadEnableSingleSell;
        protected RadioButton RadDisabledSingleSell;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.DependentProduct DependentProduct;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.SalePromotion SalePromotion;
        protected DradeZo.SiteFactory.ExtendedControls.ShowPointName ShowPointName2;
        protected TextBox TxtPresentPoint;
        protected DradeZo.SiteFactory.ExtendedControls.ShowPointName ShowPointName1;
        protected DradeZo.SiteFactory.ExtendedControls.ShowPointName ShowPointName3;
        protected TextBox TxtPresentExp;
        protected TextBox TxtPresentMoney;
        protected UpdatePanel UpnlChildProducts;
        protected Repeater RepModel;
        /// <summary>
        /// Row that holds the child-product grid; EgdvChildProductsDataBind shows it only when
        /// there is at least one property combination.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow TRChildProducts;
        /// <summary>
        /// Its columns are not declared in markup but added by AddTemplateField, and DisplayColumns
        /// later finds them by header text.
        /// </summary>
        protected DradeZo.Framework.Controls.ExtendedGridView EgvChildProducts;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblChildProductsMsg;
        protected TextBox TxtEliteLevel;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrEliteLevel;
        protected DradeZo.Framework.Controls.RegexValidator VnumEliteLevel;
        protected TextBox TxtPriority;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrPriority;
        protected DradeZo.Framework.Controls.RegexValidator VnumPriority;
        protected TextBox TxtHits;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrHits;
        protected DradeZo.Framework.Controls.RegexValidator VnumHits;
        protected TextBox TxtDayHits;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrDayHits;
        protected DradeZo.Framework.Controls.RegexValidator VnumDayHits;
        protected TextBox TxtWeekHits;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrWeekHits;
        protected DradeZo.Framework.Controls.RegexValidator VnumWeekHits;
        protected TextBox TxtMonthHits;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrMonthHits;
        protected DradeZo.Framework.Controls.RegexValidator VnumMonthHits;
        protected DradeZo.Framework.Controls.DatePicker PickDate;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ReqPickDate;
        protected DradeZo.SiteFactory.ExtendedControls.TemplateSelectControl FscTemplate;
        protected DradeZo.SiteFactory.WebSite.Controls.FloatingDialog FloatingDialogCorrelativeItem;
        protected UpdatePanel panCorrelativeItem;
        /// <summary>
        /// Receives the GeneralId picked in the related-item dialog; btnAdd_Click converts its
        /// whole value to a single integer.
        /// </summary>
        protected HiddenField HdnGeneralIds;
        protected Repeater RptCorrelativeItem;
        /// <summary>
        /// Carries the product character flags as an integer string from the first load to
        /// GetProductInfo on save.
        /// </summary>
        protected HiddenField HdnProductCharacter;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSave;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnAddNewProduct;

        #endregion controls

        #region page

        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Built on every request so the floating dialog always has a URL; it passes the client
            // id of HdnGeneralIds and the button name BtnCorrelativeItemAdd to the content list
            // page as query values.
            FloatingDialogCorrelativeItem.LoadUrl = BasePath + SiteConfig.SiteOption.ManageDir +
                                                                 "/Contents/ContentList.aspx?btnAdd=BtnCorrelativeItemAdd&HdnGeneralIds=" +
                                                                 HdnGeneralIds.ClientID;
            // Hands the trademark picker's server-callback function name to the producer control
            // as its ReturnJs value.
            Producer.ReturnJs = TrademarkPicker1.CallbackToServerFunctionName;
            // These values are read on every request, postbacks included, because the save, delete
            // and row-binding handlers all depend on m_Action, m_GeneralId, m_NodeId and
            // m_ModelId.
            m_ModelId = RequestInt32("ModelID");
            m_NodeId = RequestInt32("NodeID");
            m_Action = RequestStringToLower("Action");
            ///获取商品GeneralId
            m_GeneralId = RequestInt32("GeneralID");

            // With neither id in the query, ModelManager supplies a "model,node" pair; for a
            // returned string "12,34" the model becomes 12 and the node 34.
            if (m_ModelId == 0 && m_NodeId == 0)
            {
                string modelAndNodeIds = ModelManager.GetNodeIdModelIdByModeType();
                string[] arr = modelAndNodeIds.Split(',');
                m_ModelId = DataConverter.CLng(arr[0]);
                m_NodeId = DataConverter.CLng(arr[1]);
            }
            // In edit mode with LinkType 1 the GeneralID names a link record: its ItemId is looked
            // up a second time, and that target record's GeneralId, ModelId and NodeId replace the
            // request values, so the real product is edited.
            if (m_Action == "modify" && RequestInt32("LinkType") == 1)
            {
                var linkItem = ContentManage.GetCommonModelInfoById(m_GeneralId);
                //关联前台的GeneralID
                linkItem = ContentManage.GetCommonModelInfoById(linkItem.ItemId);
                m_GeneralId = linkItem.GeneralId;
                m_ModelId = linkItem.ModelId;
                m_NodeId = linkItem.NodeId;
            }
            // Everything inside this block runs only on the first request; postbacks rely on
            // ViewState and control state for the values set here.
            if (!Page.IsPostBack)
            {
                #region 检查权限、ID的有效性，并设置导航

                // Node checks, permission checks and the breadcrumb are skipped when no node id is
                // known, leaving BtnSave as the markup sets it.
                if (m_NodeId > 0)
                {
                    NodeInfo nodeInfo = Nodes.GetCacheNodeById(m_NodeId);
                    // IsNull is tested again just below so the breadcrumb is only built for a node
                    // that exists.
                    if (nodeInfo.IsNull)
                    {
                        WriteErrMsg("商品所属栏目不存在！", "ProductManage.aspx");
                    }
                    // A node whose PurviewType is 3 is refused for both adding and editing.
                    if (nodeInfo.PurviewType == 3)
                    {
                        WriteErrMsg("商品所属栏目已经归档，不能在添加修改商品了！", "ProductManage.aspx");
                    }
                    if (!nodeInfo.IsNull)
                    {
                        string strnav;
                        // Editing needs the modify permission; adding needs the add permission and
                        // also Nodes.CheckNodePermission, whose error message concerns nodes that
                        // have children. A missing permission disables BtnSave rather than
                        // blocking the page.
                        if (m_Action == "modify")
                        {
                            strnav = " >> 修改商品";
                            BtnSave.Enabled = CheckPermissions(m_NodeId, OperateCode.商品管理_商品管理_修改商品);
                        }
                        else
                        {
                            if (!Nodes.CheckNodePermission(m_NodeId))
                            {
                                WriteErrMsg("此栏目设置了有子节点时不允许向该栏目添加信息！", "ProductManage.aspx");
                            }
                            strnav = " >> 添加商品";
                            BtnSave.Enabled = CheckPermissions(m_NodeId, OperateCode.商品管理_商品管理_添加商品);
                        }
                        // The breadcrumb is the node path followed by the add or edit suffix
                        // chosen above.
                        SmpNavigator.CurrentNode = Nodes.ShowNodeNavigation(m_NodeId, "ProductManage.aspx") + strnav;
                    }
                }

                #endregion 检查权限、ID的有效性，并设置导航

                // A model id of zero after the fallback lookup ends setup here, before any control
                // is configured.
                if (m_ModelId == 0)
                {
                    WriteErrMsg("<li>请指定模型ID</li>");
                    return;
                }

                // SpecialType gets two settings values; KeywordType and Producer receive the same
                // one-element collection instance.
                var se = new Collection<string> { "300", "200" };
                SpecialType1.Settings = se;
                var ks = new Collection<string> { "50" };
                KeywordType.Settings = ks;
                Producer.Settings = ks;

                // The editor takes the watermark flag as a string, so the config boolean is
                // converted with ToString.
                ProductExplain.IsWatermark = SiteConfig.ShopConfig.IsWatermark.ToString();

                // The dependent-product control gets the model id here; the product id follows
                // later in SetProductPrice during edit.
                DependentProduct.SetModelId(m_ModelId);

                ////捆绑销售表示
                RadEnableSingleSell.Attributes.Add("onclick",
                    "if (document.getElementById('" + RadDisabledSingleSell.ClientID + "').checked == true) {document.getElementById('trDependentProducts').style.display='';} else {document.getElementById('trDependentProducts').style.display='none';}");
                // Both single-sell radio buttons get the same client script: the row
                // trDependentProducts is shown when the "not sold alone" radio is checked and
                // hidden otherwise, so switching needs no postback.
                RadDisabledSingleSell.Attributes.Add("onclick",
                    "if (document.getElementById('" + RadDisabledSingleSell.ClientID + "').checked == true) {document.getElementById('trDependentProducts').style.display='';} else {document.getElementById('trDependentProducts').style.display='none';}");

                // Zero means no character flags; it stays zero when an edit request carries no
                // GeneralID.
                ProductCharacter productCharacter = 0;
                // 编辑商品
                if (m_Action == "modify")
                {
                    #region 编辑商品

                    // An edit request with GeneralID 0 reports an error and leaves
                    // productCharacter at zero.
                    if (m_GeneralId == 0)
                    {
                        WriteErrMsg("<li>商品ID不正确！</li>");
                    }
                    else
                    {
                        // ModifyInitialize must run first, because it assigns m_ProductInfo, which
                        // the character lookup below reads.
                        ModifyInitialize();
                        //加载相关商品
                        BindCorrelativeItem();
                        productCharacter = m_ProductInfo.ProductCharacter;
                    }

                    #endregion 编辑商品
                }
                    // 添加商品
                else
                {
                    #region 添加商品

                    // A new product starts with the tax type and tax rate from the shop
                    // configuration.
                    TaxRateTypeSetting.TaxRate = (TaxRateType)SiteConfig.ShopConfig.TaxRateType;
                    TxtTaxRate.Text = SiteConfig.ShopConfig.TaxRate.ToString();

                    // The update time defaults to the current server time.
                    PickDate.Text = DateTime.Now.ToString();

                    // In add mode every field that GetFieldList returns is bound, unlike edit
                    // mode, which filters property and style fields by what the product already
                    // uses.
                    RepModel.DataSource = Field.GetFieldList(m_ModelId, false);
                    RepModel.DataBind();
                    
                    // Runs after RepModel is bound because the child-product list is derived from
                    // the field controls inside RepModel.
                    InitializeChildProducts();

                    // A new product takes its character flags from the model definition.
                    productCharacter = ModelManager.GetModelInfoById(m_ModelId).Character;

                    #endregion 添加商品
                }


                // Stored as the integer value of the enum so GetProductInfo can cast it back on
                // save.
                HdnProductCharacter.Value = ((int)productCharacter).ToString();
                // CharacterIsExists tests the Download flag; when set,
                // IsShow("DisplayDownloadUrl") stops hiding the download URL row in this request.
                if (Product.CharacterIsExists(productCharacter, ProductCharacter.Download))
                {
                    // 添加下载地址控件
                    m_DownloadDisplay = true;
                }
            }
        }

        /// <summary>
        /// 绑定相关商品信息
        /// </summary>
        private void BindCorrelativeItem()
        {
            // Rebuilds the related-item list from the database for the product being edited.
            IList<CorrelativeItemInfo> correlativeItemList = CorrelativeItem.GetCorrelativeItem(m_GeneralId);

            // Four columns in the fixed order GeneralId, Title, ModelId, OrderId; the index writes
            // below and btnAdd_Click depend on that order. The columns are untyped, so values are
            // stored as strings.
            DataTable dataTable = new DataTable();
            DataColumn dataColumn = new DataColumn("GeneralId");
            dataTable.Columns.Add(dataColumn);
            dataColumn = new DataColumn("Title");
            dataTable.Columns.Add(dataColumn);
            dataColumn = new DataColumn("ModelId");
            dataTable.Columns.Add(dataColumn);
            dataColumn = new DataColumn("OrderId");
            dataTable.Columns.Add(dataColumn);
            foreach (CorrelativeItemInfo correlativeItemInfo in correlativeItemList)
            {
                DataRow dataRow = dataTable.NewRow();
                dataRow[0] = correlativeItemInfo.CorrelativeGeneralId;
                var currItemInfo = ModelManager.GetCommonModelByGeneralId(
                                                                              correlativeItemInfo.CorrelativeGeneralId);
                // When the related record is gone, the row is still added, with an empty title.
                if (currItemInfo != null)
                {
                    dataRow[1] = currItemInfo.Title;
                }
                dataRow[2] = correlativeItemInfo.ModelId;
                dataRow[3] = correlativeItemInfo.OrderId;
                dataTable.Rows.Add(dataRow);
            }
            // The table is kept in ViewState so the delete command and btnAdd_Click can edit it on
            // later postbacks without querying again.
            ViewState["CorrelativeTable"] = dataTable;
            RptCorrelativeItem.DataSource = dataTable;
            RptCorrelativeItem.DataBind();
        }

        /// <summary>
        /// 相关商品绑定事件
        /// </summary>
        protected void RptCorrelativeItem_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
        {
            // Only data items carry the GeneralId, LblTitle and TxtOrderId controls; header,
            // footer and separator items are skipped.
            if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item ||
                e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem)
            {
                var HdnTag = (System.Web.UI.WebControls.HiddenField)e.Item.FindControl("GeneralId");
                var itemInfo = ModelManager.GetCommonModelByGeneralId(DataConverter.CLng(HdnTag.Value));
                var labTitle = e.Item.FindControl("LblTitle") as Label;
                if (itemInfo != null)
                {
                    var modelInfo = ModelManager.GetModelInfoById(itemInfo.ModelId);
                    // The title is shown as the model name in bold brackets followed by the item
                    // title, for example "[News]Some title".
                    labTitle.Text = "<B>[" + modelInfo.ModelName + "]</B>" + itemInfo.Title;
                }
                // In edit mode the stored OrderId of each existing pair is written into
                // TxtOrderId; items added in this session have no stored pair and are left as they
                // are.
                if (m_Action == "modify")
                {
                    var correlativeItemInfo = CorrelativeItem.GetCorrelative(m_GeneralId,
                                                                             DataConverter.CLng(HdnTag.Value));
                    if (correlativeItemInfo != null)
                    {
                        var txtOrderId = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("TxtOrderId");
                        txtOrderId.Text = correlativeItemInfo.OrderId.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// 删除相关商品事件
        /// </summary>
        protected void RptCorrelativeItem_ItemCommand(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            // The table comes from ViewState, so this handler assumes BindCorrelativeItem or
            // btnAdd_Click has stored it in an earlier request.
            var dataTable = (DataTable)ViewState["CorrelativeTable"];
            // Only the "DelOrderItem" command is handled; any other command name does nothing.
            switch (e.CommandName)
            {
                case "DelOrderItem":
                    // The row is removed while the foreach is running, so the return right after
                    // the rebind is what keeps the loop from continuing over a changed collection.
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        var generalId = DataConverter.CLng(e.CommandArgument);
                        if (DataConverter.CLng(dataRow["GeneralId"]) == generalId)
                        {
                            // In edit mode the pair is deleted from the database at once; in add
                            // mode only the in-memory table changes.
                            if (m_Action == "modify")
                            {
                                CorrelativeItem.DeleteCorrelativeItem(m_GeneralId, generalId);
                            }
                            dataTable.Rows.Remove(dataRow);
                            // The row is removed from the same table object that ViewState
                            // returned, so no new ViewState assignment is made here.
                            RptCorrelativeItem.DataSource = dataTable;
                            RptCorrelativeItem.DataBind();
                            return;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 获得商品图片完整路径
        /// </summary>
        /// <param name="productPic"></param>
        /// <returns></returns>
        private string GetProductPic(string productPic)
        {
            // An empty or null picture name yields the placeholder BasePath + "Images/nopic.gif";
            // otherwise a name "a.jpg" becomes BasePath + UploadDir + "/a.jpg".
            if (string.IsNullOrEmpty(productPic))
            {
                return BasePath + "Images/nopic.gif";
            }
            return BasePath + SiteConfig.UploadFilesConfig.UploadDir + "/" + productPic;
        }

        /// <summary>
        /// 加载页面时触发
        /// </summary>
        protected void panCorrelativeItem_onLoad(object sender, EventArgs e)
        {
            // An asynchronous postback whose __EVENTTARGET is the update panel itself is treated
            // as an add request and routed to btnAdd_Click.
            if (SmgeProperties.IsInAsyncPostBack && Request.Params.Get("__EVENTTARGET") == panCorrelativeItem.ClientID)
            {
                btnAdd_Click(sender, e);
            }
        }

        /// <summary>
        /// 选择相关商品事件
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Stored related items are read so they can be merged into the table below along with
            // the newly picked one.
            var correlativeItemInfoList = CorrelativeItem.GetCorrelativeItem(m_GeneralId);

            // On the first add in a session no table exists yet, so one with the same four columns
            // as BindCorrelativeItem is created.
            DataTable dataTable = ViewState["CorrelativeTable"] as DataTable;
            if (dataTable == null)
            {
                dataTable = new DataTable();
                dataTable.Columns.Add("GeneralId");
                dataTable.Columns.Add("Title");
                dataTable.Columns.Add("ModelId");
                dataTable.Columns.Add("OrderId");
            }

            int generalId = DataConverter.CLng(HdnGeneralIds.Value);


            // Order numbers continue from the last row rather than the largest one: if the last
            // row has OrderId 3, new rows get 4, 5 and so on; an empty table starts at 1.
            int orderId = 1;
            if (dataTable.Rows.Count > 0)
            {
                int computeOrderId = DataConverter.CLng(dataTable.Rows[dataTable.Rows.Count - 1]["OrderId"]);
                orderId = computeOrderId + 1;
            }


            // The picked item is rejected when it is the product itself or is already in the
            // table, so no self-reference and no duplicate rows are added.
            bool flag = true;
            foreach (DataRow dataRow in dataTable.Rows)
            {
                if (m_GeneralId == generalId || DataConverter.CLng(dataRow["GeneralId"]) == generalId)
                {
                    flag = false;
                    break;
                }
            }

            DataRow dr;
            CommonModelInfo item;
            if (flag)
            {
                DataRow mainDataRow = dataTable.NewRow();
                CommonModelInfo mainItem = ModelManager.GetCommonModelByGeneralId(generalId);
                // A row is added, and the order number advanced, only when the picked GeneralId
                // resolves to a record.
                if (mainItem != null)
                {
                    mainDataRow[0] = generalId;
                    mainDataRow[1] = mainItem.Title;
                    mainDataRow[2] = mainItem.ModelId;
                    mainDataRow[3] = orderId;
                    dataTable.Rows.Add(mainDataRow);
                    orderId++;
                }
            }
            // Stored pairs not yet in the table are appended after the picked item; the GeneralId
            // comparison is done on strings because the table columns are untyped.
            foreach (CorrelativeItemInfo correlativeItemInfo in correlativeItemInfoList)
            {
                flag = true;
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    if (dataRow["GeneralId"].ToString() == correlativeItemInfo.CorrelativeGeneralId.ToString())
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag)
                {
                    dr = dataTable.NewRow();
                    item = ModelManager.GetCommonModelByGeneralId(correlativeItemInfo.CorrelativeGeneralId);
                    if (item != null)
                    {
                        dr[0] = correlativeItemInfo.CorrelativeGeneralId;
                        dr[1] = item.Title;
                        dr[2] = item.ModelId;
                        dr[3] = orderId;
                        dataTable.Rows.Add(dr);
                        orderId++;
                    }
                }
            }
            // The merged table is written back to ViewState and rebound so the next postback sees
            // the same list.
            ViewState["CorrelativeTable"] = dataTable;
            RptCorrelativeItem.DataSource = dataTable;
            RptCorrelativeItem.DataBind();
        }

        #region 检查权限

        /// <summary>
        /// 检查权限
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        private bool CheckPermissions(int nodeId, OperateCode code)
        {
            // Super administrators pass every check without a node lookup.
            if (PEContext.Current.Admin.IsSuperAdmin)
            {
                return true;
            }
            if (nodeId > 0)
            {
                // The role's permitted node ids for this operation are matched against the node id
                // and, for a child node, its ParentPath appended after a comma; for node 7 with a
                // parent, tempNodeId becomes "7," followed by ParentPath. FoundCharInArr decides
                // the result.
                string roleNodeId = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, code);
                string tempNodeId = nodeId.ToString();
                NodeInfo node = Nodes.GetCacheNodeById(nodeId);
                // A missing node reports an error, but the code still goes on to read ParentId
                // below.
                if (node.IsNull)
                    WriteErrMsg("当前栏目不存在，可能被删除了请返回！");
                if (node.ParentId > 0) { tempNodeId = tempNodeId + "," + node.ParentPath; }
                return StringHelper.FoundCharInArr(roleNodeId, tempNodeId);
            }
            else
            {
                // For a node id of zero or less the check falls back to AccessCheckNodePermission
                // with -1; the calls in Page_Load only reach this method with a positive node id.
                return RolePermissions.AccessCheckNodePermission(code, -1);
            }
        }

        #endregion 检查权限

        /// <summary>
        /// Rebinding just before rendering lets the child grid reflect property, style and price
        /// changes made by whichever event handler ran in this postback.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            EgdvChildProductsDataBind();
            base.OnPreRender(e);
        }

        /// <summary>
        /// Adds the child-grid columns for a new product. The first five are visible; the member,
        /// agent, group and wholesale columns start hidden and are shown later by the price and
        /// wholesale handlers.
        /// </summary>
        private void InitializeChildProducts()
        {
            AddTemplateField("ChkIsValid", "CheckBox", "有效", true);
            AddTemplateField("LblProperty", "Label", "商品属性", true);
            AddTemplateField("TxtChildStocks", "TextBox", "库存数量", true);
            AddTemplateField("TxtChildAlarmNum", "TextBox", "库存报警下限", true);
            AddTemplateField("TxtPrice", "TextBox", "零售价格", true);
            AddTemplateField("TxtUserPrice", "TextBox", "会员价格", false);
            // 获取用户组信息
            IList<UserGroupsInfo> configInfoList = UserGroups.GetGroupTable(GroupType.UserGroup);
            foreach (UserGroupsInfo userGroup in configInfoList)
            {
                // Group columns take the group name as header text, which DisplayColumns matches,
                // and a control id ending in the group id, which row binding and saving look up.
                AddTemplateField("TxtGroupPrice" + userGroup.GroupId, "TextBox", userGroup.GroupName, false);
            }
            AddTemplateField("TxtAgentPrice", "TextBox", "代理商价格", false);
            IList<UserGroupsInfo> agentGroupInfoList = UserGroups.GetGroupTable(GroupType.Agent);
            foreach (UserGroupsInfo userGroup in agentGroupInfoList)
            {
                AddTemplateField("TxtAgentGroupPrice" + userGroup.GroupId, "TextBox", userGroup.GroupName, false);
            }
            AddTemplateField("TxtNumber_Wholesale1", "TextBox", "批发数量一", false);
            AddTemplateField("TxtPrice_Wholesale1", "TextBox", "批发价格一", false);
            AddTemplateField("TxtNumber_Wholesale2", "TextBox", "批发数量二", false);
            AddTemplateField("TxtPrice_Wholesale2", "TextBox", "批发价格二", false);
            AddTemplateField("TxtNumber_Wholesale3", "TextBox", "批发数量三", false);
            AddTemplateField("TxtPrice_Wholesale3", "TextBox", "批发价格三", false);
            // Binding right after the columns are added fills the grid for the field defaults
            // already bound in RepModel.
            EgdvChildProductsDataBind();
        }

        /// <summary>
        /// 修改商品初始化
        /// </summary>
        private void ModifyInitialize()
        {
            // Product loads the product record and its child data for the given GeneralId.
            var product = new Product(m_GeneralId);
            m_ProductInfo = product.GetProductInfo();
            m_ProductDataInfoList = product.ProductDataInfoList;
            // Values needed on later postbacks go into ViewState: the price modes for row binding,
            // ProductId and TableName for group prices and Update, the child list for detecting
            // new combinations, and the old name and number for rename and duplicate checks.
            ViewState["PriceMember"] = m_ProductInfo.PriceInfo.PriceMember;
            ViewState["PriceAgent"] = m_ProductInfo.PriceInfo.PriceAgent;
            ViewState["ProductId"] = m_ProductInfo.ProductId;
            ViewState["TableName"] = m_ProductInfo.TableName;
            ViewState["OldKeyword"] = m_ProductInfo.Keyword;
            ViewState["ProductDataInfoList"] = m_ProductDataInfoList;
            ViewState["ProductName"] = m_ProductInfo.ProductName;
            // Saving a copy as a new product is only offered while editing.
            BtnAddNewProduct.Visible = true;
            ViewState["OldProductNumber"] = m_ProductInfo.ProductNum;

            bool isAttribute = false;
            // 检查模型包含的字段
            contentDataTable = m_ProductInfo.Fields;
            IList<FieldInfo> fieldInfoList;
            // The model id comes from the ModelID column of the first field row; an empty fields
            // table leaves no fields to show.
            if (contentDataTable.Rows.Count > 0)
            {
                fieldInfoList = Field.GetFieldList(DataConverter.CLng(contentDataTable.Rows[0]["ModelID"]));
            }
            else
            {
                fieldInfoList = new List<FieldInfo>();
            }
            IList<FieldInfo> displayFieldList = new List<FieldInfo>();
            // Properties holds one entry per line in the form Alias$$$values, with style aliases
            // prefixed by "*". Each entry is cut to the part before "$$$", so "*Color$$$Red|Blue"
            // becomes "*Color"; every entry must contain "$$$", or Substring gets a negative
            // length.
            IList<string> propertiesList = !string.IsNullOrEmpty(m_ProductInfo.Properties) ? m_ProductInfo.Properties.Split('\n') : (IList<string>)new List<string>();
            for (int i = 0; i < propertiesList.Count; i++)
			{
                propertiesList[i] = propertiesList[i].Substring(0, propertiesList[i].IndexOf("$$$")).Trim();
            }
            // Property and style fields are shown only if the product has an entry for that alias,
            // plain or starred; every other field is shown unless it is Disabled. isAttribute
            // records whether the model has any property or style field at all.
            foreach (FieldInfo field in fieldInfoList)
            {
                if (field.FieldType == FieldType.ProductStyle || field.FieldType == FieldType.Property)
                {
                    isAttribute = true;
                    if (propertiesList.Contains(field.FieldAlias) || propertiesList.Contains("*" + field.FieldAlias))
                    {
                        displayFieldList.Add(field);
                    }
                }
                else if (!field.Disabled)
                {
                    displayFieldList.Add(field);
                }
            }
            // If filtering leaves nothing, the whole field list is shown, including disabled
            // fields.
            if (displayFieldList.Count == 0)
            {
                displayFieldList = fieldInfoList;
            }
            RepModel.DataSource = displayFieldList;
            RepModel.DataBind();

            #region 初始化商品信息

            // Prices, gifts and common model data are filled by the helpers below before the
            // remaining single-value controls.
            SetProductPrice(product, m_ProductInfo);
            SetPresent(m_ProductInfo);
            SetCommonModelInfo(product.CommonModelInfo);


            MultiplePhoto1.PhotoPathList = m_ProductInfo.MultiplePhoto;
            TxtProductName.Text = m_ProductInfo.ProductName;
            ProductNumber1.ProductNum = m_ProductInfo.ProductNum;
            TxtServiceTerm.Text = m_ProductInfo.ServiceTerm.ToString();
            // Enum values are converted to their integer strings to match the list item values.
            DropServiceTermUnit.SelectedValue = ((int)(m_ProductInfo.ServiceTermUnit)).ToString();
            TxtWeight.Text = m_ProductInfo.Weight.ToString();
            ProductUnit.ProductUnit = m_ProductInfo.Unit;
            TxtDownloadUrl.Text = m_ProductInfo.DownloadUrl;
            TxtDownloadUrlRemark.Text = m_ProductInfo.Remark;
            TxtTaxRate.Text = m_ProductInfo.TaxRate.ToString();
            TaxRateTypeSetting.TaxRate = m_ProductInfo.IncludeTax;
            var downloadIsCheck = m_ProductInfo.EnableSale;
            ChkEnableSale.Checked = downloadIsCheck;
            var enableBuyWhenOutofstock = m_ProductInfo.EnableBuyWhenOutofstock;
            ChkEnableBuyWhenOutofstock.Checked = enableBuyWhenOutofstock;
            RadlStocksProject.SelectedValue = ((int)(m_ProductInfo.StocksProject)).ToString();
            RadlProductType.SelectedValue = ((int)(m_ProductInfo.ProductType)).ToString();
            TxtLimitNum.Text = m_ProductInfo.LimitNum.ToString();
            TxtStocks.Text = m_ProductInfo.Stocks.ToString();
            // Stock cannot be edited here; the tooltip points the user to stock management.
            TxtStocks.Enabled = false;
            TxtStocks.ToolTip = "修改库存请到“库存管理”进行操作！";

            ProductPic1.SetProductPic(m_ProductInfo);

            KeywordType.FieldValue = m_ProductInfo.Keyword;
            Producer.FieldValue = m_ProductInfo.ProducerName;
            // The trademark list for the producer must be bound before the stored trademark can be
            // selected.
            TrademarkPicker1.BindTrademark(m_ProductInfo.ProducerName);
            TrademarkPicker1.SelectedValue = m_ProductInfo.TrademarkName;
            // The stored description is passed through ParseLabelToVirtualPath before it is loaded
            // into the editor.
            ProductExplain.Value = ParseLabelToVirtualPath(m_ProductInfo.ProductExplain);
            TxtProductIntro.Text = m_ProductInfo.ProductIntro;
            TxtBarCode.Text = m_ProductInfo.BarCode;

            ChkIsBest.Checked = m_ProductInfo.IsBest;
            ChkIsHot.Checked = m_ProductInfo.IsHot;
            ChkIsNew.Checked = m_ProductInfo.IsNew;
            DropStars.SelectedValue = m_ProductInfo.Stars.ToString();
            TxtAlarmNum.Text = m_ProductInfo.AlarmNum.ToString();
            // The minimum purchase quantity is read from ProductInfoData rather than from
            // m_ProductInfo.
            TxtMinimum.Text = product.ProductInfoData.Minimum.ToString();
            // When the model has property or style fields, the child grid is built with columns
            // matching the stored price modes, and the main alarm threshold is locked because each
            // child row has its own.
            if (isAttribute)
            {
                SetChildProductVisible(m_ProductInfo);
                TxtAlarmNum.Enabled = false;
            }

            #endregion 初始化商品信息
        }

        /// <summary>
        /// 设置商品价格
        /// </summary>
        /// <param name="product"></param>
        /// <param name="productInfo"></param>
        private void SetProductPrice(Product product, ProductInfo productInfo)
        {
            // Download fields are refilled only when m_DownloadDisplay is already set in this
            // request.
            if (m_DownloadDisplay)
            {
                TxtDownloadUrl.Text = productInfo.DownloadUrl;
                TxtDownloadUrlRemark.Text = productInfo.Remark;
            }
            TxtPrice.Text = productInfo.PriceInfo.Price.ToString("0.00");
            TxtPrice_Market.Text = productInfo.PriceMarket.ToString("0.00");
            // PriceMember encodes the member pricing mode: -1 means per-group prices, 0 means
            // discount pricing, and any other value is a fixed member price; 88.5 selects
            // RadMemberPrice and shows "88.50".
            if (productInfo.PriceInfo.PriceMember == -1)
            {
                RadGroupPrice.Checked = true;
                // The repeater must be bound to the user groups before SetGroupPrice, which reads
                // the items it creates.
                RptGroupPrice.DataSource = UserGroups.GetGroupTable(GroupType.UserGroup);
                RptGroupPrice.DataBind();
                SetGroupPrice(product.ProductPriceInfoList);
                RptGroupPrice.Visible = true;
            }
            else if (productInfo.PriceInfo.PriceMember == 0)
            {
                RadMemberDiscount.Checked = true;
            }
            else
            {
                RadMemberPrice.Checked = true;
                TxtPrice_Member.Text = productInfo.PriceInfo.PriceMember.ToString("0.00");
            }
            // PriceAgent uses the same encoding for agents: -1 for per-agent-group prices, 0 for
            // discount, otherwise a fixed agent price.
            if (productInfo.PriceInfo.PriceAgent == -1)
            {
                RadAgentGroupPrice.Checked = true;
                RptAgentGroupPrice.DataSource = UserGroups.GetGroupTable(GroupType.Agent);
                RptAgentGroupPrice.DataBind();
                SetAgentGroupPrice(product.ProductPriceInfoList);
                RptAgentGroupPrice.Visible = true;
            }
            else if (productInfo.PriceInfo.PriceAgent == 0)
            {
                RadAgentDiscount.Checked = true;
            }
            else
            {
                RadAgentPrice.Checked = true;
                TxtPrice_Agent.Text = productInfo.PriceInfo.PriceAgent.ToString("0.00");
            }
            // Wholesale tiers are filled only when wholesale is enabled; otherwise a positive
            // purchase limit disables the checkbox, the same rule TxtLimitNum_TextChanged applies.
            if (productInfo.EnableWholesale)
            {
                ChkEnableWholesale.Checked = true;
                tbWholesale.Visible = true;
                TxtNumber_Wholesale1.Text = productInfo.PriceInfo.NumberWholesale1.ToString();
                TxtNumber_Wholesale2.Text = productInfo.PriceInfo.NumberWholesale2.ToString();
                TxtNumber_Wholesale3.Text = productInfo.PriceInfo.NumberWholesale3.ToString();

                TxtPrice_Wholesale1.Text = productInfo.PriceInfo.PriceWholesale1.ToString("0.00");
                TxtPrice_Wholesale2.Text = productInfo.PriceInfo.PriceWholesale2.ToString("0.00");
                TxtPrice_Wholesale3.Text = productInfo.PriceInfo.PriceWholesale3.ToString("0.00");
            }
            else if (productInfo.LimitNum > 0)
            {
                ChkEnableWholesale.Enabled = false;
            }

            // The product id is given to the dependent-product control whether or not the product
            // can be sold alone.
            DependentProduct.SetProductId(productInfo.ProductId);
            if (productInfo.EnableSingleSell == false)
            {
                // When the product cannot be sold alone, the dependent-products row is shown and
                // the stored list loaded if there is one.
                RadDisabledSingleSell.Checked = true;
                RadEnableSingleSell.Checked = false;
                m_DependentProductsDisplay = true;
                if (!string.IsNullOrEmpty(productInfo.DependentProducts))
                {
                    DependentProduct.SetDependentProduct(productInfo.DependentProducts);
                }
            }
            else
            {
                RadEnableSingleSell.Checked = true;
                RadDisabledSingleSell.Checked = false;
                m_DependentProductsDisplay = false;
            }
        }

        /// <summary>
        /// 设置会员组价格
        /// </summary>
        /// <param name="priceInfoList"></param>
        private void SetGroupPrice(IList<ProductPriceInfo> priceInfoList)
        {
            // A null list leaves every box as it is; otherwise each repeater item gets the first
            // stored price whose GroupId matches its HdnGroupID, and groups without a stored price
            // keep an empty box.
            if (priceInfoList != null)
            {
                for (int index = 0; index < RptGroupPrice.Items.Count; index++)
                {
                    int groupId = DataConverter.CLng(((HiddenField)RptGroupPrice.Items[index].FindControl("HdnGroupID")).Value);
                    foreach (var priceInfo in priceInfoList)
                    {
                        if (priceInfo.GroupId == groupId)
                        {
                            ((TextBox)RptGroupPrice.Items[index].FindControl("TxtGroupPrice")).Text = priceInfo.Price.ToString("0.00");
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置代理组价格
        /// </summary>
        /// <param name="priceInfoList"></param>
        private void SetAgentGroupPrice(IList<ProductPriceInfo> priceInfoList)
        {
            // Same matching as SetGroupPrice, applied to the agent-group repeater and its
            // TxtAgentGroupPrice boxes.
            if (priceInfoList != null)
            {
                for (int index = 0; index < RptAgentGroupPrice.Items.Count; index++)
                {
                    int groupId = DataConverter.CLng(((HiddenField)RptAgentGroupPrice.Items[index].FindControl("HdnGroupID")).Value);
                    foreach (var priceInfo in priceInfoList)
                    {
                        if (priceInfo.GroupId == groupId)
                        {
                            ((TextBox)RptAgentGroupPrice.Items[index].FindControl("TxtAgentGroupPrice")).Text = priceInfo.Price.ToString("0.00");
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置赠品
        /// </summary>
        /// <param name="productInfo"></param>
        private void SetPresent(ProductInfo productInfo)
        {
            // The promotion control reads its own settings from the product; experience, money and
            // points gifts are written to text boxes.
            SalePromotion.SetPresent(productInfo);
            TxtPresentExp.Text = productInfo.PresentExp.ToString();
            TxtPresentMoney.Text = productInfo.PresentMoney.ToString("0.00");
            TxtPresentPoint.Text = productInfo.PresentPoint.ToString();
        }

        /// <summary>
        /// 设置模型共有信息
        /// </summary>
        /// <param name="commonInfo"></param>
        private void SetCommonModelInfo(CommonModelInfo commonInfo)
        {
            TxtEliteLevel.Text = commonInfo.EliteLevel.ToString();
            TxtPriority.Text = commonInfo.Priority.ToString();
            TxtHits.Text = commonInfo.Hits.ToString();
            TxtDayHits.Text = commonInfo.DayHits.ToString();
            TxtWeekHits.Text = commonInfo.WeekHits.ToString();
            TxtMonthHits.Text = commonInfo.MonthHits.ToString();
            // The date picker shows the current time rather than a stored update time, so saving
            // writes the time of the save unless the user changes it.
            PickDate.Text = DateTime.Now.ToString();
            // FscTemplate shows the product's template file from the common model record.
            FscTemplate.Text = commonInfo.TemplateFile;
        }

        /// <summary>
        /// Builds the child grid for an existing product; the columns and ids match
        /// InitializeChildProducts, but visibility follows the stored price and wholesale modes.
        /// </summary>
        private void SetChildProductVisible(ProductInfo productInfo)
        {
            AddTemplateField("ChkIsValid", "CheckBox", "有效", true);
            AddTemplateField("LblProperty", "Label", "商品属性", true);
            AddTemplateField("TxtChildStocks", "TextBox", "库存数量", true);
            AddTemplateField("TxtChildAlarmNum", "TextBox", "库存报警下限", true);
            AddTemplateField("TxtPrice", "TextBox", "零售价格", true);
            bool userFlag = false;
            bool groupFlag = false;
            // The mode is chosen from the price formatted with "0.00": 0 gives "0.00" and no
            // member column, -1 gives "-1.00" and shows the group columns, and 12.5 gives "12.50",
            // which falls to default and shows the member price column.
            switch (productInfo.PriceInfo.PriceMember.ToString("0.00"))
            {
                case "0.00":
                    break;
                case "-1.00":
                    groupFlag = true;
                    break;
                default:
                    userFlag = true;
                    break;
            }
            AddTemplateField("TxtUserPrice", "TextBox", "会员价格", userFlag);
            // 获取用户组信息
            IList<UserGroupsInfo> configInfoList = UserGroups.GetGroupTable(GroupType.UserGroup);
            foreach (UserGroupsInfo userGroup in configInfoList)
            {
                AddTemplateField("TxtGroupPrice" + userGroup.GroupId, "TextBox", userGroup.GroupName, groupFlag);
            }
            bool agentFlag = false;
            bool agentGroupFlag = false;
            // The agent price is matched the same way to choose between the agent price column and
            // the agent group columns.
            switch (productInfo.PriceInfo.PriceAgent.ToString("0.00"))
            {
                case "0.00":
                    break;
                case "-1.00":
                    agentGroupFlag = true;
                    break;
                default:
                    agentFlag = true;
                    break;
            }
            AddTemplateField("TxtAgentPrice", "TextBox", "代理商价格", agentFlag);
            IList<UserGroupsInfo> agentGroupInfoList = UserGroups.GetGroupTable(GroupType.Agent);
            foreach (UserGroupsInfo agentGroup in agentGroupInfoList)
            {
                AddTemplateField("TxtAgentGroupPrice" + agentGroup.GroupId, "TextBox", agentGroup.GroupName, agentGroupFlag);
            }
            // All six wholesale columns follow the stored EnableWholesale flag.
            AddTemplateField("TxtNumber_Wholesale1", "TextBox", "批发数量一", productInfo.EnableWholesale);
            AddTemplateField("TxtPrice_Wholesale1", "TextBox", "批发价格一", productInfo.EnableWholesale);
            AddTemplateField("TxtNumber_Wholesale2", "TextBox", "批发数量二", productInfo.EnableWholesale);
            AddTemplateField("TxtPrice_Wholesale2", "TextBox", "批发价格二", productInfo.EnableWholesale);
            AddTemplateField("TxtNumber_Wholesale3", "TextBox", "批发数量三", productInfo.EnableWholesale);
            AddTemplateField("TxtPrice_Wholesale3", "TextBox", "批发价格三", productInfo.EnableWholesale);
            // Bound once the columns exist so rows get the stored values in
            // EgdvChildProducts_RowDataBound.
            EgdvChildProductsDataBind();
        }

        #endregion page

        #region Event

        /// <summary>
        /// 重新绑定模型字段
        /// </summary>
        protected void RepModel_OnItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
        {
            // Only data items hold a field control named "Field"; other item types are skipped.
            if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item ||
                e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem)
            {
                var fieldControl = (DradeZo.SiteFactory.ExtendedControls.FieldControl)e.Item.FindControl("Field");
                var fieldInfo = (FieldInfo)e.Item.DataItem;
                FieldType controlType = fieldControl.ControlType;
                switch (controlType)
                {
                    // For a ConnectTable field, Settings[0] is converted to an integer table id
                    // and Settings[1] names a field; if that field no longer exists, the field is
                    // marked disabled in the database and hidden, so binding has a stored side
                    // effect.
                    case FieldType.ConnectTable:
                        var tableName = DataConverter.CLng(fieldInfo.Settings[0]);
                        if (!Field.FieldExists(tableName, fieldInfo.Settings[1]))
                        {
                            Field.SetDisabled(fieldInfo.FieldName, tableName, true);
                            e.Item.Visible = false;
                        }
                        break;
                }
                // RepeatItemUtility fills the control from contentDataTable; in add mode nothing
                // assigns contentDataTable.
                DradeZo.SiteFactory.ExtendedControls.RepeatItemUtility.ItemDataBind(m_Action, contentDataTable, fieldControl, fieldInfo, null, null, 1);
                if (m_Action == "modify")
                {
                    // While editing, a property or style field takes its value from the matching
                    // Properties line. "Size$$$S|M" splits into "Size" and "S|M", so a field with
                    // alias Size gets the value "S|M"; a starred alias matches too.
                    if (controlType == FieldType.Property || controlType == FieldType.ProductStyle)
                    {
                        string[] propertiesArr = m_ProductInfo.Properties.Split('\n');
                        bool flag = false;
                        foreach (var itemArr in propertiesArr)
                        {
                            var arr = itemArr.Split(new[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
                            if (arr.Length == 2)
                            {
                                if (arr[0] == fieldControl.FieldAlias || arr[0] == "*" + fieldControl.FieldAlias)
                                {
                                    if (string.IsNullOrEmpty(arr[1]))
                                    {
                                        break;
                                    }
                                    fieldControl.Value = arr[1];
                                    flag = true;
                                    break;
                                }
                            }
                        }
                        // With no matching line the value is cleared, so a field from the model
                        // that the product never used starts empty.
                        if (!flag)
                        {
                            fieldControl.Value = "";
                        }
                    }
                }
            }
        }

        private System.Web.UI.HtmlControls.HtmlControl InitTabByFieldType(System.Web.UI.WebControls.RepeaterItemEventArgs e)
        {
            // The tab is shown only when the inner control "DradeZo2007" of the item's field
            // control is visible.
            var tab = (System.Web.UI.HtmlControls.HtmlControl)e.Item.FindControl("Tab");
            tab.Visible = e.Item.FindControl("Field").FindControl("DradeZo2007").Visible;
            return tab;
        }

        private void EgdvChildProductsDataBind()
        {
            // The grid's data source is a list of plain strings, one per child-product
            // combination; with no combinations the whole grid row is hidden.
            IList<string> childProductList = ChildProductList();
            if (childProductList != null && childProductList.Count > 0)
            {
                EgvChildProducts.DataSource = childProductList;
                EgvChildProducts.DataBind();
                TRChildProducts.Visible = true;
            }
            else
            {
                TRChildProducts.Visible = false;
            }
        }

        /// <summary>
        /// 获取子商品列表
        /// </summary>
        /// <returns></returns>
        private IList<string> ChildProductList()
        {
            // Collects the current property strings and, for style fields that have a value, the
            // style name strings from the live controls in RepModel, so the result follows what
            // the user has selected in this request.
            IList<string> propertiesList = new List<string>();
            //获取商品属性和样式
            foreach (System.Web.UI.WebControls.RepeaterItem item in RepModel.Items)
            {
                if (item.ItemType == System.Web.UI.WebControls.ListItemType.Item || item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem)
                {
                    var fieldControl = (DradeZo.SiteFactory.ExtendedControls.FieldControl)item.FindControl("Field");
                    if (fieldControl.ControlType == FieldType.Property)
                    {
                        var property = (DradeZo.SiteFactory.WebSite.Controls.FieldControl.Property)fieldControl.FindControl("DradeZo2007");
                        string propertyString = property.Properties;
                        if (!string.IsNullOrEmpty(propertyString))
                        {
                            propertiesList.Add(propertyString);
                        }
                    }
                    else if (fieldControl.ControlType == FieldType.ProductStyle && !string.IsNullOrEmpty(fieldControl.Value))
                    {
                        var style = (DradeZo.SiteFactory.WebSite.Controls.FieldControl.ProductStyle)fieldControl.FindControl("DradeZo2007");
                        propertiesList.Add(style.StyleNameString);
                    }
                }
            }
            if (propertiesList.Count > 0)
            {
                // Product.GetProductPropertiesList turns the collected strings into the row
                // strings; each one becomes a row label and the PropertyValue key of a child
                // product. Null is returned when nothing was collected.
                return Product.GetProductPropertiesList(propertiesList);
            }
            return null;
        }

        /// <summary>
        /// 绑定子商品列表
        /// </summary>
        protected void EgdvChildProducts_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The row's data item is the combination string itself; it is both the label text
                // and the key used to find saved child data.
                var currRowData = e.Row.DataItem as String;

                var chkIsValid = (CheckBox)e.Row.FindControl("ChkIsValid");
                Label lblProperty = (Label)e.Row.FindControl("LblProperty");
                var txtChildStocks = (TextBox)e.Row.FindControl("TxtChildStocks");
                var txtChildAlarmNum = (TextBox)e.Row.FindControl("TxtChildAlarmNum");
                var txtPrice = (TextBox)e.Row.FindControl("TxtPrice");
                var txtUserPrice = (TextBox)e.Row.FindControl("TxtUserPrice");
                var txtAgentPrice = (TextBox)e.Row.FindControl("TxtAgentPrice");
                var txtNumberWholesale1 = (TextBox)e.Row.FindControl("TxtNumber_Wholesale1");
                var txtNumberWholesale2 = (TextBox)e.Row.FindControl("TxtNumber_Wholesale2");
                var txtNumberWholesale3 = (TextBox)e.Row.FindControl("TxtNumber_Wholesale3");
                var txtPriceWholesale1 = (TextBox)e.Row.FindControl("TxtPrice_Wholesale1");
                var txtPriceWholesale2 = (TextBox)e.Row.FindControl("TxtPrice_Wholesale2");
                var txtPriceWholesale3 = (TextBox)e.Row.FindControl("TxtPrice_Wholesale3");
                lblProperty.Text = currRowData;
                // Rows are prefilled only while editing; in add mode the boxes are left for the
                // user, and empty boxes fall back to main-product values in
                // GetProductDataInfoList.
                if (m_Action == "modify")
                {
                    m_ProductDataInfoList = (IList<ProductDataInfo>)ViewState["ProductDataInfoList"];
                    // The price modes come from ViewState, so they reflect the stored product as
                    // loaded, not the radio buttons the user may have changed since.
                    decimal priceMember = (decimal)ViewState["PriceMember"];
                    decimal priceAgent = (decimal)ViewState["PriceAgent"];

                    int index = e.Row.DataItemIndex;
                    bool hasData = false;
                    var productDataInfo = new ProductDataInfo();
                    // Saved child data is matched by exact PropertyValue equality with the row
                    // string.
                    foreach (var item in m_ProductDataInfoList)
                    {
                        if (item.PropertyValue == currRowData)
                        {
                            hasData = true;
                            productDataInfo = item;
                            break;
                        }
                    }
                    // A combination with no saved data gets defaults: stock 1000, alarm threshold
                    // 10, the main retail price, the fixed member or agent price when that mode is
                    // selected, and the main wholesale tiers when wholesale is checked.
                    if (!hasData)
                    {
                        txtChildStocks.Text = "1000";
                        txtChildAlarmNum.Text = "10";
                        txtPrice.Text = TxtPrice.Text;
                        if (RadMemberPrice.Checked)
                        {
                            txtUserPrice.Text = TxtPrice_Member.Text;
                        }
                        if (RadAgentPrice.Checked)
                        {
                            txtAgentPrice.Text = TxtPrice_Agent.Text;
                        }
                        if (ChkEnableWholesale.Checked)
                        {
                            txtPriceWholesale1.Text = TxtPrice_Wholesale1.Text;
                            txtPriceWholesale2.Text = TxtPrice_Wholesale2.Text;
                            txtPriceWholesale3.Text = TxtPrice_Wholesale3.Text;

                            txtNumberWholesale1.Text = TxtNumber_Wholesale1.Text;
                            txtNumberWholesale2.Text = TxtNumber_Wholesale2.Text;
                            txtNumberWholesale3.Text = TxtNumber_Wholesale3.Text;
                        }
                        // GetPriceInfoList refreshes the ViewState entries GroupPrice{id} and
                        // AgentGroupPrice{id} from the group repeaters; the loops below copy those
                        // into the row's group boxes.
                        if (priceMember == -1 || priceAgent == -1)
                        {
                            GetPriceInfoList();
                        }
                        if (priceMember == -1)
                        {
                            // 获取用户组信息
                            IList<UserGroupsInfo> configInfoList = UserGroups.GetGroupTable(GroupType.UserGroup);
                            foreach (UserGroupsInfo userGroup in configInfoList)
                            {
                                var txtGroupPrice = (TextBox)e.Row.FindControl("TxtGroupPrice" + userGroup.GroupId);
                                txtGroupPrice.Text = DataConverter.CDecimal(ViewState["GroupPrice" + userGroup.GroupId]).ToString("0.00");
                            }
                        }
                        if (priceAgent == -1)
                        {
                            IList<UserGroupsInfo> agentGroupInfoList = UserGroups.GetGroupTable(GroupType.Agent);
                            foreach (UserGroupsInfo agentGroup in agentGroupInfoList)
                            {
                                var txtAgentGroupPrice = (TextBox)e.Row.FindControl("TxtAgentGroupPrice" + agentGroup.GroupId);
                                txtAgentGroupPrice.Text = DataConverter.CDecimal(ViewState["AgentGroupPrice" + agentGroup.GroupId]).ToString("0.00");
                            }
                        }
                    }
                    else
                    {
                        // A combination with saved data shows its stored values, and its stock box
                        // is locked like the main stock box.
                        chkIsValid.Checked = productDataInfo.IsValid;
                        txtChildStocks.Text = productDataInfo.Stocks.ToString();
                        txtChildStocks.Enabled = false;
                        txtChildStocks.ToolTip = "修改库存请到“库存管理”进行操作！";
                        txtChildAlarmNum.Text = productDataInfo.AlarmNum.ToString();
                        txtPrice.Text = productDataInfo.PriceInfo.Price.ToString("0.00");
                        txtUserPrice.Text = productDataInfo.PriceInfo.PriceMember.ToString("0.00");
                        txtAgentPrice.Text = productDataInfo.PriceInfo.PriceAgent.ToString("0.00");

                        txtNumberWholesale1.Text = productDataInfo.PriceInfo.NumberWholesale1.ToString();
                        txtNumberWholesale2.Text = productDataInfo.PriceInfo.NumberWholesale2.ToString();
                        txtNumberWholesale3.Text = productDataInfo.PriceInfo.NumberWholesale3.ToString();

                        txtPriceWholesale1.Text = productDataInfo.PriceInfo.PriceWholesale1.ToString("0.00");
                        txtPriceWholesale2.Text = productDataInfo.PriceInfo.PriceWholesale2.ToString("0.00");
                        txtPriceWholesale3.Text = productDataInfo.PriceInfo.PriceWholesale3.ToString("0.00");
                        IList<ProductPriceInfo> propertyList = new List<ProductPriceInfo>();
                        // Per-group prices of an existing combination are loaded with the product
                        // id, table name and row string; GetChildGroupPrice then picks each
                        // group's price.
                        if (priceMember == -1 || priceAgent == -1)
                        {
                            propertyList = ProductPrice.GetProductPrice((int)ViewState["ProductId"],
                                                                        ViewState["TableName"].ToString(), currRowData);
                        }
                        if (priceMember == -1)
                        {
                            IList<UserGroupsInfo> groupInfoList = UserGroups.GetGroupTable(GroupType.UserGroup);
                            foreach (UserGroupsInfo group in groupInfoList)
                            {
                                var txtGroupPrice = (TextBox)e.Row.FindControl("TxtGroupPrice" + group.GroupId);
                                txtGroupPrice.Text = GetChildGroupPrice(group.GroupId, propertyList).ToString("0.00");
                            }
                        }
                        if (priceAgent == -1)
                        {
                            IList<UserGroupsInfo> agentGroupInfoList = UserGroups.GetGroupTable(GroupType.Agent);
                            foreach (UserGroupsInfo agentGroup in agentGroupInfoList)
                            {
                                var txtAgentGroupPrice = (TextBox)e.Row.FindControl("TxtAgentGroupPrice" + agentGroup.GroupId);
                                txtAgentGroupPrice.Text = GetChildGroupPrice(agentGroup.GroupId, propertyList).ToString("0.00");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取子商品会员组价格
        /// </summary>
        /// <param name="groupId"> </param>
        /// <param name="productPriceInfoList"></param>
        private decimal GetChildGroupPrice(int groupId, IList<ProductPriceInfo> productPriceInfoList)
        {
            // Returns the first price whose GroupId matches; a group with no entry gets 0, shown
            // as "0.00".
            foreach (var price in productPriceInfoList)
            {
                if (price.GroupId == groupId)
                {
                    return price.Price;
                }
            }
            return 0.0M;
        }

        /// <summary>
        /// 设置限购数量
        /// </summary>
        protected void TxtLimitNum_TextChanged(object sender, EventArgs e)
        {
            // A positive purchase limit turns wholesale off, unchecks and disables its checkbox,
            // hides the tier table and grid columns, and rebinds. A limit of zero or less only
            // re-enables the checkbox without checking it.
            if (DataConverter.CLng(TxtLimitNum.Text) > 0)
            {
                ChkEnableWholesale.Checked = false;
                ChkEnableWholesale.Enabled = false;
                tbWholesale.Visible = false;
                DisplayColumns("批发数量一", false);
                DisplayColumns("批发价格一", false);
                DisplayColumns("批发数量二", false);
                DisplayColumns("批发价格二", false);
                DisplayColumns("批发数量三", false);
                DisplayColumns("批发价格三", false);
                EgdvChildProductsDataBind();
            }
            else
            {
                ChkEnableWholesale.Enabled = true;
            }
        }

        /// <summary>
        /// Per-group member pricing: the group repeater is shown and bound, the single member price
        /// column is hidden, and one column per user group is shown.
        /// </summary>
        protected void RadGroupPrice_CheckedChanged(object sender, EventArgs e)
        {
            RptGroupPrice.Visible = true;
            IList<UserGroupsInfo> configInfoList = GetUserGroupInfoList(GroupType.UserGroup);
            RptGroupPrice.DataSource = configInfoList;
            RptGroupPrice.DataBind();
            DisplayColumns("会员价格", false);
            foreach (UserGroupsInfo UserGroupInfo in configInfoList)
            {
                DisplayColumns(UserGroupInfo.GroupName, true);
            }
            EgdvChildProductsDataBind();
        }

        /// <summary>
        /// Discount pricing needs no member values, so the repeater, the member price column and
        /// every group column are hidden.
        /// </summary>
        protected void RadMemberDiscount_CheckChanged(object sender, EventArgs e)
        {
            RptGroupPrice.Visible = false;
            IList<UserGroupsInfo> configInfoList = GetUserGroupInfoList(GroupType.UserGroup);
            DisplayColumns("会员价格", false);
            foreach (UserGroupsInfo UserGroupInfo in configInfoList)
            {
                DisplayColumns(UserGroupInfo.GroupName, false);
            }
            EgdvChildProductsDataBind();
        }

        /// <summary>
        /// A fixed member price shows the single member price column and hides the group repeater
        /// and group columns.
        /// </summary>
        protected void RadMemberPrice_CheckChanged(object sender, EventArgs e)
        {
            RptGroupPrice.Visible = false;
            DisplayColumns("会员价格", true);
            IList<UserGroupsInfo> configInfoList = GetUserGroupInfoList(GroupType.UserGroup);
            foreach (UserGroupsInfo UserGroupInfo in configInfoList)
            {
                DisplayColumns(UserGroupInfo.GroupName, false);
            }
            EgdvChildProductsDataBind();
        }

        /// <summary>
        /// Per-group agent pricing, mirroring RadGroupPrice_CheckedChanged for agent groups.
        /// </summary>
        protected void RadAgentGroupPrice_CheckedChanged(object sender, EventArgs e)
        {
            IList<UserGroupsInfo> agentGroupInfoList = GetUserGroupInfoList(GroupType.Agent);
            RptAgentGroupPrice.Visible = true;
            RptAgentGroupPrice.DataSource = agentGroupInfoList;
            RptAgentGroupPrice.DataBind();
            DisplayColumns("代理商价格", false);
            foreach (UserGroupsInfo AgentGroupInfo in agentGroupInfoList)
            {
                DisplayColumns(AgentGroupInfo.GroupName, true);
            }
            EgdvChildProductsDataBind();
        }

        /// <summary>
        /// Agent discount hides the agent price column, the agent group repeater and every agent
        /// group column.
        /// </summary>
        protected void RadAgentDiscount_CheckChanged(object sender, EventArgs e)
        {
            RptAgentGroupPrice.Visible = false;
            DisplayColumns("代理商价格", false);
            IList<UserGroupsInfo> agentGroupInfoList = GetUserGroupInfoList(GroupType.Agent);
            foreach (UserGroupsInfo AgentGroupInfo in agentGroupInfoList)
            {
                DisplayColumns(AgentGroupInfo.GroupName, false);
            }
            EgdvChildProductsDataBind();
        }

        /// <summary>
        /// A fixed agent price shows the single agent price column and hides the agent group
        /// columns.
        /// </summary>
        protected void RadAgentPrice_CheckChanged(object sender, EventArgs e)
        {
            RptAgentGroupPrice.Visible = false;
            DisplayColumns("代理商价格", true);
            IList<UserGroupsInfo> agentGroupInfoList = GetUserGroupInfoList(GroupType.Agent);
            foreach (UserGroupsInfo AgentGroupInfo in agentGroupInfoList)
            {
                DisplayColumns(AgentGroupInfo.GroupName, false);
            }
            EgdvChildProductsDataBind();
        }

        /// <summary>
        /// 是否启用批发
        /// </summary>
        protected void ChkEnableWholesale_CheckedChanged(object sender, EventArgs e)
        {
            // Tier table and all six wholesale grid columns follow the checkbox together.
            bool showColumns = false;
            if (ChkEnableWholesale.Checked)
            {
                showColumns = true;
            }
            tbWholesale.Visible = showColumns;
            DisplayColumns("批发数量一", showColumns);
            DisplayColumns("批发价格一", showColumns);
            DisplayColumns("批发数量二", showColumns);
            DisplayColumns("批发价格二", showColumns);
            DisplayColumns("批发数量三", showColumns);
            DisplayColumns("批发价格三", showColumns);
            EgdvChildProductsDataBind();
        }

        #endregion Event

        #region Method

        /// <summary>
        /// 获取用户组信息列表
        /// </summary>
        private IList<UserGroupsInfo> GetUserGroupInfoList(GroupType groupType)
        {
            // Caches the group list in ViewState under "UserGroupInfoList" or, for
            // GroupType.Agent, "AgentGroupInfoList"; the first call on a page queries UserGroups
            // and later postbacks reuse the stored list.
            IList<UserGroupsInfo> configInfoList = null;
            string viewName = "UserGroupInfoList";
            if (groupType == GroupType.Agent)
            {
                viewName = "AgentGroupInfoList";
            }
            if (ViewState[viewName] != null)
            {
                configInfoList = ViewState[viewName] as List<UserGroupsInfo>;
            }
            else
            {
                configInfoList = UserGroups.GetGroupTable(groupType);
                ViewState[viewName] = configInfoList;
            }
            return configInfoList;
        }

        /// <summary>
        /// 设置列是否显示
        /// </summary>
        private void DisplayColumns(string headerText, bool visible)
        {
            // Columns are found by header text and only the first match changes; the foreach casts
            // every column to GridViewTemplateField, which holds for the columns AddTemplateField
            // creates.
            foreach (DradeZo.Framework.Controls.GridViewTemplateField columnField in EgvChildProducts.Columns)
            {
                if (columnField.HeaderText == headerText)
                {
                    columnField.Visible = visible;
                    break;
                }
            }
        }

        /// <summary>
        /// 添加新商品
        /// </summary>
        protected void BtnAddNewProduct_Click(object sender, EventArgs e)
        {
            // Saves the edited form as a separate new product through the add path of SaveProduct.
            if (Page.IsValid)
            {
                if (m_Action == "modify")
                {
                    var productInfo = new ProductInfo();
                    GetProductInfo(productInfo);
                    // With automatic numbering a fresh number is generated; otherwise an unchanged
                    // number is refused here, for example old "P001" kept as "P001". A changed
                    // number was already checked against existing products in GetProductInfo.
                    if (ProductNumber1.IsChooseAutoBuildNum)
                        productInfo.ProductNum = Product.GetNewProductNumber();
                    else
                    {
                        string oldProductNumber = ViewState["OldProductNumber"].ToString();
                        if (oldProductNumber == ProductNumber1.ProductNum)
                        {
                            WriteErrMsg("输入的商品编号已经存在！");
                        }
                    }
                    SaveProduct(false, productInfo);
                }
            }
        }

        #region Save

        /// <summary>
        /// 保存商品
        /// </summary>
        private void SaveProduct(bool isModify, ProductInfo productInfo)
        {
            // Group prices must start from an empty list on each save, since GetPriceInfoList and
            // GetProductDataInfoList add to it.
            m_ProductPriceInfoList = new List<ProductPriceInfo>();
            // The content table holds the model fields from RepModel plus the common fields
            // appended by GetDataTableFromRepeater.
            DataTable contentData = GetDataTableFromRepeater();

            #region 获取字段内容和获取会员价格、子商品包括的默认属性

            productInfo.Fields = ContentManage.GetNewContentData(contentData);
            // Collected before the child rows because GetProductDataInfoList falls back to the
            // ViewState group prices this call stores.
            if (RadGroupPrice.Checked || RadAgentGroupPrice.Checked)
            {
                GetPriceInfoList();
            }
            IList<ProductDataInfo> productDataInfoList = new List<ProductDataInfo>();
            // Without properties the product has a single data row carrying the main stock and
            // alarm threshold; with properties there is one row per ticked grid line.
            if (string.IsNullOrEmpty(productInfo.Properties))
            {
                var productDataInfo = new ProductDataInfo();
                productDataInfo.Stocks = DataConverter.CLng(TxtStocks.Text);
                productDataInfo.AlarmNum = DataConverter.CLng(TxtAlarmNum.Text);
                productDataInfoList.Add(productDataInfo);
            }
            else
            {
                productDataInfoList = GetProductDataInfoList(productDataInfoList);
            }

            #endregion 获取字段内容和获取会员价格、子商品包括的默认属性

            if (isModify)
            {
                productInfo.TableName = ViewState["TableName"].ToString();
                IList<ProductDataInfo> oldProductDataInfoList = (IList<ProductDataInfo>)ViewState["ProductDataInfoList"];
                var newProductDataInfoList = new List<ProductDataInfo>();
                // Child rows whose PropertyValue is not in the stored list are treated as new
                // combinations; they get a stock-in record after the update succeeds.
                if (!string.IsNullOrEmpty(productInfo.Properties))
                {
                    foreach (var productDataInfo in productDataInfoList)
                    {
                        bool exist = false;
                        foreach (var oldPdInfo in oldProductDataInfoList)
                        {
                            if (productDataInfo.PropertyValue == oldPdInfo.PropertyValue)
                            {
                                exist = true;
                                break;
                            }
                        }
                        if (!exist)
                        {
                            newProductDataInfoList.Add(productDataInfo);
                        }
                    }
                }
                if (Product.Update(m_GeneralId, productInfo, productDataInfoList, m_ProductPriceInfoList))
                {
                    if (newProductDataInfoList.Count > 0)
                    {
                        #region 增加新商品入库

                        // One stock-in record is created for all new combinations: its id is the
                        // current maximum plus one, the number comes from GetInStockNum, the
                        // inputer comes from a FieldName 'Inputer' row if one exists, and the
                        // remark names the product.
                        var stockInfo = new StockInfo();
                        stockInfo.StockId = Bll.Shop.StockManage.GetMaxId() + 1;
                        stockInfo.StockNum = StockItem.GetInStockNum();
                        DataRow[] dataRow = productInfo.Fields.Select("FieldName='Inputer'");
                        if (dataRow.Length > 0)
                        {
                            stockInfo.Inputer = dataRow[0]["FieldValue"].ToString();
                        }
                        stockInfo.InputTime = DateTime.Now;
                        stockInfo.StockType = StockType.InStock;
                        stockInfo.Remark = "商品[" + productInfo.ProductName + "]增加多属性商品";
                        Bll.Shop.StockManage.Add(stockInfo);
                        var stockItemInfoList = new List<StockItemInfo>();
                        // Each new combination becomes a stock item whose amount is its child
                        // stock and whose price is its child retail price, linked to the stock-in
                        // record by StockId.
                        foreach (var productDataInfo in newProductDataInfoList)
                        {
                            var stockItemInfo = new StockItemInfo();
                            stockItemInfo.ItemId = StockItem.GetMaxId() + 1;
                            stockItemInfo.Amount = productDataInfo.Stocks;
                            stockItemInfo.Price = productDataInfo.PriceInfo.Price;
                            stockItemInfo.ProductId = productInfo.ProductId;
                            stockItemInfo.TableName = productInfo.TableName;
                            stockItemInfo.Property = productDataInfo.PropertyValue;
                            stockItemInfo.StockId = stockInfo.StockId;
                            stockItemInfo.ProductNum = productInfo.ProductNum;
                            stockItemInfo.Unit = productInfo.Unit;
                            stockItemInfo.ProductName = productInfo.ProductName;
                            stockItemInfoList.Add(stockItemInfo);
                        }
                        StockItem.Add(stockItemInfoList, stockInfo.StockId);

                        #endregion 增加新商品入库
                    }
                    // After a successful update: the HTML pages are regenerated, the node's
                    // category cache entry is removed, keywords are recorded, related items are
                    // replaced by deleting all pairs and re-adding the repeater's rows, and file
                    // links are refreshed.
                    HtmlContent.CreateHtml(contentData);
                    SiteCache.Remove("CK_Page_Category_" + m_NodeId);
                    Keywords.AddKeywordsToTable(contentData, KeywordType.FieldValue);
                    CorrelativeItem.DeleteCorrelativeItems(m_GeneralId);
                    AddCorrelativeItemProduct(productInfo.ProductId);
                    AddFilePaths(m_GeneralId, productInfo);
                    // A changed product name is also written to existing order items.
                    if (ViewState["ProductName"].ToString() != TxtProductName.Text)
                    {
                        Product.UpdateOrderItem(m_GeneralId, TxtProductName.Text);
                    }                    
                    ResponseRedirect("ShowSuccess.aspx?Action=Modify&NodeID=" + m_NodeId + "&ModelID=" + m_ModelId + "&ProductID=" + productInfo.ProductId);
                }
                else
                {
                    WriteErrMsg("修改失败！");
                }
            }
            else
            {
                // Only the add path checks the alarm threshold and the minimum purchase quantity
                // against the entered stock; editing leaves stock to stock management.
                if (DataConverter.CLng(TxtAlarmNum.Text) > DataConverter.CLng(TxtStocks.Text))
                {
                    WriteErrMsg("<li>商品库存报警下限不能大于商品库存！</li>");
                }
                if (productInfo.Minimum > DataConverter.CLng(TxtStocks.Text.Trim()))
                {
                    WriteErrMsg("<li>商品最低购买量不能大于商品库存！</li>");
                }
                // 执行添加
                if (Product.Add(m_ModelId, productInfo, productDataInfoList, m_ProductPriceInfoList))
                {
                    HtmlContent.CreateHtml(contentData);
                    Keywords.AddKeywordsToTable(contentData, KeywordType.FieldValue);
                    // File links, cache removal and related items are recorded under the product
                    // id that Product.Add sets on productInfo.
                    AddFilePaths(productInfo.ProductId, productInfo);
                    SiteCache.Remove("CK_Page_Category_" + m_NodeId);
                    AddCorrelativeItemProduct(productInfo.ProductId);
                    // The redirect uses the node from the content table's first NodeId row, so a
                    // product saved to a different node lands there; without such a row m_NodeId
                    // is used.
                    var dataRow = contentData.Select("FieldName='NodeId'");
                    int tempNodeId = m_NodeId;

                    if (dataRow.Length > 0)
                    {
                        //联动模型或者联动栏目
                        tempNodeId = DataConverter.CLng(dataRow[0]["FieldValue"]);
                    }
                    ResponseRedirect("ShowSuccess.aspx?Action=Add&NodeID=" + tempNodeId.ToString() + "&ModelID=" + m_ModelId + "&ProductID=" + productInfo.ProductId);
                }
                else
                {
                    WriteErrMsg("添加失败！");
                }
            }
        }

        /// <summary>
        /// 保存商品
        /// </summary>
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            // A new ProductInfo is filled from the form and saved; Action "modify" chooses the
            // update path, any other value the add path.
            if (Page.IsValid)
            {
                var productInfo = new ProductInfo();
                GetProductInfo(productInfo);
                bool isModify = m_Action == "modify";
                SaveProduct(isModify, productInfo);
            }
        }

        /// <summary>
        /// 得到需要保存的文件的路径
        /// </summary>
        /// <param name="filePath">文件路径列表</param>
        private void AddFilePath(string filePath)
        {
            // Joins with commas: starting empty, adding "a.jpg" then "b.jpg" leaves "a.jpg,b.jpg".
            if (string.IsNullOrEmpty(m_FilePaths))
            {
                m_FilePaths = filePath;
            }
            else
            {
                m_FilePaths = m_FilePaths + "," + filePath;
            }
        }
        /// <summary>
        /// 得到需要保存的文件的路径
        /// </summary>
        /// <param name="filePath">文件路径列表</param>
        private void AddMultiplePhotoPath(string filePath)
        {
            // The photo list uses "$$$" as separator, so "x.jpg$$$y.jpg" is turned into
            // "x.jpg,y.jpg" before being appended.
            filePath = filePath.Replace("$$$", ",");
            if (string.IsNullOrEmpty(m_FilePaths))
            {
                m_FilePaths = filePath;
            }
            else
            {
                m_FilePaths = m_FilePaths + "," + filePath;
            }
        }

        /// <summary>
        /// 得到需要保存的文件的路径
        /// </summary>
        /// <param name="filePath">文件路径列表</param>
        private void AddPropertiesPath(string filePath)
        {
            // Each '|' piece contributes the text after its last '$': a piece "x$y.jpg" adds
            // "y.jpg", and a piece with no '$' is added whole.
            string[] propertiesList = filePath.Split('|');
            foreach (var path in propertiesList)
            {
                if (string.IsNullOrEmpty(m_FilePaths))
                {
                    m_FilePaths = path.Substring(path.LastIndexOf('$') + 1);
                }
                else
                {
                    m_FilePaths = m_FilePaths + "," + path.Substring(path.LastIndexOf('$') + 1);
                }
            }
        }

        /// <summary>
        /// 保存附件
        /// </summary>
        private void AddFilePaths(int generalId, ProductInfo productInfo)
        {
            // Paths are gathered in a fixed order: picture, property images, thumbnail, extra
            // photos, then files found in the description editor HTML.
            if (!string.IsNullOrEmpty(productInfo.ProductPic))
            {
                AddFilePath(productInfo.ProductPic);
            }
            if (!string.IsNullOrEmpty(productInfo.Properties))
            {
                AddPropertiesPath(productInfo.Properties);
            }
            if (!string.IsNullOrEmpty(productInfo.ProductThumb))
            {
                AddFilePath(productInfo.ProductThumb);
            }
            if (!string.IsNullOrEmpty(productInfo.MultiplePhoto))
            {
                AddMultiplePhotoPath(productInfo.MultiplePhoto);
            }
            if (!string.IsNullOrEmpty(productInfo.ProductExplain))
            {
                // GetEditorInfoPath is given the accumulated list and its return value replaces
                // it.
                m_FilePaths = Files.GetEditorInfoPath(productInfo.ProductExplain, m_FilePaths);
            }
            if (!string.IsNullOrEmpty(m_FilePaths))
            {
                // A comma after the first character means several paths and the array overload is
                // used; a single path, or a list starting with a comma, goes through the string
                // overload.
                if (m_FilePaths.IndexOf(',') > 0)
                {
                    var fileNameArr = m_FilePaths.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    Files.AddInfoFilesRelation(generalId, InfoFileRelation.Product, fileNameArr, m_Action);
                }
                else
                {
                    Files.AddInfoFilesRelation(generalId, InfoFileRelation.Product, m_FilePaths, m_Action);
                }
            }
        }

        /// <summary>
        /// 添加相关商品信息
        /// </summary>
        private void AddCorrelativeItemProduct(int productId)
        {
            CorrelativeItemInfo correlativeItemInfo;
            // One related-item record is added per repeater item, with its order taken from the
            // item's TxtOrderId box and its GeneralId set to the id passed in.
            foreach (RepeaterItem item in RptCorrelativeItem.Items)
            {
                correlativeItemInfo = new CorrelativeItemInfo();
                correlativeItemInfo.GeneralId = productId;
                var correlativeTable =
                    (HiddenField)item.FindControl("GeneralId");
                var modelId =
                    (HiddenField)item.FindControl("hdnModelId");
                var orderTable =
                    (TextBox)item.FindControl("TxtOrderId");
                correlativeItemInfo.CorrelativeGeneralId = DataConverter.CLng(correlativeTable.Value);
                correlativeItemInfo.OrderId = DataConverter.CLng(orderTable.Text.Trim());
                correlativeItemInfo.ModelId = DataConverter.CLng(modelId.Value);
                CorrelativeItem.AddCorrelativeItem(correlativeItemInfo);
            }
        }

        private void GetProductInfo(ProductInfo productInfo)
        {
            GetProductPriceInfo(productInfo);
            GetPresentInfo(productInfo);
            ProductPic1.GetProductPic(productInfo);
            productInfo.MultiplePhoto =
                MultiplePhoto1.PhotoPathList;
            // Properties is rebuilt from the live controls as newline-joined entries: a property
            // field adds "Alias$$$properties" and a style field adds "*Alias$$$styles", for
            // example "Size$$$S|M\n*Color$$$Red". ModifyInitialize and RepModel_OnItemDataBound
            // parse this same format.
            productInfo.Properties = "";
            foreach (System.Web.UI.WebControls.RepeaterItem item in RepModel.Items)
            {
                if (item.ItemType == System.Web.UI.WebControls.ListItemType.Item || item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem)
                {
                    var fieldControl = (DradeZo.SiteFactory.ExtendedControls.FieldControl)item.FindControl("Field");
                    if (fieldControl.ControlType == FieldType.Property)
                    {
                        var property = (DradeZo.SiteFactory.WebSite.Controls.FieldControl.Property)fieldControl.FindControl("DradeZo2007");
                        string propertyString = property.Properties;
                        if (!(string.IsNullOrEmpty(propertyString)))
                        {
                            if (string.IsNullOrEmpty(productInfo.Properties))
                            {
                                productInfo.Properties = property.FieldAlias + "$$$" + propertyString;
                            }
                            else
                            {
                                productInfo.Properties = productInfo.Properties + "\n" + property.FieldAlias + "$$$" + propertyString;
                            }
                        }
                    }
                    else if (fieldControl.ControlType == FieldType.ProductStyle)
                    {
                        var style = (DradeZo.SiteFactory.WebSite.Controls.FieldControl.ProductStyle)fieldControl.FindControl("DradeZo2007");
                        if (!(string.IsNullOrEmpty(style.Styles)))
                        {
                            if (!string.IsNullOrEmpty(productInfo.Properties))
                            {
                                productInfo.Properties += "\n";
                            }
                            productInfo.Properties += "*" + fieldControl.FieldAlias + "$$$" + style.Styles;
                        }
                    }
                }
            }
            productInfo.ProductName = TxtProductName.Text;
            productInfo.ServiceTerm = DataConverter.CLng(TxtServiceTerm.Text);
            productInfo.ServiceTermUnit = (ServiceTermUnit)DataConverter.CLng(DropServiceTermUnit.SelectedValue);
            productInfo.StocksProject = (StocksProject)DataConverter.CLng(RadlStocksProject.SelectedValue);
            productInfo.EnableBuyWhenOutofstock = ChkEnableBuyWhenOutofstock.Checked;
            productInfo.ProductType = (ProductType)DataConverter.CLng(RadlProductType.SelectedValue);
            productInfo.LimitNum = DataConverter.CLng(TxtLimitNum.Text);
            productInfo.Weight = DataConverter.CDouble(TxtWeight.Text);
            productInfo.Unit = ProductUnit.ProductUnit;

            // Adding always checks the product number for duplicates; editing checks only when the
            // number differs from the stored one.
            bool isExist = true;
            if (m_Action == "modify")
            {
                isExist = ViewState["OldProductNumber"].ToString() != ProductNumber1.ProductNum;

            }
            if (isExist)
            {
                if (Product.IsExistSameProductNum(ProductNumber1.ProductNum))
                {
                    WriteErrMsg("<li>商品编号已存在！</li>");
                }
            }
            productInfo.ProductNum = ProductNumber1.ProductNum;
            productInfo.IncludeTax = TaxRateTypeSetting.TaxRate;
            productInfo.TaxRate = DataConverter.CDouble(TxtTaxRate.Text);
            productInfo.DownloadUrl = TxtDownloadUrl.Text;
            productInfo.Remark = TxtDownloadUrlRemark.Text;
            productInfo.Keyword = KeywordType.FieldValue;
            productInfo.ProducerName = Producer.FieldValue;
            productInfo.ProductExplain = ProductExplain.Value;
            productInfo.ProductIntro = TxtProductIntro.Text;
            productInfo.BarCode = TxtBarCode.Text;
            productInfo.TrademarkName = TrademarkPicker1.SelectedValue;
            productInfo.IsBest = ChkIsBest.Checked;
            productInfo.IsHot = ChkIsHot.Checked;
            productInfo.IsNew = ChkIsNew.Checked;
            productInfo.Stars = DataConverter.CLng(DropStars.SelectedValue);
            productInfo.ProductCharacter = (ProductCharacter)DataConverter.CLng(HdnProductCharacter.Value);
            productInfo.EnableSale = ChkEnableSale.Checked;

            productInfo.Minimum = DataConverter.CLng(TxtMinimum.Text);
            // Minimum purchase may not exceed a positive purchase limit (minimum 5 with limit 3 is
            // refused, any minimum with limit 0 passes), and neither value may be negative.
            if (productInfo.Minimum > productInfo.LimitNum && productInfo.LimitNum > 0)
            {
                WriteErrMsg("<li>商品最低购买数量不能大于限购数量！</li>");
            }
            if (productInfo.Minimum < 0)
            {
                WriteErrMsg("<li>商品最低购买数量不能小于0！</li>");
            }
            if (productInfo.LimitNum < 0)
            {
                WriteErrMsg("<li>商品限购数量不能小于0！</li>");
            }
        }

        /// <summary>
        /// 获得商品的价格信息
        /// </summary>
        private void GetProductPriceInfo(ProductInfo productInfo)
        {
            // Member and agent radio buttons are encoded as PriceMember and PriceAgent: 0 for
            // discount, the typed price for a fixed price, and -1 for per-group prices.
            productInfo.PriceInfo.Price = DataConverter.CDecimal(TxtPrice.Text);
            productInfo.PriceMarket = DataConverter.CDecimal(TxtPrice_Market.Text);
            if (RadMemberDiscount.Checked)
            {
                productInfo.PriceInfo.PriceMember = 0;
            }
            if (RadMemberPrice.Checked)
            {
                productInfo.PriceInfo.PriceMember = DataConverter.CDecimal(TxtPrice_Member.Text);
            }
            if (RadGroupPrice.Checked)
            {
                productInfo.PriceInfo.PriceMember = -1;
            }
            if (RadAgentDiscount.Checked)
            {
                productInfo.PriceInfo.PriceAgent = 0;
            }
            if (RadAgentPrice.Checked)
            {
                productInfo.PriceInfo.PriceAgent = DataConverter.CDecimal(TxtPrice_Agent.Text);
            }
            if (RadAgentGroupPrice.Checked)
            {
                productInfo.PriceInfo.PriceAgent = -1;
            }
            // Wholesale is saved only when checked and the purchase limit text converts to 0, so a
            // product never stores both a limit and wholesale tiers.
            if (ChkEnableWholesale.Checked && DataConverter.CLng(TxtLimitNum.Text) == 0)
            {
                productInfo.EnableWholesale= true;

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

            // The dependent-product list is taken only when the product cannot be sold alone.
            if (RadDisabledSingleSell.Checked)
            {
                productInfo.EnableSingleSell = false;
                productInfo.DependentProducts = DependentProduct.DependentProducts;
            }
            else
            {
                productInfo.EnableSingleSell = true;
            }
        }

        /// <summary>
        /// 获取赠品信息
        /// </summary>
        private void GetPresentInfo(ProductInfo productInfo)
        {
            productInfo.SalePromotionType = SalePromotion.SalePromotionType;
            productInfo.MinNumber = SalePromotion.MinNumber;
            productInfo.PresentNumber = SalePromotion.PresentNumber;
            productInfo.PresentId = DataConverter.CLng(SalePromotion.PresentId);



            productInfo.PresentExp = DataConverter.CLng(TxtPresentExp.Text);
            productInfo.PresentMoney = DataConverter.CDecimal(TxtPresentMoney.Text);
            productInfo.PresentPoint = DataConverter.CLng(TxtPresentPoint.Text);
        }

        #region GetDataTableFromRepeater

        /// <summary>
        /// 把从界面获取的信息转换为列表
        /// </summary>
        private DataTable GetDataTableFromRepeater()
        {
            // ModelUtility builds the field table from RepModel; the common fields below are
            // appended as extra rows with FieldLevel 0.
            var modelUtility = new ModelUtility();
            DataTable contentData = modelUtility.GetDataTableFromRepeater(RepModel, m_Action);

            AddNewRows(contentData, "DayHits", TxtDayHits.Text, FieldType.Number, 0);
            AddNewRows(contentData, "EliteLevel", TxtEliteLevel.Text, FieldType.Number, 0);
            AddNewRows(contentData, "Hits", TxtHits.Text, FieldType.Number, 0);
            AddNewRows(contentData, "Priority", TxtPriority.Text, FieldType.Number, 0);
            AddNewRows(contentData, "WeekHits", TxtWeekHits.Text, FieldType.Number, 0);
            AddNewRows(contentData, "MonthHits", TxtMonthHits.Text, FieldType.Number, 0);
            AddNewRows(contentData, "UpdateTime", PickDate.Text, FieldType.Datetime, 0);
            AddNewRows(contentData, "TemplateFile", FscTemplate.Text, FieldType.ProductTemplateFile, 0);
            AddNewRows(contentData, "SpecialId", SpecialType1.FieldValue, FieldType.SpecialType, 0);

            // A link edit keeps the target's own node and takes the related info ids from
            // Product.GetInfoIdListByItemId; a normal save takes both from NodeType1.
            if (RequestInt32("LinkType") == 1)
            {
                //修改链接
                string infoIdList = Product.GetInfoIdListByItemId(m_GeneralId);
                AddNewRows(contentData, "InfoId", infoIdList, FieldType.RelatedArticle, 0);
                AddNewRows(contentData, "NodeId", m_NodeId.ToString(), FieldType.NodeType, 0);
            }
            else
            {
                AddNewRows(contentData, "InfoId", NodeType1.InfoNodeId, FieldType.RelatedArticle, 0);
                AddNewRows(contentData, "NodeId", NodeType1.FieldValue, FieldType.NodeType, 0);
            }
            AddNewRows(contentData, "Title", TxtProductName.Text, FieldType.Title, 0);
            // The enable-sale checkbox chooses between the two status values written for the
            // Status field.
            if (ChkEnableSale.Checked)
            {
                AddNewRows(contentData, "Status", "99", FieldType.Status, 0);
            }
            else
            {
                AddNewRows(contentData, "Status", "90", FieldType.Status, 0);
            }
            return contentData;
        }

        /// <summary>
        /// 添加独立栏目对需要添加的字段
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <param name="fieldType"> </param>
        /// <param name="fieldLevel"> </param>
        private void AddNewRows(DataTable dataTable, string fieldName, string fieldValue, FieldType fieldType, int fieldLevel)
        {
            // The table must already have FieldName, FieldValue, FieldType and FieldLevel columns;
            // the FieldType enum value is stored as is.
            DataRow dataRow = dataTable.NewRow();
            dataRow["FieldName"] = fieldName;
            dataRow["FieldValue"] = fieldValue;
            dataRow["FieldType"] = fieldType;
            dataRow["FieldLevel"] = fieldLevel;
            dataTable.Rows.Add(dataRow);
        }

        /// <summary>
        /// 获取会员组价格
        /// </summary>
        private void GetPriceInfoList()
        {
            // Empty price boxes are skipped; a filled box for group 3 with 9.5 stores 9.5 in
            // ViewState["GroupPrice3"] and, during a save, adds a price entry for group 3.
            if (RadGroupPrice.Checked)
            {
                foreach (RepeaterItem item in RptGroupPrice.Items)
                {
                    var priceInfo = new ProductPriceInfo();
                    var txtGroupPrice = (TextBox)item.FindControl("TxtGroupPrice");
                    var hdnGroupID = (HiddenField)item.FindControl("HdnGroupID");
                    if (!string.IsNullOrEmpty(txtGroupPrice.Text))
                    {
                        priceInfo.Price = DataConverter.CDecimal(txtGroupPrice.Text);
                        priceInfo.GroupId = DataConverter.CLng(hdnGroupID.Value);
                        if (m_ProductPriceInfoList != null)
                        {
                            m_ProductPriceInfoList.Add(priceInfo);
                        }
                        ViewState["GroupPrice" + priceInfo.GroupId] = priceInfo.Price;
                    }
                }
            }
            // Agent groups follow the same rule under the ViewState key "AgentGroupPrice" plus the
            // group id.
            if (RadAgentGroupPrice.Checked)
            {
                foreach (RepeaterItem item in RptAgentGroupPrice.Items)
                {
                    var priceInfo = new ProductPriceInfo();
                    var txtAgentGroupPrice = (TextBox)item.FindControl("TxtAgentGroupPrice");
                    var hdnGroupID = (HiddenField)item.FindControl("HdnGroupID");
                    if (!string.IsNullOrEmpty(txtAgentGroupPrice.Text))
                    {
                        priceInfo.Price = DataConverter.CDecimal(txtAgentGroupPrice.Text);
                        priceInfo.GroupId = DataConverter.CLng(hdnGroupID.Value);
                        if (m_ProductPriceInfoList != null)
                        {
                            m_ProductPriceInfoList.Add(priceInfo);
                        }
                        ViewState["AgentGroupPrice" + priceInfo.GroupId] = priceInfo.Price;
                    }
                }
            }
        }

        /// <summary>
        /// 获取子商品信息
        /// </summary>
        private IList<ProductDataInfo> GetProductDataInfoList(IList<ProductDataInfo> productDataInfoList)
        {
            // Walks the grid rows; only data rows whose ChkIsValid box is ticked produce a child
            // product.
            for (int i = 0; i < EgvChildProducts.Rows.Count; i++)
            {
                if (EgvChildProducts.Rows[i].RowType == DataControlRowType.DataRow)
                {
                    var productDataInfo = new ProductDataInfo();
                    bool isValid = ((CheckBox)EgvChildProducts.Rows[i].FindControl("ChkIsValid")).Checked;
                    if (isValid)
                    {
                        productDataInfo.PropertyValue = ((Label)EgvChildProducts.Rows[i].FindControl("LblProperty")).Text;
                        productDataInfo.IsValid = ((CheckBox)EgvChildProducts.Rows[i].FindControl("ChkIsValid")).Checked;
                        // CLng is called with -1 as its second argument, and any result below zero
                        // makes the child take the main stock instead; an entered "50" gives 50.
                        int childStock = DataConverter.CLng(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtChildStocks")).Text, -1);
                        if (childStock >= 0)
                        {
                            productDataInfo.Stocks = childStock;
                        }
                        else
                        {
                            productDataInfo.Stocks = DataConverter.CLng(TxtStocks.Text);
                        }
                        int childAlarmNum = DataConverter.CLng(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtChildAlarmNum")).Text, -1);
                        if (childAlarmNum >= 0)
                        {
                            productDataInfo.AlarmNum = childAlarmNum;
                        }
                        else
                        {
                            if (childAlarmNum > DataConverter.CLng(TxtAlarmNum.Text))
                            {
                                WriteErrMsg("库存报警下限不能大于库存！");
                            }
                            else
                            {
                                productDataInfo.AlarmNum = DataConverter.CLng(TxtAlarmNum.Text);
                            }
                        }
                    }
                    // A row not ticked as valid is not saved.
                    if (!isValid)
                    {
                        continue;
                    }
                    // Prices use the same rule: a row value of 0 or more is kept, anything below
                    // zero falls back to the main retail price.
                    decimal childPrice = DataConverter.CDecimal(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtPrice")).Text, -1);
                    if (childPrice >= 0)
                    {
                        productDataInfo.PriceInfo.Price = childPrice;
                    }
                    else
                    {
                        productDataInfo.PriceInfo.Price = DataConverter.CDecimal(TxtPrice.Text);
                    }
                    // Member and agent price modes are encoded per child exactly as in
                    // GetProductPriceInfo, with fixed prices taken from the row or, when below
                    // zero, from the main boxes.
                    if (RadMemberDiscount.Checked)
                    {
                        productDataInfo.PriceInfo.PriceMember = 0;
                    }
                    if (RadMemberPrice.Checked)
                    {
                        decimal childPriceMember = DataConverter.CDecimal(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtUserPrice")).Text, -1);
                        if (childPriceMember >= 0)
                        {
                            productDataInfo.PriceInfo.PriceMember = childPriceMember;
                        }
                        else
                        {
                            productDataInfo.PriceInfo.PriceMember = DataConverter.CDecimal(TxtPrice_Member.Text);
                        }
                    }
                    if (RadGroupPrice.Checked)
                    {
                        productDataInfo.PriceInfo.PriceMember = -1;
                    }
                    if (RadAgentDiscount.Checked)
                    {
                        productDataInfo.PriceInfo.PriceAgent = 0;
                    }
                    if (RadAgentPrice.Checked)
                    {
                        decimal childPriceAgent = DataConverter.CDecimal(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtAgentPrice")).Text, -1);
                        if (childPriceAgent >= 0)
                        {
                            productDataInfo.PriceInfo.PriceAgent = childPriceAgent;
                        }
                        else
                        {
                            productDataInfo.PriceInfo.PriceAgent = DataConverter.CDecimal(TxtPrice_Agent.Text);
                        }
                    }
                    if (RadAgentGroupPrice.Checked)
                    {
                        productDataInfo.PriceInfo.PriceAgent = -1;
                    }
                    if (ChkEnableWholesale.Checked)
                    {
                        GetWholesale(i, productDataInfo);
                    }
                    productDataInfoList.Add(productDataInfo);

                    // In per-group mode each child gets one price entry per user group, keyed by
                    // its PropertyValue; an empty or below-zero row value falls back to the
                    // ViewState GroupPrice entry stored earlier in the same save. The list must
                    // already exist, since it is not null-checked here.
                    if (RadGroupPrice.Checked)
                    {
                        IList<UserGroupsInfo> configInfoList = UserGroups.GetGroupTable(GroupType.UserGroup);
                        foreach (UserGroupsInfo userGroup in configInfoList)
                        {
                            var productPriceInfo = new ProductPriceInfo();
                            var txtGroupPrice = (TextBox)EgvChildProducts.Rows[i].FindControl("TxtGroupPrice" + userGroup.GroupId);
                            if (txtGroupPrice != null)
                            {
                                decimal groupPrice = DataConverter.CDecimal(txtGroupPrice.Text, -1);
                                if (groupPrice >= 0)
                                {
                                    productPriceInfo.Price = groupPrice;
                                }
                                else
                                {
                                    productPriceInfo.Price = DataConverter.CDecimal(ViewState["GroupPrice" + userGroup.GroupId]);
                                }
                                productPriceInfo.GroupId = userGroup.GroupId;
                                productPriceInfo.PropertyValue = productDataInfo.PropertyValue;
                                m_ProductPriceInfoList.Add(productPriceInfo);
                            }
                        }
                    }
                    // Agent-group prices follow the same per-row rule with the AgentGroupPrice
                    // ViewState fallback.
                    if (RadAgentGroupPrice.Checked)
                    {
                        IList<UserGroupsInfo> agentGroupInfoList = UserGroups.GetGroupTable(GroupType.Agent);
                        foreach (UserGroupsInfo agentGroup in agentGroupInfoList)
                        {
                            var productPriceInfo = new ProductPriceInfo();
                            var txtAgentGroupPrice = (TextBox)EgvChildProducts.Rows[i].FindControl("TxtAgentGroupPrice" + agentGroup.GroupId);
                            if (txtAgentGroupPrice != null)
                            {
                                decimal agentGroupPrice = DataConverter.CDecimal(txtAgentGroupPrice.Text, -1);
                                if (agentGroupPrice >= 0)
                                {
                                    productPriceInfo.Price = agentGroupPrice;
                                }
                                else
                                {
                                    productPriceInfo.Price = DataConverter.CDecimal(ViewState["AgentGroupPrice" + agentGroup.GroupId]);
                                }
                                productPriceInfo.GroupId = agentGroup.GroupId;
                                productPriceInfo.PropertyValue = productDataInfo.PropertyValue;
                                m_ProductPriceInfoList.Add(productPriceInfo);
                            }
                        }
                    }
                }
            }
            return productDataInfoList;
        }

        /// <summary>
        /// 获取批发价格
        /// </summary>
        private void GetWholesale(int i, ProductDataInfo productDataInfo)
        {
            // Each of the three tier prices and quantities follows the same rule: a row value of 0
            // or more is kept, otherwise the matching main wholesale box is used.
            decimal childPriceWholesale1 = DataConverter.CDecimal(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtPrice_Wholesale1")).Text, -1);
            if (childPriceWholesale1 >= 0)
            {
                productDataInfo.PriceInfo.PriceWholesale1 = childPriceWholesale1;
            }
            else
            {
                productDataInfo.PriceInfo.PriceWholesale1 = DataConverter.CDecimal(TxtPrice_Wholesale1.Text);
            }
            decimal childPriceWholesale2 = DataConverter.CDecimal(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtPrice_Wholesale2")).Text, -1);
            if (childPriceWholesale2 >= 0)
            {
                productDataInfo.PriceInfo.PriceWholesale2 = childPriceWholesale2;
            }
            else
            {
                productDataInfo.PriceInfo.PriceWholesale2 = DataConverter.CDecimal(TxtPrice_Wholesale2.Text);
            }
            decimal childPriceWholesale3 = DataConverter.CDecimal(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtPrice_Wholesale3")).Text, -1);
            if (childPriceWholesale3 >= 0)
            {
                productDataInfo.PriceInfo.PriceWholesale3 = childPriceWholesale3;
            }
            else
            {
                productDataInfo.PriceInfo.PriceWholesale3 = DataConverter.CDecimal(TxtPrice_Wholesale3.Text);
            }
            int childNumberWholesale1 = DataConverter.CLng(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtNumber_Wholesale1")).Text, -1);
            if (childNumberWholesale1 >= 0)
            {
                productDataInfo.PriceInfo.NumberWholesale1 = childNumberWholesale1;
            }
            else
            {
                productDataInfo.PriceInfo.NumberWholesale1 = DataConverter.CLng(TxtNumber_Wholesale1.Text);
            }
            int childNumberWholesale2 = DataConverter.CLng(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtNumber_Wholesale2")).Text, -1);
            if (childNumberWholesale2 >= 0)
            {
                productDataInfo.PriceInfo.NumberWholesale2 = childNumberWholesale2;
            }
            else
            {
                productDataInfo.PriceInfo.NumberWholesale2 = DataConverter.CLng(TxtNumber_Wholesale2.Text);
            }
            int childNumberWholesale3 = DataConverter.CLng(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtNumber_Wholesale3")).Text, -1);
            if (childNumberWholesale3 >= 0)
            {
                productDataInfo.PriceInfo.NumberWholesale3 = childNumberWholesale3;
            }
            else
            {
                productDataInfo.PriceInfo.NumberWholesale3 = DataConverter.CLng(TxtNumber_Wholesale3.Text);
            }
        }

        #endregion GetDataTableFromRepeater

        #endregion Save

        #region 添加TemplateField字段

        /// <summary>
        /// 添加子商品表单默认信息
        /// </summary>
        private void AddTemplateField(string controlID, string controlType, string headerText, bool visible)
        {
            // The column is created with the given header and visibility; the header text is what
            // DisplayColumns matches.
            var gridViewTemplateField = new DradeZo.Framework.Controls.GridViewTemplateField();
            gridViewTemplateField.HeaderText = headerText;
            gridViewTemplateField.Visible = visible;
            // Column width depends on the control type: 80 px for TextBox, 150 px for Label, 30 px
            // for CheckBox; other types keep the default width.
            switch (controlType)
            {
                case "TextBox":
                    gridViewTemplateField.HeaderStyle.Width = Unit.Pixel(80);
                    gridViewTemplateField.ItemStyle.Width = Unit.Pixel(80);
                    break;
                case "Label":
                    gridViewTemplateField.HeaderStyle.Width = Unit.Pixel(150);
                    gridViewTemplateField.ItemStyle.Width = Unit.Pixel(150);
                    break;
                case "CheckBox":
                    gridViewTemplateField.HeaderStyle.Width = Unit.Pixel(30);
                    gridViewTemplateField.ItemStyle.Width = Unit.Pixel(30);
                    break;
            }
            gridViewTemplateField.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            // GridViewTemplate is given the control id and type, and the row lookups and save code
            // find controls by those same ids.
            gridViewTemplateField.ItemTemplate = new DradeZo.Framework.Controls.GridViewTemplate(controlID, controlType);
            EgvChildProducts.Columns.Add(gridViewTemplateField);
        }

        #endregion 添加TemplateField字段

        /// <summary>
        /// 上传下载商品显示隐藏
        /// </summary>
        protected string IsShow(string condition)
        {
            // Returns a style value for the markup: "display:none" when the named section should
            // be hidden and an empty string otherwise; an unknown condition also returns an empty
            // string.
            var isShow = "";
            switch (condition)
            {
                case "DependentProducts":
                    if (!m_DependentProductsDisplay)
                    {
                        isShow = "display:none";
                    }
                    break;
                case "DisplayDownloadUrl":
                    if (!m_DownloadDisplay)
                    {
                        isShow = "display:none";
                    }
                    break;
            }
            return isShow;
        }

        protected void EgvChildProducts_DataBound(object sender, EventArgs e)
        {
            // When the grid has rows, a startup script calling EgvChildproducts_Bindjs() is
            // registered under the key "Bindjs".
            if (EgvChildProducts.Rows.Count > 0)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Bindjs", "EgvChildproducts_Bindjs();", true);
            }
        }

        #endregion Method
    }
}
