/*
 * Runs the admin product list page. It works out the current admin's view and manage rights for
 * the requested node, highlights a bookmark tab and remembers that tab in a per-admin cookie. Each
 * grid row is rendered with a price tooltip, attribute marks, a thumbnail and its own edit and
 * delete rights. Filter values travel between postbacks in hidden fields: the search, dropdown and
 * bookmark handlers write them, and the export handlers read them back when calling
 * Product.GetProductsList. Single and batch actions refuse to delete products that already have
 * order items, and clear the node's page cache after a change.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data;
using System.Collections.Specialized;
using System.Xml.Xsl;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Model.Contents;


namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductManage : AdminPage
    {

        /// <summary>
        /// Comma-separated node IDs for the view operation code. For non-super admins this is
        /// filled by CheckPermissions on the first request and again on every postback, because
        /// plain fields are not kept between requests and row binding reads them.
        /// </summary>
        private string m_arrNodeIdShow = "";
        /// <summary>
        /// Node IDs for the manage operation code, loaded alongside m_arrNodeIdShow. Row binding
        /// uses them to enable or disable the modify and delete links when no page node is set.
        /// </summary>
        private string m_arrNodeIdManage = "";
        /// <summary>
        /// Cookie name, built in Page_Load from the admin name, so each admin keeps a separate
        /// last-chosen bookmark.
        /// </summary>
        private string m_AdminShowType;   //在Cookies中保存最近访问的书签记录
        /// <summary>
        /// Node from the NodeID query value. Zero means no node filter, which moves permission
        /// checks from the page's node to each row's own node.
        /// </summary>
        private int m_NodeId;



        /// <summary>
        /// Manage right for the current node, kept in ViewState so the value set by
        /// CheckPermissions on the first request still holds on postbacks. It reads as false until
        /// something sets it.
        /// </summary>
        protected bool IsManage
        {
            get
            {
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
        /// View right, stored the same way as IsManage. When it is false the search button is
        /// disabled and product name links are turned off.
        /// </summary>
        protected bool IsView
        {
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

        /// <summary>
        /// Only the first request checks permissions, seeds the hidden filter fields from the query
        /// string and restores the bookmark from the cookie. Later postbacks keep those hidden
        /// values and only reload the role node lists.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            m_AdminShowType = PEContext.Current.Admin.AdminName + "_ProductManage_ShowType";
            m_NodeId = RequestInt32("NodeID");

            if (!IsPostBack)
            {
                CheckPermissions();
                // The lower-cased ListType query value sets both the recent-query dropdown and its
                // hidden copy.
                DropRescentQuery.SelectedValue = RequestStringToLower("ListType");
                HdnListType.Value = RequestStringToLower("ListType");
                // Status falls back to "100" when the query string has no status value.
                HdnStatus.Value = RequestStringToLower("status", "100");
                HdnSearch.Value = "SpeedSearch";
                HdnKeyword.Value = "20";
                // A speed search from the query string replaces the default keyword with the
                // requested one.
                if (RequestString("SearchType") == "SpeedSearch")
                {
                    string keyword = RequestString("Keyword");
                    HdnKeyword.Value = keyword;
                }

                // With a saved cookie, the last bookmark is highlighted and the grid is bound for
                // it. Without one, the All tab is highlighted and the grid is left to its normal
                // binding.
                HttpCookie cookie = Request.Cookies[m_AdminShowType];
                if (cookie != null)
                {
                    Bind(DataConverter.CLng(DataConverter.CLng(cookie.Value)));
                }
                else
                {
                    LitAll.Text = "id=\"current\"";
                }

            }
            else if (!PEContext.Current.Admin.IsSuperAdmin)
            {
                // CheckPermissions does not run on postbacks, so the role node lists are read
                // again here for non-super admins. Super admins need none, because row binding
                // skips its checks for them.
                m_arrNodeIdShow = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.ZXSPG_SP_SPBJ);
                m_arrNodeIdManage = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.ZXSPG_SP_SPGL);
            }
            string navigator = "";
            if (m_NodeId > 0)
            {
                navigator = Nodes.ShowNodeNavigation(m_NodeId, "ProductManage.aspx");
            }

            // Any search field other than the first entry adds a breadcrumb part naming the field
            // and the keyword. The keyword is HTML-encoded because it is typed text placed into
            // markup.
            if (DropSearchField.SelectedIndex != 0)
            {
                navigator += " >> " + DropSearchField.Items[DropSearchField.SelectedIndex].Text + "中含有 <span style='color:#f00'>" + DataSecurity.HtmlEncode(TxtKeyword.Text) + "</span> 的商品";
            }
            SmpNavigator.AdditionalNode = navigator;

        }

        /// <summary>
        /// Shared click handler of the bookmark link buttons; each CommandArgument holds the
        /// bookmark number passed to Bind.
        /// </summary>
        protected void ShowBookmarks(Object sender, EventArgs e)
        {
            LinkButton s = (LinkButton)sender;
            Bind(DataConverter.CLng(s.CommandArgument));
        }

        /// <summary>
        /// Clears every bookmark literal, marks the chosen one with id="current", saves the choice
        /// to the cookie and rebinds the grid from its first page. Arguments 23 to 28 and 32 each
        /// pick one tab; anything else, such as 0, highlights All.
        /// </summary>
        private void Bind(int argument)
        {
            LitAll.Text = string.Empty;
            LitUpToSnuff.Text = string.Empty;
            LitSpecialPrice.Text = string.Empty;
            LitWholesale.Text = string.Empty;
            LitHotSale.Text = string.Empty;
            LitNew.Text = string.Empty;
            LitBest.Text = string.Empty;
            LitSalesPromotion.Text = string.Empty;
            string currentIsFirst = "id=\"current\"";
            switch (argument)
            {

                case 23:
                    LitUpToSnuff.Text = currentIsFirst;
                    break;
                case 24:
                    LitSpecialPrice.Text = currentIsFirst;
                    break;
                case 25:
                    LitHotSale.Text = currentIsFirst;
                    break;
                case 26:
                    LitNew.Text = currentIsFirst;
                    break;
                case 27:
                    LitBest.Text = currentIsFirst;
                    break;
                case 28:
                    LitSalesPromotion.Text = currentIsFirst;
                    break;
                case 32:
                    LitWholesale.Text = currentIsFirst;
                    break;
                default:
                    LitAll.Text = currentIsFirst;
                    break;
            }


            //判断Cookies是否已经存在   

            HttpCookie homecookie = Request.Cookies[m_AdminShowType];
            // Without a cookie, a new one is made and the number is copied into HdnKeyword;
            // HdnProductType is left as it was on this path.
            if (homecookie == null)
            {
                homecookie = new HttpCookie(m_AdminShowType, argument.ToString());
                HdnKeyword.Value = argument.ToString();
            }
            else
            {
                //修改Cookies过程   
                homecookie.Value = argument.ToString();
                // The cookie value was just set to the argument, so this really tests argument ==
                // 0. For example, 25 sets HdnKeyword to the text box keyword and HdnProductType to
                // "25", while 0 only sets HdnKeyword to "0".
                if (homecookie.Value == "0")
                    HdnKeyword.Value = argument.ToString();
                else
                {
                    HdnKeyword.Value = TxtKeyword.Text;
                    HdnProductType.Value = argument.ToString();
                }
            }
            //更新用户浏览历史   
            Response.Cookies.Add(homecookie);



            // Going back to page 0 before binding keeps the new filter from opening on a page
            // index carried over from the earlier result.
            GdvProductList.PageIndex = 0;
            GdvProductList.DataBind();

        }

        /// <summary>
        /// 检查权限
        /// </summary>
        private void CheckPermissions()
        {
            // Super admins get both rights and skip the node lookups entirely, so the role node
            // lists stay empty for them.
            if (PEContext.Current.Admin.IsSuperAdmin)
            {
                IsManage = true;
                IsView = true;
                return;
            }

            m_arrNodeIdShow = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.ZXSPG_SP_SPBJ);
            m_arrNodeIdManage = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.ZXSPG_SP_SPGL);

            if (m_NodeId > 0)
            {
                // The node's own ID is joined with its parent path so that a right granted on any
                // ancestor node also counts. For example, node 15 with parent path "1,3" is
                // checked as "15,1,3".
                string nodeid = m_NodeId.ToString();
                NodeInfo nodeinfo = Nodes.GetCacheNodeById(m_NodeId);
                if (nodeinfo.IsNull)
                {
                    WriteErrMsg("当前栏目不存在，可能被删除了请返回！");
                }
                if (nodeinfo.ParentId > 0)
                {
                    nodeid += "," + nodeinfo.ParentPath;
                }
                IsView = StringHelper.FoundCharInArr(m_arrNodeIdShow, nodeid);
                IsManage = StringHelper.FoundCharInArr(m_arrNodeIdManage, nodeid);
            }
            else
            {
                // Without a node, both rights are checked through
                // RolePermissions.AccessCheckNodePermission with node -1.
                IsView = RolePermissions.AccessCheckNodePermission(OperateCode.ZXSPG_SP_SPBJ, -1);
                IsManage = RolePermissions.AccessCheckNodePermission(OperateCode.ZXSPG_SP_SPGL, -1);
            }

            // Without the manage right, every batch button and the Excel export button are
            // disabled.
            if (!IsManage)
            {
                BtnStartSale.Enabled = false;
                BtnSetHot.Enabled = false;
                BtnSetBest.Enabled = false;
                BtnSetNew.Enabled = false;
                BtnDelete.Enabled = false;
                BtnBatchMove.Enabled = false;
                BtnStopSale.Enabled = false;
                BtnStopHot.Enabled = false;
                BtnStopBest.Enabled = false;
                BtnStopNew.Enabled = false;
                BtnBatchSet.Enabled = false;
                BtnExportExcel.Enabled = false;
                BtnAddToSpecial.Enabled = false;
                BtnAddToNode.Enabled = false;
            }
            if (!IsView)
            {
                BtnSearch.Enabled = false;
            }
        }

        /// <summary>
        /// Fills one data row: price tooltip, model icon, type and attribute marks, node label,
        /// name link, per-row rights and thumbnail. Header, footer and pager rows are passed over.
        /// </summary>
        protected void GdvProductList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            ShopConfig shopConfig = SiteConfig.ShopConfig;
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var currentContentModel = (ProductDetailInfo)e.Row.DataItem;
                var LblProductType = e.Row.FindControl("LblProductType") as Label;
                var LblProductAttribute = e.Row.FindControl("LblProductAttribute") as Label;
                var lnkProductName = e.Row.FindControl("LnkProductName") as HyperLink;
                var lnkNodeName = e.Row.FindControl("LnkNodeName") as ExtendedHyperLink;
                var LblProductPrice = e.Row.FindControl("LblProductPrice") as Label;
                // The tooltip lists market price, retail price, member price and agent price,
                // separated by &#13; entities so each shows on its own line.
                var safehorizontalprice = "市场参考价：";
                safehorizontalprice += currentContentModel.PriceMarket.ToString("0.00");
                safehorizontalprice += "&#13;当前零售价：";
                safehorizontalprice += currentContentModel.PriceInfo.Price.ToString("0.00");
                // Member price is matched on its two-decimal text. -1.00 selects the per-group
                // price wording, 0.00 the group discount-rate wording, and any other amount is
                // shown as one price; for example 12.5 gives "统一会员价格：12.50".
                switch (currentContentModel.PriceInfo.PriceMember.ToString("0.00"))
                {
                    case "-1.00":
                        safehorizontalprice += "&#13;会员价：详细设置每个会员组的价格";
                        break;
                    case "0.00":
                        safehorizontalprice += "&#13;会员价：使用会员组中设定的折扣比率";
                        break;
                    default:
                        safehorizontalprice += "&#13;统一会员价格：" + currentContentModel.PriceInfo.PriceMember.ToString("0.00");
                        break;
                }
                // Agent price uses the same three cases, with agent-group wording.
                switch (currentContentModel.PriceInfo.PriceAgent.ToString("0.00"))
                {
                    case "-1.00":
                        safehorizontalprice += "&#13;代理价：详细设置每个代理商组的价格";
                        break;
                    case "0.00":
                        safehorizontalprice += "&#13;代理价：使用代理商组中设定的折扣比率";
                        break;
                    default:
                        safehorizontalprice += "&#13;统一代理商价格：" + currentContentModel.PriceInfo.PriceAgent.ToString("0.00");
                        break;
                }
                //在搜索列显示模型图标
                var LinkImageModel = e.Row.FindControl("LinkImageModel") as LinkImage;
                // Models without an item icon fall back to Product.gif.
                var icon = ModelManager.GetCacheModelById(currentContentModel.ModelId).ItemIcon;
                if (string.IsNullOrEmpty(icon))
                {
                    icon = "Product.gif";
                }
                LinkImageModel.Icon = icon;
                // The model icon is shown as a link only when the product's LinkType is not
                // NonLink.
                LinkImageModel.IsShowLink = (currentContentModel.LinkType != LinkType.NonLink);
                LblProductPrice.ToolTip = safehorizontalprice;

                LblProductPrice.Text = currentContentModel.PriceInfo.Price.ToString("0.00");
                // Only UpToSnuff and SpecialOffer set a type label; any other product type leaves
                // the label as the template rendered it.
                switch (currentContentModel.ProductType)
                {
                    case ProductType.UpToSnuff:
                        LblProductType.Text = "正常";
                        break;
                    case ProductType.SpecialOffer:
                        LblProductType.Text = "特价";
                        break;
                }
                //在搜索列显示属性图标
                var iconattr = "";
                // The four marks come in a fixed order: best, hot, new, picture. Each missing mark
                // is replaced by non-breaking spaces so the remaining marks keep their places
                // across rows.
                if (currentContentModel.IsBest) { iconattr += "<font color=blue>精</font> "; } else { iconattr += "&nbsp;&nbsp;&nbsp;"; }
                if (currentContentModel.IsHot) { iconattr += "<font color=red>热</font> "; } else { iconattr += "&nbsp;&nbsp;&nbsp;"; }
                if (currentContentModel.IsNew) { iconattr += "<font color=green>新</font> "; } else { iconattr += "&nbsp;&nbsp;&nbsp;"; }
                if (!string.IsNullOrEmpty(currentContentModel.ProductThumb)) { iconattr += "<font color=blue>图</font>"; } else { iconattr += "&nbsp;&nbsp;"; }
                int counttext = 0;
                LblProductAttribute.Text = iconattr;
                // The bracketed node name is added only when the product sits in a node other than
                // the one listed. With no node chosen, that is every row.
                if (m_NodeId != currentContentModel.NodeId)
                {
                    lnkNodeName.BeginTag = "<strong>[";
                    lnkNodeName.Text = currentContentModel.NodeName;
                    lnkNodeName.EndTag = "]</strong>";
                    lnkNodeName.NavigateUrl = "ProductManage.aspx?NodeID=" + currentContentModel.NodeId + "&NodeName=" + currentContentModel.NodeName;
                }

                // The name is shortened to 40 minus the node name's reported length minus 2 for
                // the brackets. For a node name measured as 6, the product name is cut to 32 with
                // "...". This is subtracted even when no node label is shown.
                counttext = 40 - (StringHelper.SubStringLength(currentContentModel.NodeName) + 2);
                lnkProductName.Text = StringHelper.SubString(currentContentModel.ProductName, counttext, "...");
                lnkProductName.NavigateUrl = "ProductView.aspx?GeneralID=" + currentContentModel.GeneralId;
                lnkProductName.ToolTip = currentContentModel.ProductName;
                // Super admins keep all row links. For others, rights come from the page node when
                // one is set, or else from each row's own node.
                if (!PEContext.Current.Admin.IsSuperAdmin)
                {

                    HyperLink lbtnModify = e.Row.FindControl("LbtnModify") as HyperLink;
                    LinkButton lbtnDelete = e.Row.FindControl("LbtnDelete") as LinkButton;


                    // With a page node, the rights worked out by CheckPermissions apply to every
                    // row alike.
                    if (m_NodeId > 0)
                    {
                        lbtnDelete.Enabled = IsManage;
                        lbtnModify.Enabled = IsManage;

                        // Without the view right, the name link is disabled and its text becomes
                        // "[node]name", cut to 40.
                        if (!IsView)
                        {
                            lnkProductName.Enabled = IsView;
                            lnkProductName.Text = StringHelper.SubString("[" + currentContentModel.NodeName + "]" + currentContentModel.ProductName, 40, "...");
                        }

                    }
                    else
                    {
                        // Without a page node, the row's node ID plus its parent path is compared
                        // with the role node lists, so a right on an ancestor node also enables
                        // the row.
                        string nodeid = currentContentModel.NodeId.ToString();
                        NodeInfo nodeinfo = Nodes.GetCacheNodeById(currentContentModel.NodeId);
                        if (nodeinfo.ParentId > 0)
                        {
                            nodeid += "," + nodeinfo.ParentPath;
                        }

                        if (!StringHelper.FoundCharInArr(nodeid, m_arrNodeIdShow))
                        {
                            lnkProductName.Enabled = false;
                            lnkProductName.Text = StringHelper.SubString("[" + currentContentModel.NodeName + "]" + currentContentModel.ProductName, 40, "...");
                        }

                        if (!StringHelper.FoundCharInArr(nodeid, m_arrNodeIdManage))
                        {
                            lbtnDelete.Enabled = false;
                            lbtnModify.Enabled = false;
                        }

                    }


                }

                ExtendedImage img = (ExtendedImage)e.Row.FindControl("extendedImage");
                // Thumbnails are set only when the shop config turns on list thumbnails. Products
                // without a thumbnail show nopic.gif from the upload folder.
                if (shopConfig.IsProductListThumb)
                {
                    if (string.IsNullOrEmpty(currentContentModel.ProductThumb))
                    {
                        img.Src = Utility.ConvertAbsolutePath((SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteOption.UploadDir)), "nopic.gif");
                    }
                    else
                    {
                        img.Src = Utility.ConvertAbsolutePath((SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteOption.UploadDir)), currentContentModel.ProductThumb);
                    }
                    // A non-zero height wins; width is used only when height is zero, and with
                    // both zero no size is set.
                    if (shopConfig.ProductListThumbsHeight != 0)
                    {
                        img.ImageHeight = shopConfig.ProductListThumbsHeight;
                    }
                    else if (shopConfig.ProductListThumbsWidth != 0)
                    {
                        img.ImageWidth = shopConfig.ProductListThumbsWidth;
                    }
                }
            }

        }
        /// <summary>
        /// Column 0 follows the list-thumbnail setting, but only when the grid has rows.
        /// </summary>
        protected void GdvProductList_DataBound(object sender, EventArgs e)
        {
            if (GdvProductList.Rows.Count > 0)
            {
                GdvProductList.Columns[0].Visible = SiteConfig.ShopConfig.IsProductListThumb;
            }
        }

        /// <summary>
        /// 单个删除 
        /// </summary>
        protected void GdvProductList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Single delete reads the row's GeneralId, ProductId, TableName and ProductName from
            // DataKeys by row index. The grid's data keys must therefore carry all four.
            if (e.CommandName == "DeleteProduct")
            {
                var gvr = ((LinkButton)e.CommandSource).NamingContainer as GridViewRow;
                int generalID = DataConverter.CLng(GdvProductList.DataKeys[gvr.RowIndex].Values["GeneralId"]);
                int itemID = DataConverter.CLng(GdvProductList.DataKeys[gvr.RowIndex].Values["ProductId"]);
                string tableName = GdvProductList.DataKeys[gvr.RowIndex].Values["TableName"].ToString().Trim();
                string itemName = GdvProductList.DataKeys[gvr.RowIndex].Values["ProductName"].ToString();

                // A product that already appears in order items is refused, with its name in the
                // message, before any status change.
                if (OrderItem.ExistsProduct(tableName, itemID))
                {
                    WriteErrMsg("<li>商品“" + itemName + "”已有订单，不能删除！</li>");
                    return;
                }
                //删除所有数据
                if (ContentManage.UpdateStatus(generalID, Status.Deleted))
                {
                    // Deletion sets the content status to Deleted. On success, the cached page for
                    // this node is dropped so the list is built again.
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
        /// 批量操作
        /// </summary>
        protected void ExecuteCommand(Object sender, EventArgs e)
        {

            // Batch handler shared by the toolbar buttons; the button's CommandName picks the
            // action.
            Button btn = sender as Button;

            bool flag = false;

            // SelectList holds the selected IDs as comma-separated text, which
            // GetTrueProductIdList treats as general IDs.
            StringBuilder arr = GdvProductList.SelectList;
            // Batch set and batch move may run with nothing selected; every other command needs at
            // least one ID.
            if ((arr.Length == 0) && btn.CommandName != "BtnBatchSet" && btn.CommandName != "BtnBatchMove")
            {
                WriteErrMsg("<li>对不起，您没有选择任何商品！</li>", "");
                return;
            }

            string errorMsg = "操作失败";

            switch (btn.CommandName)
            {
                case "BtnDelete": //删除
                    BatchDelete();
                    break;
                case "BtnStartSale": //启用商品
                    // The sale, hot, best and new setters take product IDs, so the general IDs are
                    // converted first.
                    flag = Product.SetSale(GetTrueProductIdList(arr.ToString()), true);
                    break;
                case "BtnStopSale": //停售
                    flag = Product.SetSale(GetTrueProductIdList(arr.ToString()), false);
                    break;
                case "BtnStopHot": //取消热卖
                    flag = Product.SetHot(GetTrueProductIdList(arr.ToString()), false);
                    break;
                case "BtnSetHot": //推荐热卖
                    flag = Product.SetHot(GetTrueProductIdList(arr.ToString()), true);
                    break;
                case "BtnStopBest": //取消精品
                    flag = Product.SetBest(GetTrueProductIdList(arr.ToString()), false);
                    break;
                case "BtnSetBest": //推荐精品
                    flag = Product.SetBest(GetTrueProductIdList(arr.ToString()), true);
                    break;
                case "BtnStopNew": //取消最新
                    flag = Product.SetNew(GetTrueProductIdList(arr.ToString()), false);
                    break;
                case "BtnSetNew": //推荐最新
                    flag = Product.SetNew(GetTrueProductIdList(arr.ToString()), true);
                    break;
                case "BtnBatchSet": //批量设置
                    // Redirect actions pass the selected general IDs unchanged in the query
                    // string.
                    ResponseRedirect("ProductBatchSet.aspx?GeneralIdList=" + arr);
                    break;
                case "BtnBatchMove": //批量移动
                    ResponseRedirect("ProductBatchMove.aspx?GeneralIdList=" + arr);
                    break;
                case "BtnAddToSpecial": //添加到专题
                    ResponseRedirect("AddProductToSpecial.aspx?Action=Shop&ID=" + arr);
                    break;
                case "BtnAddToNode": //添加到栏目
                    ResponseRedirect("AddProductToNode.aspx?ID=" + arr);
                    break;
            }

            // Only the Set cases assign flag; the delete and redirect cases leave it false.
            if (flag)
            {
                // On success, the node's page cache is cleared and the admin is sent back to the
                // list.
                SiteCache.Remove("CK_Page_Category_" + m_NodeId);
                WriteSuccessMsg("<li>操作成功！</li>", "ProductManage.aspx");
            }
            else
            {
                WriteErrMsg(errorMsg, "ProductManage.aspx");
            }
        }
        /// <summary>
        /// 转换GeneralId到ProductId
        /// </summary>
        private string GetTrueProductIdList(string idlist)
        {
            // Looks up each general ID and keeps the item ID of every record found, then trims the
            // trailing comma. For example, "5,9,12" with no record for 9 gives the item IDs of 5
            // and 12.
            var newIdList = new StringBuilder();
            string[] tempIdList = idlist.Split(',');
            foreach (string generalid in tempIdList)
            {
                CommonModelInfo temp = ContentManage.GetCommonModelInfoById(DataConverter.CLng(generalid));
                if (!temp.IsNull) newIdList.Append(temp.ItemId).Append(",");
            }
            return newIdList.ToString().TrimEnd(',');
        }
        /// <summary>
        /// Deletes the checked rows of the current grid page and reports per product. Each checked
        /// row ends in exactly one list: has orders, deleted, or failed.
        /// </summary>
        private void BatchDelete()
        {

            var hasOrdersPro = new StringBuilder();
            var deletesuccessPro = new StringBuilder();
            var deletefailurePro = new StringBuilder();
            bool isSuccess = false;


            foreach (GridViewRow gvr in GdvProductList.Rows)
            {
                // The selection checkbox is taken as the first control of the first cell; rows
                // without a checked one there are skipped.
                var cb = gvr.Cells[0].Controls[0] as CheckBox;
                if (cb != null && cb.Checked)
                {
                    IOrderedDictionary dataKeys = GdvProductList.DataKeys[gvr.RowIndex].Values;
                    int generalID = DataConverter.CLng(dataKeys["GeneralId"]);
                    int itemID = DataConverter.CLng(dataKeys["ProductId"]);
                    string tableName = dataKeys["TableName"].ToString().Trim();
                    string itemName = dataKeys["ProductName"].ToString();
                    if (OrderItem.ExistsProduct(tableName, itemID))
                    {
                        StringHelper.AppendString(hasOrdersPro, itemName);
                    }
                    else if (ContentManage.UpdateStatus(generalID, Status.Deleted))
                    {
                        StringHelper.AppendString(deletesuccessPro, itemName);
                    }
                    else
                    {
                        StringHelper.AppendString(deletefailurePro, itemName);
                    }
                }
            }

            string message = string.Empty;
            // The result counts as success when at least one product was deleted, even if others
            // failed or had orders. The message lists deleted names first, then failed, then those
            // with orders.
            if (deletesuccessPro.Length != 0)
            {
                message += "<li>下列商品成功删除：</li><br/>" + deletesuccessPro.ToString() + "<p />";
                isSuccess = true;
            }
            if (deletefailurePro.Length != 0)
            {
                message += "<li>下列商品删除失败：</li><br/>" + deletefailurePro.ToString() + "<p />";
            }
            if (hasOrdersPro.Length != 0)
            {
                message += "<li>下列商品已有订单，不能删除：</li><br/>" + hasOrdersPro.ToString();
            }
            if (isSuccess)
            {
                WriteSuccessMsg(message, "ProductManage.aspx");
            }
            else
            {
                WriteErrMsg(message, "ProductManage.aspx");
            }

        }

        /// <summary>
        /// 快速查找
        /// </summary>
        protected void DropSelectedIndex_Changed(object sender, EventArgs e)
        {
            // Changing the recent-query list only updates the hidden filter and resets to page 0;
            // the grid picks it up on its next binding.
            HdnListType.Value = DropRescentQuery.SelectedValue;
            GdvProductList.PageIndex = 0;
        }

        /// <summary>
        /// Stores the sale-state filter in HdnProductStatus and restarts at page 0.
        /// </summary>
        protected void dropSaleState_SelectedIndexChanged(object sender, EventArgs e)
        {
            HdnProductStatus.Value = dropSaleState.SelectedValue;
            GdvProductList.PageIndex = 0;
        }

        /// <summary>
        /// 搜索
        /// </summary>
        protected void BtnSearch_Click(object sender, EventArgs e)
        {

            // Copies the search field, the sale state and the trimmed keyword into hidden fields.
            // It then rebinds from page 0 and highlights the All tab.
            HdnSearch.Value = DropSearchField.SelectedValue;
            HdnProductType.Value = dropSaleState.SelectedValue;
            HdnKeyword.Value = TxtKeyword.Text.Trim();
            GdvProductList.PageIndex = 0;
            GdvProductList.DataBind();
            //清除高亮CSS
            LitAll.Text = "";
            LitUpToSnuff.Text = "";
            LitSpecialPrice.Text = "";
            LitWholesale.Text = "";
            LitHotSale.Text = "";
            LitNew.Text = "";
            LitBest.Text = "";
            LitSalesPromotion.Text = "";
            string currentIsFirst = "id=\"current\"";
            LitAll.Text = currentIsFirst;
            HttpCookie homecookie = Request.Cookies[m_AdminShowType];
            if (homecookie == null)
            {
                homecookie = new HttpCookie(m_AdminShowType, "1");
            }
            else
            {
                //修改Cookies过程   
                homecookie.Value = "1";
            }
        }

        /// <summary>
        /// 导出数据Excel
        /// </summary>
        protected void BtnExportExcel_Click(object sender, EventArgs e)
        {
            // Exports only when the grid has rows. The list is fetched again with the same
            // hidden-field filters and node the page uses, rather than taken from the grid's
            // current page.
            if (GdvProductList.Rows.Count > 0)
            {
                IList<ProductDetailInfo> products = Product.GetProductsList(0, 0, HdnSearch.Value, HdnKeyword.Value, m_NodeId, DataConverter.CLng(HdnListType.Value), DataConverter.CLng(HdnStatus.Value), DataConverter.CLng(HdnProductType.Value), DataConverter.CLng(HdnProductStatus.Value));
                var sb = new StringBuilder();
                // Clears any buffered page output and sends an HTML table under an .xls file name,
                // with GB2312 encoding and an Excel content type.
                Response.Clear();
                Response.AppendHeader("content-disposition", "attachment;filename=ProductList.xls");
                Response.ContentEncoding = Encoding.GetEncoding("GB2312");
                Response.ContentType = "application/vnd.xls";
                sb.Append("<table border='1' cellspacing='1' style='border-collapse: collapse;table-layout:fixed' id='AutoNumber1' height='32'>");
                sb.Append("<tr>");
                // The header has 35 columns. Each row below writes seven groups of five cells in
                // the same order, so a column added here needs a cell in the same position.
                NewCell(sb, "商品ID", "商品编号", "所在栏目", "商品名称", "销售中", "单位", "服务期限", "市场参考价", "当前零售价", "商品库存", "库存报警下限", "厂商", "商标", "条形码", "订购数量", "购买次数", "商品性质", "商品推荐等级", "允许批发", "促销赠送", "赠品编号", "赠送点券", "购物积分", "返还的现金券", "折扣率", "是否包括税率", "税率", "商品重量", "限购数量", "能否销售", "是否允许单独销售", "是否最新", "是否热卖", "是否精品", "更新日期");
                sb.Append("</tr>");
                foreach (var info in products)
                {
                    sb.Append("<tr>");

                    // Text fields are HTML-encoded before going into the table; prices are
                    // formatted with two decimals.
                    NewCell(sb
                            , info.ProductId.ToString()
                            , '\x001E' + DataSecurity.HtmlEncode(info.ProductNum)
                            , DataSecurity.HtmlEncode(info.NodeName)
                            , DataSecurity.HtmlEncode(info.ProductName)
                            , BooleanConvert(info.EnableSale)
                            );
                    NewCell(sb
                            , info.Unit
                            , info.ServiceTerm.ToString() + DradeZo.SiteFactory.Web.UI.BasePage.EnumToHtml(info.ServiceTermUnit)
                            , info.PriceMarket.ToString("0.00")
                            , info.PriceInfo.Price.ToString("0.00")
                            , info.Stocks.ToString()
                        );
                    NewCell(sb
                            , info.AlarmNum.ToString()
                            , DataSecurity.HtmlEncode(info.ProducerName)
                            , DataSecurity.HtmlEncode(info.TrademarkName)
                            , DataSecurity.HtmlEncode(info.BarCode)
                            , info.OrderNum.ToString()
                        );
                    NewCell(sb
                            , info.BuyTimes.ToString()
                            , GetProductCharacter(info.ProductCharacter)
                            , GetStars(info.Stars)
                            , BooleanConvert(info.EnableWholesale)
                            , info.PresentNumber.ToString()
                        );
                    NewCell(sb
                            , GetPresentNum(info.PresentId)
                            , info.PresentPoint.ToString()
                            , info.PresentExp.ToString()
                            , info.PresentMoney.ToString("0.00")
                            , info.Discount.ToString() + "%"
                        );
                    NewCell(sb
                            , DradeZo.SiteFactory.Web.UI.BasePage.EnumToHtml(info.IncludeTax)
                            , info.TaxRate.ToString() + "%"
                            , info.Weight.ToString("0.00Kg")
                            , info.LimitNum.ToString()
                            , BooleanConvert(info.EnableSale)
                        );
                    // The last cell reads UpdateTime.Value, so a product without an update time
                    // throws InvalidOperationException.
                    NewCell(sb
                            , BooleanConvert(info.EnableSingleSell)
                            , BooleanConvert(info.IsNew)
                            , BooleanConvert(info.IsHot)
                            , BooleanConvert(info.IsBest)
                            , info.UpdateTime.Value.ToShortDateString()
                        );
                    sb.Append("</tr>");
                }

                Response.Write(sb.ToString());
                // Response.End stops the request, so no page markup follows the table.
                Response.End();
            }
        }

        /// <summary>
        /// 导出数据到CSV文件格式
        /// </summary>
        protected void BtnExportCSV_Click(object sender, EventArgs e)
        {

            // Builds the CSV in memory: a header line of 35 names, then one line per product in
            // the same order. Each record is preceded by a newline, so the text has no trailing
            // line break.
            var sb = new StringBuilder();
            sb.Append("商品ID,商品编号,所在栏目,商品名称,销售中,单位,服务期限,市场参考价,当前零售价,商品库存,库存报警下限,厂商,商标,条形码,订购数量,购买次数,商品性质,商品推荐等级,允许批发,促销赠送,赠品编号,赠送点券,购物积分,返还的现金券,折扣率,是否包括税率,税率,商品重量,限购数量,能否销售,是否允许单独销售,是否最新,是否热卖,是否精品,更新日期");
            IList<ProductDetailInfo> products = Product.GetProductsList(0, 0, HdnSearch.Value, HdnKeyword.Value, m_NodeId, DataConverter.CLng(HdnListType.Value), DataConverter.CLng(HdnStatus.Value), DataConverter.CLng(HdnProductType.Value), DataConverter.CLng(HdnProductStatus.Value));
            foreach (ProductDetailInfo info in products)
            {
                sb.Append("\n");
                sb.Append(info.ProductId.ToString() + ",");
                sb.Append('\x001E' + info.ProductNum + ",");
                // Only node and product names go through CsvQuote; the other text fields are
                // written as they are.
                sb.Append(CsvQuote(info.NodeName) + ",");
                sb.Append(CsvQuote(info.ProductName) + ",");
                sb.Append(BooleanConvert(info.EnableSale) + ",");
                sb.Append(info.Unit + ",");
                sb.Append(info.ServiceTerm.ToString() + BasePage.EnumToHtml(info.ServiceTermUnit) + ",");
                sb.Append(info.PriceMarket.ToString("0.00") + ",");
                sb.Append(info.PriceInfo.Price.ToString("0.00") + ",");
                sb.Append(info.Stocks.ToString() + ",");
                sb.Append(info.AlarmNum.ToString() + ",");
                sb.Append(info.ProducerName + ",");
                sb.Append(info.TrademarkName + ",");
                sb.Append(info.BarCode + ",");
                sb.Append(info.OrderNum.ToString() + ",");
                sb.Append(info.BuyTimes.ToString() + ",");
                sb.Append(GetProductCharacter(info.ProductCharacter) + ",");
                sb.Append(GetStars(info.Stars) + ",");
                sb.Append(BooleanConvert(info.EnableWholesale) + ",");
                sb.Append(info.PresentNumber.ToString() + ",");
                sb.Append('\x001E' + GetPresentNum(info.PresentId) + ",");
                sb.Append(info.PresentPoint.ToString() + ",");
                sb.Append(info.PresentExp.ToString() + ",");
                sb.Append(info.PresentMoney.ToString("0.00") + ",");
                sb.Append(info.Discount.ToString() + "%,");
                sb.Append(BasePage.EnumToHtml(info.IncludeTax) + ",");
                sb.Append(info.TaxRate.ToString() + "%,");
                // Weight uses the custom format "0.00Kg", so 1.5 is written as "1.50Kg".
                sb.Append(info.Weight.ToString("0.00Kg") + ",");
                sb.Append(info.LimitNum.ToString() + ",");
                sb.Append(BooleanConvert(info.EnableSale) + ",");
                sb.Append(BooleanConvert(info.EnableSingleSell) + ",");
                sb.Append(BooleanConvert(info.IsNew) + ",");
                sb.Append(BooleanConvert(info.IsHot) + ",");
                sb.Append(BooleanConvert(info.IsBest) + ",");
                sb.Append(info.UpdateTime.Value.ToShortDateString());
            }

            // Headers are set after the text is built. Response.Buffer holds the output until
            // Response.End sends it.
            Response.Clear();
            Response.Buffer = true;
            Response.ContentEncoding = Encoding.Default;
            Response.ContentType = "text/csv; charset-UTF-8;";
            string header = string.Format("attachment;filename={0}", "Product.csv");
            Response.AppendHeader("Content-disposition", header);
            Response.Write(sb.ToString());
            Response.End();
        }

        /// <summary>
        /// 获取赠品编号
        /// </summary>
        private string GetPresentNum(int presentId)
        {
            // Looks up the present by ID and HTML-encodes its number. Both exports use this, so
            // the CSV also receives encoded text.
            PresentInfo presentInfo = Present.GetPresentById(presentId);
            return DataSecurity.HtmlEncode(presentInfo.PresentNum);
        }

        /// <summary>
        /// Repeats ★ count times, so 3 gives "★★★" and 0 gives an empty string; a negative count
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private string GetStars(int count)
        {
            return new string('★', count);
        }

        /// <summary>
        /// Wraps a value in double quotes and doubles any inner quotes, so He said "hi" becomes "He
        /// said ""hi""". Null becomes an empty, unquoted field.
        /// </summary>
        private static string CsvQuote(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Returns 是 for true and 否 for false; both exports use it for every flag column.
        /// </summary>
        private string BooleanConvert(bool value)
        {
            if (value == true)
                return "是";
            else
                return "否";
        }

        /// <summary>
        /// Names each character flag present in pc, checked through Product.CharacterIsExists in
        /// the fixed order card, software, entity, service. Card plus Entity gives "点卡 实物 " with a
        /// trailing space; no flags give an empty string.
        /// </summary>
        private string GetProductCharacter(ProductCharacter pc)
        {
            string temp = string.Empty;
            if (Product.CharacterIsExists(ProductCharacter.Card, pc))
            {
                temp += "点卡 ";
            }
            if (Product.CharacterIsExists(ProductCharacter.Software, pc))
            {
                temp += "软件 ";
            }
            if (Product.CharacterIsExists(ProductCharacter.Entity, pc))
            {
                temp += "实物 ";
            }
            if (Product.CharacterIsExists(ProductCharacter.Service, pc))
            {
                temp += "服务";
            }
            return temp;
        }


        /// <summary>
        /// Appends each value as a centered bold cell without encoding it, so callers must encode
        /// any text that could contain markup.
        /// </summary>
        private void NewCell(StringBuilder sb, params string[] values)
        {
            foreach (string str in values)
            {
                sb.Append("<td align='center'><b>").Append(str).Append("</b></td>");
            }
        }
    }
}
