using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 扩展的按钮
    /// </summary>
    [ToolboxData("<{0}:ExtendedButton runat=\"server\" />")]
    public class ExtendedButton : Button
    {
    }
}
