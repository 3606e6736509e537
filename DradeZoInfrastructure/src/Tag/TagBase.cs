using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Infrastructure.Tag
{
    /// <summary>
    /// 标记：站点内给内容打的标签
    /// </summary>
    public abstract class TagBase
    {
        /// <summary>
        /// 标记Id
        /// </summary>
        [Key]
        public int TagId { get; set; }

        /// <summary>
        /// 标记名称
        /// </summary>
        [Required, Text("标记名称")]
        public string TagName { get; set; }

        /// <summary>
        /// 所属站点Id
        /// </summary>
        [SuperordinateId]
        public int SiteId { get; set; }
    }
}
