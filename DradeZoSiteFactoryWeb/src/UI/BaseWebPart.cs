using System.Web.UI.WebControls.WebParts;

namespace DradeZo.SiteFactory.Web.UI
{
    /// <summary>
    /// 放在 Web 部件区中的用户控件的基类：Web 部件（GenericWebPart）从控件读取标题、副标题和链接。
    /// </summary>
    public class BaseWebPart : BaseUserControl, IWebPart
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 副标题，显示在标题之后
        /// </summary>
        public string Subtitle { get; set; }

        /// <summary>
        /// 标题链接的地址
        /// </summary>
        public string TitleUrl { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 部件目录中的图标
        /// </summary>
        public string CatalogIconImageUrl { get; set; }

        /// <summary>
        /// 标题栏的图标
        /// </summary>
        public string TitleIconImageUrl { get; set; }
    }
}
