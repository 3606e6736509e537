/*
 * Runs the admin product list: it works out which nodes the signed-in admin may browse, manage or
 * check, filters and decorates a product grid, and handles single-row and batch commands,
 * deletions and file exports. On the first request Page_Load calls CheckPermissions and fills the
 * hidden filter fields from the query string. It then restores the last quick-view tab from a
 * per-admin cookie through Bind. On later postbacks non-super admins get their role node lists
 * reloaded, because private fields start empty on each request. The hidden fields carry the filter
 * values across postbacks, and every export handler passes them to Product.GetProductsList to
 * rebuild the same query. GdvProductList_RowDataBound sets per-row actions from the same rights,
 * and the command handlers call Product or ContentManage and then show a success or error message.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.Components;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Model.CommonModel;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 商品管理
    /// </summary>
    public class ProductManage : AdminPage
    {
        #region 属性

        /// <summary>
        /// 是否有管理权限
        /// </summary>
        protected bool IsManage
        {
            // Kept in ViewState so the value CheckPermissions sets on the first request is still
            // there on postbacks. A read before any set stores and returns false, so the manage
            // right starts out denied.
            get
            {
                // Lazily stores the default, so later reads find a bool and the cast below cannot
                // meet null.
                if (ViewState["IsManage"] == null)
                {
                    ViewState["IsManage"] = false;
                }
                return (bool)ViewState["IsManage"];
            }
            set
            {
                ViewState["IsManage"] = value;
            }
        }

        /// <summary>
        /// 是否有审核权限
        /// </summary>
        protected bool IsCheck
        {
            // Same ViewState pattern as IsManage. It stays false until CheckPermissions grants it,
            // and it decides whether the sale, hot, best and new toggles stay enabled.
            get
            {
                if (ViewState["IsCheck"] == null)
                {
                    ViewState["IsCheck"] = false;
                }
                return (bool)ViewState["IsCheck"];
            }
            set
            {
                ViewState["IsCheck"] = value;
            }
        }

        /// <summary>
        /// 是否能浏览商品
        /// </summary>
        protected bool IsView
        {
            // Same ViewState pattern. It is false unless granted, and it decides whether the
            // search button and the product name links are enabled.
            get
            {
                if (ViewState["IsView"] == null)
                {
                    ViewState["IsView"] = false;
                }
                return (bool)ViewState["IsView"];
            }
            set
            {
                ViewState["IsView"] = value;
            }
        }

        
        #endregion

        #region 成员变量及构造函数

        /// <summary>
        /// Name of the cookie that remembers the last quick-view tab, built per admin. For example,
        /// an admin named "ops" gets "ops_ProductManage_ShowType". It is rebuilt at the start of
        /// each request in Page_Load.
        /// </summary>
        private string m_AdminShowType;
        /// <summary>
        /// Comma-separated node ids that the admin's roles may browse. CheckPermissions fills it on
        /// the first request and Page_Load fills it on postbacks. It stays empty for super admins,
        /// who are never checked against it.
        /// </summary>
        private string m_arrNodeIdShow = "";
        /// <summary>
        /// Node ids on which the admin's roles may check products. GdvProductList_RowDataBound uses
        /// it for the sale, hot, best and new menu items when no node is selected.
        /// </summary>
        private string m_arrNodeIdCheck = "";
        /// <summary>
        /// Node ids on which the admin's roles may manage products. GdvProductList_RowDataBound
        /// uses it for the edit and delete menu items when no node is selected.
        /// </summary>
        private string m_arrNodeIdManage = "";
        /// <summary>
        /// NodeID from the query string. Every check in this class treats a value of zero or less
        /// as "no node selected", meaning the list spans all nodes.
        /// </summary>
        private int m_NodeId;
        /// <summary>
        /// Created on first use by GetProcutContentPageLink and reused for the remaining calls in
        /// the same request.
        /// </summary>
        private InsideStaticLabel m_InsideStaticLabel;

        #endregion

        #region 控件

        protected ScriptManager ScriptManageContent;
        protected ExtendedSiteMapPath SmpNavigator;
        protected DropDownList DrModelQuery;
        protected DropDownList DropRescentQuery;
        protected DropDownList dropSaleState;
        protected ExtendedLiteral LitAll;
        protected LinkButton LinkAll;
        protected ExtendedLiteral LitUpToSnuff;
        protected LinkButton LinkUpToSnuff;
        protected ExtendedLiteral LitSpecialPrice;
        protected LinkButton LinkSpecialPrice;
        protected ExtendedLiteral LitWholesale;
        protected LinkButton LinkWholesale;
        protected ExtendedLiteral LitHotSale;
        protected LinkButton LinkHotSale;
        protected ExtendedLiteral LitNew;
        protected LinkButton LinkNew;
        protected ExtendedLiteral LitBest;
        protected LinkButton LinkBest;
        protected ExtendedLiteral LitSalesPromotion;
        protected LinkButton LinkSalesPromotion;
        /// <summary>
        /// Its SelectList returns the checked rows' general ids as a comma-separated list, which
        /// the batch commands consume.
        /// </summary>
        protected ExtendedGridView GdvProductList;
        /// <summary>
        /// The hidden fields below keep the current filters between postbacks. BtnSearch_Click, the
        /// dropdown handlers and Bind write them, and the export handlers read them back.
        /// </summary>
        protected HiddenField HdnListType;
        protected HiddenField HdnStatus;
        protected HiddenField HdnSearch;
        protected HiddenField HdnKeyword;
        protected HiddenField HdnProductType;
        protected HiddenField HdnProductStatus;
        protected HiddenField HdnModelID;
        protected ObjectDataSource OdsProductList;
        protected Button BtnStartSale;
        protected Button BtnSetHot;
        protected Button BtnSetBest;
        protected Button BtnSetNew;
        protected Button BtnDelete;
        protected Button BtnBatchMove;
        protected Button BtnBatchSet;
        protected Button BtnStopSale;
        protected Button BtnStopHot;
        protected Button BtnStopBest;
        protected Button BtnStopNew;
        protected OneClickButton BtnExportExcel;
        protected OneClickButton BtnExportCSV;
        protected Button BtnAddToSpecial;
        protected Button BtnAddToNode;
        protected OneClickButton BtnExportTaobao;
        protected OneClickButton BtnExportPaipai;
        protected OneClickButton BtnExportYoua;
        protected DropDownList DropSearchField;
        protected TextBox TxtKeyword;
        protected Button BtnSearch;

        #endregion

        /// <summary>
        /// 处理页面初始化
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Rebuilt on every request because private fields are not kept between requests. Bind
            // and BtnSearch_Click use it as the cookie key.
            m_AdminShowType = PEContext.Current.Admin.AdminName + "_ProductManage_ShowType";
            // Read on every request, since the navigator, the row rights and the cache keys all
            // depend on it.
            m_NodeId = BasePage.RequestInt32("NodeID");

            // Permissions and initial filters are set only once. After that they live in
            // ViewState, in control state and in the hidden fields.
            if (!IsPostBack)
            {
                CheckPermissions();

                // ListType preselects the "recently added" dropdown and seeds HdnListType.
                // HdnStatus falls back to "100" when the status parameter is absent.
                DropRescentQuery.SelectedValue = RequestStringToLower("ListType");
                HdnListType.Value = RequestStringToLower("ListType");
                HdnStatus.Value = RequestStringToLower("status", "100");

                // HdnSearch ends up as "SpeedSearch" and HdnKeyword as "20". The speed-search
                // keyword or the saved tab handled below can replace the keyword.
                HdnSearch.Value = "0";
                HdnSearch.Value = "SpeedSearch";
                HdnKeyword.Value = "20";

                // StockWarn=BookWarn selects product status 30 and FactWarn selects 29. These
                // match the reserved-stock and actual-stock alarm labels the navigator shows for
                // those codes.
                if (RequestString("StockWarn") == "BookWarn")
                {
                    HdnProductStatus.Value = "30";
                }
                else if (RequestString("StockWarn") == "FactWarn")
                {
                    HdnProductStatus.Value = "29";
                }

                // For a speed search, the keyword comes from the query string. Keywords 29, 30 and
                // 31 (the stock-alarm lists) drop the saved tab cookie, because otherwise Bind
                // would replace HdnKeyword with the tab code or the empty search text.
                HttpCookie cookie = Request.Cookies[m_AdminShowType];
                if (RequestString("SearchType") == "SpeedSearch")
                {
                    HdnKeyword.Value = RequestString("Keyword");
                    if (HdnKeyword.Value == "29" || HdnKeyword.Value == "30" || HdnKeyword.Value == "31")
                    {
                        cookie = null;
                    }
                }

                // With a saved tab, for example cookie value "25", Bind highlights the hot-sale
                // tab and rebinds. Without one, the All tab is marked and the grid binds from its
                // first page.
                if (cookie != null)
                {
                    Bind(DataConverter.CLng(cookie.Value));
                }
                else
                {
                    LitAll.Text = "id=\"current\"";
                    GdvProductList.PageIndex = 0;
                    GdvProductList.DataBind();
                }
                // Called only on the first request, because DrModelQueryDataBound appends items
                // without clearing the list.
                DrModelQueryDataBound(m_NodeId);
            }
            else if (!PEContext.Current.Admin.IsSuperAdmin)
            {
                // Postback branch for non-super admins. The role node lists are private fields
                // that start empty on each request, and the per-row checks in
                // GdvProductList_RowDataBound need them when no node is selected.
                m_arrNodeIdShow = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.商品管理可浏览商品管理);
                m_arrNodeIdManage = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.商品管理可管理商品管理);
                m_arrNodeIdCheck = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.商品管理可审核商品管理);
            }
            
            // Builds the breadcrumb tail: first the node path when a node is selected, then " >> "
            // and a search description when there is one.
            string moveNavigator = "";
            if (m_NodeId > 0)
            {
                moveNavigator = Nodes.ShowNodeNavigation(m_NodeId, "ProductManage.aspx");
            }
            string strArr = (String.IsNullOrEmpty(moveNavigator)) ? "" : " >> ";
            if (!string.IsNullOrEmpty(TxtKeyword.Text))
            {
                // The label of the chosen search field and the HTML-encoded keyword go into
                // markup. For example, field "商品名称" with keyword "<b>" shows the keyword as
                // &lt;b&gt; in red.
                moveNavigator = moveNavigator + strArr + DropSearchField.Items[DropSearchField.SelectedIndex].Text + "中含有 <span style='color:#f00'>" + DataSecurity.HtmlEncode(TxtKeyword.Text) + "</span> 的商品";
            }
            else if (RequestString("SearchType") == "SpeedSearch")
            {
                // Keywords 29, 30 and 31 name the actual-stock, reserved-stock and combined
                // stock-alarm lists. Any other keyword adds nothing to the breadcrumb.
                switch (DataConverter.CLng(HdnKeyword.Value))
                {
                    case 29:
                        moveNavigator = moveNavigator + strArr + "实际库存报警的商品";
                        break;
                    case 30:
                        moveNavigator = moveNavigator + strArr + "预订库存报警的商品";
                        break;
                    case 31:
                        moveNavigator = moveNavigator + strArr + "库存报警的商品";
                        break;
                }
            }
            SmpNavigator.AdditionalNode = moveNavigator;
        }

        /// <summary>
        /// Adds one list item per model, using the model name as text and the id as value. With no
        /// node it takes cached models where the content flag is false, otherwise the models cached
        /// for that node. It appends to the existing items and never clears them.
        /// </summary>
        private void DrModelQueryDataBound(int nodeId)
        {
            IList<ModelInfo> list = new List<ModelInfo>();
            if (nodeId <= 0)
            {
                list = ModelManager.GetCacheModelByIsContent(false);
            }
            else
            {
                list = ModelManager.GetCacheModelByNodeId(nodeId);
            }
            if (list.Count > 0)
            {
                foreach (ModelInfo model in list)
                {
                    DrModelQuery.Items.Add(new ListItem(model.ModelName, model.ModelId.ToString()));
                }
            }
        }

        #region 栏目快速查看
        /// <summary>
        /// 显示常用业务(各种状态)
        /// </summary>
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            // Each quick-view LinkButton carries its tab code in CommandArgument. For example,
            // "24" selects the special-price tab.
            var lb = (LinkButton)sender;
            var Argument = DataConverter.CLng(lb.CommandArgument);
            Bind(Argument);
        }

        /// <summary>
        /// Marks one quick-view tab as current and stores its code in the per-admin cookie. It also
        /// updates the hidden filter fields and rebinds the grid from page 0. Codes 23 to 28 and 32
        /// each have their own tab, and any other code, including 0, marks All.
        /// </summary>
        private void Bind(int argument)
        {
            //清除所有快捷查看菜单样式
            LitAll.Text = string.Empty;
            LitUpToSnuff.Text = string.Empty;
            LitSpecialPrice.Text = string.Empty;
            LitWholesale.Text = string.Empty;
            LitHotSale.Text = string.Empty;
            LitNew.Text = string.Empty;
            LitBest.Text = string.Empty;
            LitSalesPromotion.Text = string.Empty;

            // Written into the chosen tab's literal. It is the only literal left non-empty, so
            // exactly one tab renders as current.
            var literalSelected = "id=\"current\"";

            switch (argument)
            {
                #region switch
                //达到库存报警值
                case 23:
                    {
                        LitUpToSnuff.Text = literalSelected;
                        break;
                    }
                //特价
                case 24:
                    {
                        LitSpecialPrice.Text = literalSelected;
                        break;
                    }
                //热卖
                case 25:
                    {
                        LitHotSale.Text = literalSelected;
                        break;
                    }
                //新品
                case 26:
                    {
                        LitNew.Text = literalSelected;
                        break;
                    }
                //精品
                case 27:
                    {
                        LitBest.Text = literalSelected;
                        break;
                    }
                //促销
                case 28:
                    {
                        LitSalesPromotion.Text = literalSelected;
                        break;
                    }
                //批发
                case 32:
                    {
                        LitWholesale.Text = literalSelected;
                        break;
                    }
                //其他
                default:
                    {
                        LitAll.Text = literalSelected;
                        break;
                    }
                    #endregion
            }
            // If the request has no cookie, a new one is made and HdnKeyword gets the code. If
            // there is one, a code of 0 puts "0" in HdnKeyword, and any other code puts the search
            // box text in HdnKeyword and the code in HdnProductType. For example, code 25 with an
            // empty box gives HdnKeyword "" and HdnProductType "25".
            var cookie = Request.Cookies[m_AdminShowType];
            if (cookie == null)
            {
                cookie = new HttpCookie(m_AdminShowType, argument.ToString());
                HdnKeyword.Value = argument.ToString();
            }
            else
            {
                cookie.Value = argument.ToString();
                if (cookie.Value == "0")
                {
                    HdnKeyword.Value = argument.ToString();
                }
                else
                {
                    HdnKeyword.Value = TxtKeyword.Text;
                    HdnProductType.Value = argument.ToString();
                }
            }
            // Sent back whether it is new or reused, so the next first-request visit restores this
            // tab. No expiry is set, so the browser keeps it only for the session.
            Response.Cookies.Add(cookie);
            // Returning to the first page keeps a shorter filtered list from landing on a page
            // index past its end.
            GdvProductList.PageIndex = 0;
            GdvProductList.DataBind();
        }

        #endregion

        /// <summary>
        /// Sets IsView, IsManage and IsCheck, then disables the toolbar buttons for rights the
        /// admin lacks. Super admins get all three rights and no button is disabled. It is called
        /// only on the first request, and the flags then persist through ViewState.
        /// </summary>
        private void CheckPermissions()
        {
            #region 合法性检查
            if (PEContext.Current.Admin.IsSuperAdmin)
            {
                IsManage = true;
                IsView = true;
                IsCheck = true;
                return;
            }

            // Node id lists the admin's roles hold for browse, manage and check. They are kept in
            // fields for the row-level checks that run during the same request.
            m_arrNodeIdShow = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.商品管理可浏览商品管理);
            m_arrNodeIdManage = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.商品管理可管理商品管理);
            m_arrNodeIdCheck = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.商品管理可审核商品管理);
            //节点是否合法
            if (m_NodeId > 0)
            {
                // The id list given to FoundCharInArr holds the node itself plus its ParentPath
                // when it has a parent. For example, node 12 with ParentPath "3" yields "12,3".
                string nodeIdList = m_NodeId.ToString();
                NodeInfo node = Nodes.GetCacheNodeById(m_NodeId);
                if (node.IsNull)
                {
                    WriteErrMsg("当前栏目不存在，可能被删除了请返回！");
                }
                if (node.ParentId > 0)
                {
                    nodeIdList = nodeIdList + "," + node.ParentPath;
                }
                IsView = StringHelper.FoundCharInArr(m_arrNodeIdShow, nodeIdList);
                IsManage = StringHelper.FoundCharInArr(m_arrNodeIdManage, nodeIdList);
                IsCheck = StringHelper.FoundCharInArr(m_arrNodeIdCheck, nodeIdList);
            }
            else
            {
                // With no node selected, the three rights come from AccessCheckNodePermission with
                // node id -1 rather than from the role lists.
                IsView = RolePermissions.AccessCheckNodePermission(OperateCode.商品管理可浏览商品管理, -1);
                IsManage = RolePermissions.AccessCheckNodePermission(OperateCode.商品管理可管理商品管理, -1);
                IsCheck = RolePermissions.AccessCheckNodePermission(OperateCode.商品管理可审核商品管理, -1);
            }
            #endregion

            #region 各按钮权限初始化
            // Without the manage right, deleting, batch move and set, every export button and the
            // add-to-special and add-to-node buttons are disabled.
            if (!IsManage)
            {
                BtnDelete.Enabled = false;
                BtnBatchMove.Enabled = false;
                BtnBatchSet.Enabled = false;
                BtnExportExcel.Enabled = false;
                BtnExportCSV.Enabled = false;
                BtnAddToSpecial.Enabled = false;
                BtnAddToNode.Enabled = false;
                BtnExportPaipai.Enabled = false;
                BtnExportTaobao.Enabled = false;
                BtnExportYoua.Enabled = false;
            }

            // Without the check right, all eight sale, hot, best and new toggle buttons are
            // disabled.
            if (!IsCheck)
            {
                BtnStopSale.Enabled = false;
                BtnStopHot.Enabled = false;
                BtnStopBest.Enabled = false;
                BtnStopNew.Enabled = false;
                BtnStartSale.Enabled = false;
                BtnSetHot.Enabled = false;
                BtnSetBest.Enabled = false;
                BtnSetNew.Enabled = false;
            }

            //搜索按钮
            if (!IsView)
            {
                // Without the browse right, only the search button is turned off. The lists
                // themselves stay visible.
                BtnSearch.Enabled = false;
            }

            #endregion
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        protected void GdvProductList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Shop settings are read here for the thumbnail options used at the end of the row.
            ShopConfig m_ShopConfig = SiteConfig.ShopConfig;
            // Header, footer and pager rows are left as the template renders them.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var btnUpdate = (LinkMenuItem)e.Row.FindControl("ProductModify");
                var btnDelete = (ButtonMenuItem)e.Row.FindControl("ProductDelete");
                var info = (ProductDetailInfo)e.Row.DataItem;
                var lblProducttype = e.Row.FindControl("LblProductType") as Label;
                var lblProductattribute = e.Row.FindControl("LblProductAttribute") as Label;
                var lnkProductName = e.Row.FindControl("LnkProductName") as HyperLink;
                var lnkNode = e.Row.FindControl("LnkNodeName") as ExtendedHyperLink;
                var btnupdate = (LinkMenuItem)e.Row.FindControl("ProductModify");
                // Edit link under the manage directory. For example, NodeId 5, GeneralId 100,
                // ModelId 2 and LinkType 0 give
                // /Shop/Product.aspx?Action=Modify&NodeID=5&GeneralID=100&ModelID=2&LinkType=0
                // after BasePath and ManageDir.
                btnupdate.NavigateUrl = BasePath +
                                        SiteConfig.SiteOption.ManageDir +
                                        string.Format(
                                        "/Shop/Product.aspx?Action=Modify&NodeID={0}&GeneralID={1}&ModelID={2}&LinkType={3}",
                                        info.NodeId,info.GeneralId, info.ModelId, info.LinkType);
                // Builds the multi-line price tooltip: the market price and current retail price
                // first, both with two decimals, then a member line and an agent line.
                string priceMarket = "市场参考价：";
                priceMarket = priceMarket + info.PriceMarket.ToString("0.00");
                priceMarket = priceMarket + "\n" + "当前零售价：";
                priceMarket = priceMarket + info.PriceInfo.Price.ToString("0.00");
                // The member price is compared as two-decimal text. "-1.00" shows the per-group
                // price note, "0.00" the group discount note, and any other value the single
                // member price, so 88.5 shows as 88.50. Values that round to these strings, such
                // as -0.999 or 0.004, take the matching special case.
                switch (info.PriceInfo.PriceMember.ToString("0.00"))
                {
                    case "-1.00":
                        {
                            priceMarket += "\n会员价：详细设置每个会员组的价格";
                            break;
                        }
                    case "0.00":
                        {
                            priceMarket += "\n会员价：使用会员组中设定的折扣比率";
                            break;
                        }
                    default:
                        {
                            priceMarket = priceMarket + "\n" + "统一会员价格：";
                            priceMarket = priceMarket + info.PriceInfo.PriceMember.ToString("0.00");
                            break;
                        }
                }
                // Same rule for the agent price: "-1.00" shows the per-group note, "0.00" the
                // discount note, and anything else the single agent price.
                switch (info.PriceInfo.PriceAgent.ToString("0.00"))
                {
                    case "-1.00":
                        {
                            priceMarket += "\n代理价：详细设置每个代理商组的价格";
                            break;
                        }
                    case "0.00":
                        {
                            priceMarket += "\n代理价：使用代理商组中设定的折扣比率";
                            break;
                        }
                    default:
                        {
                            priceMarket = priceMarket + "\n" + "统一代理商价格：";
                            priceMarket = priceMarket + info.PriceInfo.PriceAgent.ToString("0.00");
                            break;
                        }
                }

                var image = (LinkImage)e.Row.FindControl("LinkImageModel");
                // The icon comes from the cached model of the product. An empty ItemIcon falls
                // back to Product.gif.
                string strImageUrl = ModelManager.GetCacheModelById(info.ModelId).ItemIcon;
                if (string.IsNullOrEmpty(strImageUrl))
                {
                    strImageUrl = "Product.gif";
                }

                image.Icon = strImageUrl;
                // The link marker on the icon shows only when LinkType is non-zero.
                image.IsShowLink = (info.LinkType == 0) ? false : true;
                //市场参考价tooltip
                e.Row.Cells[6].Text = info.PriceInfo.Price.ToString("0.00");
                e.Row.Cells[6].ToolTip = priceMarket;

                // Only the two product types shown set a label. Any other type leaves the label as
                // the template rendered it.
                switch (info.ProductType)
                {
                    case ProductType.正常:
                        lblProducttype.Text = "正常";
                        break;
                    case ProductType.特价:
                        lblProducttype.Text = "特价";
                        break;
                }

                // Each missing flag is replaced by padding so the flags stay aligned: three
                // non-breaking spaces for best, hot and new, and two for the image flag. For
                // example, a hot product with no thumbnail renders padding, a red 热, padding,
                // padding.
                string status = "";
                if (info.IsBest)
                {
                    status = status + "<font color=blue>精</font> ";
                }
                else
                {
                    status = status + "&nbsp;&nbsp;&nbsp;";
                }
                if (info.IsHot)
                {
                    status = status + "<font color=red>热</font> ";
                }
                else
                {
                    status = status + "&nbsp;&nbsp;&nbsp;";
                }
                if (info.IsNew)
                {
                    status = status + "<font color=green>新</font> ";
                }
                else
                {
                    status = status + "&nbsp;&nbsp;&nbsp;";
                }
                if (!string.IsNullOrEmpty(info.ProductThumb))
                {
                    status = status + "<font color=blue>图</font>";
                }
                else
                {
                    status = status + "&nbsp;&nbsp;";
                }
                lblProductattribute.Text = status;

                // The bracketed node link appears only for products outside the selected node.
                // With no node selected (m_NodeId 0), every product whose node id differs from 0
                // gets it, linking to the list filtered to its node.
                if (m_NodeId != info.NodeId)
                {
                    lnkNode.BeginTag = "<strong>[";
                    lnkNode.Text = info.NodeName;
                    lnkNode.EndTag = "]</strong>";
                    lnkNode.NavigateUrl = "ProductManage.aspx?NodeID=" + info.NodeId + "&NodeName=" + info.NodeName;
                }

                lnkProductName.Text = info.ProductName;
                // The name opens ProductView.aspx for the product's general id. The full name also
                // goes into the tooltip, since the text may be shortened below.
                lnkProductName.NavigateUrl = "ProductView.aspx?GeneralID=" + info.GeneralId;
                lnkProductName.ToolTip = info.ProductName;

                var btnBmSale = (ButtonMenuItem)e.Row.FindControl("BMSale");
                var btnBmSetHot = (ButtonMenuItem)e.Row.FindControl("BMSetHot");
                var btnBmSetBest = (ButtonMenuItem)e.Row.FindControl("BMSetTop");
                var btnBmSetNew = (ButtonMenuItem)e.Row.FindControl("BMSetNew");

                // Each menu item offers the opposite of the current state. For example, a product
                // on sale gets "停止销售" with command BtnStopSale. The command names match the cases
                // in ExecuteCommand.
                btnBmSale.Text = info.EnableSale ? "停止销售" : "开始销售";
                btnBmSetHot.Text = info.IsHot ? "取消热卖" : "设为热卖";
                btnBmSetBest.Text = info.IsBest ? "取消精品" : "设为精品";
                btnBmSetNew.Text = info.IsNew ? "取消新品" : "设为新品";

                btnBmSale.CommandName = info.EnableSale ? "BtnStopSale" : "BtnStartSale";
                btnBmSetHot.CommandName = info.IsHot ? "BtnStopHot" : "BtnSetHot";
                btnBmSetBest.CommandName = info.IsBest ? "BtnStopBest" : "BtnSetBest";
                btnBmSetNew.CommandName = info.IsNew ? "BtnStopNew" : "BtnSetNew";

                // Super admins keep every row action. With a node selected, the page-level flags
                // decide every row. If browsing is not allowed, the name link is disabled and
                // shows "[node]name" cut to 40 characters with "...".
                if (!PEContext.Current.Admin.IsSuperAdmin)
                {
                    if (m_NodeId > 0)
                    {
                        btnDelete.Enabled = IsManage;
                        btnUpdate.Enabled = IsManage;
                        btnBmSale.Enabled = IsCheck;
                        btnBmSetHot.Enabled = IsCheck;
                        btnBmSetBest.Enabled = IsCheck;
                        btnBmSetNew.Enabled = IsCheck;
                        if (!IsView)
                        {
                            lnkProductName.Enabled = IsView;
                            lnkProductName.Text = StringHelper.SubString("[" + info.NodeName + "]" + info.ProductName, 40, "...");
                        }
                    }
                    else
                    {
                        //查看该管理员是否有权查看该商品.
                        string nodeId = info.NodeId.ToString();
                        var node = Nodes.GetCacheNodeById(info.NodeId);
                        if (node.ParentId > 0)
                        {
                            nodeId = nodeId + "," + node.ParentPath;
                        }
                        //是否可以查看该分类
                        if (!(StringHelper.FoundCharInArr(nodeId, m_arrNodeIdShow)))
                        {
                            //商品标题,
                            lnkProductName.Enabled = false;
                            lnkProductName.Text = StringHelper.SubString("[" + info.NodeName + "]" + info.ProductName, 40, "...");
                        }
                        //是否可以管理该分类
                        if (!(StringHelper.FoundCharInArr(nodeId, m_arrNodeIdManage)))
                        {
                            // Without the manage right on that node, both delete and edit are
                            // disabled for this row.
                            btnDelete.Enabled = false;
                            btnUpdate.Enabled = false;
                        }
                        if (!(StringHelper.FoundCharInArr(nodeId, m_arrNodeIdCheck)))
                        {
                            // Without the check right on that node, all four state toggles in this
                            // row's menu are disabled.
                            btnBmSale.Enabled = false;
                            btnBmSetHot.Enabled = false;
                            btnBmSetBest.Enabled = false;
                            btnBmSetNew.Enabled = false;
                        }
                    }
                }
                //商品图片缩略图
                var extendedImage = (ExtendedImage)e.Row.FindControl("extendedImage");
                // Thumbnails render only when the shop setting enables them. A product without a
                // thumbnail shows nopic.gif from the upload directory, resolved under the site's
                // virtual path.
                if (m_ShopConfig.IsProductListThumb)
                {
                    if (string.IsNullOrEmpty(info.ProductThumb))
                    {
                        extendedImage.Src =
                                Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), "nopic.gif");
                    }
                    else
                    {
                        extendedImage.Src =
                            Utility.ConvertAbsolutePath(SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir), info.ProductThumb);
                    }
                    // Height takes precedence over width, and only one is set. For example, height
                    // 60 and width 80 sets only the height, so the image keeps its proportions.
                    if (m_ShopConfig.ProductListThumbsHeight != 0)
                    {
                        extendedImage.ImageHeight = m_ShopConfig.ProductListThumbsHeight;
                    }
                    else if (m_ShopConfig.ProductListThumbsWidth != 0)
                    {
                        extendedImage.ImageWidth = m_ShopConfig.ProductListThumbsWidth;
                    }
                }
            }

        }
        /// <summary>
        /// gridview绑定完后事件
        /// </summary>
        protected void GdvProductList_DataBound(object sender, EventArgs e)
        {
            // Column 1 holds the thumbnails and is shown or hidden from the shop setting. When the
            // result is empty, its visibility stays as it was.
            if (GdvProductList.Rows.Count > 0)
            {
                if (SiteConfig.ShopConfig.IsProductListThumb)
                {
                    GdvProductList.Columns[1].Visible = true;
                }
                else
                {
                    GdvProductList.Columns[1].Visible = false;
                }
            }
        }
        /// <summary>
        /// gridview 行命令事件
        /// </summary>
        protected void GdvProductList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Per-row delete. The clicked menu item's row index selects its data keys, so
            // GeneralId, ProductId, TableName and ProductName must all be grid data keys.
            if (e.CommandName == "DeleteProduct")
            {
                var row = ((ButtonMenuItem)e.CommandSource).NamingContainer as GridViewRow;
                int intGeneralId = DataConverter.CLng(GdvProductList.DataKeys[row.RowIndex].Values["GeneralId"]);
                int intProductId = DataConverter.CLng(GdvProductList.DataKeys[row.RowIndex].Values["ProductId"]);
                string strTableName = GdvProductList.DataKeys[row.RowIndex].Values["TableName"].ToString().Trim();
                string strProductName = GdvProductList.DataKeys[row.RowIndex].Values["ProductName"].ToString();

                // A product that already appears in order items is refused and nothing is changed.
                if (OrderItem.ExistsProduct(strTableName, intProductId))
                {
                    WriteErrMsg("<li>商品“" + strProductName + "”已有订单，不能删除！</li>");
                    return;
                }

                // Deletion sets the content status to -3, and the page reports a successful update
                // as a deletion.
                if (ContentManage.UpdateStatus(intGeneralId, -3))
                {
                    //更新服务器缓存
                    SiteCache.Remove("CK_Page_Category_" + m_NodeId);

                    WriteSuccessMsg("<li>删除成功！</li>", "ProductManage.aspx?NodeID=" + m_NodeId);
                }
                else
                {
                    WriteErrMsg("<li>删除失败！</li>");
                }
            }
        }
        /// <summary>
        /// 执行命令
        /// </summary>
        protected void ExecuteSingleCommand(object sender, CommandEventArgs e)
        {
            // Single-row entry point. The command argument is passed on as the id list, so it must
            // hold general ids in the same form SelectList produces.
            ExecuteCommand(e.CommandName, e.CommandArgument.ToString());
        }

        /// <summary>
        /// 批量执行命令
        /// </summary>
        protected void ExecuteCommand(object sender, EventArgs e)
        {
            // Batch entry point for the toolbar buttons. The button's CommandName selects the
            // action, and the checked rows' general ids come from SelectList.
            Button btn = sender as Button;
            StringBuilder generalIDList = GdvProductList.SelectList;
            
            // An empty selection stops here with a message, except for batch set and batch move,
            // which open their pages with an empty list.
            if ((generalIDList.Length == 0) && btn.CommandName!="BtnBatchSet" && btn.CommandName!="BtnBatchMove")
            {
                WriteErrMsg("<li>对不起，您没有选择任何商品！</li>", "");
                return;
            }
            ExecuteCommand(btn.CommandName, generalIDList.ToString());
        }

        /// <summary>
        /// Dispatches by command name. The eight toggles first turn general ids into product ids
        /// and report success through blnResult. Delete goes to BatchDelete, which reads the
        /// checkboxes itself. The four redirect commands carry the general id list in the query
        /// string.
        /// </summary>
        private void ExecuteCommand(string commandName, string generalIdList)
        {
            bool blnResult = false;

            switch (commandName)
            {
                case "BtnDelete":
                    BatchDelete();
                    break;
                //开始出售
                case "BtnStartSale":
                    // SetSale, SetHot, SetBest and SetNew get the item ids from
                    // GetTrueProductIdList, not the general ids the grid holds.
                    blnResult = Product.SetSale(GetTrueProductIdList(generalIdList), true);
                    break;
                //停止出售
                case "BtnStopSale":
                    blnResult = Product.SetSale(GetTrueProductIdList(generalIdList), false);
                    break;
                case "BtnStopHot":
                    blnResult = Product.SetHot(GetTrueProductIdList(generalIdList), false);
                    break;
                case "BtnSetHot":
                    blnResult = Product.SetHot(GetTrueProductIdList(generalIdList), true);
                    break;
                case "BtnStopBest":
                    blnResult = Product.SetBest(GetTrueProductIdList(generalIdList), false);
                    break;
                case "BtnSetBest":
                    blnResult = Product.SetBest(GetTrueProductIdList(generalIdList), true);
                    break;
                case "BtnStopNew":
                    blnResult = Product.SetNew(GetTrueProductIdList(generalIdList), false);
                    break;
                case "BtnSetNew":
                    blnResult = Product.SetNew(GetTrueProductIdList(generalIdList), true);
                    break;
                case "BtnBatchSet":
                    ResponseRedirect("ProductBatchSet.aspx?GeneralIdList=" + generalIdList);
                    break;
                case "BtnBatchMove":
                    ResponseRedirect("ProductBatchMove.aspx?GeneralIdList=" + generalIdList);
                    break;
                case "BtnAddToSpecial":
                    ResponseRedirect("AddProductToSpecial.aspx?Action=Shop&ID=" + generalIdList);
                    break;
                case "BtnAddToNode":
                    ResponseRedirect("AddProductToNode.aspx?ID=" + generalIdList);
                    break;
            }
            // Only the toggle cases can set blnResult. After a successful toggle the node's cached
            // category page is dropped so the front end shows the new state.
            if (blnResult)
            {
                //更新服务器缓存
                SiteCache.Remove("CK_Page_Category_" + m_NodeId);

                WriteSuccessMsg("<li>操作成功！</li>", "ProductManage.aspx");
            }
            else
            {
                WriteErrMsg("操作失败", "ProductManage.aspx");
            }
        }
        /// <summary>
        /// 调用products表示层控件获取单个内容页面的链接地址
        /// </summary>
        /// <returns>地址</returns>
        protected string GetProcutContentPageLink(string generalId)
        {
            // One label instance serves every call in the request, for example one per bound row.
            if (m_InsideStaticLabel == null)
            {
                m_InsideStaticLabel = new InsideStaticLabel();
            }
            return m_InsideStaticLabel.GetInfoPath(generalId);
        }

        /// <summary>
        /// Turns comma-separated general ids into the ItemId of each content record, skipping
        /// records that are null. For example, "10,11,99" where 99 has no record yields the item
        /// ids of 10 and 11 joined by a comma.
        /// </summary>
        private string GetTrueProductIdList(string idlist)
        {
            //获取商品编号列表
            var sbtrue = new StringBuilder();
            var str = idlist.Split(new[] { ',' });
            foreach (string s in str)
            {
                CommonModelInfo info = ContentManage.GetCommonModelInfoById(DataConverter.CLng(s));
                if (!info.IsNull)
                {
                    sbtrue.Append(info.ItemId).Append(",");
                }
            }
            // Strips the trailing comma. When no id resolves, the result is an empty string.
            return sbtrue.ToString().TrimEnd(',');
        }

        /// <summary>
        /// 批量删除商品
        /// </summary>
        private void BatchDelete()
        {
            //不能删除的有订单的商品ID列表
            var sbNoDelete = new StringBuilder();
            //成功删除的ID列表
            var okMessage = new StringBuilder();
            //删除失败的ID列表
            var errMessage = new StringBuilder();
            //是否删除成功
            bool blnResult = false;

            // Reads the checkbox in cell 0 of each row, not SelectList, so only rows on the page
            // being shown are considered. A row whose first control there is not a CheckBox is
            // skipped.
            foreach (GridViewRow row in GdvProductList.Rows)
            {
                var checkBox = row.Cells[0].Controls[0] as CheckBox;
                if (checkBox != null && checkBox.Checked)
                {
                    IOrderedDictionary keyValues = GdvProductList.DataKeys[row.RowIndex].Values;
                    int intGeneralId = DataConverter.CLng(keyValues["GeneralId"]);
                    int intProductId = DataConverter.CLng(keyValues["ProductId"]);
                    string strTableName = keyValues["TableName"].ToString().Trim();
                    string strProductName = keyValues["ProductName"].ToString();

                    // Each checked product falls into one of three lists: blocked because it has
                    // orders, deleted by setting status -3, or failed.
                    if (OrderItem.ExistsProduct(strTableName, intProductId))
                    {
                        sbNoDelete.Append("<li>");
                        StringHelper.AppendString(sbNoDelete, strProductName + "</li>");
                    }
                    else
                    {
                        if (ContentManage.UpdateStatus(intGeneralId, -3))
                        {
                            okMessage.Append("<li>");
                            StringHelper.AppendString(okMessage, strProductName + "</li>");
                        }
                        else
                        {
                            errMessage.Append("<li>");
                            StringHelper.AppendString(errMessage, strProductName + "</li>");
                        }
                    }
                }
            }
            {
                string info = string.Empty;
                // A success page is shown when at least one product was deleted, even if others
                // failed or were blocked. Otherwise the error page lists them. For example, two
                // deleted and one with orders shows a success page listing both groups. With
                // nothing checked, the error page gets an empty message.
                if (okMessage.Length > 0)
                {
                    info = info + "<li>下列商品成功删除：</li><br/>" + okMessage + "<p />";
                    blnResult = true;
                }
                if (errMessage.Length > 0)
                {
                    info = info + "<li>下列商品删除失败：</li><br/>" + errMessage + "<p />";
                }
                if (sbNoDelete.Length > 0)
                {
                    info = info + "<li>下列商品已有订单，不能删除：</li><br/>" + sbNoDelete;
                }

                if (blnResult)
                {
                    WriteSuccessMsg(info, "ProductManage.aspx");
                }
                else
                {
                    WriteErrMsg(info, "ProductManage.aspx");
                }
            }
        }

        /// <summary>
        /// 更改最近添加时间
        /// </summary>
        protected void DropSelectedIndex_Changed(object sender, EventArgs e)
        {
            // Stores the "recently added" filter and returns to page 0 without calling DataBind
            // here.
            HdnListType.Value = DropRescentQuery.SelectedValue;
            GdvProductList.PageIndex = 0;
        }
        /// <summary>
        /// 按模型查询
        /// </summary>
        protected void DrModelQuery_Changed(object sender, EventArgs e)
        {
            // Stores the chosen model id as a filter and returns to the first page.
            HdnModelID.Value = DrModelQuery.SelectedValue;
            GdvProductList.PageIndex = 0;
        }
        /// <summary>
        /// 改变销售状态
        /// </summary>
        protected void dropSaleState_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sale state goes into HdnProductStatus here, while BtnSearch_Click copies the
            // same dropdown into HdnProductType.
            HdnProductStatus.Value = dropSaleState.SelectedValue;
            GdvProductList.PageIndex = 0;
        }
        /// <summary>
        /// 搜索商品
        /// </summary>
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            // Copies the search field, the sale state and the trimmed keyword into the hidden
            // fields, then rebinds from page 0. Afterwards only the All tab is marked.
            HdnSearch.Value = DropSearchField.SelectedValue;
            HdnProductType.Value = dropSaleState.SelectedValue;
            HdnKeyword.Value = TxtKeyword.Text.Trim();
            GdvProductList.PageIndex = 0;
            GdvProductList.DataBind();

            //将已选中的置为选中状态
            LitAll.Text = "";
            LitUpToSnuff.Text = "";
            LitSpecialPrice.Text = "";
            LitWholesale.Text = "";
            LitHotSale.Text = "";
            LitNew.Text = "";
            LitBest.Text = "";
            LitSalesPromotion.Text = "";

            const string literalSelected = "id=\"current\"";

            LitAll.Text = literalSelected;

            var cookie = Request.Cookies[m_AdminShowType];
            if (cookie == null)
            {
                cookie = new HttpCookie(m_AdminShowType, "1");
            }
            else
            {
                cookie.Value = "1";
            }
        }
        /// <summary>
        /// 导出商品的Excel信息
        /// </summary>
        protected void BtnExportExcel_Click(object sender, EventArgs e)
        {
            // Runs only when the grid shows at least one row. The query is rebuilt from the hidden
            // fields, so the export follows the filters in effect rather than the visible page.
            if (GdvProductList.Rows.Count > 0)
            {
                var dt = Product.GetProductsList(0, 0, HdnSearch.Value, HdnKeyword.Value,
                    m_NodeId, DataConverter.CLng(HdnModelID.Value), DataConverter.CLng(HdnListType.Value),
                    DataConverter.CLng(HdnStatus.Value), DataConverter.CLng(HdnProductType.Value),
                    DataConverter.CLng(HdnProductStatus.Value));
                var sb = new StringBuilder();
                Response.Clear();
                // Served as an .xls attachment in GB2312 text. The body is an HTML table, and
                // spreadsheet programs open it as a sheet.
                Response.AppendHeader("content-disposition", "attachment;filename=ProductList.xls");
                Response.ContentEncoding = Encoding.GetEncoding("GB2312");
                Response.ContentType = "application/vnd.xls";

                sb.Append("<table border='1' cellspacing='1' style='border-collapse: collapse;table-layout:fixed' id='AutoNumber1' height='32'>");
                sb.Append("<tr>");

                // Header row. Each NewCell call appends its arguments as cells in order, so the
                // seven calls in each data row must keep their values in this column order.
                NewCell(sb, "商品ID", "商品编号", "所在栏目", "商品名称", "销售中",
                    "单位", "服务期限", "市场参考价", "当前零售价", "商品库存", "库存报警下限",
                    "厂商", "商标", "条形码", "订购数量", "购买次数", "商品性质", "商品推荐等级",
                    "允许批发", "促销赠送", "赠品编号", "赠送点券", "购物积分", "返还的现金券", "折扣率",
                    "是否包括税率", "税率", "商品重量", "限购数量", "能否销售", "是否允许单独销售", "是否最新",
                    "是否热卖", "是否精品", "更新日期");
                sb.Append("</tr>");
                foreach (var info in dt)
                {
                    sb.Append("<tr>");
                    // Free-text fields are HTML-encoded before going into the table, because
                    // NewCell appends values without encoding.
                    NewCell(sb, info.ProductId.ToString(), '\u001E' + DataSecurity.HtmlEncode(info.ProductNum), DataSecurity.HtmlEncode(info.NodeName), DataSecurity.HtmlEncode(info.ProductName),
                        BooleanConvert(info.EnableSale)
                            );
                    // The service term is followed by its unit text. Weight uses format "0.00Kg",
                    // so 1.5 becomes "1.50Kg".
                    NewCell(sb, info.Unit, info.ServiceTerm.ToString() + BasePage.EnumToHtml(info.ServiceTermUnit),
                            info.PriceMarket.ToString("0.00"), info.PriceInfo.Price.ToString("0.00"), info.Stocks.ToString());
                    NewCell(sb, info.AlarmNum.ToString(), DataSecurity.HtmlEncode(info.ProducerName), DataSecurity.HtmlEncode(info.TrademarkName), DataSecurity.HtmlEncode(info.BarCode),
                        info.OrderNum.ToString());
                    NewCell(sb, info.BuyTimes.ToString(), GetProductCharacter(info.ProductCharacter), GetStars(info.Stars), BooleanConvert(info.EnableWholesale),
                        info.PresentNumber.ToString());
                    // The present number comes from GetPresentNum, which looks up the present by
                    // id. Discount is followed by "%", so 95 gives "95%".
                    NewCell(sb, GetPresentNum(info.PresentId), info.PresentPoint.ToString(), info.PresentExp.ToString(), info.PresentMoney.ToString("0.00"),
                        info.Discount.ToString() + "%");
                    NewCell(sb, BasePage.EnumToHtml(info.IncludeTax), info.TaxRate.ToString() + "%", info.Weight.ToString("0.00Kg"), info.LimitNum.ToString(), BooleanConvert(info.EnableSale));
                    NewCell(sb, BooleanConvert(info.EnableSingleSell), BooleanConvert(info.IsNew), BooleanConvert(info.IsHot), BooleanConvert(info.IsBest), info.UpdateTime.Value.ToShortDateString()
                        );
                    sb.Append("</tr>");
                }
                Response.Write(sb.ToString());
                // Ending the response keeps the page's own markup out of the downloaded file.
                Response.End();
            }

        }
        /// <summary>
        /// 导出商品的CSV信息
        /// </summary>
        protected void BtnExportCSV_Click(object sender, EventArgs e)
        {
            // Writes the same columns and filters as the spreadsheet export, one line per product
            // separated by "\n". Unlike that export, it runs even when the grid is empty.
            StringBuilder sb = new StringBuilder();


            sb.Append("商品ID,商品编号,所在栏目,商品名称,销售中,单位,服务期限,市场参考价,当前零售价,商品库存,库存报警下限,厂商,商标,条形码,订购数量,购买次数,商品性质,商品推荐等级,允许批发,促销赠送,赠品编号,赠送点券,购物积分,返还的现金券,折扣率,是否包括税率,税率,商品重量,限购数量,能否销售,是否允许单独销售,是否最新,是否热卖,是否精品,更新日期");
            var dt = Product.GetProductsList(0, 0, HdnSearch.Value, HdnKeyword.Value,
                   m_NodeId, DataConverter.CLng(HdnModelID.Value), DataConverter.CLng(HdnListType.Value),
                   DataConverter.CLng(HdnStatus.Value), DataConverter.CLng(HdnProductType.Value),
                   DataConverter.CLng(HdnProductStatus.Value));

            foreach (var info in dt)
            {
                sb.Append("\n");
                sb.Append(info.ProductId + ",");
                // Free-text fields pass through CsvQuote, so commas or quotes inside them stay
                // within one field.
                sb.Append(CsvQuote('\u001E' + info.ProductNum) + ",");
                sb.Append(CsvQuote(info.NodeName) + ",");
                sb.Append(CsvQuote(info.ProductName) + ",");
                sb.Append(BooleanConvert(info.EnableSale) + ",");
                sb.Append(CsvQuote(info.Unit) + ",");
                sb.Append(info.ServiceTerm.ToString() + BasePage.EnumToHtml(info.ServiceTermUnit) + ",");
                sb.Append(info.PriceMarket.ToString("0.00") + ",");
                sb.Append(info.PriceInfo.Price.ToString("0.00") + ",");
                sb.Append(info.Stocks.ToString() + ",");
                sb.Append(info.AlarmNum.ToString() + ",");
                sb.Append(CsvQuote(info.ProducerName) + ",");
                sb.Append(CsvQuote(info.TrademarkName) + ",");
                sb.Append(CsvQuote(info.BarCode) + ",");
                sb.Append(info.OrderNum.ToString() + ",");
                sb.Append(info.BuyTimes.ToString() + ",");
                sb.Append(GetProductCharacter(info.ProductCharacter) + ",");
                sb.Append(GetStars(info.Stars) + ",");
                sb.Append(BooleanConvert(info.EnableWholesale) + ",");
                sb.Append(info.PresentNumber.ToString() + ",");
                // GetPresentNum already HTML-encodes the present number, and it is then
                // CSV-quoted.
                sb.Append(CsvQuote('\u001E' + GetPresentNum(info.PresentId)) + ",");
                sb.Append(info.PresentPoint.ToString() + ",");
                sb.Append(info.PresentExp.ToString() + ",");
                sb.Append(info.PresentMoney.ToString("0.00") + ",");
                // Discount and tax rate get a trailing "%". For example, 95 becomes "95%".
                sb.Append(info.Discount.ToString() + "%,");
                sb.Append(BasePage.EnumToHtml(info.IncludeTax) + ",");
                sb.Append(info.TaxRate.ToString() + "%,");
                sb.Append(info.Weight.ToString("0.00Kg") + ",");
                sb.Append(info.LimitNum.ToString() + ",");
                sb.Append(BooleanConvert(info.EnableSale) + ",");
                sb.Append(BooleanConvert(info.EnableSingleSell) + ",");
                sb.Append(BooleanConvert(info.IsNew) + ",");
                sb.Append(BooleanConvert(info.IsHot) + ",");
                sb.Append(BooleanConvert(info.IsBest) + ",");
                sb.Append(info.UpdateTime.Value.ToShortDateString());
            }

            Response.Clear();
            Response.Buffer = true;
            // Uses the server's default ANSI code page for the response text.
            Response.ContentEncoding = Encoding.Default;
            Response.ContentType = "text/csv; charset-UTF-8;";

            var contentDisposition = string.Format("attachment;filename={0}", "Product.csv");
            Response.AppendHeader("Content-disposition", contentDisposition);
            Response.Write(sb.ToString());
            Response.End();
        }

        private string GetPresentNum(int presentId)
        {
            // Looks up the present by id and returns its number HTML-encoded.
            PresentInfo present = Bll.Shop.Present.GetPresentById(presentId);
            return DataSecurity.HtmlEncode(present.PresentNum);
        }
        private string GetStars(int count)
        {
            // One star per count, so 3 gives "★★★" and 0 gives an empty string. A negative count
            // makes the string constructor throw ArgumentOutOfRangeException.
            return new string('★', count);
        }
        private static string CsvQuote(string value)
        {
            // A null value becomes an empty, unquoted field.
            if (value == null)
            {
                return string.Empty;
            }
            // Wraps the value in quotes and doubles any quote inside it. For example, 12" Pipe
            // becomes "12"" Pipe".
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
        private string BooleanConvert(bool value)
        {
            // Yes/no text for the export columns.
            return value ? "是" : "否";
        }
        private string GetProductCharacter(ProductCharacter pc)
        {
            // Lists every character flag present on the product, each followed by a space except
            // the last one checked. For example, Card plus Matter gives "点卡 实物 ".
            string retStr = string.Empty;

            if (Product.CharacterIsExists(ProductCharacter.Card, pc))
            {
                retStr += "点卡 ";
            }
            if (Product.CharacterIsExists(ProductCharacter.Software, pc))
            {
                retStr += "软件 ";
            }
            if (Product.CharacterIsExists(ProductCharacter.Matter, pc))
            {
                retStr += "实物 ";
            }
            if (Product.CharacterIsExists(ProductCharacter.Service, pc))
            {
                retStr += "服务";
            }
            return retStr;
        }
        private void NewCell(StringBuilder sb, params string[] values)
        {
            // Each value becomes a centered bold cell and is appended as given, so callers must
            // encode any text that may contain markup.
            foreach (string value in values)
            {
                sb.Append("<td align='center'><b>").Append(value).Append("</b></td>");
            }
        }
        #region  淘宝导出
        /// <summary>
        /// 淘宝数据导出
        /// </summary>
        protected void BtnExportTaobao_Click(object sender, EventArgs e)
        {
            // Builds a tab-separated file: a header row and one line per product under the same
            // filters. From the product it takes the name, the price with six decimals, the stock,
            // the update time and the cleaned description. Province and city come from the shop
            // settings with their last character removed, one column holds the current time, and
            // every other column is a fixed value.
            StringBuilder sb = new StringBuilder();


            sb.Append("宝贝名称\t宝贝类目\t店铺类目\t新旧程度\t省\t城市\t出售方式\t宝贝价格\t加价幅度\t宝贝数量\t有效期\t运费承担\t平邮\tEMS\t快递\t付款方式\t支付宝\t发票\t保修\t自动重发\t放入仓库\t橱窗推荐\t发布时间\t心情故事\t宝贝描述\t宝贝图片\t宝贝属性\t团购价\t最小团购件数\t邮费模版ID\t会员打折\t修改时间\t上传状态\t图片状态\t返点比例\t新图片\t销售属性组合\t用户输入ID串\t用户输入名-值对\t商家编码");
            var dt = Product.GetProductsList(0, 0, HdnSearch.Value, HdnKeyword.Value,
                   m_NodeId, DataConverter.CLng(HdnModelID.Value), DataConverter.CLng(HdnListType.Value),
                   DataConverter.CLng(HdnStatus.Value), DataConverter.CLng(HdnProductType.Value),
                   DataConverter.CLng(HdnProductStatus.Value));
            ShopConfig m_ShopConfig = SiteConfig.ShopConfig;
            foreach (ProductDetailInfo info in dt)
            {
                sb.Append("\n");
                sb.Append("\"" + info.ProductName + "\"" + "\t");
                sb.Append("\t");
                sb.Append("\"\"\t");
                sb.Append("0\t");
                // DeleteLastChar drops the final character. For example, "ABC" becomes "AB", and
                // an empty setting becomes an empty string.
                sb.Append("\"" + DeleteLastChar(m_ShopConfig.Province) + "\"" + "\t");
                sb.Append("\"" + DeleteLastChar(m_ShopConfig.City) + "\"" + "\t");
                sb.Append("\"b\"\t");
                sb.Append(info.PriceInfo.Price.ToString("0.000000") + "\t");
                sb.Append("0.000000\t");
                sb.Append(info.Stocks.ToString() + "\t");
                sb.Append("14\t");
                sb.Append("1\t");
                sb.Append("8.000000\t");
                sb.Append("20.000000\t");
                sb.Append("12.000000\t");
                sb.Append("\t");
                sb.Append("\t");
                sb.Append("0\t");
                sb.Append("0\t");
                sb.Append("0\t");
                sb.Append("-2\t");
                sb.Append("0\t");
                sb.Append("\"" + info.UpdateTime.Value.ToString() + "\"" + "\t");
                sb.Append("\t");
                // ProductExplainConvert keeps the description on one line and doubles its quotes,
                // so it stays one quoted field.
                sb.Append("\"" + ProductExplainConvert(info.ProductExplain) + "\"" + "\t");
                sb.Append("\t");
                sb.Append("\"\"\t");
                sb.Append("\t");
                sb.Append("\t");
                sb.Append("\t");
                sb.Append("0\t");
                sb.Append("\"" + DateTime.Now.ToString() + "\"" + "\t");
                sb.Append("100\t");
                sb.Append("\t");
                sb.Append("0\t");
                sb.Append("\"\"\t");
                sb.Append("\"\"\t");
                sb.Append("\"\"\t");
                sb.Append("\"\"\t");
                sb.Append("\"\"\t");
            }
            // The text is written as UTF-16 (Encoding.Unicode) to ~/Temp/ProductCSV.csv, replacing
            // any earlier file, and that file is then streamed back.
            System.Text.Encoding coding = System.Text.Encoding.Unicode;
            StreamWriter fs = new StreamWriter(Server.MapPath("~/Temp/ProductCSV.csv"),false,coding);
            fs.Write(sb.ToString());
            fs.Flush();
            fs.Close();

            string downloadname = "ProductCSV.csv";
            string downloadpath = Server.MapPath("~/Temp/ProductCSV.csv");
            FileInfo FItem = new FileInfo(downloadpath);

            Response.Clear();
            Response.ClearContent();
            Response.ClearHeaders();
            Response.AddHeader("Content-Disposition", "attachment;filename=" + downloadname);
            // Content-Length comes from the file just written, so the browser knows the full
            // download size.
            Response.AddHeader("Content-Length", FItem.Length.ToString());
            Response.AddHeader("Content-Transfer-Encoding", "binary");
            Response.ContentType = "application/octet-stream";
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("Unicode");
            Response.WriteFile(FItem.FullName);
            Response.Flush();
            // Ending the response keeps page markup from being appended after the file bytes.
            Response.End();
        }

        private string DeleteLastChar(string str)
        {
            // A null string throws NullReferenceException when Length is read. An empty string
            // returns empty.
            int len = str.Length;
            if (len > 0)
            {
                return str.Substring(0, len-1);
            }
            return string.Empty;
        }


        private string ProductExplainConvert(string productExplain)
        {
            // Removes pre tags, doubles quotes and strips line breaks. For example, "<pre>a\r\nb
            // \"x\"</pre>" becomes "ab \"\"x\"\"".
            productExplain = productExplain.Replace("<pre>","");
            productExplain = productExplain.Replace("</pre>","");
            productExplain = productExplain.Replace("\"","\"\"");
            productExplain = productExplain.Replace("\n", "");
            productExplain = productExplain.Replace("\r", "");
            return productExplain;
        }
        #endregion
        /// <summary>
        /// 拍拍数据导出
        /// </summary>
        protected void BtnExportPaipai_Click(object sender, EventArgs e)
        {
            // Produces exactly the same file as the tab-separated export handler above.
            BtnExportTaobao_Click(sender, e);
        }
        /// <summary>
        /// 有啊数据导出
        /// </summary>
        protected void BtnExportYoua_Click(object sender, EventArgs e)
        {
            // Also reuses the tab-separated export unchanged, so all three export buttons download
            // the same file.
            BtnExportTaobao_Click(sender, e);
        }
    }
}
