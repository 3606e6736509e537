using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 字段元数据特性基类：字段的显示名称及编辑、显示时的公共设置
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public abstract class BaseAttribute : Attribute
    {
        protected BaseAttribute()
        {
        }

        protected BaseAttribute(string displayName)
        {
            DisplayName = displayName;
        }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string DisplayName { get; set; }
        /// <summary>
        /// 编辑时是否显示
        /// </summary>
        public bool ShowForEdit { get; set; } = true;
        /// <summary>
        /// 查看时是否显示
        /// </summary>
        public bool ShowForDisplay { get; set; } = true;
        /// <summary>
        /// 是否隐藏
        /// </summary>
        public bool Hidden { get; set; }
        /// <summary>
        /// 是否只读
        /// </summary>
        public bool ReadOnly { get; set; }
        /// <summary>
        /// 是否显示必填标记
        /// </summary>
        public bool RequiredFlag { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int Order { get; set; }
        /// <summary>
        /// 宽度（像素）
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// 宽度（百分比）
        /// </summary>
        public int WidthPercent { get; set; }
        /// <summary>
        /// 编辑模板名称
        /// </summary>
        public string TemplateHint { get; set; }
        /// <summary>
        /// 水印文字
        /// </summary>
        public string Watermark { get; set; }
        /// <summary>
        /// 验证用正则表达式
        /// </summary>
        public string RegexPattern { get; set; }
        /// <summary>
        /// 验证失败时的提示
        /// </summary>
        public string ErrorMessage { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 数据源名称
        /// </summary>
        public string DataSource { get; set; }
    }
}
