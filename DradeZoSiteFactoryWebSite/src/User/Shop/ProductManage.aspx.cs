/*
 * Code-behind for a member's product list page: it checks the user's permission, filters the
 * product data source by the current user name, and fills each grid row with price tooltips, type
 * and attribute labels, an icon and links. Page_Load also reads a client postback to set the
 * HdnType hidden field and shows the node name from the query string as navigation text. A single
 * product is deleted through the grid's row command; several are deleted through a button that
 * reads the grid's comma-separated selection. Both delete paths pass status -3 to
 * ContentManage.UpdateStatus, then report success or failure and link back to this page.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class ProductManage : UserPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            UserPurviewInfo currentUserPurview = Framework.Components.PEContext.Current.User.PurviewInfo;
            // A user whose purview fails the check is shown the error message for this page.
            if (!UserPermissions.CheckPurview(CheckCode.User_Comment_IsRead, currentUserPurview))
            {
                WriteErrMsg(GetGlobalDynamicPage("User_Shop_ProductManage_ErrorPurview"));
            }
            if (!IsPostBack)
            {
                // Sets the userName parameter only on the first request, so the product list is
                // filtered to the logged-in user's products.
                OdsProductList.SelectParameters["userName"].DefaultValue = Framework.Components.PEContext.Current.User.UserName;
            }
            string nodeName = RequestString("NodeName");
            // Falls back to the root directory text when the NodeName query value is missing or
            // empty; row node links fill this value.
            if (string.IsNullOrEmpty(nodeName))
            {
                nodeName = GetGlobalDynamicPage("User_ProductManage_RootDirectory");
            }
            string eventTarget = Request.Form["__EVENTTARGET"];
            // Only a postback with the event target "ClientDoPostBack" changes HdnType, and the
            // compare ignores case.
            if (string.Compare(eventTarget, "ClientDoPostBack", true) == 0)
            {
                int type = Framework.Common.DataConverter.CLng(Request.Form["__EVENTARGUMENT"]);
                // Event argument 0 or 1 is copied into HdnType; any other number leaves the hidden
                // field's current value unchanged.
                switch (type)
                {
                    case 0:
                        HdnType.Value = "0";
                        break;
                    case 1:
                        HdnType.Value = "1";
                        break;
                }
            }
            LblNavigation.Text = nodeName;

        }

        protected void GdvProductList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ProductDetailInfo currentProduct = (ProductDetailInfo)e.Row.DataItem;
                // Products with LinkType 1 get their modify link disabled before any other row
                // handling.
                if (currentProduct.LinkType == 1)
                {
                    ((HyperLink)e.Row.FindControl("ProductModify")).Enabled = false;//禁用修改按钮
                }
                Label LblProductType = (Label)e.Row.FindControl("LblProductType");//显示商品是普通商品还是特价产品
                Label LblProductAttribute = (Label)e.Row.FindControl("LblProductAttribute");//显示商品属性
                Label LblProductPrice = (Label)e.Row.FindControl("LblProductPrice");//显示零售价
                ExtendedHyperLink LnkNodeName = (ExtendedHyperLink)e.Row.FindControl("LnkNodeName");//当前栏目链接
                HyperLink LnkProductName = (HyperLink)e.Row.FindControl("LnkProductName");//当前商品名称链接
                HyperLink lbtnModifyProduct = (HyperLink)e.Row.FindControl("ProductModify");//修改按钮
                LinkButton lbtnDelete = (LinkButton)e.Row.FindControl("LtnDelete");//删除按钮

                string tips = null;
                // For products on sale, the first cell and both action links are disabled. Only
                // products not on sale get the delete confirm script and the modify URL.
                if (currentProduct.EnableSale)//如果是出售中的商品，则不能修改和删除
                {
                    e.Row.Cells[0].Enabled = false;
                    lbtnModifyProduct.Enabled = false;
                    lbtnDelete.Enabled = false;
                }
                else
                {

                    lbtnDelete.Attributes.Add("onclick", GetGlobalDynamicPage("User_Shop_ProductManage_LbtnDelete_OnClientClick"));
                    lbtnModifyProduct.NavigateUrl = AppendUrl("Product.aspx?Action=Modify&NodeID=" + currentProduct.NodeId + "&GeneralID=" + currentProduct.GeneralId+"&ModelID="+currentProduct.ModelId+"&LinkType="+currentProduct.LinkType);
                }

                string strmartprice = GetGlobalDynamicPage("User_Shop_ProductManage_MartPrice");
                // The tooltip starts as the market price text followed by the retail price text.
                // Each price uses two decimals.
                tips = strmartprice + currentProduct.PriceMarket.ToString("0.00");
                tips += GetGlobalDynamicPage("User_Shop_ProductManage_RetailPrice") + currentProduct.PriceInfo.Price.ToString("0.00");
                // Member price is matched by its two-decimal text. For example, -1 becomes "-1.00"
                // and picks Price1, 0 picks Price2, and 12.5 becomes "12.50" and picks Price3.
                // Each template wraps the tooltip built so far through {$toolTip}.
                switch (currentProduct.PriceInfo.PriceMember.ToString("0.00"))
                {
                    case "-1.00":
                        tips = GetGlobalDynamicPage("User_Shop_ProductManage_Price1").Replace("{$toolTip}", tips);
                        break;

                    case "0.00":
                        tips = GetGlobalDynamicPage("User_Shop_ProductManage_Price2").Replace("{$toolTip}", tips);
                        break;
                    default:
                       tips =  GetGlobalDynamicPage("User_Shop_ProductManage_Price3").Replace("{$toolTip}", tips).Replace("{$PriceMember}", currentProduct.PriceInfo.PriceMember.ToString("0.00"));
                        break;
                }

                // Agent price follows the same three cases and wraps the tooltip again. The final
                // tooltip therefore nests the retail text inside the member template, which sits
                // inside the agent template.
                switch (currentProduct.PriceInfo.PriceAgent.ToString("0.00"))
                {
                    case "-1.00":
                        tips = GetGlobalDynamicPage("User_Shop_ProductManage_Price4").Replace("{$toolTip}", tips);
                        break;

                    case "0.00":
                        tips = GetGlobalDynamicPage("User_Shop_ProductManage_Price5").Replace("{$toolTip}", tips);
                        break;
                    default:
                        tips = GetGlobalDynamicPage("User_Shop_ProductManage_Price6").Replace("{$toolTip}", tips).Replace("{$PriceAgent}", currentProduct.PriceInfo.PriceAgent.ToString("0.00"));
                        break;
                }
                LblProductPrice.ToolTip = tips;
                LblProductPrice.Text = currentProduct.PriceInfo.Price.ToString("0.00");
               
                //显示状态
                switch (currentProduct.ProductType)
                {
                    case ProductType.Nomal:
                        LblProductType.Text = GetGlobalDynamicPage("User_Shop_ProductManage_Nomal");
                        break;
                    case ProductType.Bargaining://特价商品
                        LblProductType.Text = GetGlobalDynamicPage("User_Shop_ProductMange_SpecialOffer");
                        break;
                }
                //显示属性
                tips = "";
                if (currentProduct.IsBest)
                {
                    tips += GetGlobalDynamicPage("User_Shop_ProductMange_Extract");
                }
                else
                {
                    tips += "&nbsp;&nbsp;&nbsp;";
                }
                if (currentProduct.IsHot)
                {
                    tips += GetGlobalDynamicPage("User_Shop_ProductMange_Hot");
                }
                else
                {
                    tips += "&nbsp;&nbsp;&nbsp;";
                }
                if (currentProduct.IsNew)
                {
                    tips += GetGlobalDynamicPage("User_Shop_ProductMange_New");
                }
                else
                {
                    tips += "&nbsp;&nbsp;&nbsp;";
                }
                if (!string.IsNullOrEmpty(currentProduct.ProductThumb))
                {
                    tips += GetGlobalDynamicPage("User_Shop_ProductMange_Picture");
                }
                else
                {
                    // A missing thumbnail adds two spaces rather than three.
                    tips += "&nbsp;&nbsp;";
                }
                LblProductAttribute.Text = tips;
                LinkImage modelIcon = (LinkImage)e.Row.FindControl("LinkImageModel");
                string icon = ModelManager.GetCacheModelById(currentProduct.ModelId).ItemIcon;
                // Uses Product.gif when the product's model has no icon set.
                if (string.IsNullOrEmpty(icon))
                {
                    icon = "Product.gif";
                }
                modelIcon.Icon = icon;
                LnkNodeName.BeginTag = "<strong>[";
                LnkNodeName.Text = currentProduct.NodeName;
                LnkNodeName.EndTag = "]</strong>";
                // Links to this page with the product's node ID and name, and Page_Load shows that
                // name in the navigation label.
                LnkNodeName.NavigateUrl = AppendUrl("ProductManage.aspx?NodeID=" + currentProduct.NodeId + "&NodeName=" + currentProduct.NodeName);
                LnkProductName.NavigateUrl = FullBasePath + "Item.aspx?id="+currentProduct.GeneralId; ;
                LnkProductName.Target = "_blank";
                // Names longer than 20 characters are cut. For example, a 25-character name shows
                // its first 20 characters plus "..".
                LnkProductName.Text = (currentProduct.ProductName.Length <= 20) ? currentProduct.ProductName : (currentProduct.ProductName.Substring(0, 20) + "..");
            }
        }

        protected void GdvProductList_RowCommand(object sender, CommandEventArgs e)
        {
            if (e.CommandName == "DeleteProduct")
            {
                string id = e.CommandArgument.ToString();
                // The command argument is converted to a number and passed to UpdateStatus with
                // status -3. The success link keeps the current NodeID so the user returns to the
                // same node.
                if (ContentManage.UpdateStatus(Framework.Common.DataConverter.CLng(id), -3))
                {
                    WriteUserSuccessMsg(GetGlobalDynamicPage("User_Shop_ProductMange_SuccessDelete"), AppendUrl("ProductManage.aspx?NodeID=" + RequestInt32("NodeID")));
                }
                else
                {
                    WriteUserErrMsg(GetGlobalDynamicPage("User_Shop_ProductMange_ErrDelete"));
                }

            }
        }

        protected void ExecuteCommand(object sender, EventArgs e)
        {
            Button btnClick = sender as Button;
            bool IsSucceed = false;
            StringBuilder selectedQuestionItems = new StringBuilder("");
            // SelectList holds the checked rows' IDs as comma-separated text, and it is empty when
            // nothing is selected.
            selectedQuestionItems = GdvProductList.SelectList;
            if (selectedQuestionItems.Length == 0)
            {
                WriteUserErrMsg(GetGlobalDynamicPage("User_Shop_ProductMange_ErrNullCommodity"), "");
            }
            else
            {
                string msg = GetGlobalDynamicPage("User_Shop_ProductMange_Err"); ;
                // Only the BtnDelete command sets IsSucceed. Any other button name falls through
                // with IsSucceed false and shows the generic error message.
                if (btnClick.CommandName == "BtnDelete")
                {
                    StringBuilder sb = new StringBuilder();
                    string[] ids = selectedQuestionItems.ToString().Split(new char[] { ',' });
                    for (int i = 0; i < ids.Length; i++)
                    {
                        // Each ID is updated on its own, so a failure does not stop the remaining
                        // IDs. Failed IDs are collected with a trailing comma.
                        if (!ContentManage.UpdateStatus(Framework.Common.DataConverter.CLng(ids[i]), -3))
                        {
                            sb.Append(ids[i] + ",");
                        }
                    }
                    if (sb.Length != 0)
                    {
                        // The trailing comma is trimmed before the IDs go into the message. For
                        // example, if "5,7,9" is selected and 7 fails, the message shows "7".
                        msg = GetGlobalDynamicPage("User_Shop_ProductMange_ErrDeleteId").Replace("{$err}",sb.ToString().TrimEnd(new char[] { ',' }));
                        IsSucceed = false;
                    }
                    else
                    {
                        IsSucceed = true;
                    }
                }
                if (IsSucceed)
                {
                    WriteUserSuccessMsg(GetGlobalDynamicPage("User_Shop_ProductMange_SuccessWork"), AppendUrl("ProductManage.aspx"));
                }
                else
                {
                    WriteUserErrMsg(msg, AppendUrl("ProductManage.aspx"));
                }
            }
        }

        protected void GdvProductList_DataBound(object sender, EventArgs e)
        {
            if (GdvProductList.Rows.Count <= 0)
            {
                // The returned script is not used. The call makes the page register its client
                // postback script even when the grid has no rows.
                Page.ClientScript.GetPostBackEventReference(this, "");
            }
        }
    }
}
