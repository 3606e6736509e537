using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 有扩展字段的内容的基类：扩展字段值以 XML 存在 ExtendContent 中
    /// </summary>
    public abstract class BaseExtendContent : IExtendContent
    {
        private ExtendContent extendContentObject;

        /// <summary>
        /// 扩展内容（XML）
        /// </summary>
        [ExtendContentField, ScaffoldColumn(false), ExcludeExport]
        public string ExtendContent { get; set; }

        /// <summary>
        /// 扩展内容
        /// </summary>
        [ScaffoldColumn(false), NotMapped]
        public object ExtendObject => ExtendContentObject;

        /// <summary>
        /// 扩展字段值（用 InitExtendContent 读入）
        /// </summary>
        [NotMapped]
        public ExtendContent ExtendContentObject => extendContentObject ?? (extendContentObject = new ExtendContent());
    }
}
