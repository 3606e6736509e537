/*
 * Shows the confirmation page after a shop product is added or modified. On the first load only,
 * it reads NodeID, ModelID and ProductID from the query string and sets the title from Action. It
 * then fills in the node name, product name and keywords, and a thumbnail when the product has
 * one.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ShowSuccess : AdminPage
    {
        protected int m_ProductId;
        protected int m_NodeId;
        protected int m_ModelId;
        protected Label LblTitle;
        protected Image Image1;
        protected Label LblNode;
        protected Label LblProductName;
        protected HtmlTableRow Keylord;
        protected Label LblKeylord;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                m_NodeId = RequestInt32("NodeID");
                m_ModelId = RequestInt32("ModelID");
                m_ProductId = RequestInt32("ProductID");
                // Action is compared without regard to case. Any value other than add or modify
                // leaves LblTitle as it is.
                if (string.Compare(RequestString("Action"), "add", StringComparison.OrdinalIgnoreCase) == 0)
                    LblTitle.Text = "添加商品成功";
                else if (string.Compare(RequestString("Action"), "modify", StringComparison.OrdinalIgnoreCase) == 0)
                    LblTitle.Text = "修改商品成功";

                NodeInfo tmpNodeInfo = Nodes.GetNodeById(m_NodeId);
                LblNode.Text = tmpNodeInfo.NodeName;

                ProductInfo productInfo = Product.GetProductById(m_ProductId);
                LblProductName.Text = productInfo.ProductName;
                // The '|' separators in the stored keyword string are passed to ReplaceDoubleChar
                // with a space for display.
                LblKeylord.Text = StringHelper.ReplaceDoubleChar(productInfo.Keyword, '|', ' ');
                if (!string.IsNullOrEmpty(productInfo.ProductThumb))
                {
                    Image1.Width = SiteConfig.ThumbsConfig.ThumbsWidth;
                    // A thumbnail starting with '/' is resolved from BasePath, so "/pic/a.jpg"
                    // becomes BasePath + "pic/a.jpg". Any other value is resolved inside the
                    // upload directory, so "a.jpg" becomes BasePath + UploadDir + "/a.jpg".
                    if (productInfo.ProductThumb[0] == '/')
                    {
                        Image1.ImageUrl = BasePath + productInfo.ProductThumb.TrimStart('/');
                    }
                    else
                    {
                        Image1.ImageUrl = BasePath + SiteConfig.SiteOption.UploadDir + "/" + productInfo.ProductThumb;
                    }
                }
            }
        }
    }
}
