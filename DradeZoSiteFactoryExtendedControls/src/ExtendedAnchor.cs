using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 扩展的链接(a)
    /// </summary>
    [ToolboxData("<{0}:ExtendedAnchor runat=\"server\"></{0}:ExtendedAnchor>")]
    public class ExtendedAnchor : HtmlAnchor
    {
    }
}
