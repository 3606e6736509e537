/*
 * Row recording that a template page reads data identified by PartialIdentifier, so pages using it
 * can be located by site, node and route.
 */
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 模板（站点首页或节点页）引用了哪个节点的局部数据：节点内容变化时清除引用它的页面缓存
    /// </summary>
    public class TemplatePartialRelation
    {
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// 模板文件路径
        /// </summary>
        public string TemplatePath { get; set; }

        /// <summary>
        /// 模板页面的路由地址
        /// </summary>
        public string TemplateRouteUrl { get; set; }

        /// <summary>
        /// Site owning the template; together with TemplateNodeId it identifies the page.
        /// </summary>
        public int TemplateSiteId { get; set; }

        /// <summary>
        /// 模板所属节点，站点首页为 0
        /// </summary>
        public int TemplateNodeId { get; set; }

        /// <summary>
        /// 被引用数据的标识（节点标识符）
        /// </summary>
        public string PartialIdentifier { get; set; }

        /// <summary>
        /// Module that owns PartialIdentifier; ContentManage is the only value.
        /// </summary>
        public PartialModule PartialModule { get; set; }
    }
}
