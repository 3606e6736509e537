/*
 * Form model for a batch find-and-replace over content. The editor picks a site, a column, a
 * content mold and one or more fields, then supplies the text to find and its replacement. Two
 * switches turn on case-insensitive matching and regular-expression matching.
 */
using System;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    public class BatchReplacementViewModel
    {
        /// <summary>
        /// 动态元数据
        /// </summary>
        [DynamicMetadata]
        [IntegerSelect("选择站点", DradeZo.Foundation.Annotations.SelectUIType.RadioButton, false, RequiredFlag = true)]
        [Required]
        public int SiteId { get; set; }

        /// <summary>
        /// NodeId is a string, unlike the int SiteId and MoldId, and it carries no [Required]. The
        /// tooltip says that leaving it empty targets every column.
        /// </summary>
        [DynamicMetadata]
        [Legend("批量替换")]
        [TreeSelect("选择栏目", TemplateHint = "NodeSelect", RequiredFlag = true)]
        [ToolTip("不指定节点则为所有栏目")]
        public string NodeId { get; set; }

        /// <summary>
        /// 动态元数据
        /// </summary>
        [DynamicMetadata]
        [IntegerSelect("选择模型", DradeZo.Foundation.Annotations.SelectUIType.RadioButton, false, RequiredFlag = true)]
        [Required]
        public int MoldId { get; set; }

        /// <summary>
        /// 动态元数据
        /// </summary>
        [DynamicMetadata]
        [TextSelect("请选择替换字段", DradeZo.Foundation.Annotations.SelectUIType.TagsInput)]
        [Required]
        public string Field { get; set; }

        /// <summary>
        /// Both texts start as string.Empty rather than null. Only OldValue is required.
        /// </summary>
        [MultilineText("要替换的内容")]
        [Required]
        public string OldValue { get; set; } = string.Empty;

        [MultilineText("替换后的内容")]
        public string NewValue { get; set; } = string.Empty;

        [Boolean("忽略大小写", "是", "否", BooleanUIType.VerticalButtonCheckBox)]
        public bool IgnoreCase { get; set; }

        [Boolean("使用正则替换", "是", "否", BooleanUIType.VerticalButtonCheckBox)]
        public bool UseRegular { get; set; }
    }
}
