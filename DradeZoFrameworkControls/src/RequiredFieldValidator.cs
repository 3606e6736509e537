namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// 必填验证：输入为空（或等于 InitialValue）时验证失败，服务器端和浏览器端都检查。
    /// </summary>
    [System.Web.UI.ToolboxData("<{0}:RequiredFieldValidator ID=\"Vrf\" runat=\"server\"></{0}:RequiredFieldValidator>")]
    public class RequiredFieldValidator : System.Web.UI.WebControls.RequiredFieldValidator
    {
    }

    /// <summary>
    /// 编辑器（PEeditor）内容的必填验证。
    /// </summary>
    [System.Web.UI.ToolboxData("<{0}:FckEditorValidator ID=\"Vfck\" runat=\"server\"></{0}:FckEditorValidator>")]
    public class FckEditorValidator : RequiredFieldValidator
    {
    }
}
