using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.Shop
{
    /// <summary>
    /// 商品图片与缩略图（上传目录中的路径）
    /// </summary>
    public class ProductPic : BaseUserControl
    {
        protected TextBox TxtProductPic;
        protected TextBox TxtProductThumb;

        /// <summary>
        /// 把录入的图片写入商品；没有缩略图时以商品图片为缩略图
        /// </summary>
        public void GetProductPic(ProductInfo productInfo)
        {
            productInfo.ProductPic = TxtProductPic.Text.Trim();
            productInfo.ProductThumb = string.IsNullOrEmpty(TxtProductThumb.Text.Trim()) ? productInfo.ProductPic : TxtProductThumb.Text.Trim();
        }

        /// <summary>
        /// 显示商品的图片
        /// </summary>
        public void SetProductPic(ProductInfo productInfo)
        {
            TxtProductPic.Text = productInfo.ProductPic;
            TxtProductThumb.Text = productInfo.ProductThumb;
        }
    }
}
