using System.Web.UI;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 内容(节点)操作按钮
    /// </summary>
    [ToolboxData("<{0}:ExtendedNodeButton runat=\"server\" />")]
    public class ExtendedNodeButton : ExtendedButton
    {
    }
}
