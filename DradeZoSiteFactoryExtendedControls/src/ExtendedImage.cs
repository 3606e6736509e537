using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 扩展的图片：ImageWidth、ImageHeight为显示的最大宽度和高度，图片按比例缩小
    /// </summary>
    [ToolboxData("<{0}:ExtendedImage runat=\"server\" />")]
    public class ExtendedImage : HtmlImage
    {
        /// <summary>
        /// 显示的最大宽度(像素)，0为不限
        /// </summary>
        [Description("显示的最大宽度"), DefaultValue(0)]
        public int ImageWidth
        {
            get { return ViewState["ImageWidth"] == null ? 0 : (int)ViewState["ImageWidth"]; }
            set { ViewState["ImageWidth"] = value; }
        }

        /// <summary>
        /// 显示的最大高度(像素)，0为不限
        /// </summary>
        [Description("显示的最大高度"), DefaultValue(0)]
        public int ImageHeight
        {
            get { return ViewState["ImageHeight"] == null ? 0 : (int)ViewState["ImageHeight"]; }
            set { ViewState["ImageHeight"] = value; }
        }

        protected override void RenderAttributes(HtmlTextWriter writer)
        {
            if (ImageWidth > 0)
            {
                Style["max-width"] = ImageWidth + "px";
            }
            if (ImageHeight > 0)
            {
                Style["max-height"] = ImageHeight + "px";
            }
            base.RenderAttributes(writer);
        }
    }
}
