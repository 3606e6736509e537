/*
 * Shows and deletes the current user's shop products. Page_Load checks the shop product-manage
 * permission, filters the product data source by the current user name on the first request, and
 * puts the node name in the navigation label. GdvProductList_RowDataBound fills each grid row with
 * a price tooltip, type and attribute labels, a model icon and links, and locks rows whose product
 * is enabled for sale. A single delete (row command) and a batch delete (ExecuteCommand) both set
 * content status to -3 through ContentManage.UpdateStatus, then show a message page that links
 * back to the list.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Api;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Collection;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class ProductManage : DynamicPage
    {

        #region 加载事件

        protected void Page_Load(object sender, EventArgs e)
        {
            // The current user's purview info is cast to UserPurviewInfo so the shop permission
            // check can read it.
            UserPurviewInfo currentUser = (UserPurviewInfo)PEContext.Current.User.PurviewInfo;

            //检查权限
            if (!UserPermissions.CheckPurview(CheckCode.Shop_ProductsManage, currentUser))
                WriteErrMsg(GetGlobalDynamicPage("User_Shop_ProductManage_ErrorPurview"));

            // The user-name filter is only assigned on the first request, not on postbacks.
            if (!IsPostBack)
            {
                OdsProductList.SelectParameters["userName"].DefaultValue = PEContext.Current.User.UserName;
            }

            // Falls back to the localized root-directory caption when no NodeName is passed in the
            // query string.
            string nodeName = RequestString("NodeName");
            if (string.IsNullOrEmpty(nodeName))
            {
                nodeName = GetGlobalDynamicPage("User_ProductManage_RootDirectory");
            }
            else
            {
                // Label.Text renders without encoding, so the query value is HTML-encoded before
                // it reaches the navigation label.
                nodeName = HttpUtility.HtmlEncode(nodeName);
            }

            LblNavigation.Text = nodeName;
        }

        #endregion

        #region 控制gdList的显示

        /// <summary>
        /// 控制gdList的显示
        /// </summary>
        protected void GdvProductList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            //检查是否数据行
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // DataItem is cast directly, so the grid's data source must yield
                // ProductDetailInfo objects.
                ProductDetailInfo item = (ProductDetailInfo)e.Row.DataItem;

                Label LblProductType = e.Row.FindControl("LblProductType") as Label;
                Label LblProductAttribute = e.Row.FindControl("LblProductAttribute") as Label;
                Label LblProductPrice = e.Row.FindControl("LblProductPrice") as Label;

                ExtendedHyperLink LnkNodeName = e.Row.FindControl("LnkNodeName") as ExtendedHyperLink;
                HyperLink LnkProductName = e.Row.FindControl("LnkProductName") as HyperLink;
                HyperLink ProductModify = e.Row.FindControl("ProductModify") as HyperLink;
                LinkButton LtnDelete = e.Row.FindControl("LtnDelete") as LinkButton;

                // For a product enabled for sale, the first cell, the modify link and the delete
                // button are disabled. Only products not on sale get the delete confirmation
                // script and a modify URL.
                if (item.EnableSale)
                {
                    e.Row.Cells[0].Enabled = false;
                    ProductModify.Enabled = false;
                    LtnDelete.Enabled = false;
                }
                else
                {
                    LtnDelete.Attributes.Add("onclick", GetGlobalDynamicPage("User_Shop_ProductManage_LbtnDelete_OnClientClick"));
                    ProductModify.NavigateUrl = AppendUrl("Product.aspx?Action=Modify&NodeID=" + item.NodeId + "&GeneralID=" + item.GeneralId + "&ModelID=" + item.ModelId + "&LinkType=" + item.LinkType);
                }

                // The tooltip begins with the market and retail prices, each formatted to two
                // decimals.
                string toolTip = GetGlobalDynamicPage("User_Shop_ProductManage_MartPrice") + (item.PriceMarket).ToString("0.00");
                toolTip += GetGlobalDynamicPage("User_Shop_ProductManage_RetailPrice") + (item.PriceInfo.Price).ToString("0.00");

                // The member price is compared as a formatted string. "-1.00" picks template
                // Price1 and "0.00" picks Price2; any other value picks Price3 and fills in the
                // price. For example, 12.5 becomes "12.50" in Price3. Each template wraps the
                // tooltip built so far through {$toolTip}.
                switch ((item.PriceInfo.PriceMember).ToString("0.00"))
                {
                    case "-1.00":
                        toolTip = GetGlobalDynamicPage("User_Shop_ProductManage_Price1").Replace("{$toolTip}", toolTip);
                        break;
                    case "0.00":
                        toolTip = GetGlobalDynamicPage("User_Shop_ProductManage_Price2").Replace("{$toolTip}", toolTip);
                        break;
                    default:
                        toolTip = GetGlobalDynamicPage("User_Shop_ProductManage_Price3").Replace("{$toolTip}", toolTip).Replace("{$PriceMember}", (item.PriceInfo.PriceMember).ToString("0.00"));
                        break;
                }

                // The agent price uses the same three cases and wraps the text already produced by
                // the member-price step, so the agent text encloses the member text.
                switch ((item.PriceInfo.PriceAgent).ToString("0.00"))
                {
                    case "-1.00":
                        toolTip = GetGlobalDynamicPage("User_Shop_ProductManage_Price4").Replace("{$toolTip}", toolTip);
                        break;
                    case "0.00":
                        toolTip = GetGlobalDynamicPage("User_Shop_ProductManage_Price5").Replace("{$toolTip}", toolTip);
                        break;
                    default:
                        toolTip = GetGlobalDynamicPage("User_Shop_ProductManage_Price6").Replace("{$toolTip}", toolTip).Replace("{$PriceAgent}", (item.PriceInfo.PriceAgent).ToString("0.00"));
                        break;
                }


                LblProductPrice.ToolTip = toolTip;
                LblProductPrice.Text = (item.PriceInfo.Price).ToString("0.00");


                // Product types other than Normal and Promotion leave the label's text unchanged.
                switch (item.ProductType)
                {
                    case ProductType.Normal: LblProductType.Text = GetGlobalDynamicPage("User_Shop_ProductManage_Nomal"); break;
                    case ProductType.Promotion: LblProductType.Text = GetGlobalDynamicPage("User_Shop_ProductMange_SpecialOffer"); break;
                    default: break;
                }

                // Four slots are appended in a fixed order: best, hot, new, picture. A missing
                // flag fills its slot with non-breaking spaces (three for the flags, two for the
                // picture).
                string productAttribute = "";
                if (item.IsBest)
                {
                    productAttribute += GetGlobalDynamicPage("User_Shop_ProductMange_Extract");
                }
                else
                {
                    productAttribute += "&nbsp;&nbsp;&nbsp;";
                }

                if (item.IsHot)
                {
                    productAttribute += GetGlobalDynamicPage("User_Shop_ProductMange_Hot");
                }
                else
                {
                    productAttribute += "&nbsp;&nbsp;&nbsp;";
                }

                if (item.IsNew)
                {
                    productAttribute += GetGlobalDynamicPage("User_Shop_ProductMange_New");
                }
                else
                {
                    productAttribute += "&nbsp;&nbsp;&nbsp;";
                }

                if (!string.IsNullOrEmpty(item.ProductThumb))//如果有图片
                {
                    productAttribute += GetGlobalDynamicPage("User_Shop_ProductMange_Picture");
                }
                else
                {
                    productAttribute += "&nbsp;&nbsp;";
                }


                LblProductAttribute.Text = productAttribute;


                //产品类型图标
                var limg = e.Row.FindControl("LinkImageModel") as LinkImage;
                // The model is read from the cache by ModelId. An empty ItemIcon falls back to
                // Product.gif.
                string modelIcon = DradeZo.SiteFactory.Bll.CommonModel.ModelManager.GetCacheModelById(item.ModelId).ItemIcon;
                if (string.IsNullOrEmpty(modelIcon))
                {
                    modelIcon = "Product.gif";
                }
                limg.Icon = modelIcon;

                LnkNodeName.BeginTag = "<strong>[";
                LnkNodeName.Text = item.NodeName;
                LnkNodeName.EndTag = "]</strong>";
                // The node link reloads this page filtered by NodeID and carries NodeName, which
                // Page_Load then encodes into the navigation label.
                LnkNodeName.NavigateUrl = AppendUrl("ProductManage.aspx?NodeID=" + item.NodeId + "&NodeName=" + item.NodeName);
                LnkProductName.NavigateUrl = FullBasePath + "Item.aspx?id=" + item.GeneralId;
                LnkProductName.Target = "_blank";
                // Names longer than 20 characters are cut to their first 20 characters plus "..".
                // A 25-character name shows 20 characters followed by "..".
                LnkProductName.Text = item.ProductName.Length <= 20 ? item.ProductName : item.ProductName.Substring(0, 20) + ".." ;

            }
        }

        #endregion

        #region 绑定删除事件

        /// <summary>
        /// Deletion here is a status change to -3 rather than a row removal. The command argument
        /// is converted with DataConverter.CLng.
        /// </summary>
        protected void GdvProductList_RowCommand(object sender, CommandEventArgs e)
        {
            if (e.CommandName == "DeleteProduct")
            {
                string ContentID = e.CommandArgument.ToString();

                if (ContentManage.UpdateStatus(DataConverter.CLng(ContentID), -3))
                {
                    // On success, the return link keeps the NodeID from the current request so the
                    // user goes back to the same node.
                    WriteUserSuccessMsg(GetGlobalDynamicPage("User_Shop_ProductMange_SuccessDelete"), AppendUrl("ProductManage.aspx?NodeID=" + RequestInt32("NodeID")));
                }
                else
                {
                    WriteUserErrMsg(GetGlobalDynamicPage("User_Shop_ProductMange_ErrDelete"));
                }

            }


        }

        #endregion
        #region 执行批处理命令
        /// <summary>
        /// 执行批处理命令
        /// </summary>
        protected void ExecuteCommand(object sender, EventArgs e)
        {
            Button btn = sender as Button;

            bool IsFlag = false;
            System.Text.StringBuilder id = new System.Text.StringBuilder("");

            // The empty builder created above is replaced by the grid's selection, a
            // comma-separated list of IDs.
            id = GdvProductList.SelectList;

            if (id.Length == 0)
            {
                WriteUserErrMsg(GetGlobalDynamicPage("User_Shop_ProductMange_ErrNullCommodity"), "");
                return;
            }
            // The generic error text is the default. Any command name other than BtnDelete leaves
            // IsFlag false and reports this text.
            string ErrId = GetGlobalDynamicPage("User_Shop_ProductMange_Err");

            if (btn.CommandName == "BtnDelete")
            {
                System.Text.StringBuilder IdArr = new System.Text.StringBuilder();
                // Each ID is updated on its own call, so one failure does not stop the rest.
                // Failed IDs are collected with a trailing comma.
                string[] idList = id.ToString().Split(',');
                for (int i = 0; i < idList.Length; i++)
                {

                    if (!ContentManage.UpdateStatus(DradeZo.Framework.Common.DataConverter.CLng(idList[i]), -3))
                    {
                        IdArr.Append(idList[i] + ",");
                    }

                }

                if (IdArr.Length != 0)
                {
                    // If IDs 4, 7 and 9 are selected and 7 and 9 fail, IdArr holds "7,9," and is
                    // trimmed to "7,9" before it is substituted into {$err}.
                    ErrId = GetGlobalDynamicPage("User_Shop_ProductMange_ErrDeleteId").Replace("{$err}", IdArr.ToString().TrimEnd(','));
                    IsFlag = false;
                }
                else
                {
                    IsFlag = true;
                }
            }

            // Both outcomes return to ProductManage.aspx without a NodeID, unlike the single-row
            // delete.
            if (IsFlag)
            {
                WriteUserSuccessMsg(GetGlobalDynamicPage("User_Shop_ProductMange_SuccessWork"), AppendUrl("ProductManage.aspx"));
            }
            else
            {
                WriteUserErrMsg(ErrId, AppendUrl("ProductManage.aspx"));
            }

        }
        #endregion
    }
}
