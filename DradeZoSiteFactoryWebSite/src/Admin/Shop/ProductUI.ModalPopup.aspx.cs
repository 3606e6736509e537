/*
 * Admin form that adds or edits a shop product: custom model fields, multi-property child
 * products, member and agent group prices, wholesale tiers, and correlative items picked from a
 * modal search grid. On first load Page_Load checks the node and model, then either fills the form
 * through ModifyInitialize or sets add-mode defaults. Price modes, ids, the old product number and
 * child rows are kept in ViewState for later postbacks. Radio and checkbox handlers toggle
 * child-grid columns, and OnPreRender rebinds that grid on every request. BtnSave_Click reads the
 * form with GetProductInfo, then SaveProduct collects fields, prices and child rows and calls
 * Product.Update or Product.Add.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    using DradeZo.Framework.Components;
    using DradeZo.Framework.Common;
    using DradeZo.Framework.Controls;
    using DradeZo.Framework.Controls.Editor;
    using DradeZo.SiteFactory.Admin;
    using DradeZo.SiteFactory.Bll.AccessManage;
    using DradeZo.SiteFactory.Bll.Accessories;
    using DradeZo.SiteFactory.Bll.CommonModel;
    using DradeZo.SiteFactory.Bll.Contents;
    using DradeZo.SiteFactory.Bll.Shop;
    using DradeZo.SiteFactory.Bll.StaticHtml;
    using DradeZo.SiteFactory.Bll.UserManage;
    using DradeZo.SiteFactory.Enumerations;
    using DradeZo.SiteFactory.ExtendedControls;
    using DradeZo.SiteFactory.Model;
    using DradeZo.SiteFactory.Model.AccessManage;
    using DradeZo.SiteFactory.Model.Contents;
    using DradeZo.SiteFactory.ModelControls;
    using DradeZo.SiteFactory.Model.CommonModel;
    using DradeZo.SiteFactory.Model.UserManage;
    using DradeZo.SiteFactory.Model.Shop;
    using DradeZo.SiteFactory.Web.UI;
    using DradeZo.SiteFactory.WebSite.Controls;
    using DradeZo.SiteFactory.WebSite.Controls.FieldControl;
    using DradeZo.SiteFactory.WebSite.Controls.Shop;
    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// 增加和修改商品页面
    /// </summary>
    public class ProductUI : AdminPage
    {
        /// <summary>
        /// 模型ID
        /// </summary>
        protected int m_ModelId;

        /// <summary>
        /// 节点ID
        /// </summary>
        private int m_NodeId;

        /// <summary>
        /// 动作 add 添加 modify 修改
        /// </summary>
        private string m_Action;

        /// <summary>
        /// 内容ID
        /// </summary>
        private int m_GeneralId;

        /// <summary>
        /// 商品自定义字段内容
        /// </summary>
        protected DataTable contentDataTable;

        /// <summary>
        /// 是否显示下载链接和说明
        /// </summary>
        private bool m_DownloadDisplay = false;

        /// <summary>
        /// 是否显示关联产品输入
        /// </summary>
        private bool m_DependentProductsDisplay = false;

        /// <summary>
        /// 产品价格信息列表
        /// </summary>
        private IList<ProductPriceInfo> m_ProductPriceInfoList;

        /// <summary>
        /// 商品信息
        /// </summary>
        private ProductInfo m_ProductInfo;

        /// <summary>
        /// 商品属性信息列表
        /// </summary>
        private IList<ProductDataInfo> m_ProductDataInfoList;

        /// <summary>
        /// 深度
        /// </summary>
        private string strDepth = "--";

        /// <summary>
        /// 文件路径
        /// </summary>
        private string m_FilePaths = "";

        /// <summary>
        /// The fields from here on are the page's markup controls. The handlers below read and
        /// write them directly by these names.
        /// </summary>
        protected ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager SmgeProperties;
        protected AlternateLiteral LblTitle;
        /// <summary>
        /// NodeType1 supplies two values when saving: FieldValue becomes the NodeId row and
        /// InfoNodeId becomes the InfoId row in GetDataTableFromRepeater.
        /// </summary>
        protected DradeZo.SiteFactory.WebSite.Controls.FieldControl.NodeType NodeType1;
        protected DradeZo.SiteFactory.WebSite.Controls.FieldControl.SpecialType SpecialType1;
        /// <summary>
        /// ProductNumber1 holds the product number. In BtnAddNewProduct_Click its
        /// IsChooseAutoBuildNum flag decides whether a fresh number replaces the typed one.
        /// </summary>
        protected ProductNumBuilder ProductNumber1;
        protected TextBox TxtBarCode;
        protected TextBox TxtProductName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrProductName;
        protected DradeZo.SiteFactory.WebSite.Controls.FieldControl.KeywordType KeywordType;
        protected ProductUnitPicker ProductUnit;
        protected TextBox TxtWeight;
        protected TextBox TxtServiceTerm;
        protected DropDownList DropServiceTermUnit;
        protected RadioButtonList RadlProductType;
        protected CheckBox ChkIsNew;
        protected CheckBox ChkIsHot;
        protected CheckBox ChkIsBest;
        protected TextBox TxtDownloadUrl;
        protected DradeZo.Framework.Controls.UrlValidator VurlDownloadUrl;
        protected TextBox TxtDownloadUrlRemark;
        protected CheckBox ChkEnableSale;
        protected TextBox TxtProductIntro;
        protected System.Web.UI.WebControls.CustomValidator ValxProductIntro;
        protected PEeditor ProductExplain;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.ProductPic ProductPic1;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.MultiplePhoto MultiplePhoto1;
        protected DradeZo.SiteFactory.WebSite.Controls.FieldControl.Producer Producer;
        protected DradeZo.SiteFactory.WebSite.Controls.FieldControl.Trademark Trademark;
        protected CheckBox ChkEnableBuyWhenOutofstock;
        protected UpdatePanel UpnlLimitNum;
        protected TextBox TxtLimitNum;
        protected TextBox TxtMinimum;
        /// <summary>
        /// In add mode TxtStocks is the stock of a product without properties, and the fallback for
        /// any blank child stock cell. ModifyInitialize disables it, so existing stock is changed
        /// elsewhere.
        /// </summary>
        protected TextBox TxtStocks;
        protected TextBox TxtAlarmNum;
        protected RadioButtonList RadlStocksProject;
        protected TaxRateSetting TaxRateTypeSetting;
        protected TextBox TxtTaxRate;
        protected DropDownList DropStars;
        protected TextBox TxtPrice_Market;
        protected DradeZo.Framework.Controls.PositiveNumValidator VpnumPrice_Market;
        protected TextBox TxtPrice;
        protected DradeZo.Framework.Controls.RequiredFieldValidator RequiredFieldValidator1;
        protected DradeZo.Framework.Controls.PositiveNumValidator VpnumPrice;
        protected UpdatePanel UpnlGroupPrice;
        protected RadioButton RadMemberDiscount;
        protected RadioButton RadMemberPrice;
        protected TextBox TxtPrice_Member;
        protected DradeZo.Framework.Controls.PositiveNumValidator VpnumPrice_Member;
        protected RadioButton RadGroupPrice;
        protected Repeater RptGroupPrice;
        protected UpdatePanel UpnlAgentGroupPrice;
        protected RadioButton RadAgentDiscount;
        protected RadioButton RadAgentPrice;
        protected TextBox TxtPrice_Agent;
        protected DradeZo.Framework.Controls.PositiveNumValidator VpnumPrice_Agent;
        protected RadioButton RadAgentGroupPrice;
        protected Repeater RptAgentGroupPrice;
        protected UpdatePanel UpnlWholesale;
        protected CheckBox ChkEnableWholesale;
        /// <summary>
        /// tbWholesale holds the three quantity/price tier boxes. It is shown only while
        /// ChkEnableWholesale is checked, and it is hidden when a purchase limit above zero is
        /// entered.
        /// </summary>
        protected HtmlTable tbWholesale;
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
        protected ShowPointName ShowPointName2;
        protected TextBox TxtPresentPoint;
        protected ShowPointName ShowPointName1;
        protected ShowPointName ShowPointName3;
        protected TextBox TxtPresentExp;
        protected TextBox TxtPresentMoney;
        protected UpdatePanel UpnlChildProducts;
        protected Repeater RepModel;
        protected HtmlTableRow TRChildProducts;
        /// <summary>
        /// EgvChildProducts gets its columns at runtime from AddTemplateField. DisplayColumns later
        /// finds those columns by header text, so user group names also act as column headers.
        /// </summary>
        protected ExtendedGridView EgvChildProducts;
        protected ExtendedLabel LblChildProductsMsg;
        protected TextBox TxtEliteLevel;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrEliteLevel;
        protected DradeZo.Framework.Controls.NumberValidator VnumEliteLevel;
        protected TextBox TxtPriority;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrPriority;
        protected DradeZo.Framework.Controls.NumberValidator VnumPriority;
        protected TextBox TxtHits;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrHits;
        protected DradeZo.Framework.Controls.NumberValidator VnumHits;
        protected TextBox TxtDayHits;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrDayHits;
        protected DradeZo.Framework.Controls.NumberValidator VnumDayHits;
        protected TextBox TxtWeekHits;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrWeekHits;
        protected DradeZo.Framework.Controls.NumberValidator VnumWeekHits;
        protected TextBox TxtMonthHits;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrMonthHits;
        protected DradeZo.Framework.Controls.NumberValidator VnumMonthHits;
        protected DatePicker PickDate;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ReqPickDate;
        protected TemplateSelectControl FscTemplate;
        protected LinkButton btnAddCorrelativeItem;
        protected UpdatePanel panCorrelativeItem;
        protected Repeater RptCorrelativeItem;
        /// <summary>
        /// HdnProductCharacter carries the ProductCharacter flags as an integer across postbacks.
        /// GetProductInfo casts it back when building the ProductInfo to save.
        /// </summary>
        protected HiddenField HdnProductCharacter;
        protected ExtendedButton BtnSave;
        protected ExtendedButton BtnAddNewProduct;
        protected Panel panForm;
        protected Panel panProduct;
        protected DropDownList dropNode;
        protected TextBox TxtKeyword;
        protected Button btnSearch;
        protected UpdatePanel UpdatePanel1;
        /// <summary>
        /// gdvCommList is the product search grid inside the modal popup. btnAdd_Click reads its
        /// SelectList as a comma-separated list of general ids.
        /// </summary>
        protected ExtendedGridView gdvCommList;
        protected ObjectDataSource OdsCommonList;
        /// <summary>
        /// HdnNodeId and HdnSearchKeyword hold the filter written by BindSearch, so the chosen node
        /// and keyword survive postbacks independently of the visible inputs.
        /// </summary>
        protected HiddenField HdnNodeId;
        protected HiddenField HdnSearchKeyword;
        protected Button btnAdd;
        protected Button btnCanel;
        /// <summary>
        /// ModalPopupExtender wraps the search grid. btnAdd_Click hides it after merging the chosen
        /// items into the correlative list.
        /// </summary>
        protected AjaxControlToolkit.ModalPopupExtender ModalPopupExtender;

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">传入的参数</param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // These query values are read on every request, postbacks included. Page fields are
            // not kept between requests, and handlers such as SaveProduct and RowDataBound rely on
            // m_Action, m_NodeId and m_GeneralId.
            m_ModelId = RequestInt32("ModelID"); //获得模型ID
            m_NodeId = RequestInt32("NodeID");//获得节点ID
            m_Action = RequestStringToLower("Action");//获得指定动作
            m_GeneralId = RequestInt32("GeneralID");//获得内容ID

            // Everything below runs only on the first request. Postbacks rely on control state and
            // on the ViewState entries written by ModifyInitialize, BindCorrelativeItem and
            // GetUserGroupInfoList.
            if (!Page.IsPostBack)
            {
                //绑定搜索条件
                BindSearch();
                //绑定节点
                BindNode();
                // When NodeID is 0 or absent, the node checks, navigation text and
                // permission-based enabling of BtnSave are all skipped, so the button keeps its
                // markup setting.
                if (m_NodeId > 0)
                {
                    NodeInfo NodeInfo = Nodes.GetCacheNodeById(m_NodeId);
                    if (NodeInfo.IsNull)
                    {
                        WriteErrMsg("商品所属栏目不存在！", "ProductManage.aspx");
                    }
                    // A node whose PurviewType equals 3 is rejected with the archived message
                    // before any form setup happens.
                    if (NodeInfo.PurviewType.Equals(3))
                    {
                        WriteErrMsg("商品所属栏目已经归档，不能在添加修改商品了！", "ProductManage.aspx");
                    }

                    if (!NodeInfo.IsNull)
                    {
                        string m_CurrentNavigation;
                        // Edit and add are guarded by different operation codes. The save button
                        // is disabled rather than hidden when CheckPermissions fails, so the form
                        // still renders for viewing.
                        if (m_Action == "modify")
                        {
                            m_CurrentNavigation = " >> 修改商品";
                            BtnSave.Enabled = CheckPermissions(m_NodeId, OperateCode.v5_1_5_5_0);
                        }
                        else
                        {
                            // In add mode Nodes.CheckNodePermission must also pass. Its message
                            // says a node with child nodes may refuse new items.
                            if (!Nodes.CheckNodePermission(m_NodeId))
                                WriteErrMsg("此栏目设置了有子节点时不允许向该栏目添加信息！", "ProductManage.aspx");
                            m_CurrentNavigation = " >> 添加商品";
                            BtnSave.Enabled = CheckPermissions(m_NodeId, OperateCode.v5_1_5_3_0);
                        }

                        //显示位置导航
                        SmpNavigator.CurrentNode = Nodes.ShowNodeNavigation(m_NodeId, "ProductManage.aspx") + m_CurrentNavigation;
                    }
                }

                // A model id is required in both modes; return stops the remaining first-load
                // setup when it is missing.
                if (m_ModelId == 0)
                {
                    WriteErrMsg("<li>请指定模型ID</li>");
                    return;
                }

                //特殊属性
                Collection<string> Setting2 = new Collection<string>();
                Setting2.Add("300");
                Setting2.Add("200");
                SpecialType1.Settings = Setting2;

                //关键字
                Collection<string> s2 = new Collection<string>();
                // One single-item settings collection is shared by the keyword, producer and
                // trademark controls.
                s2.Add("50");
                KeywordType.Settings = s2;
                Producer.Settings = s2;
                Trademark.Settings = s2;

                //设置文本编辑器水印
                ProductExplain.IsWatermark = SiteConfig.ShopConfig.IsWatermark.ToString();

                DependentProduct.SetModelId(m_ModelId); //设定模型ID 把检测条件放在模型选择后，判断模型ID必须先设置控件的模型ID

                // Both radio buttons get the same client script. Whichever is clicked, the row
                // with id trDependentProducts is shown only while the disable-single-sell button
                // is checked. This matches IsShow("DependentProducts") on the server-rendered
                // first view.
                RadEnableSingleSell.Attributes.Add("onclick", "if (document.getElementById('" + RadDisabledSingleSell.ClientID + "').checked == true) {document.getElementById('trDependentProducts').style.display='';} else {document.getElementById('trDependentProducts').style.display='none';}");
                RadDisabledSingleSell.Attributes.Add("onclick", "if (document.getElementById('" + RadDisabledSingleSell.ClientID + "').checked == true) {document.getElementById('trDependentProducts').style.display='';} else {document.getElementById('trDependentProducts').style.display='none';}");

                // productCharacter starts with no flags set. It is then taken from the stored
                // product in modify mode, or from the model's Character in add mode.
                ProductCharacter productCharacter = 0;

                if (m_Action == "modify") //修改
                {
                    // A modify request without GeneralID shows an error and skips loading, so
                    // m_ProductInfo stays unset for the rest of this request.
                    if (m_GeneralId == 0)
                    {
                        WriteErrMsg("<li>商品ID不正确！</li>");
                    }
                    else
                    {
                        // ModifyInitialize must run first: it loads m_ProductInfo and
                        // contentDataTable, which BindCorrelativeItem's neighbours and the line
                        // reading ProductCharacter depend on.
                        ModifyInitialize();

                        //初始化交叉商品列表
                        BindCorrelativeItem();

                        productCharacter = m_ProductInfo.ProductCharacter;
                    }
                }
                else
                {
                    // Add-mode defaults: tax mode and rate come from the shop configuration, the
                    // update time is now, and the model's fields are bound with false passed to
                    // Field.GetFieldList. InitializeChildProducts then creates the child grid
                    // columns.
                    TaxRateTypeSetting.TaxRate = (TaxRateType)SiteConfig.ShopConfig.TaxRateType;
                    TxtTaxRate.Text = SiteConfig.ShopConfig.TaxRate.ToString();
                    PickDate.Text = System.DateTime.Now.ToString();
                    RepModel.DataSource = Field.GetFieldList(m_ModelId, false);
                    RepModel.DataBind();//绑定自定义字段
                    InitializeChildProducts();

                    productCharacter = ModelManager.GetModelInfoById(m_ModelId).Character;//始化显示子商品控件
                }
                // The flags are stored as an integer string so GetProductInfo can restore them on
                // the save postback.
                HdnProductCharacter.Value = ((int)productCharacter).ToString();

                // m_DownloadDisplay is only a per-request field, so it affects this first render
                // through IsShow("DisplayDownloadUrl") and is false again on later postbacks.
                if (Product.CharacterIsExists(productCharacter, ProductCharacter.EnableDownload))
                {
                    m_DownloadDisplay = true;
                }
            }
        }

        /// <summary>
        /// 绑定栏目
        /// </summary>
        private void BindNode()
        {
            // Top-level nodes (parent id 0) are listed without a prefix, and each is walked
            // recursively so the drop-down holds the whole tree in depth-first order. Entries with
            // NodeId 0 or below are skipped.
            foreach (DradeZo.SiteFactory.Model.Contents.NodeInfo nodeInfo in DradeZo.SiteFactory.Bll.Contents.Nodes.GetNodesListByParentId(0))
            {
                if (nodeInfo.NodeId > 0)
                {
                    dropNode.Items.Add(new System.Web.UI.WebControls.ListItem(nodeInfo.NodeName, nodeInfo.NodeId.ToString()));
                    TraversalNodes(nodeInfo, strDepth);
                }
            }
        }

        /// <summary>
        /// 递归绑定节点
        /// </summary>
        /// <param name="parentCategory">父级节点</param>
        private void TraversalNodes(NodeInfo parentCategory, string _strDepth)
        {
            // Child nodes are fetched per parent on every call, so a tree with n nodes costs one
            // lookup per node.
            IList<NodeInfo> sonNodeInfoList = Nodes.GetNodesListByParentId(parentCategory.NodeId);
            // A node with no children adds nothing and ends that branch of the recursion.
            if (sonNodeInfoList.Count == 0)
                return;
            foreach (NodeInfo nextNodeInfo in sonNodeInfoList)
            {
                // The prefix grows by strDepth at each level. Children of a root get "--",
                // grandchildren "----", great-grandchildren "------", because each call passes
                // strDepth + _strDepth down.
                dropNode.Items.Add(new ListItem(_strDepth + nextNodeInfo.NodeName, nextNodeInfo.NodeId.ToString()));
                TraversalNodes(nextNodeInfo, strDepth + _strDepth);
            }
        }

        /// <summary>
        /// 绑定交叉产品列表。
        /// </summary>
        private void BindCorrelativeItem()
        {
            // Loads the stored correlative items of this product and builds a three-column table
            // GeneralId, Title, ModelId. btnAdd_Click and RptCorrelativeItem_ItemCommand expect
            // exactly that shape.
            IList<CorrelativeItemInfo> CorrelativeItemList = CorrelativeItem.GetCorrelativeItem(m_GeneralId);
            DataTable dt = new DataTable();
            DataColumn dc = new DataColumn("GeneralId");
            dt.Columns.Add(dc);
            dc = new DataColumn("Title");
            dt.Columns.Add(dc);
            dc = new DataColumn("ModelId");
            dt.Columns.Add(dc);
            foreach (CorrelativeItemInfo CorrelativeItemInfo in CorrelativeItemList)
            {
                DataRow dr = dt.NewRow();
                dr[0] = CorrelativeItemInfo.CorrelativeGeneralId;
                CommonModelInfo cmi = ModelManager.GetCommonModelByGeneralId(CorrelativeItemInfo.CorrelativeGeneralId);
                // When the item's common model record cannot be found, Title is left empty, but
                // the row is still added with its id and model id.
                if ((cmi !=null))
                {
                    dr[1] = cmi.Title;
                }
                dr[2] = CorrelativeItemInfo.ModelId;
                dt.Rows.Add(dr);
            }
            // The ViewState copy is the working list for the page. btnAdd_Click merges new picks
            // into it and ItemCommand removes rows from it across postbacks.
            ViewState["CorrelativeTable"] = dt;
            RptCorrelativeItem.DataSource = dt;
            RptCorrelativeItem.DataBind();
        }

        /// <summary>
        /// 绑定交叉产品列表。
        /// </summary>
        protected void RptCorrelativeItem_ItemDataBound(object sender,RepeaterItemEventArgs e)
        {
            // Only data rows carry the GeneralId hidden field and title label; header, footer and
            // separator items are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                HiddenField hf = (HiddenField)e.Item.FindControl("GeneralId");
                CommonModelInfo cmi = ModelManager.GetCommonModelByGeneralId(DataConverter.CLng(hf.Value));
                Label lblTitle = e.Item.FindControl("LblTitle") as Label;
                if (cmi != null)
                {
                    ModelInfo mi = ModelManager.GetModelInfoById(cmi.ModelId);
                    // The label shows the model name in bold brackets before the title, for
                    // example "[Product]Title". If the common model is missing, the label keeps
                    // whatever its markup binds.
                    lblTitle.Text = "<B>[" + mi.ModelName + "]</B>" + cmi.Title;
                }
                // In modify mode the order box is filled from the stored relation. A newly added
                // item has no stored relation, so its box stays as the markup leaves it.
                if(m_Action == "modify")
                {
                    CorrelativeItemInfo CorrelativeItemInfo = CorrelativeItem.GetCorrelative(m_GeneralId, DataConverter.CLng(hf.Value));
                    if (CorrelativeItemInfo != null)
                    {
                        TextBox txt = (TextBox)e.Item.FindControl("TxtOrderId");
                        txt.Text = CorrelativeItemInfo.OrderId.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// 删除交叉商品中指定的商品
        /// </summary>
        protected void RptCorrelativeItem_ItemCommand(object sender, CommandEventArgs e)
        {
            DataTable dt =(DataTable)ViewState["CorrelativeTable"];
            // Only the DelOrderItem command is handled; other command names leave the table
            // untouched.
            if (e.CommandName == "DelOrderItem")
            {
                int CorrelativeId;
                foreach (DataRow dr in dt.Rows)
                {
                    CorrelativeId = DataConverter.CLng(e.CommandArgument);
                    if (DataConverter.CLng(dr["GeneralId"]) == CorrelativeId)
                    {
                        // In modify mode the relation is deleted from the database at once,
                        // without waiting for Save. In add mode only the in-memory table changes.
                        if (m_Action == "modify")
                        {
                            CorrelativeItem.DeleteCorrelativeItem(m_GeneralId, CorrelativeId);
                        }
                        dt.Rows.Remove(dr);
                        RptCorrelativeItem.DataSource = dt;
                        RptCorrelativeItem.DataBind();
                        // Returning right after the removal stops at the first matching row, so
                        // the loop never continues over the changed row collection.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 获得商品图片路径。
        /// </summary>
        private string GetProductPic(string productPic)
        {
            // Without a stored picture the shared placeholder image is returned. Otherwise the
            // path is built under the upload directory, for example "a.jpg" becomes BasePath +
            // UploadDir + "/a.jpg".
            if (string.IsNullOrEmpty(productPic))
            {
                return BasePath + "Images/nopic.gif";
            }
            return BasePath + SiteConfig.SiteOption.UploadDir + "/" + productPic;
        }

        /// <summary>
        /// 加入替换商品到表格。
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // The merged table is built in three passes. First come ticked search-grid ids that
            // are neither in the ViewState table nor the product itself. Next come stored
            // correlative items not in the ViewState table. Last comes every row already in the
            // ViewState table. At each pass, ids whose common model cannot be found are dropped.
            DataTable dt = new DataTable();
            DataColumn dc = new DataColumn("GeneralId");
            dt.Columns.Add(dc);
            dc = new DataColumn("Title");
            dt.Columns.Add(dc);
            dc = new DataColumn("ModelId");
            dt.Columns.Add(dc);

            IList <CorrelativeItemInfo> CorrelativeItemList = CorrelativeItem.GetCorrelativeItem(m_GeneralId);//先合并相关交叉商品
            DataTable cdt = (DataTable)ViewState["CorrelativeTable"];

            StringBuilder reValue = gdvCommList.SelectList;
            // SelectList is split on commas, so a selection of "12,15" yields the two candidate
            // ids "12" and "15".
            string[] ss = reValue.ToString().Split(',');

            if (cdt != null)
            {
                if (cdt.Rows.Count > 0)
                {
                    // Example: the ViewState table holds 12 and the selection is "12,15". Only 15
                    // is added in this pass, and 12 comes back when the old rows are copied at the
                    // end.
                    for (int i = 0; i < ss.Length; i++)
                    {
                        bool flag = true;
                        foreach (DataRow dr in cdt.Rows)
                        {
                            if (dr["GeneralId"].ToString() == ss[i].ToString())
                            {
                                flag = false;
                            }
                            else if (m_Action == "modify" && m_GeneralId.ToString() == ss[i].ToString())
                            {
                                flag = false;
                            }
                        }
                        if (flag)
                        {
                            DataRow dr = dt.NewRow();
                            CommonModelInfo cmi = ModelManager.GetCommonModelByGeneralId(DataConverter.CLng(ss[i].ToString()));
                            if (cmi != null)
                            {
                                dr[0] = DataConverter.CLng(ss[i].ToString());
                                dr[1] = cmi.Title;
                                dr[2] = cmi.ModelId;
                                dt.Rows.Add(dr);
                            }
                        }
                    }
                }
                else
                {
                    // With an empty ViewState table there is nothing to compare against, so only
                    // the self-reference check applies.
                    for (int i = 0; i < ss.Length; i++)
                    {
                        bool flag = true;
                        if (m_Action == "modify" && m_GeneralId.ToString() == ss[i].ToString())
                        {
                            flag = false;
                        }
                        if (flag)
                        {
                            DataRow dr = dt.NewRow();
                            CommonModelInfo cmi = ModelManager.GetCommonModelByGeneralId(DataConverter.CLng(ss[i].ToString()));
                            if (cmi != null)
                            {
                                dr[0] = DataConverter.CLng(ss[i].ToString());
                                dr[1] = cmi.Title;
                                dr[2] = cmi.ModelId;
                                dt.Rows.Add(dr);
                            }
                        }
                    }
                }
            }
            else
            {
                // With no ViewState table at all, for example in add mode where
                // BindCorrelativeItem never ran, the same self-reference check is the only filter.
                for (int i = 0; i < ss.Length; i++)
                {
                    bool flag = true;
                    if (m_Action == "modify" && m_GeneralId.ToString() == ss[i].ToString())
                    {
                        flag = false;
                    }
                    if (flag)
                    {
                        DataRow dr = dt.NewRow();
                        CommonModelInfo cmi = ModelManager.GetCommonModelByGeneralId(DataConverter.CLng(ss[i].ToString()));
                        if (cmi != null)
                        {
                            dr[0] = DataConverter.CLng(ss[i].ToString());
                            dr[1] = cmi.Title;
                            dr[2] = cmi.ModelId;
                            dt.Rows.Add(dr);
                        }
                    }
                }
            }

            // Stored relations are merged in so the result still holds items saved earlier for
            // this product. Items already present in the ViewState table are skipped to avoid a
            // second row.
            if (CorrelativeItemList != null)
            {
                if (cdt != null)
                {
                    if (cdt.Rows.Count > 0)
                    {
                        foreach (CorrelativeItemInfo CorrelativeItemInfo in CorrelativeItemList)
                        {
                            bool flag = true;
                            foreach (DataRow dr in cdt.Rows)
                            {
                                if (dr["GeneralId"].ToString() == CorrelativeItemInfo.CorrelativeGeneralId.ToString())
                                {
                                    flag = false;
                                    // Once cleared, the flag stays false for the rest of the scan;
                                    // continue only moves to the next row.
                                    continue;
                                }
                            }
                            if (flag)
                            {
                                DataRow dr = dt.NewRow();
                                CommonModelInfo cmi = ModelManager.GetCommonModelByGeneralId(CorrelativeItemInfo.CorrelativeGeneralId);
                                if (cmi != null)
                                {
                                    dr[0] = CorrelativeItemInfo.CorrelativeGeneralId;
                                    dr[1] = cmi.Title;
                                    dr[2] = cmi.ModelId;
                                    dt.Rows.Add(dr);
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (CorrelativeItemInfo CorrelativeItemInfo in CorrelativeItemList)
                        {
                            DataRow dr = dt.NewRow();
                            CommonModelInfo cmi = ModelManager.GetCommonModelByGeneralId(CorrelativeItemInfo.CorrelativeGeneralId);
                            if (cmi != null)
                            {
                                dr[0] = CorrelativeItemInfo.CorrelativeGeneralId;
                                dr[1] = cmi.Title;
                                dr[2] = cmi.ModelId;
                                dt.Rows.Add(dr);
                            }
                        }
                    }
                }
                else
                {
                    foreach (CorrelativeItemInfo CorrelativeItemInfo in CorrelativeItemList)
                    {
                        DataRow dr = dt.NewRow();
                        CommonModelInfo cmi = ModelManager.GetCommonModelByGeneralId(CorrelativeItemInfo.CorrelativeGeneralId);
                        if (cmi != null)
                        {
                            dr[0] = CorrelativeItemInfo.CorrelativeGeneralId;
                            dr[1] = cmi.Title;
                            dr[2] = cmi.ModelId;
                            dt.Rows.Add(dr);
                        }
                    }
                }
            }

            // Existing rows go last and are checked against the common model again, so rows whose
            // content was deleted meanwhile drop out of the list.
            if (cdt != null)
            {
                foreach (DataRow dr in cdt.Rows)
                {
                    DataRow ndr = dt.NewRow();
                    CommonModelInfo cmi = ModelManager.GetCommonModelByGeneralId(DataConverter.CLng(dr["GeneralId"].ToString()));
                    if (cmi != null)
                    {
                        ndr[0] = dr["GeneralId"].ToString();
                        ndr[1] = dr["Title"].ToString();
                        ndr[2] = dr["ModelId"].ToString();
                        dt.Rows.Add(ndr);
                    }
                }
            }

            // The merged table replaces the ViewState copy. The repeater is rebound only when rows
            // exist, so an empty result leaves its previous rendering in place.
            ViewState["CorrelativeTable"] = dt;
            if (dt.Rows.Count > 0)
            {
                RptCorrelativeItem.DataSource = dt;
                RptCorrelativeItem.DataBind();
            }

            // Every tick in the search grid is cleared so the next opening of the popup starts
            // with no selection, and then the popup is closed.
            CheckBox cbb;
            foreach (GridViewRow gr in gdvCommList.Rows)
            {
                cbb = (CheckBox)gr.FindControl("CheckBoxButton");
                cbb.Checked = false;
            }
            ModalPopupExtender.Hide();
        }


        /// <summary>
        /// Builds a client-side id for a row of gdvCommList. The index is offset by 2 and padded to
        /// two digits, so index 0 gives ClientID + "_ctl02" and index 8 gives ClientID + "_ctl10".
        /// </summary>
        private string getRowIndex(int index)
        {
            index += 2;
            string EncryptString = gdvCommList.ClientID;
            if (index < 10)
            {
                EncryptString = EncryptString + "_ctl0" + index.ToString();
            }
            else
            {
                EncryptString = EncryptString + "_ctl" + index.ToString();
            }
            return EncryptString;
        }

        /// <summary>
        /// 搜索产品
        /// </summary>
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            BindSearch();
        }

        /// <summary>
        /// 绑定搜索条件
        /// </summary>
        private void BindSearch()
        {
            // The node and trimmed keyword are copied to hidden fields. The page index is reset to
            // 0 so a new filter never opens on a page past its results.
            HdnNodeId.Value = dropNode.SelectedValue;
            HdnSearchKeyword.Value = TxtKeyword.Text.Trim();
            gdvCommList.PageIndex = 0;
        }

        /// <summary>
        ///  验证权限
        /// </summary>
        /// <param name="nodeId">节点Id</param>
        /// <param name="code">访问码</param>
        /// <returns>验证结果</returns>
        private bool CheckPermissions(int nodeId, OperateCode code)
        {
            // Super administrators pass every check without any node lookup.
            if (PEContext.Current.Admin.IsSuperAdmin)
            {
                return true;
            }
            if (nodeId > 0)
            {
                // The role's node list for this operation code is compared with the node's own id
                // plus its parent path. Example: node 12 with ParentPath "0,3" gives "12,0,3", and
                // StringHelper.FoundCharInArr on the two lists gives the result.
                string nodeIdString = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, code);
                string parentsString = nodeId.ToString();

                DradeZo.SiteFactory.Model.Contents.NodeInfo nodeInfo = Nodes.GetCacheNodeById(nodeId); //当前节点
                if (nodeInfo.IsNull)
                {
                    WriteErrMsg("当前栏目不存在，可能被删除了请返回！");
                }
                // A node with ParentId 0 is checked against its own id only.
                if (nodeInfo.ParentId > 0)
                {
                    parentsString += "," + nodeInfo.ParentPath;
                }

                return StringHelper.FoundCharInArr(nodeIdString, parentsString);
            }

            // Without a node id, the check falls back to RolePermissions.AccessCheckNodePermission
            // with -1 as the node.
            return RolePermissions.AccessCheckNodePermission(code, -1);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.PreRender"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> object that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            // Rebinding here, after all postback handlers have run, makes the grid reflect the
            // latest property selections and column visibility. It runs on every request, so any
            // change to ChildProductList affects every render.
            EgdvChildProductsDataBind();
            base.OnPreRender(e);
        }

        /// <summary>
        /// 初始化子商品控件
        /// </summary>
        private void InitializeChildProducts()
        {
            // Add-mode columns: the validity checkbox, property label, stock, alarm limit and
            // retail price are visible. Member, group, agent and wholesale columns start hidden
            // until the radio and checkbox handlers show them. The control ids given here must
            // match the FindControl names used in RowDataBound and GetProductDataInfoList.
            AddTemplateField("ChkIsValid", "CheckBox", "有效", true);
            AddTemplateField("LblProperty", "Label", "商品属性", true);
            AddTemplateField("TxtChildStocks", "TextBox", "库存数量", true);
            AddTemplateField("TxtChildAlarmNum", "TextBox", "库存报警下限", true);
            AddTemplateField("TxtPrice", "TextBox", "零售价格", true);

            AddTemplateField("TxtUserPrice", "TextBox", "会员价格", false);

            IList<UserGroupsInfo> list = UserGroups.GetGroupTable(GroupType.Consumer);
            foreach (UserGroupsInfo info in list)
            {
                // Each consumer group gets its own column, with id "TxtGroupPrice" + GroupId and
                // the group name as header. For example, group 3 yields a box with id
                // "TxtGroupPrice3".
                AddTemplateField("TxtGroupPrice" + info.GroupId.ToString(), "TextBox", info.GroupName, false);
            }

            AddTemplateField("TxtAgentPrice", "TextBox", "代理商价格", false);

            IList<UserGroupsInfo> list2 = UserGroups.GetGroupTable(GroupType.Agent);
            foreach (UserGroupsInfo info in list2)
            {
                AddTemplateField("TxtAgentGroupPrice" + info.GroupId.ToString(), "TextBox", info.GroupName, false);
            }

            AddTemplateField("TxtNumber_Wholesale1", "TextBox", "批发数量一", false);
            AddTemplateField("TxtPrice_Wholesale1", "TextBox", "批发价格一", false);
            AddTemplateField("TxtNumber_Wholesale2", "TextBox", "批发数量二", false);
            AddTemplateField("TxtPrice_Wholesale2", "TextBox", "批发价格二", false);
            AddTemplateField("TxtNumber_Wholesale3", "TextBox", "批发数量三", false);
            AddTemplateField("TxtPrice_Wholesale3", "TextBox", "批发价格三", false);

            // Binding right after adding the columns creates rows for any property selections
            // already present in the field controls.
            EgdvChildProductsDataBind();
        }

        /// <summary>
        /// 修改初始化
        /// </summary>
        private void ModifyInitialize()
        {
            // Loads the product and its child records (one per property combination) through the
            // Product business object; the same object is later passed to SetProductPrice.
            Product product = new Product(m_GeneralId);
            m_ProductInfo = product.GetProductInfo();
            m_ProductDataInfoList = product.ProductDataInfoList;
            // These ViewState values feed later postbacks. RowDataBound reads the price modes and
            // child list, SaveProduct reads the table name and child list, and GetProductInfo
            // compares against the old product number.
            ViewState["PriceMember"] = m_ProductInfo.PriceInfo.PriceMember;
            ViewState["PriceAgent"] = m_ProductInfo.PriceInfo.PriceAgent;
            ViewState["ProductId"] = m_ProductInfo.ProductId;
            ViewState["TableName"] = m_ProductInfo.TableName;
            ViewState["OldKeyword"] = m_ProductInfo.Keyword;
            ViewState["ProductDataInfoList"] = m_ProductDataInfoList;

            ViewState["OldProductNumber"] = m_ProductInfo.ProductNum;
            // The copy-as-new button is shown unless the request carries LinkType=1.
            if (RequestInt32("LinkType") != 1)
            {
                BtnAddNewProduct.Visible = true;
            }

            bool IsProperties = false;
            //应用在商品表单中的自定义字段列表
            contentDataTable = m_ProductInfo.Fields;
            //商品所有自定义字段列表
            IList<FieldInfo> fieldList;
            // The full field list comes from the ModelID in the first row of the product's field
            // table. An empty table gives an empty list, and then nothing is bound.
            if (contentDataTable.Rows.Count > 0)
            {
                fieldList = Field.GetFieldList(DataConverter.CLng(contentDataTable.Rows[0]["ModelID"]));
            }
            else
            {
                fieldList = new List<FieldInfo>();
            }
            IList<FieldInfo> newFieldList = new List<FieldInfo>();//实际应用的字段列表
            //商品属性分组列表
            IList<string> fieldAliasList;
            // Properties holds one line per property or style field, each as "alias$$$values",
            // with style aliases prefixed by "*". Each line must contain "$$$", or Substring
            // receives -1 and throws. Example: "Color$$$Red|Blue" and "*Size$$$x" give the aliases
            // "Color" and "*Size".
            if (!string.IsNullOrEmpty(m_ProductInfo.Properties))
                fieldAliasList = m_ProductInfo.Properties.Split('\n');
            else
                fieldAliasList = new List<string>();
            for (int i = 0; i < fieldAliasList.Count; i++)
            {
                fieldAliasList[i] = fieldAliasList[i].Substring(0, fieldAliasList[i].IndexOf("$$$")).Trim();
            }


            // Property and Style fields are kept only if their alias, with or without the "*"
            // prefix, was saved in Properties. Every other field is kept unless it is disabled.
            // Any Property or Style field in the model sets IsProperties.
            foreach (FieldInfo fi in fieldList)
            {
                if (fi.FieldType == FieldType.Property || fi.FieldType == FieldType.Style)
                {
                    IsProperties = true;
                    if (fieldAliasList.Contains(fi.FieldAlias) || fieldAliasList.Contains("*" + fi.FieldAlias))
                    {
                        newFieldList.Add(fi);
                    }
                }
                else if (!fi.Disabled)
                {
                    newFieldList.Add(fi);
                }
            }

            // If the filtering keeps nothing, the full model list is bound, disabled fields
            // included.
            if (newFieldList.Count == 0)
                newFieldList = fieldList;

            //绑定自定义字段
            RepModel.DataSource = newFieldList;
            RepModel.DataBind();
            // Fields are bound first, so RepModel_OnItemDataBound can read contentDataTable and
            // m_ProductInfo set above. The price, present and common-model boxes are filled
            // afterwards.
            SetProductPrice(product, m_ProductInfo);
            SetPresent(m_ProductInfo);
            SetCommonModelInfo(product.CommonModelInfo);

            MultiplePhoto1.PhotoPathList = m_ProductInfo.MultiplePhoto;
            TxtProductName.Text = m_ProductInfo.ProductName;
            ProductNumber1.ProductNum = m_ProductInfo.ProductNum;
            TxtServiceTerm.Text = m_ProductInfo.ServiceTerm.ToString();
            DropServiceTermUnit.SelectedValue = ((int)m_ProductInfo.ServiceTermUnit).ToString();
            TxtWeight.Text = m_ProductInfo.Weight.ToString();
            ProductUnit.ProductUnit = m_ProductInfo.Unit;
            TxtDownloadUrl.Text = m_ProductInfo.DownloadUrl;
            TxtDownloadUrlRemark.Text = m_ProductInfo.Remark;
            TxtTaxRate.Text = m_ProductInfo.TaxRate.ToString();
            TaxRateTypeSetting.TaxRate = m_ProductInfo.IncludeTax;
            ChkEnableSale.Checked = m_ProductInfo.EnableSale;
            ChkEnableBuyWhenOutofstock.Checked = m_ProductInfo.EnableBuyWhenOutofstock;
            RadlStocksProject.SelectedValue = ((int)m_ProductInfo.StocksProject).ToString();
            RadlProductType.SelectedValue = ((int)m_ProductInfo.ProductType).ToString();
            TxtLimitNum.Text = m_ProductInfo.LimitNum.ToString();
            TxtStocks.Text = m_ProductInfo.Stocks.ToString();
            // The stock box is locked; its tooltip tells the editor to change stock in stock
            // management instead.
            TxtStocks.Enabled = false;
            TxtStocks.ToolTip = "修改库存请到“库存管理”进行操作！";
            ProductPic1.SetProductPic(m_ProductInfo);
            KeywordType.FieldValue = m_ProductInfo.Keyword;
            Producer.FieldValue = m_ProductInfo.ProducerName;
            // Stored text uses path labels, which PathReplaceLable turns back into real paths for
            // the editor. GetProductInfo reverses this with PathLableReplace on save.
            ProductExplain.Value = PathReplaceLable(m_ProductInfo.ProductExplain);
            TxtProductIntro.Text = m_ProductInfo.ProductIntro;
            TxtBarCode.Text = m_ProductInfo.BarCode;
            Trademark.FieldValue = m_ProductInfo.TrademarkName;
            ChkIsBest.Checked = m_ProductInfo.IsBest;
            ChkIsHot.Checked = m_ProductInfo.IsHot;
            ChkIsNew.Checked = m_ProductInfo.IsNew;
            DropStars.SelectedValue=m_ProductInfo.Stars.ToString();
            TxtAlarmNum.Text = m_ProductInfo.AlarmNum.ToString();
            TxtMinimum.Text = product.ProductInfoData.Minimum.ToString(); 
          
            // When the model has Property or Style fields, the child grid columns are built from
            // the stored price modes. The main alarm box is disabled because each child row has
            // its own alarm limit.
            if (IsProperties)
            {
                SetChildProductVisible(m_ProductInfo);
                TxtAlarmNum.Enabled = false;
            }
        }

        /// <summary>
        /// 设置产品价格
        /// </summary>
        private void SetProductPrice(Product product, ProductInfo productInfo)
        {
            if (m_DownloadDisplay)
            {
                TxtDownloadUrl.Text = productInfo.DownloadUrl;
                TxtDownloadUrlRemark.Text = productInfo.Remark;
            }
            // Prices are shown with two decimals, for example 12.5 becomes "12.50".
            TxtPrice.Text = productInfo.PriceInfo.Price.ToString("0.00");
            TxtPrice_Market.Text = productInfo.PriceMarket.ToString("0.00");
            // PriceMember encodes the member pricing mode. -1 means per-group prices, 0 means the
            // discount option with no fixed price, and any other value is a fixed member price.
            // Example: 18.5 checks RadMemberPrice and shows "18.50".
            if (productInfo.PriceInfo.PriceMember == -1)
            {
                RadGroupPrice.Checked = true;
                // The group repeater must be bound before SetGroupPrice, because that method walks
                // the repeater items to fill their boxes.
                RptGroupPrice.DataSource = UserGroups.GetGroupTable(GroupType.Consumer);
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

            // PriceAgent uses the same encoding for agents: -1 group prices, 0 discount, other
            // values a fixed agent price.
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
            // Stored wholesale tiers are shown only when wholesale is enabled. Otherwise a
            // purchase limit above zero disables the checkbox, matching TxtLimitNum_TextChanged
            // and GetProductPriceInfo, which ignore wholesale when a limit is set.
            if (productInfo.EnableWholesale){
                ChkEnableWholesale.Checked = true;
                tbWholesale.Visible = true;
                TxtNumber_Wholesale1.Text = productInfo.PriceInfo.NumberWholesale1.ToString();
                TxtNumber_Wholesale2.Text = productInfo.PriceInfo.NumberWholesale2.ToString();
                TxtNumber_Wholesale3.Text = productInfo.PriceInfo.NumberWholesale3.ToString();
                TxtPrice_Wholesale1.Text = productInfo.PriceInfo.PriceWholesale1.ToString("0.00");
                TxtPrice_Wholesale2.Text = productInfo.PriceInfo.PriceWholesale2.ToString("0.00");
                TxtPrice_Wholesale3.Text = productInfo.PriceInfo.PriceWholesale3.ToString("0.00");
            }else if (productInfo.LimitNum >0)
            {
                ChkEnableWholesale.Enabled = false;
            }
            // The dependent-product control always gets the product id, whether or not single sale
            // is disabled.
            DependentProduct.SetProductId(productInfo.ProductId);
            // When single sale is disabled, the dependent products row is marked for display
            // through m_DependentProductsDisplay and IsShow, and any stored dependent list is
            // loaded.
            if (productInfo.EnableSingleSell == false)
            {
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
        /// 获得产品会员组价格
        /// </summary>
        private void SetGroupPrice(IList<ProductPriceInfo> priceInfoList)
        {
            // A null list leaves every group box empty. Otherwise each repeater item's hidden
            // group id is matched to the first price entry with that GroupId, and groups without
            // an entry keep an empty box.
            if (priceInfoList != null)
            {
                TextBox txtGroupPrice;
                for (int i = 0; i < RptGroupPrice.Items.Count; i++)
                {
                    int groupId = DataConverter.CLng(((HiddenField)RptGroupPrice.Items[i].FindControl("HdnGroupID")).Value);
                    foreach (ProductPriceInfo priceInfo in priceInfoList)
                    {
                        if (priceInfo.GroupId == groupId)
                        {
                            txtGroupPrice = (TextBox)RptGroupPrice.Items[i].FindControl("TxtGroupPrice");
                            txtGroupPrice.Text = priceInfo.Price.ToString("0.00");
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置产品代理商组价格
        /// </summary>
        private void SetAgentGroupPrice(IList<ProductPriceInfo> priceInfoList)
        {
            // Same matching as SetGroupPrice, for the agent repeater. The list passed in is the
            // product's whole price list, so entries are told apart only by GroupId.
            if (priceInfoList != null)
            {
                TextBox txtAgentGroupPrice;
                for (int i = 0; i < RptAgentGroupPrice.Items.Count; i++)
                {
                    int groupId = DataConverter.CLng(((HiddenField)RptAgentGroupPrice.Items[i].FindControl("HdnGroupID")).Value);
                    foreach (ProductPriceInfo priceInfo in priceInfoList)
                    {
                        if (priceInfo.GroupId == groupId)
                        {
                            txtAgentGroupPrice = (TextBox)RptAgentGroupPrice.Items[i].FindControl("TxtAgentGroupPrice");
                            txtAgentGroupPrice.Text = priceInfo.Price.ToString("0.00");
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置产品赠送
        /// </summary>
        private void SetPresent(ProductInfo productInfo)
        {
            // Promotion settings are handed to the SalePromotion control; experience, money and
            // points go into their text boxes, money with two decimals.
            SalePromotion.SetPresent(productInfo);
            TxtPresentExp.Text = productInfo.PresentExp.ToString(); ;
            TxtPresentMoney.Text = productInfo.PresentMoney.ToString("0.00");
            TxtPresentPoint.Text = productInfo.PresentPoint.ToString();
        }

        /// <summary>
        /// 设置产品公共模型信息
        /// </summary>
        private void SetCommonModelInfo(CommonModelInfo commonInfo)
        {
            TxtEliteLevel.Text = commonInfo.EliteLevel.ToString();
            TxtPriority.Text = commonInfo.Priority.ToString();
            TxtHits.Text = commonInfo.Hits.ToString();
            TxtDayHits.Text = commonInfo.DayHits.ToString();
            TxtWeekHits.Text = commonInfo.WeekHits.ToString();
            TxtMonthHits.Text = commonInfo.MonthHits.ToString();
            // The update time is set to the current time instead of the stored value, so a save
            // writes the time the edit form was loaded unless the editor changes it.
            PickDate.Text = System.DateTime.Now.ToString();
            FscTemplate.Text = commonInfo.TemplateFile;
        }

        /// <summary>
        /// 设置子商品表格列的可见性。
        /// </summary>
        private void SetChildProductVisible(ProductInfo productInfo)
        {
            // Builds the same column set and order as InitializeChildProducts, with visibility
            // taken from the stored price modes instead of all-hidden defaults.
            AddTemplateField("ChkIsValid", "CheckBox", "有效", true);
            AddTemplateField("LblProperty", "Label", "商品属性", true);
            AddTemplateField("TxtChildStocks", "TextBox", "库存数量", true);
            AddTemplateField("TxtChildAlarmNum", "TextBox", "库存报警下限", true);
            AddTemplateField("TxtPrice", "TextBox", "零售价格", true);

            bool visible = false;
            decimal priceMember = productInfo.PriceInfo.PriceMember;

            // The fixed member price column is visible only for a real price. Example: 25 formats
            // as "25.00" and falls to default, while 0 ("0.00") and -1 ("-1.00") keep it hidden.
            switch (priceMember.ToString("0.00"))
            {
                case "0.00":
                    break;
                case "-1.00":
                    break;
                default:
                    visible = true;
                    break;
            }
            AddTemplateField("TxtUserPrice", "TextBox", "会员价格", visible);

            visible = false;
            // Per-group member columns are visible only when the member price mode is -1.
            if (priceMember == -1)
            {
                visible = true;
            }
            IList<UserGroupsInfo> list = UserGroups.GetGroupTable(GroupType.Consumer);
            foreach (UserGroupsInfo info in list)
            {
                AddTemplateField("TxtGroupPrice" + info.GroupId.ToString(), "TextBox", info.GroupName, visible);
            }

            visible = false;
            decimal priceAgent = productInfo.PriceInfo.PriceAgent;
            // Same rule for agents: only a value other than 0 or -1 shows the single agent price
            // column.
            switch (priceAgent.ToString("0.00"))
            {
                case "0.00":
                    break;
                case "-1.00":
                    break;
                default:
                    visible = true;
                    break;
            }

            AddTemplateField("TxtAgentPrice", "TextBox", "代理商价格", visible);
            visible = false;
            if (priceAgent == -1)
            {
                visible = true;
            }
            IList<UserGroupsInfo> list2 = UserGroups.GetGroupTable(GroupType.Agent);
            foreach (UserGroupsInfo info in list2)
            {
                AddTemplateField("TxtAgentGroupPrice" + info.GroupId.ToString(), "TextBox", info.GroupName, visible);
            }

            // All six wholesale columns follow the product's EnableWholesale flag together.
            AddTemplateField("TxtNumber_Wholesale1", "TextBox", "批发数量一", productInfo.EnableWholesale);
            AddTemplateField("TxtPrice_Wholesale1", "TextBox", "批发价格一", productInfo.EnableWholesale);
            AddTemplateField("TxtNumber_Wholesale2", "TextBox", "批发数量二", productInfo.EnableWholesale);
            AddTemplateField("TxtPrice_Wholesale2", "TextBox", "批发价格二", productInfo.EnableWholesale);
            AddTemplateField("TxtNumber_Wholesale3", "TextBox", "批发数量三", productInfo.EnableWholesale);
            AddTemplateField("TxtPrice_Wholesale3", "TextBox", "批发价格三", productInfo.EnableWholesale);

            EgdvChildProductsDataBind();
        }

        /// <summary>
        /// 绑定字段对应的容器内控件，根据各控件对值进行初始化。
        /// </summary>
        protected void RepModel_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data items hold a field control; the other item types are left alone.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                FieldControl hidControl = (FieldControl)e.Item.FindControl("Field");
                FieldInfo fi = (FieldInfo)e.Item.DataItem;
                FieldType ft = hidControl.ControlType;

                switch (ft)
                {
                    // For a related field, Settings[0] is the related model id and Settings[1] the
                    // related field name. If that field no longer exists, the field is disabled in
                    // storage and its row is hidden from the form.
                    case FieldType.RelatedField:
                        //相关模型字段
                        int relatedModelId = DataConverter.CLng(fi.Settings[0]);
                        if (Field.FieldExists(relatedModelId, fi.Settings[1]) == false)//相关字段不存在
                        {
                            Field.SetDisabled(fi.FieldName, relatedModelId, true);
                            e.Item.Visible = false;
                        }
                        break;
                    // A node picker is pre-set from the NodeId in the query string, in both add
                    // and modify mode.
                    case FieldType.NodePicker:
                        hidControl.Value = RequestInt32("NodeId").ToString();
                        break;
                }
                // Runs for every field type, so each tab follows the visibility of its inner
                // control.
                InitTabByFieldType(e);

                if (m_Action == "add")
                {
                    // In add mode a region control is configured from its field settings:
                    // Settings[0] is the direction flag, [1] the mode, [2] the default value and
                    // [3] whether it is required.
                    if (ft == FieldType.Region)
                    {
                        RegionType eRegion = (RegionType)hidControl.FindControl("DradeZo2007");
                        eRegion.Direction = DataConverter.CBoolean(fi.Settings[0]);
                        eRegion.Mode = DataConverter.CLng(fi.Settings[1]);
                        eRegion.FieldValue = fi.Settings[2];
                        eRegion.IsNeed = DataConverter.CBoolean(fi.Settings[3]);
                    }
                }
                // In modify mode values come from the first row of contentDataTable, so
                // ModifyInitialize must have filled it with at least one row whose columns are
                // named after the fields.
                if (m_Action == "modify")
                {
                    switch (ft)
                    {
                        case FieldType.Price:
                            break;
                        // A single-file field reads its size from the column named in Settings[4],
                        // not from its own column.
                        case FieldType.FileSingle:
                            FileType eFile = (FileType)hidControl.FindControl("DradeZo2007");
                            eFile.FileSize = ContentManage.ToFieldType(contentDataTable.Rows[0][fi.Settings[4]].ToString(), fi.FieldType);
                            break;
                        case FieldType.Content:
                            ContentType eContent = (ContentType)hidControl.FindControl("DradeZo2007");
                            eContent.FieldValue = ContentManage.ToFieldType(contentDataTable.Rows[0][fi.FieldName].ToString(), fi.FieldType);
                            // A content field also gets its default picture from the DefaultPicurl
                            // column, converted as a title picture.
                            eContent.DefaultPicurl = ContentManage.ToFieldType(contentDataTable.Rows[0]["DefaultPicurl"].ToString(), FieldType.TitlePic);
                            break;
                        case FieldType.PictureSingle:
                            // Only level-0 picture fields get the list of files already linked to
                            // this product; the value itself is set for every picture field.
                            if (fi.FieldLevel == 0)
                            {
                                PictureType ePicture = (PictureType)hidControl.FindControl("DradeZo2007");
                                ePicture.UploadFiles = Files.GetInfoFilesRelationlist(this.m_GeneralId, InfoFileRelation.Shop);
                            }
                            hidControl.Value = ContentManage.ToFieldType(contentDataTable.Rows[0][fi.FieldName].ToString(), fi.FieldType);
                            break;
                        case FieldType.Property:
                        case FieldType.Style:
                            // Property and style fields take their value from the saved Properties
                            // lines. Example: the line "*Size$$$S|M" splits into "*Size" and
                            // "S|M", and matches a control whose alias is "Size".
                            string[] properties = m_ProductInfo.Properties.Split('\n');
                            bool flag = false;
                            foreach (string property in properties)
                            {
                                string[] pros = property.Split(new string[] { "$$$" }, System.StringSplitOptions.RemoveEmptyEntries);
                                if (pros.Length == 2)
                                {
                                    if (pros[0] == hidControl.FieldAlias || pros[0] == "*" + hidControl.FieldAlias)
                                    {
                                        if (string.IsNullOrEmpty(pros[1]))
                                        {
                                            // break leaves the scan with flag still false, so the
                                            // code below clears the control's value.
                                            break;
                                        }
                                        hidControl.Value = pros[1];
                                        flag = true;
                                        break;
                                    }
                                }
                            }
                            if (flag)
                            {
                                break;
                            }
                            // Reached when no line matched this alias; the control is cleared
                            // instead of keeping a value from the markup.
                            hidControl.Value = "";
                            break;
                        case FieldType.Region:
                            // The region value is the country, province, city and area columns
                            // joined with commas, in that order. InitRegionTypeValue relies on
                            // this four-part shape.
                            string FieldValue = ContentManage.ToFieldType(contentDataTable.Rows[0][fi.FieldName + "_Country"].ToString() + "," + contentDataTable.Rows[0][fi.FieldName + "_Province"].ToString() + "," + contentDataTable.Rows[0][fi.FieldName + "_City"].ToString() + "," + contentDataTable.Rows[0][fi.FieldName + "_Area"].ToString(), fi.FieldType);

                            FieldValue = InitRegionTypeValue(FieldValue, fi.Settings[2], DataConverter.CLng(fi.Settings[1], 3));//国家省份地区的字串是传传引用的，会导致xml文件中的值发生变化，所以重新定义一个变量FieldValue来处理。

                            RegionType eRegion = (RegionType)hidControl.FindControl("DradeZo2007");
                            eRegion.Direction = DataConverter.CBoolean(fi.Settings[0]);
                            eRegion.Mode = DataConverter.CLng(fi.Settings[1]);
                            eRegion.FieldValue = FieldValue;
                            eRegion.IsNeed = DataConverter.CBoolean(fi.Settings[3]);
                            break;
                        default:
                            hidControl.Value = ContentManage.ToFieldType(contentDataTable.Rows[0][fi.FieldName].ToString(), fi.FieldType);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 根据字段类型控制是否初始化对应选项卡
        /// </summary>
        /// <param name="e">事件</param>
        /// <returns>选项卡控件</returns>
        private HtmlControl InitTabByFieldType(RepeaterItemEventArgs e)
        {
            // The tab around a field is shown only when the inner control with id "DradeZo2007" is
            // visible, so fields hidden by their control also lose their tab.
            HtmlControl FscTab = (HtmlControl)e.Item.FindControl("Tab");
            FscTab.Visible = e.Item.FindControl("Field").FindControl("DradeZo2007").Visible;
            return FscTab;
        }


        /// <summary>
        /// 绑定商品列表。
        /// </summary>
        private void EgdvChildProductsDataBind()
        {
            // Without any property strings, the grid is not rebound and its whole table row is
            // hidden. Otherwise the strings become the data source, one grid row each.
            IList<string> dataSource = ChildProductList();
            if (dataSource != null && dataSource.Count > 0)
            {
                EgvChildProducts.DataSource = dataSource;
                EgvChildProducts.DataBind();
                TRChildProducts.Visible = true;
            }
            else
            {
                TRChildProducts.Visible = false;
            }
        }

        /// <summary>
        /// 获得所有可能产生的商品属性列表
        /// </summary>
        private IList<string> ChildProductList()
        {
            // Collects one string per Property field with a non-empty selection, and one per Style
            // field whose control has a value. Product.GetProductPropertiesList turns them into
            // the child row strings. Null is returned when nothing was collected.
            IList<string> list = new List<string>();
            FieldControl hidControl;
            foreach (RepeaterItem templateItem in RepModel.Items)
            {
                if (templateItem.ItemType == ListItemType.Item || templateItem.ItemType == ListItemType.AlternatingItem)
                {
                    string pStr = string.Empty;
                    hidControl = (FieldControl)templateItem.FindControl("Field");
                    switch (hidControl.ControlType)
                    {
                        case FieldType.Property:
                            DradeZo.SiteFactory.WebSite.Controls.FieldControl.Property eProperty;
                            eProperty = (DradeZo.SiteFactory.WebSite.Controls.FieldControl.Property)hidControl.FindControl("DradeZo2007");
                            pStr = eProperty.Properties;
                            if (!string.IsNullOrEmpty(pStr))
                            {
                                list.Add(pStr);
                            }
                            break;
                        case FieldType.Style:
                            if (!string.IsNullOrEmpty(hidControl.Value))
                            {
                                DradeZo.SiteFactory.WebSite.Controls.FieldControl.ProductStyle eProductStyle;
                                eProductStyle = (DradeZo.SiteFactory.WebSite.Controls.FieldControl.ProductStyle)hidControl.FindControl("DradeZo2007");
                                list.Add(eProductStyle.StyleNameString);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            if (list.Count > 0)
            {
                return Product.GetProductPropertiesList(list);
            }

            return null;
        }

        /// <summary>
        /// EgvChildProducts每一列绑定触发
        /// </summary>
        protected void EgdvChildProducts_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows are filled; each row's DataItem is one property string from
            // ChildProductList.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                string property = e.Row.DataItem as string;

                CheckBox ChkIsValid = (CheckBox)e.Row.FindControl("ChkIsValid");
                Label LblProperty = (Label)e.Row.FindControl("LblProperty");
                TextBox TxtChildStocks = (TextBox)e.Row.FindControl("TxtChildStocks");
                TextBox TxtChildAlarmNum = (TextBox)e.Row.FindControl("TxtChildAlarmNum");
                TextBox TxtPrice = (TextBox)e.Row.FindControl("TxtPrice");
                TextBox TxtUserPrice = (TextBox)e.Row.FindControl("TxtUserPrice");
                TextBox TxtAgentPrice = (TextBox)e.Row.FindControl("TxtAgentPrice");

                TextBox TxtNumber_Wholesale1 = (TextBox)e.Row.FindControl("TxtNumber_Wholesale1");
                TextBox TxtNumber_Wholesale2 = (TextBox)e.Row.FindControl("TxtNumber_Wholesale2");
                TextBox TxtNumber_Wholesale3 = (TextBox)e.Row.FindControl("TxtNumber_Wholesale3");
                TextBox TxtPrice_Wholesale1 = (TextBox)e.Row.FindControl("TxtPrice_Wholesale1");
                TextBox TxtPrice_Wholesale2 = (TextBox)e.Row.FindControl("TxtPrice_Wholesale2");
                TextBox TxtPrice_Wholesale3 = (TextBox)e.Row.FindControl("TxtPrice_Wholesale3");

                // The label text is the key for matching child records, both here and in
                // SaveProduct's comparison of old and new PropertyValue.
                LblProperty.Text = property;

                // In add mode a row only gets its label. Blank cells are filled later by
                // GetProductDataInfoList, which falls back to the main form values.
                if (m_Action == "modify")
                {
                    // These ViewState entries come from ModifyInitialize, so they exist on every
                    // postback of a modify page.
                    m_ProductDataInfoList = (IList<ProductDataInfo>)ViewState["ProductDataInfoList"];
                    decimal priceMember = (decimal)ViewState["PriceMember"];
                    decimal priceAgent = (decimal)ViewState["PriceAgent"];

                    bool isExist = false;
                    ProductDataInfo productDataInfo = new ProductDataInfo();
                    foreach (ProductDataInfo info in m_ProductDataInfoList)
                    {
                        if (info.PropertyValue == property)
                        {
                            isExist = true;
                            productDataInfo = info;
                            break;
                        }
                    }


                    // A property combination with no stored record gets defaults. Stock is "1000"
                    // and alarm limit "10", and prices are copied from the main form for the modes
                    // currently selected.
                    if (!isExist)
                    {
                        TxtChildStocks.Text = "1000";
                        TxtChildAlarmNum.Text = "10";
                        TxtPrice.Text = this.TxtPrice.Text;
                        if (RadMemberPrice.Checked)
                        {
                            TxtUserPrice.Text = TxtPrice_Member.Text;
                        }
                        if (RadAgentPrice.Checked)
                        {
                            TxtAgentPrice.Text = TxtPrice_Agent.Text;
                        }
                        if (ChkEnableWholesale.Checked){
                            TxtPrice_Wholesale1.Text = this.TxtPrice_Wholesale1.Text;
                            TxtPrice_Wholesale2.Text = this.TxtPrice_Wholesale2.Text;
                            TxtPrice_Wholesale3.Text = this.TxtPrice_Wholesale3.Text;
                            TxtNumber_Wholesale1.Text = this.TxtNumber_Wholesale1.Text;
                            TxtNumber_Wholesale2.Text = this.TxtNumber_Wholesale2.Text;
                            TxtNumber_Wholesale3.Text = this.TxtNumber_Wholesale3.Text;
                        }
                        // GetPriceInfoList is called to refresh the group prices in ViewState from
                        // the repeaters. Outside SaveProduct m_ProductPriceInfoList is not
                        // created, so this call only updates ViewState.
                        if (priceMember == -1 || priceAgent == -1)
                        {
                            GetPriceInfoList(); //获得价格及组价格。
                        }

                        if (priceMember == -1)
                        {
                            IList<UserGroupsInfo> list = UserGroups.GetGroupTable(GroupType.Consumer);
                            foreach (UserGroupsInfo info in list)
                            {
                                TextBox t = (TextBox)e.Row.FindControl("TxtGroupPrice" + info.GroupId.ToString());
                                // Each group's box is filled from the ViewState value keyed
                                // "GroupPrice" plus the group id, formatted with two decimals.
                                t.Text = DataConverter.CDecimal(ViewState[("GroupPrice" + info.GroupId.ToString())]).ToString("0.00");
                            }
                        }

                        if (priceAgent == -1)
                        {
                            IList<UserGroupsInfo> list = UserGroups.GetGroupTable(GroupType.Agent);
                            foreach (UserGroupsInfo info in list)
                            {
                                TextBox t = (TextBox)e.Row.FindControl("TxtAgentGroupPrice" + info.GroupId.ToString());
                                t.Text = DataConverter.CDecimal(ViewState[("AgentGroupPrice" + info.GroupId.ToString())]).ToString("0.00");
                            }
                        }
                    }
                    else
                    {
                        // An existing child record fills every cell from storage, and its stock
                        // cell is locked like the main stock box.
                        ChkIsValid.Checked = productDataInfo.IsValid; ;
                        TxtChildStocks.Text = productDataInfo.Stocks.ToString();
                        TxtChildStocks.Enabled = false;
                        TxtChildStocks.ToolTip = "修改库存请到“库存管理”进行操作！";
                        TxtChildAlarmNum.Text = productDataInfo.AlarmNum.ToString();
                        TxtPrice.Text = productDataInfo.PriceInfo.Price.ToString("0.00");
                        TxtUserPrice.Text = productDataInfo.PriceInfo.PriceMember.ToString("0.00");
                        TxtAgentPrice.Text = productDataInfo.PriceInfo.PriceAgent.ToString("0.00");

                        TxtNumber_Wholesale1.Text = productDataInfo.PriceInfo.NumberWholesale1.ToString();
                        TxtNumber_Wholesale2.Text = productDataInfo.PriceInfo.NumberWholesale2.ToString();
                        TxtNumber_Wholesale3.Text = productDataInfo.PriceInfo.NumberWholesale3.ToString();
                        TxtPrice_Wholesale1.Text = productDataInfo.PriceInfo.PriceWholesale1.ToString("0.00");
                        TxtPrice_Wholesale2.Text = productDataInfo.PriceInfo.PriceWholesale2.ToString("0.00");
                        TxtPrice_Wholesale3.Text = productDataInfo.PriceInfo.PriceWholesale3.ToString("0.00");

                        IList<ProductPriceInfo> priceInfoList = new List<ProductPriceInfo>();
                        if (priceMember == -1 || priceAgent == -1)
                        {
                            // Per-group prices of this property combination are loaded by product
                            // id, table name and property string, only when some group pricing
                            // mode is active.
                            priceInfoList = ProductPrice.GetProductPrice((int)ViewState["ProductId"], ViewState["TableName"].ToString(), property);
                        }
                        if (priceMember == -1)
                        {
                            IList<UserGroupsInfo> list = UserGroups.GetGroupTable(GroupType.Consumer);
                            foreach (UserGroupsInfo info in list)
                            {
                                TextBox t = (TextBox)e.Row.FindControl("TxtGroupPrice" + info.GroupId.ToString());
                                // A group with no stored price for this combination shows "0.00",
                                // since GetChildGroupPrice returns 0 when nothing matches.
                                t.Text = GetChildGroupPrice(info.GroupId, priceInfoList).ToString("0.00");
                            }
                        }

                        if (priceAgent == -1)
                        {
                            IList<UserGroupsInfo> list = UserGroups.GetGroupTable(GroupType.Agent);
                            foreach (UserGroupsInfo info in list)
                            {
                                TextBox t = (TextBox)e.Row.FindControl("TxtAgentGroupPrice" + info.GroupId.ToString());
                                t.Text = GetChildGroupPrice(info.GroupId, priceInfoList).ToString("0.00");
                            }
                        }

                    }

                }
            }
        }

        /// <summary>
        /// 获得指定组的价格，找不到返回0。
        /// </summary>
        private decimal GetChildGroupPrice(int groupId, IList<ProductPriceInfo> productPriceInfoList)
        {
            // Returns the first entry for the group. Example: entries (2, 9.90) and (3, 8.50) with
            // groupId 3 give 8.50, and groupId 5 gives 0.
            foreach (ProductPriceInfo info in productPriceInfoList)
            {
                if (info.GroupId == groupId)
                {
                    return info.Price;
                }
            }
            return 0;
        }

        /// <summary>
        /// 限购数量发生变化时
        /// </summary>
        protected void TxtLimitNum_TextChanged(object sender, EventArgs e)
        {
            // A purchase limit above zero turns wholesale off entirely. The checkbox is cleared
            // and disabled, the tier table is hidden, and all six wholesale columns are hidden
            // before the grid is rebound.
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
                // A limit of 0, blank or unparsable, re-enables the checkbox but does not tick it
                // again.
                ChkEnableWholesale.Enabled = true;
            }
        }

        /// <summary>
        /// 显示指定会员价格列
        /// </summary>
        protected void RadGroupPrice_CheckedChanged(Object sender, EventArgs e)
        {
            // Switching to per-group member prices shows the group repeater, hides the single
            // member price column and shows one column per consumer group. The grid is then
            // rebound so its cells follow the new layout.
            RptGroupPrice.Visible = true;
            IList<UserGroupsInfo> groupList = GetUserGroupInfoList(GroupType.Consumer);
            RptGroupPrice.DataSource = groupList;
            RptGroupPrice.DataBind();
            DisplayColumns("会员价格", false);
            foreach (UserGroupsInfo info in groupList)
            {
                DisplayColumns(info.GroupName, true);
            }
            EgdvChildProductsDataBind();
        }

        /// <summary>
        /// 不使用会员价格
        /// </summary>
        protected void RadMemberDiscount_CheckChanged(Object sender, EventArgs e)
        {
            // The discount option hides the member price column and every consumer group column,
            // along with the group repeater.
            RptGroupPrice.Visible = false;
            IList<UserGroupsInfo> groupList = GetUserGroupInfoList(GroupType.Consumer);
            DisplayColumns("会员价格", false);
            foreach (UserGroupsInfo info in groupList)
            {
                DisplayColumns(info.GroupName, false);
            }
            EgdvChildProductsDataBind();
        }

        /// <summary>
        /// 使用统一的会员价格
        /// </summary>
        protected void RadMemberPrice_CheckChanged(Object sender, EventArgs e)
        {
            // A single member price shows its column and hides every consumer group column and the
            // repeater.
            RptGroupPrice.Visible = false;
            DisplayColumns("会员价格", true);
            IList<UserGroupsInfo> groupList = GetUserGroupInfoList(GroupType.Consumer);
            foreach (UserGroupsInfo info in groupList)
            {
                DisplayColumns(info.GroupName, false);
            }
            EgdvChildProductsDataBind();
        }




        /// <summary>
        /// 显示指定代理商价格列
        /// </summary>
        protected void RadAgentGroupPrice_CheckedChanged(Object sender, EventArgs e)
        {
            // Per-group agent prices bind the agent repeater, hide the single agent column and
            // show one column per agent group.
            IList<UserGroupsInfo> groupList = GetUserGroupInfoList(GroupType.Agent);

            RptAgentGroupPrice.Visible = true;
            RptAgentGroupPrice.DataSource = groupList;
            RptAgentGroupPrice.DataBind();
            DisplayColumns("代理商价格", false);

            foreach (UserGroupsInfo info in groupList)
            {
                DisplayColumns(info.GroupName, true);
            }
            EgdvChildProductsDataBind();
        }

        /// <summary>
        /// 不使用代理商价格
        /// </summary>
        protected void RadAgentDiscount_CheckChanged(Object sender, EventArgs e)
        {
            // The agent discount option hides the agent price column and every agent group column.
            RptAgentGroupPrice.Visible = false;
            DisplayColumns("代理商价格", false);
            IList<UserGroupsInfo> groupList = GetUserGroupInfoList(GroupType.Agent);
            foreach (UserGroupsInfo info in groupList)
            {
                DisplayColumns(info.GroupName, false);
            }
            EgdvChildProductsDataBind();
        }

        /// <summary>
        /// 使用统一的代理商价格
        /// </summary>
        protected void RadAgentPrice_CheckChanged(Object sender, EventArgs e)
        {
            // A single agent price shows its column and hides every agent group column.
            RptAgentGroupPrice.Visible = false;
            DisplayColumns("代理商价格", true);
            IList<UserGroupsInfo> groupList = GetUserGroupInfoList(GroupType.Agent);
            foreach (UserGroupsInfo info in groupList)
            {
                DisplayColumns(info.GroupName, false);
            }
            EgdvChildProductsDataBind();
        }


        /// <summary>
        /// 批发模式改变。
        /// </summary>
        protected void ChkEnableWholesale_CheckedChanged(Object sender, EventArgs e)
        {
            // The tier table and all six wholesale columns follow the checkbox together, and the
            // grid is rebound afterwards.
            bool v = false;
            if (ChkEnableWholesale.Checked)
                v = true;
            tbWholesale.Visible = v;
            DisplayColumns("批发数量一", v);
            DisplayColumns("批发价格一", v);
            DisplayColumns("批发数量二", v);
            DisplayColumns("批发价格二", v);
            DisplayColumns("批发数量三", v);
            DisplayColumns("批发价格三", v);
            EgdvChildProductsDataBind();
        }

        /// <summary>
        /// 获得用户组列表集合
        /// </summary>
        private IList<UserGroupsInfo> GetUserGroupInfoList(GroupType groupType)
        {
            IList<UserGroupsInfo> groupList = null;

            // Consumer and agent lists are cached under separate ViewState keys. The first call
            // loads from UserGroups, and later postbacks reuse the stored list.
            string key = "UserGroupInfoList";
            if (groupType == GroupType.Agent)
            {
                key = "AgentGroupInfoList";
            }

            if (ViewState[key] != null)
            {
                groupList = ViewState[key] as List<UserGroupsInfo>;
            }
            else
            {
                groupList = UserGroups.GetGroupTable(groupType);
                ViewState[key] = groupList;
            }

            return groupList;
        }

        /// <summary>
        /// 显示指定名称列
        /// </summary>
        private void DisplayColumns(string headerText, bool visible)
        {
            // Only the first column whose header equals the text exactly is changed. Every column
            // is treated as a GridViewTemplateField, the type AddTemplateField creates.
            foreach (GridViewTemplateField column in EgvChildProducts.Columns)
            {
                if (column.HeaderText == headerText)
                {
                    column.Visible = visible;
                    break;
                }
            }
        }

        /// <summary>
        /// 生成新的商品 编号为空时自动生成
        /// </summary>
        protected void BtnAddNewProduct_Click(object sender, EventArgs e)
        {
            // Saves the edited form as a new product, so it runs only on a valid modify page.
            if (Page.IsValid && m_Action == "modify")
            {
                ProductInfo productInfo = new ProductInfo();
                GetProductInfo(productInfo);
                if (ProductNumber1.IsChooseAutoBuildNum)
                {
                    // With automatic numbering a new number is generated, replacing the one read
                    // from the form.
                    productInfo.ProductNum = Product.GetNewProductNumber();
                }
                else
                {
                    // A manual number equal to the edited product's own number is rejected,
                    // because the copy would duplicate it. Changed numbers were already checked
                    // for duplicates in GetProductInfo.
                    string preNum = ViewState["OldProductNumber"].ToString();
                    if (preNum == ProductNumber1.ProductNum)
                    {
                        WriteErrMsg("输入的商品编号已经存在！");
                    }
                }

                // Passing false sends the copy through Product.Add under the current model, with
                // the same validations as a new product.
                SaveProduct(false, productInfo);
            }
        }

        /// <summary>
        /// 保存商品信息。
        /// </summary>
        private void SaveProduct(bool isModify, ProductInfo productInfo)
        {
            // The price list is created fresh for each save. GetPriceInfoList and
            // GetProductDataInfoList both append to it.
            m_ProductPriceInfoList = new List<ProductPriceInfo>();
            DataTable dtFields = GetDataTableFromRepeater();
            productInfo.Fields = ContentManage.GetNewContentData(dtFields);

            // Group prices must be read before GetProductDataInfoList, because its fallback for
            // blank child group cells reads the ViewState prices written here.
            if (RadGroupPrice.Checked || RadAgentGroupPrice.Checked)
            {
                GetPriceInfoList(); //获得价格及组价格。
            }

            IList<ProductDataInfo> productDataInfoList = new List<ProductDataInfo>(); //获得子商品信息。
            // A product without properties gets a single child record holding the main stock and
            // alarm limit; with properties, each valid grid row becomes one record.
            if (string.IsNullOrEmpty(productInfo.Properties))
            {
                ProductDataInfo productDataInfo = new ProductDataInfo();
                productDataInfo.Stocks = DataConverter.CLng(TxtStocks.Text);
                productDataInfo.AlarmNum = DataConverter.CLng(TxtAlarmNum.Text);
                productDataInfoList.Add(productDataInfo);
            }
            else
            {
                productDataInfoList = GetProductDataInfoList(productDataInfoList);
            }

            if (isModify)
            {
                productInfo.TableName = ViewState["TableName"].ToString();
                // Child records whose PropertyValue was not among the stored ones are collected as
                // new. Only these get stock-in entries after the update.
                IList<ProductDataInfo> oldProductDataInfoList = (IList<ProductDataInfo>)ViewState["ProductDataInfoList"];
                IList<ProductDataInfo> newProductDataInfoList = new List<ProductDataInfo>();
                if (!string.IsNullOrEmpty(productInfo.Properties))
                {
                    foreach (ProductDataInfo info in productDataInfoList)
                    {
                        bool exists = false;
                        foreach (ProductDataInfo oldInfo in oldProductDataInfoList)
                        {
                            if (info.PropertyValue == oldInfo.PropertyValue)
                            {
                                exists = true;
                                break;
                            }
                        }
                        if (!exists)
                        {
                            newProductDataInfoList.Add(info);
                        }
                    }
                }
                if (Product.Update(m_GeneralId, productInfo, productDataInfoList, m_ProductPriceInfoList))
                {
                    if (newProductDataInfoList.Count > 0)
                    {
                        StockInfo stockInfo = new StockInfo(); //生成入库信息
                        // Ids are computed as the current maximum plus one, for the stock record
                        // and for each item.
                        stockInfo.StockId = StockManage.GetMaxId() + 1;
                        stockInfo.StockNum = StockItem.GetInStockNum();
                        // The inputer is taken from the Inputer row of the saved fields when one
                        // exists; otherwise it stays unset.
                        DataRow[] drs = productInfo.Fields.Select("FieldName='Inputer'");
                        if (drs.Length > 0)
                        {
                            stockInfo.Inputer = drs[0]["FieldValue"].ToString();
                        }
                        stockInfo.InputTime = DateTime.Now;
                        stockInfo.StockType = StockType.DirectStock;
                        stockInfo.Remark = ("商品[" + productInfo.ProductName + "]增加多属性商品");
                        StockManage.Add(stockInfo);
                        IList<StockItemInfo> stockItemList = new List<StockItemInfo>();
                        foreach (ProductDataInfo info in newProductDataInfoList)
                        {
                            StockItemInfo siInfo = new StockItemInfo();
                            siInfo.ItemId = StockItem.GetMaxId() + 1;
                            siInfo.Amount = info.Stocks;
                            siInfo.Price = info.PriceInfo.Price;
                            siInfo.ProductId = productInfo.ProductId;
                            siInfo.TableName = productInfo.TableName;
                            siInfo.Property = info.PropertyValue;
                            siInfo.StockId = stockInfo.StockId;
                            siInfo.ProductNum = productInfo.ProductNum;
                            siInfo.Unit = productInfo.Unit;
                            siInfo.ProductName = productInfo.ProductName;
                            stockItemList.Add(siInfo);
                        }
                        // All new child records go into one direct stock-in record whose remark
                        // names the product.
                        StockItem.Add(stockItemList, stockInfo.StockId);
                    }
                    // After a successful update: static HTML is regenerated and the node's
                    // category cache entry is dropped. Keywords are stored, the correlative items
                    // are deleted and re-added from the repeater so order edits apply, file
                    // relations are recorded, and then the page redirects.
                    HtmlContent.CreateHtml(dtFields);
                    SiteCache.Remove("CK_Page_Category_" + m_NodeId.ToString());

                    Keywords.AddKeywordsToTable(dtFields, KeywordType.FieldValue);
                    CorrelativeItem.DeleteCorrelativeItems(m_GeneralId);
                    AddCorrelativeItemProduct(productInfo.ProductId);
                    this.AddFilePaths(m_GeneralId, productInfo);
                    ResponseRedirect("ShowSuccess.aspx?Action=Modify&NodeID=" + m_NodeId.ToString() + "&ModelID=" + m_ModelId.ToString() + "&ProductID=" + productInfo.ProductId.ToString());
                }
                else
                {
                    WriteErrMsg("修改失败！");
                }
            }
            else
            {
                // Add-only checks: the alarm limit and the minimum purchase quantity may not
                // exceed the entered stock.
                if (DataConverter.CLng(TxtAlarmNum.Text) > DataConverter.CLng(TxtStocks.Text))
                {
                    WriteErrMsg("<li>商品库存报警下限不能大于商品库存！</li>");
                }
                if (productInfo.Minimum > DataConverter.CLng(TxtStocks.Text.Trim()))
                {
                    WriteErrMsg("<li>商品最低购买量不能大于商品库存！</li>");
                }

                // Add runs the same follow-up steps as update, except the stock-in record; file
                // relations are keyed by productInfo.ProductId here.
                if (Product.Add(m_ModelId, productInfo, productDataInfoList, m_ProductPriceInfoList))
                {

                    HtmlContent.CreateHtml(dtFields);
                    Keywords.AddKeywordsToTable(dtFields, KeywordType.FieldValue);
                    AddFilePaths(productInfo.ProductId, productInfo);
                    SiteCache.Remove("CK_Page_Category_" + m_NodeId.ToString());
                    AddCorrelativeItemProduct(productInfo.ProductId);
                    ResponseRedirect("ShowSuccess.aspx?Action=Add&NodeID=" + m_NodeId.ToString() + "&ModelID=" + m_ModelId.ToString() + "&ProductID=" + productInfo.ProductId.ToString());
                }
                else
                {
                    WriteErrMsg("添加失败！");
                }
            }
        }

        /// <summary>
        /// 保存商品。
        /// </summary>
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                ProductInfo productInfo = new ProductInfo();
                GetProductInfo(productInfo);

                bool isModify = false;
                if (m_Action == "modify")
                {
                    isModify = true;
                }
                SaveProduct(isModify, productInfo);
            }
        }

        /// <summary>
        /// 添加文件路径到文件路径列表。
        /// </summary>
        private void AddFilePath(string filePath)
        {
            // Appends to a comma-separated list, for example "a.jpg" then "b.jpg" gives
            // "a.jpg,b.jpg".
            if (string.IsNullOrEmpty(m_FilePaths))
            {
                m_FilePaths = filePath;
                return;
            }
            m_FilePaths += ("," + filePath);
        }

        /// <summary>
        /// 添加文件路径到文件路径列表。
        /// </summary>
        private void AddMultiplePhotoPath(string filePath)
        {
            // The multiple-photo list uses "$$$" as its separator, which is turned into commas.
            // For example "a.jpg$$$b.jpg" becomes "a.jpg,b.jpg".
            filePath=filePath.Replace("$$$",",");
            if (string.IsNullOrEmpty(m_FilePaths))
            {
                m_FilePaths = filePath;
                return;
            }
            m_FilePaths += ("," + filePath);
        }

        /// <summary>
        /// 添加属性字符串中类型为图片的文件到列表中。
        /// </summary>
        private void AddPropertiesPath(string filePath)
        {
            // Each "|"-separated part contributes the text after its last "$". For example
            // "Red$img/r.jpg" gives "img/r.jpg", and a part without "$" is added whole.
            string[] properties = filePath.Split('|');
            foreach (string sub in properties)
            {
                if (string.IsNullOrEmpty(m_FilePaths))
                {
                    m_FilePaths = sub.Substring(sub.LastIndexOf('$') + 1);
                }
                else
                {
                    m_FilePaths += ("," + sub.Substring(sub.LastIndexOf('$') + 1));
                }
            }
        }

        /// <summary>
        /// 添加新文件路径
        /// </summary>
        private void AddFilePaths(int generalId, ProductInfo productInfo)
        {
            // Paths are gathered from the main picture, property images, thumbnail, photo list and
            // editor content into m_FilePaths, then linked to the product in one call.
            if (!string.IsNullOrEmpty(productInfo.ProductPic))
            {
                AddFilePath(productInfo.ProductPic);
            }
            if (!string.IsNullOrEmpty(productInfo.Properties)) //自定义属性图片。
            {
                AddPropertiesPath(productInfo.Properties);
            }
            if (!string.IsNullOrEmpty(productInfo.ProductThumb)) //缩略图。
            {
                AddFilePath(productInfo.ProductThumb);
            }
            if (!string.IsNullOrEmpty(productInfo.MultiplePhoto)) //多图片。
            {
                AddMultiplePhotoPath(productInfo.MultiplePhoto);
            }
            if (!string.IsNullOrEmpty(productInfo.ProductExplain)) //产品说明。
            {
                // Files.GetEditorInfoPath receives the explanation text together with the list
                // gathered so far, and its result replaces that list.
                m_FilePaths = Files.GetEditorInfoPath(productInfo.ProductExplain, m_FilePaths);
            }

            if (!string.IsNullOrEmpty(m_FilePaths))
            {
                // A list with a comma after its first character is split into an array, dropping
                // empty entries. Otherwise it is passed as one path string.
                if (m_FilePaths.IndexOf(',') > 0)
                {
                    string[] m_FilePathsArray = m_FilePaths.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                    Files.AddInfoFilesRelation(generalId, InfoFileRelation.Shop, m_FilePathsArray, m_Action);
                }
                else
                {
                    Files.AddInfoFilesRelation(generalId, InfoFileRelation.Shop, m_FilePaths, m_Action);
                }
            }
        }

        /// <summary>
        /// 保存替换商品。
        /// </summary>
        /// <param name="productId">产品Id</param>
        private void AddCorrelativeItemProduct(int productId)
        {
            CorrelativeItemInfo CorrelativeItemInfo;
            // Every row still in the repeater is saved for productId, with its model id from the
            // hidden field and its order number from the text box.
            foreach (RepeaterItem item in RptCorrelativeItem.Items)
            {
                CorrelativeItemInfo = new CorrelativeItemInfo();
                CorrelativeItemInfo.GeneralId = productId;
                HiddenField hfGeneralId = (HiddenField)item.FindControl("GeneralId");
                HiddenField hfModelId = (HiddenField)item.FindControl("hdnModelId");
                TextBox txtOrderId = (TextBox)item.FindControl("TxtOrderId");
                CorrelativeItemInfo.CorrelativeGeneralId = DataConverter.CLng(hfGeneralId.Value);
                CorrelativeItemInfo.OrderId = DataConverter.CLng(txtOrderId.Text.Trim());
                CorrelativeItemInfo.ModelId = DataConverter.CLng(hfModelId.Value);
                CorrelativeItem.AddCorrelativeItem(CorrelativeItemInfo);
            }
        }

        /// <summary>
        /// 获得产品信息
        /// </summary>
        private void GetProductInfo(ProductInfo productInfo)
        {
            // Prices, presents and pictures are read first. Properties is then rebuilt from
            // scratch, so nothing from the loaded product leaks into the save.
            GetProductPriceInfo(productInfo);
            GetPresentInfo(productInfo);
            ProductPic1.GetProductPic(productInfo);
            productInfo.MultiplePhoto = MultiplePhoto1.PhotoPathList;

            productInfo.Properties = "";

            FieldControl hidControl;
            foreach (RepeaterItem item in RepModel.Items)
            {
                if (item.ItemType == ListItemType.Item || item.ItemType == ListItemType.AlternatingItem)
                {
                    hidControl = (FieldControl)item.FindControl("Field");
                    if (hidControl.ControlType == FieldType.Property)
                    {
                        DradeZo.SiteFactory.WebSite.Controls.FieldControl.Property eProperty;
                        eProperty = (DradeZo.SiteFactory.WebSite.Controls.FieldControl.Property)hidControl.FindControl("DradeZo2007");
                        string properties = eProperty.Properties;
                        if (!string.IsNullOrEmpty(properties))
                        {
                            if (string.IsNullOrEmpty(productInfo.Properties))
                            {
                                // Property fields are written as "alias$$$values" and joined with
                                // "\n", for example "Color$$$Red|Blue".
                                productInfo.Properties = eProperty.FieldAlias + "$$$" + properties;
                            }
                            else
                            {
                                productInfo.Properties += ("\n" + eProperty.FieldAlias + "$$$" + properties);
                            }
                        }
                    }
                    else if (hidControl.ControlType == FieldType.Style)
                    {
                        DradeZo.SiteFactory.WebSite.Controls.FieldControl.ProductStyle eProductStyle;
                        eProductStyle = (DradeZo.SiteFactory.WebSite.Controls.FieldControl.ProductStyle)hidControl.FindControl("DradeZo2007");
                        if (!string.IsNullOrEmpty(eProductStyle.Styles))
                        {
                            if (!string.IsNullOrEmpty(productInfo.Properties))
                            {
                                productInfo.Properties += "\n";
                            }
                            // Style fields get a "*" before the alias, for example "*Size$$$...".
                            // ModifyInitialize and RepModel_OnItemDataBound look for this prefix
                            // when reading back.
                            productInfo.Properties += ("*" + hidControl.FieldAlias + "$$$" + eProductStyle.Styles);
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

            // In add mode the number is always checked for duplicates; in modify mode only when it
            // differs from the number stored in ViewState.
            bool isNewNumber = true;
            if (m_Action == "modify")
            {
                isNewNumber = (ViewState["OldProductNumber"].ToString() != ProductNumber1.ProductNum);
            }

            if (isNewNumber && Product.IsExistSameProductNum(ProductNumber1.ProductNum))
            {
                WriteErrMsg("<li>商品编号已存在！</li>");
            }
            productInfo.ProductNum = ProductNumber1.ProductNum;
            productInfo.IncludeTax = TaxRateTypeSetting.TaxRate;
            productInfo.TaxRate = DataConverter.CDouble(TxtTaxRate.Text);
            productInfo.DownloadUrl = TxtDownloadUrl.Text;
            productInfo.Remark = TxtDownloadUrlRemark.Text;
            productInfo.Keyword = KeywordType.FieldValue;
            productInfo.ProducerName = Producer.FieldValue;
            productInfo.ProductExplain = PathLableReplace(ProductExplain.Value); //去掉路径生成
            productInfo.ProductIntro = TxtProductIntro.Text;
            productInfo.BarCode =TxtBarCode.Text ;
            productInfo.TrademarkName = Trademark.FieldValue;
            productInfo.IsBest = ChkIsBest.Checked;
            productInfo.IsHot = ChkIsHot.Checked;
            productInfo.IsNew = ChkIsNew.Checked;
            productInfo.Stars = DataConverter.CLng(DropStars.SelectedValue) ;
            productInfo.ProductCharacter = (ProductCharacter)DataConverter.CLng(HdnProductCharacter.Value);
            productInfo.EnableSale = ChkEnableSale.Checked;
            productInfo.Minimum = DataConverter.CLng(TxtMinimum.Text) ;

            // Quantity rules: the minimum may not exceed a positive purchase limit, and neither
            // value may be negative. A limit of 0 leaves the minimum unconstrained here.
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
        /// 获得产品价格信息
        /// </summary>
        private void GetProductPriceInfo(ProductInfo productInfo)
        {
            productInfo.PriceInfo.Price = DataConverter.CDecimal(TxtPrice.Text);
            productInfo.PriceMarket = DataConverter.CDecimal(TxtPrice_Market.Text);
            // The radios are checked in order, so if several were checked the last matching one
            // wins. The values follow the encoding -1 group, 0 discount, other fixed price.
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

            // Wholesale is stored only when the checkbox is ticked and the purchase limit is 0 or
            // not a number. Otherwise EnableWholesale is false and the tier values are left unset.
            if (ChkEnableWholesale.Checked && DataConverter.CLng(TxtLimitNum.Text)==0)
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


            // With single sale disabled, the dependent product list from its control is saved;
            // with single sale enabled, DependentProducts is not set here.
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
        /// 获得赠送信息
        /// </summary>
        private void GetPresentInfo(ProductInfo productInfo)
        {
            // Promotion fields come from the SalePromotion control; the present id is converted
            // with DataConverter.CLng.
            productInfo.SalePromotionType = SalePromotion.SalePromotionType;
            productInfo.MinNumber = SalePromotion.MinNumber;
            productInfo.PresentNumber = SalePromotion.PresentNumber;
            productInfo.PresentId = DataConverter.CLng(SalePromotion.PresentId);
            productInfo.PresentExp = DataConverter.CLng(TxtPresentExp.Text);
            productInfo.PresentMoney = DataConverter.CDecimal(TxtPresentMoney.Text);
            productInfo.PresentPoint = DataConverter.CLng(TxtPresentPoint.Text);
        }

        /// <summary>
        /// 获得包含表单内自定义字段和公共字段值的数据列表
        /// </summary>
        private DataTable GetDataTableFromRepeater()
        {
            ModelUtility utility = new ModelUtility();
            // The model fields come from the repeater through ModelUtility; the common content
            // fields are then appended as extra rows in the same four-column shape.
            DataTable dtFields = utility.GetDataTableFromRepeater(RepModel, m_Action);

            AddNewRows(dtFields, "DayHits", TxtDayHits.Text, FieldType.NumberPlus, 0);
            AddNewRows(dtFields, "EliteLevel", TxtEliteLevel.Text, FieldType.NumberPlus, 0);
            AddNewRows(dtFields, "Hits", TxtHits.Text, FieldType.NumberPlus, 0);
            AddNewRows(dtFields, "Priority", TxtPriority.Text, FieldType.NumberPlus, 0);
            AddNewRows(dtFields, "WeekHits", TxtWeekHits.Text, FieldType.NumberPlus, 0);
            AddNewRows(dtFields, "MonthHits", TxtMonthHits.Text, FieldType.NumberPlus, 0);
            AddNewRows(dtFields, "UpdateTime", PickDate.Text, FieldType.DateTime, 0);
            AddNewRows(dtFields, "TemplateFile", FscTemplate.Text, FieldType.TemplateSelect, 0);
            AddNewRows(dtFields, "SpecialId", SpecialType1.FieldValue, FieldType.SpecialType, 0);
            AddNewRows(dtFields, "InfoId", NodeType1.InfoNodeId, FieldType.NodeInfo, 0);
            AddNewRows(dtFields, "NodeId", NodeType1.FieldValue, FieldType.NodePicker, 0);
            AddNewRows(dtFields, "Title", TxtProductName.Text, FieldType.Title, 0);
            // Status is written as 99 when sale is enabled and 90 otherwise.
            if (ChkEnableSale.Checked)
            {
                AddNewRows(dtFields, "Status", "99", FieldType.Boolean, 0);
            }
            else
            {
                AddNewRows(dtFields, "Status", "90", FieldType.Boolean, 0);
            }
            return dtFields;
        }


        /// <summary>
        /// 将字段相应的值插入到数据表中
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <param name="fieldValue">字段的值</param>
        /// <param name="fieldType">字段类型</param>
        /// <param name="fieldLevel">字段级别</param>
        private void AddNewRows(DataTable dataTable, string fieldName, string fieldValue, FieldType fieldType, int fieldLevel)
        {
            // The table must already have the FieldName, FieldValue, FieldType and FieldLevel
            // columns, as produced by ModelUtility.GetDataTableFromRepeater.
            DataRow dataRow = dataTable.NewRow();
            dataRow["FieldName"] = fieldName;
            dataRow["FieldValue"] = fieldValue;
            dataRow["FieldType"] = fieldType;
            dataRow["FieldLevel"] = fieldLevel;
            dataTable.Rows.Add(dataRow);
        }

        /// <summary>
        /// 文本替换路径为编辑器路径
        /// </summary>
        private string PathReplaceLable(string content)
        {
            string returnString = content;
            // Matching ignores case, and each match is replaced by the virtual path, then
            // upload-dir labels by the upload directory. Example: with VirtualPath "/site/",
            // "{pe.siteconfig.applicationpath/}x.jpg" becomes "/site/x.jpg".
            string pattern = @"{PE\.SiteConfig\.ApplicationPath\/}";
            MatchCollection matche = Regex.Matches(returnString, pattern, RegexOptions.IgnoreCase);
            foreach (Match ma in matche)
            {
                returnString = returnString.Replace(ma.Value, SiteConfig.SiteInfo.VirtualPath);
            }

            pattern = @"{PE\.SiteConfig\.uploaddir\/}";
            matche = Regex.Matches(returnString, pattern, RegexOptions.IgnoreCase);
            foreach (Match ma in matche)
            {
                returnString = returnString.Replace(ma.Value, SiteConfig.SiteOption.UploadDir);
            }

            return returnString;
        }

        /// <summary>
        /// 文本编辑器路径替换为标签
        /// </summary>
        private string PathLableReplace(string content)
        {
            // The upload directory is labelled before the virtual path. When the virtual path is
            // "/", it is left alone, since replacing every slash would rewrite the whole text.
            content = content.Replace(SiteConfig.SiteOption.UploadDir, @"{PE.SiteConfig.uploaddir/}");
            if (string.CompareOrdinal(SiteConfig.SiteInfo.VirtualPath, "/") != 0)
            {
                content = content.Replace(SiteConfig.SiteInfo.VirtualPath, @"{PE.SiteConfig.ApplicationPath/}");
            }
            return content;
        }

        /// <summary>
        /// 获得价格列表
        /// </summary>
        private void GetPriceInfoList()
        {
            #region 会员组价格

            // Only groups with a non-empty box are read. Each price is added to
            // m_ProductPriceInfoList when that list exists, and is always stored in ViewState as
            // "GroupPrice" plus the group id.
            if (RadGroupPrice.Checked)
            {
                ProductPriceInfo priceInfo;
                TextBox TxtGroupPrice;
                HiddenField HdnGroupID;
                foreach (RepeaterItem item in RptGroupPrice.Items)
                {
                    priceInfo = new ProductPriceInfo();
                    TxtGroupPrice = (TextBox)item.FindControl("TxtGroupPrice");
                    HdnGroupID = (HiddenField)item.FindControl("HdnGroupID");
                    if (!string.IsNullOrEmpty(TxtGroupPrice.Text))
                    {
                        priceInfo.Price = DataConverter.CDecimal(TxtGroupPrice.Text);
                        priceInfo.GroupId = DataConverter.CLng(HdnGroupID.Value);
                        // The null check lets RowDataBound call this method outside SaveProduct
                        // just to refresh the ViewState prices.
                        if (m_ProductPriceInfoList != null)
                        {
                            m_ProductPriceInfoList.Add(priceInfo);
                        }
                        ViewState["GroupPrice" + priceInfo.GroupId.ToString()] = priceInfo.Price;
                    }
                }
            }
            #endregion

            #region 代理商组价格

            // Agent groups use the same steps, with "AgentGroupPrice" plus the group id as the
            // ViewState key.
            if (RadAgentGroupPrice.Checked)
            {
                ProductPriceInfo priceInfo;
                TextBox TxtAgentGroupPrice;
                HiddenField HdnGroupID;
                foreach (RepeaterItem item in RptAgentGroupPrice.Items)
                {
                    priceInfo = new ProductPriceInfo();
                    TxtAgentGroupPrice = (TextBox)item.FindControl("TxtAgentGroupPrice");
                    HdnGroupID = (HiddenField)item.FindControl("HdnGroupID");
                    if (!string.IsNullOrEmpty(TxtAgentGroupPrice.Text))
                    {
                        priceInfo.Price = DataConverter.CDecimal(TxtAgentGroupPrice.Text);
                        priceInfo.GroupId = DataConverter.CLng(HdnGroupID.Value);
                        if (m_ProductPriceInfoList != null)
                        {
                            m_ProductPriceInfoList.Add(priceInfo);
                        }
                        ViewState["AgentGroupPrice" + priceInfo.GroupId.ToString()] = priceInfo.Price;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// 获得商品属性。
        /// </summary>
        private IList<ProductDataInfo> GetProductDataInfoList(IList<ProductDataInfo> productDataInfoList)
        {
            // Each grid row becomes one child record, but only when its validity box is ticked;
            // unticked rows are skipped entirely.
            for (int i = 0; i < EgvChildProducts.Rows.Count; i++)
            {
                if (EgvChildProducts.Rows[i].RowType == DataControlRowType.DataRow)
                {
                    ProductDataInfo productDataInfo = new ProductDataInfo();

                    bool IsValid = ((CheckBox)EgvChildProducts.Rows[i].FindControl("ChkIsValid")).Checked;
                    if (IsValid)
                    {
                        productDataInfo.PropertyValue = ((Label)EgvChildProducts.Rows[i].FindControl("LblProperty")).Text;
                        productDataInfo.IsValid = ((CheckBox)EgvChildProducts.Rows[i].FindControl("ChkIsValid")).Checked; ;

                        // A blank or unparsable child stock converts to the fallback -1 and then
                        // takes the main stock box value instead.
                        int stock = DataConverter.CLng(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtChildStocks")).Text, -1);
                        if (stock >= 0)
                        {
                            productDataInfo.Stocks = stock;
                        }
                        else
                        {
                            productDataInfo.Stocks = DataConverter.CLng(TxtStocks.Text);
                        }

                        // A valid alarm value is used as is. For a blank cell the main alarm box
                        // is used, after the comparison below.
                        int alarmNum = DataConverter.CLng(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtChildAlarmNum")).Text, -1);
                        if (alarmNum >= 0)
                        {
                            productDataInfo.AlarmNum = alarmNum;
                        }
                        else
                        {
                            if (alarmNum > DataConverter.CLng(TxtAlarmNum.Text))
                            {
                                WriteErrMsg("库存报警下限不能大于库存！");

                            }
                            else
                            {
                                productDataInfo.AlarmNum = DataConverter.CLng(TxtAlarmNum.Text);
                            }
                        }
                    }


                    if (!IsValid)
                    {
                        continue;
                    }

                    // The same fallback applies to the retail price: a blank cell converts to -1
                    // and takes the main price.
                    decimal price = DataConverter.CDecimal(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtPrice")).Text, -1);
                    if (price >= 0)
                    {
                        productDataInfo.PriceInfo.Price = price;
                    }
                    else
                    {
                        productDataInfo.PriceInfo.Price = DataConverter.CDecimal(TxtPrice.Text);
                    }

                    // The member price mode comes from the page radios, not from the row. With a
                    // fixed price, a blank cell takes the main member price.
                    if ((RadMemberDiscount.Checked))
                    {
                        productDataInfo.PriceInfo.PriceMember = 0;
                    }
                    if (RadMemberPrice.Checked)
                    {
                        decimal priceMember = DataConverter.CDecimal(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtUserPrice")).Text, -1);
                        if (priceMember >= 0)
                        {
                            productDataInfo.PriceInfo.PriceMember = priceMember;
                        }
                        else
                        {
                            productDataInfo.PriceInfo.PriceMember = DataConverter.CDecimal(TxtPrice_Member.Text);
                        }
                    }

                    // Group mode stores -1 on the child as it does on the parent; the actual group
                    // prices go into m_ProductPriceInfoList below.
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
                        decimal priceAgent = DataConverter.CDecimal(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtAgentPrice")).Text, -1);
                        if (priceAgent >= 0)
                        {
                            productDataInfo.PriceInfo.PriceAgent = priceAgent;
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

                    {//批发价
                        // Tier prices and quantities are read per row only while the wholesale
                        // checkbox is ticked.
                        if (ChkEnableWholesale.Checked)
                        {
                            GetWholesale(i, productDataInfo);
                        }
                    }

                    // The record is added before its group prices are collected; each price entry
                    // carries the same PropertyValue to link the two.
                    productDataInfoList.Add(productDataInfo);

                    if (RadGroupPrice.Checked)
                    {
                        ProductPriceInfo priceInfo;
                        IList<UserGroupsInfo> list = UserGroups.GetGroupTable(GroupType.Consumer);
                        foreach (UserGroupsInfo info in list)
                        {
                            priceInfo = new ProductPriceInfo();
                            TextBox t = (TextBox)EgvChildProducts.Rows[i].FindControl("TxtGroupPrice" + info.GroupId.ToString());
                            // A group added after the grid columns were built has no box in this
                            // row and is skipped. A blank box falls back to the page-level
                            // ViewState group price.
                            if (t != null)
                            {
                                decimal priceGroup = DataConverter.CDecimal(t.Text, -1);
                                if (priceGroup >= 0)
                                {
                                    priceInfo.Price = priceGroup;
                                }
                                else
                                {
                                    priceInfo.Price = DataConverter.CDecimal(ViewState["GroupPrice" + info.GroupId]);
                                }
                                priceInfo.GroupId = info.GroupId;
                                priceInfo.PropertyValue = productDataInfo.PropertyValue;
                                m_ProductPriceInfoList.Add(priceInfo);
                            }
                        }

                    }

                    if (RadAgentGroupPrice.Checked)
                    {
                        ProductPriceInfo priceInfo;
                        IList<UserGroupsInfo> list = UserGroups.GetGroupTable(GroupType.Agent);
                        foreach (UserGroupsInfo info in list)
                        {
                            priceInfo = new ProductPriceInfo();
                            TextBox t = (TextBox)EgvChildProducts.Rows[i].FindControl("TxtAgentGroupPrice" + info.GroupId.ToString());
                            if (t != null)
                            {
                                decimal priceAgentGroup = DataConverter.CDecimal(t.Text, -1);
                                if (priceAgentGroup >= 0)
                                {
                                    priceInfo.Price = priceAgentGroup;
                                }
                                else
                                {
                                    priceInfo.Price = DataConverter.CDecimal(ViewState["AgentGroupPrice" + info.GroupId]);
                                }
                                priceInfo.GroupId = info.GroupId;
                                priceInfo.PropertyValue = productDataInfo.PropertyValue;
                                m_ProductPriceInfoList.Add(priceInfo);
                            }
                        }
                    }
                }
            }

            return productDataInfoList;
        }

        /// <summary>
        /// 获得批发阶梯价。
        /// </summary>
        private void GetWholesale(int i, ProductDataInfo productDataInfo)
        {
            // Each of the six tier cells converts to -1 when blank and then takes the matching
            // main-form tier box, so empty child cells inherit the parent's tiers.
            decimal priceWholesale1 = DataConverter.CDecimal(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtPrice_Wholesale1")).Text, -1);
            if (priceWholesale1 >= 0)
            {
                productDataInfo.PriceInfo.PriceWholesale1 = priceWholesale1;
            }
            else
            {
                productDataInfo.PriceInfo.PriceWholesale1 = DataConverter.CDecimal(TxtPrice_Wholesale1.Text);
            }
            decimal priceWholesale2 = DataConverter.CDecimal(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtPrice_Wholesale2")).Text, -1);
            if (priceWholesale2 >= 0)
            {
                productDataInfo.PriceInfo.PriceWholesale2 = priceWholesale2;
            }
            else
            {
                productDataInfo.PriceInfo.PriceWholesale2 = DataConverter.CDecimal(TxtPrice_Wholesale2.Text);
            }
            decimal priceWholesale3 = DataConverter.CDecimal(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtPrice_Wholesale3")).Text, -1);
            if (priceWholesale3 >= 0)
            {
                productDataInfo.PriceInfo.PriceWholesale3 = priceWholesale3;
            }
            else
            {
                productDataInfo.PriceInfo.PriceWholesale3 = DataConverter.CDecimal(TxtPrice_Wholesale3.Text);
            }
            int numberWholesale1 = DataConverter.CLng(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtNumber_Wholesale1")).Text, -1);
            if (numberWholesale1 >= 0)
            {
                productDataInfo.PriceInfo.NumberWholesale1= numberWholesale1;
            }
            else
            {
                productDataInfo.PriceInfo.NumberWholesale1 = DataConverter.CLng(TxtNumber_Wholesale1.Text);
            }
            int numberWholesale2 = DataConverter.CLng(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtNumber_Wholesale2")).Text, -1);
            if (numberWholesale2 >= 0)
            {
                productDataInfo.PriceInfo.NumberWholesale2 = numberWholesale2;
            }
            else
            {
                productDataInfo.PriceInfo.NumberWholesale2 = DataConverter.CLng(TxtNumber_Wholesale2.Text);
            }
            int numberWholesale3 = DataConverter.CLng(((TextBox)EgvChildProducts.Rows[i].FindControl("TxtNumber_Wholesale3")).Text, -1);
            if (numberWholesale3 >= 0)
            {
                productDataInfo.PriceInfo.NumberWholesale3 = numberWholesale3;
            }
            else
            {
                productDataInfo.PriceInfo.NumberWholesale3 = DataConverter.CLng(TxtNumber_Wholesale3.Text);
            }
            
        }

        /// <summary>
        /// 自动加入模板列到GridView。
        /// </summary>
        private void AddTemplateField(string controlId, string controlType, string headerText, bool visible)
        {
            // Column visibility is set here at creation and changed later by DisplayColumns, which
            // finds the column by this header text.
            GridViewTemplateField templateField = new GridViewTemplateField();
            templateField.HeaderText = headerText;
            templateField.Visible = visible;

            // Widths depend on the control type: text boxes 80 px, labels 150 px, checkboxes 30
            // px, and other types keep the default width.
            switch (controlType)
            {
                case "TextBox":
                    templateField.HeaderStyle.Width = Unit.Pixel(80);
                    templateField.ItemStyle.Width = Unit.Pixel(80);
                    break;
                case "Label":
                    templateField.HeaderStyle.Width = Unit.Pixel(150);
                    templateField.ItemStyle.Width = Unit.Pixel(150);
                    break;
                case "CheckBox":
                    templateField.HeaderStyle.Width = Unit.Pixel(30);
                    templateField.ItemStyle.Width = Unit.Pixel(30);
                    break;
            }
            templateField.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            // GridViewTemplate creates the cell control under controlId, which is the name
            // RowDataBound and GetProductDataInfoList pass to FindControl.
            templateField.ItemTemplate = new GridViewTemplate(controlId, controlType);
            EgvChildProducts.Columns.Add(templateField);
        }

        /// <summary>
        /// 关联产品操作中，根据条件是否隐藏输入框
        /// </summary>
        /// <param name="condition">判断条件</param>
        protected string IsShow(string condition)
        {
            // Returns an inline style for the markup: "display:none" hides the dependent-products
            // or download rows, and an empty string leaves them visible. An unknown condition
            // always returns the empty string.
            string HideCss = "";
            switch (condition)
            {
                case "DependentProducts":
                    if (!m_DependentProductsDisplay) //没有关联产品则不显示
                    {
                        HideCss = "display:none";
                    }
                    break;
                case "DisplayDownloadUrl":
                    if (!m_DownloadDisplay) //没有启用下载则不显示
                    {
                        HideCss = "display:none";
                    }
                    break;
            }

            return HideCss;
        }

        /// <summary>
        /// 当绑定数据库child时运行这段数据，重新初始化js中使用的数据,否则会错误的初始化
        /// </summary>
        protected void EgvChildProducts_DataBound(object sender, EventArgs e)
        {
            // The client function EgvChildproducts_Bindjs is registered to run after the grid
            // renders with rows, so its script sets up the freshly bound cells.
            if (EgvChildProducts.Rows.Count > 0)
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Bindjs", "EgvChildproducts_Bindjs();", true);
        }

        /// <summary>
        /// 下拉栏目菜单修改
        /// </summary>
        protected void dropNode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the node in the search popup applies the filter at once, just like the
            // search button.
            BindSearch();
        }


        /// <summary>
        /// Fills default country and province values for a region field. fieldValue must have at
        /// least four comma-separated parts, and defaultValue at least one, or two for mode 6. A
        /// non-empty stored part always beats the default.
        /// </summary>
        private string InitRegionTypeValue(string fieldValue, string defaultValue, int m_Mode)
        {
            //我国政治处理为国家-省级-市级-区级，故只初始化部分需要默认值的控件，其初始化值设定 fieldValue优于defaultValue
            string newFieldVaule = "";
            string[] fieldReValue = fieldValue.Split(',');
            string[] defaultReValue = defaultValue.Split(',');
            // Modes 4, 5 and 6 fill an empty country from the default, and mode 6 also fills an
            // empty province. Example with default "X,Y": ",,C,D" gives "X,Y,C,D" in mode 6 and
            // "X,,C,D" in mode 5.
            if (m_Mode == 6 || m_Mode == 5 || m_Mode == 4)
            {
                if (string.IsNullOrEmpty(fieldReValue[0]))
                    fieldReValue[0] = defaultReValue[0];

                if ((m_Mode == 6) && string.IsNullOrEmpty(fieldReValue[1]))
                    fieldReValue[1] = defaultReValue[1];
            }

            // Exactly the first four parts are rejoined with commas, so any extra parts are
            // dropped.
            for (int j = 0; j < 4; j++)//国、省、市、地区四类删除后项为空
            {
                newFieldVaule += fieldReValue[j] + ",";
            }
            // Removes the trailing comma added by the last loop pass, for example "X,Y,C,D,"
            // becomes "X,Y,C,D".
            newFieldVaule = newFieldVaule.Remove(newFieldVaule.Length - 1);

            return newFieldVaule;
        }


    }
}
