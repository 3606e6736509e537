using Newtonsoft.Json;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
/// 自定义树
/// </summary>
public class TreeGroupCategory : TreeParentNode
{
    /// <summary>
    /// 链接
    /// </summary>
    public string Url { get; set; }

    /// <summary>
    /// URL打开方式
    /// </summary>
    [JsonProperty("target")]
    public string Target { get; set; }
}
