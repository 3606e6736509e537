using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.Shop
{
    /// <summary>
    /// 促销商品的图片与缩略图（上传目录中的路径）
    /// </summary>
    public class PresentPic : BaseUserControl
    {
        protected TextBox TxtPresentPic;
        protected TextBox TxtPresentThumb;

        /// <summary>
        /// 把录入的图片写入促销商品；没有缩略图时以商品图片为缩略图
        /// </summary>
        public void GetPresentPic(PresentInfo presentInfo)
        {
            presentInfo.PresentPic = TxtPresentPic.Text.Trim();
            presentInfo.PresentThumb = string.IsNullOrEmpty(TxtPresentThumb.Text.Trim()) ? presentInfo.PresentPic : TxtPresentThumb.Text.Trim();
        }

        /// <summary>
        /// 显示促销商品的图片
        /// </summary>
        public void SetPresentPic(PresentInfo presentInfo)
        {
            TxtPresentPic.Text = presentInfo.PresentPic;
            TxtPresentThumb.Text = presentInfo.PresentThumb;
        }
    }
}
