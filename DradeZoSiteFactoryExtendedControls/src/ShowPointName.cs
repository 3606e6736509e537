using System.Web;
using System.Web.UI;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 显示网站设置的点券名称(UserConfig.PointName)
    /// </summary>
    [ToolboxData("<{0}:ShowPointName runat=\"server\" />")]
    public class ShowPointName : Control
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(HttpUtility.HtmlEncode(SiteConfig.UserConfig.PointName));
        }
    }
}
