using DradeZo.Foundation.Search;

namespace DradeZo.Foundation.WebGrid
{
    /// <summary>
    /// 树形表格的请求参数
    /// </summary>
    public class TreeGridParameters : PageSearchParameters
    {
    }
}
