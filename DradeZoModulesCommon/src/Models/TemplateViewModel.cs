/*
 * Identifies one template page by file path, route URL, site and node, the same fields that
 * TemplatePartialRelation stores.
 */
namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 一个模板页面
    /// </summary>
    public class TemplateViewModel
    {
        /// <summary>
        /// 模板文件路径（相对于内容根目录，如 ~/Views/站点/节点列表.cshtml）
        /// </summary>
        public string TemplatePath { get; set; }

        public string TemplateRouteUrl { get; set; }

        public int TemplateSiteId { get; set; }

        public int TemplateNodeId { get; set; }
    }
}
