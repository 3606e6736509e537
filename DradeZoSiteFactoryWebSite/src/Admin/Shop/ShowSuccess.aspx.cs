/*
 * Confirms a saved product. On the first load it reads NodeID, ModelID and ProductID from the
 * query string, sets the title from Action, and shows the node name, product name, keywords and
 * thumbnail.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class ShowSuccess : AdminPage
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
                // Action is compared ignoring case; any value other than add or modify leaves the
                // title as it is in the markup.
                if (string.Compare(RequestString("Action"), "add", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    LblTitle.Text = "添加商品成功";
                }
                else if (string.Compare(RequestString("Action"), "modify", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    LblTitle.Text = "修改商品成功";
                }
                var nodeInfo = Nodes.GetNodeById(m_NodeId);
                LblNode.Text = nodeInfo.NodeName;
                var productInfo = DradeZo.SiteFactory.Bll.Shop.Product.GetProductById(m_ProductId);
                LblProductName.Text = productInfo.ProductName;
                // Keywords are shown with '|' replaced by a space through
                // StringHelper.ReplaceDoubleChar.
                LblKeylord.Text = StringHelper.ReplaceDoubleChar(productInfo.Keyword, '|', ' ');
                // Without a thumbnail the image keeps its markup settings; the non-empty check
                // also makes the first-character test below valid.
                if (!string.IsNullOrEmpty(productInfo.ProductThumb))
                {
                    Image1.Width = SiteConfig.ThumbsConfig.ThumbsWidth;
                    // A leading '/' marks a path from the site root, so "/img/a.jpg" becomes
                    // BasePath + "img/a.jpg". Otherwise "a.jpg" becomes BasePath + UploadDir +
                    // "/a.jpg".
                    if (productInfo.ProductThumb[0] == '/')
                    {
                        Image1.ImageUrl = BasePath + productInfo.ProductThumb.TrimStart('/');
                    }
                    else
                    {
                        Image1.ImageUrl = BasePath + SiteConfig.UploadFilesConfig.UploadDir + "/" + productInfo.ProductThumb;
                    }
                }
            }
        }
    }
}
