/*
 * Which editing control renders an extend field's value.
 */
namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 扩展字段的编辑控件
    /// </summary>
    public enum ExtendFieldControlType
    {
        TextBox = 0,
        TextArea = 1,
        HtmlEditor = 2
    }
}
