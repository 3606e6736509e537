using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 模型的扩展字段：值存在内容的 ExtendContent（XML）中，元素名为字段名
    /// </summary>
    public abstract class BaseExtendField
    {
        /// <summary>
        /// 扩展字段Id
        /// </summary>
        [Key]
        public int ExtendFieldId { get; set; }

        /// <summary>
        /// 所属模型Id
        /// </summary>
        [SuperordinateId]
        public int MoldId { get; set; }

        /// <summary>
        /// 字段名
        /// </summary>
        [Required]
        [Text("字段名")]
        public string ExtendFieldName { get; set; }

        /// <summary>
        /// 显示名称
        /// </summary>
        [Required]
        [Text("显示名称")]
        public string ExtendFieldDisplayName { get; set; }

        /// <summary>
        /// 数据类型
        /// </summary>
        public ExtendFieldType ExtendFieldType { get; set; }

        /// <summary>
        /// 编辑控件
        /// </summary>
        public ExtendFieldControlType ExtendFieldControlType { get; set; }

        /// <summary>
        /// 是否必填
        /// </summary>
        [Boolean("必填")]
        public bool IsRequired { get; set; }

        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 字段设置（XML；下拉、多选字段的选项为 ListItems 元素中的 JSON 对象：值 → 显示文字）
        /// </summary>
        public string Setting { get; set; }

        /// <summary>
        /// 选项（由 InjectExtendFieldList 从 Setting 读出）
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public System.Collections.Generic.IDictionary<string, string> ListItems { get; set; }

        /// <summary>
        /// 上传设置（图片、文件字段），JSON
        /// </summary>
        public string UploadConfig { get; set; }
    }

    /// <summary>
    /// 属于 TMold 模型的扩展字段
    /// </summary>
    public abstract class BaseExtendField<TMold> : BaseExtendField where TMold : class
    {
        /// <summary>
        /// 所属模型
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.ForeignKey(nameof(MoldId))]
        public virtual TMold Mold { get; set; }
    }
}
