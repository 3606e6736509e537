/*
 * Adds a formatted URL and a target window to a tree parent node, so a grouped category entry can
 * open a link.
 */
using Newtonsoft.Json;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// Only Target carries a fixed JSON name, "target".
    /// </summary>
    public class TreeGroupCategory : TreeParentNode
    {

        /// <summary>
        /// 格式化后的路径
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 打开链接时使用的目标窗口名，如_top
        /// </summary>
        [JsonProperty("target")]
        public string Target { get; set; }

    }
}
