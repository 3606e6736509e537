/*
 * Page kind for a static-page task detail: home, node or content.
 */
namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 静态页任务明细的页面类型
    /// </summary>
    public enum DetailType
    {
        Home = 0,
        Node = 1,
        Content = 2
    }
}
