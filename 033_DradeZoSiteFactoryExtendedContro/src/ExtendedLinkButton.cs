using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 扩展的LinkButton
    /// </summary>
    [ToolboxData("<{0}:ExtendedLinkButton runat=\"server\"></{0}:ExtendedLinkButton>")]
    public class ExtendedLinkButton : LinkButton
    {
    }
}
