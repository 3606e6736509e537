/*
 * Form model for applying one set of node settings to many nodes at once: route rules, view
 * templates, visibility switches, the 前台样式 and 移动设备 sections opened by Legend attributes, and the
 * audit, related-content and comment options. Defaults exist only as attribute metadata, so a
 * model built with new holds false in ShowOnMenu and 0 in RelatedContentCount, whose default is
 * written as the string "10". AuditProcessId is nullable, and its select shows 默认一级审核流程 as the
 * unspecified item. Per the tooltips, EnabledComment depends on the content-manage comment switch,
 * and DefaultEnabledContentComment depends on the node's EnabledComment.
 */
using System;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.ContentManage.Models;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 批量设置节点视图模型
    /// </summary>
    public class BatchSetNodeViewModel
    {
        /// <summary>
        /// The option string maps each stored route template to a label that repeats the template
        /// and adds a note. The three choices differ only in the leading placeholder, {NodeId},
        /// {Identifier} or {NestedIdentifier}, and all end in {?_{pageid}}. ContentPageRouteRule
        /// below offers the same three prefixes followed by /content_{id}{?_{pageid}}. Nothing here
        /// ties the two choices together, so the list rule and the content rule can be set to
        /// different prefixes. The option list uses single quotes inside the C# string, so it needs
        /// no escaping.
        /// </summary>
        [ComboBox("列表页路由规则", "{'{NodeId}{?_{pageid}}':'{NodeId}{?_{pageid}}：节点Id','{Identifier}{?_{pageid}}':'{Identifier}{?_{pageid}}：节点标识符','{NestedIdentifier}{?_{pageid}}':'{NestedIdentifier}{?_{pageid}}：嵌套节点标识符'}", 200)]
        public string ListPageRouteRule { get; set; }

        /// <summary>
        /// 内容页路由规则
        /// </summary>
        [ComboBox("内容页路由规则", @"{'{NodeId}/content_{id}{?_{pageid}}':'{NodeId}/content_{id}{?_{pageid}}：节点Id','{Identifier}/content_{id}{?_{pageid}}':'{Identifier}/content_{id}{?_{pageid}}：节点标识符','{NestedIdentifier}/content_{id}{?_{pageid}}':'{NestedIdentifier}/content_{id}{?_{pageid}}：嵌套节点标识符'}", 200)]
        public string ContentPageRouteRule { get; set; }

        /// <summary>
        /// 列表首页模板
        /// </summary>
        [ViewPath("列表首页模板")]
        public string ListHomeViewPath { get; set; }

        /// <summary>
        /// 列表页模板
        /// </summary>
        [ViewPath("列表页模板")]
        public string ListViewPath { get; set; }

        /// <summary>
        /// 单页模板
        /// </summary>
        [ViewPath("单页模板")]
        [ToolTip("设置仅对单页节点有效。")]
        public string SingleViewPath { get; set; }

        /// <summary>
        /// 内容页模板
        /// </summary>
        [ViewPath("内容页模板")]
        public string ContentViewPath { get; set; }

        /// <summary>
        /// 搜索结果页模板
        /// </summary>
        [ViewPath("搜索结果页模板")]
        public string SearchListViewPath { get; set; }

        /// <summary>
        /// 禁止添加内容
        /// </summary>
        [Boolean("禁止添加内容", "是", "否", BooleanUIType.VerticalButtonCheckBox)]
        [ToolTip("当此节点下有子节点时不可在此节点中添加内容。")]
        public bool ContentChangeless { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [MultilineText("描述", MaxLength = 4000)]
        public string Description { get; set; }

        /// <summary>
        /// 菜单中显示
        /// </summary>
        [GridColumn]
        [Boolean("是否在菜单上显示", "是", "否", BooleanUIType.VerticalButtonCheckBox, DefaultValue = true)]
        public bool ShowOnMenu { get; set; }

        /// <summary>
        /// 新窗口打开
        /// </summary>
        [Boolean("是否在新窗口打开", "是", "否", BooleanUIType.VerticalButtonCheckBox)]
        public bool IsBlank { get; set; }

        /// <summary>
        /// 节点图片
        /// </summary>
        [UploadImage("节点图片", "NodeFeaturedImage", "NodeId, NodeIdentifier", true, 1000)]
        public string FeaturedImage { get; set; }

        /// <summary>
        /// META关键词
        /// </summary>
        [MultilineText("节点META关键词")]
        public string MetaKeywords { get; set; }

        /// <summary>
        /// META网页描述
        /// </summary>
        [MultilineText("节点META网页描述")]
        public string MetaDescription { get; set; }
        #region 前台样式
        /// <summary>
        /// 每页显示的内容数
        /// </summary>
        [Legend("前台样式")]
        [Integer("每页显示的内容数")]
        public int ContentPageSize { get; set; }



        /// <summary>
        /// 排序方式
        /// </summary>
        [Enum("内容列表排序方式", DradeZo.Foundation.Annotations.SelectUIType.RadioButton, TemplateHint = nameof(ContentOrderType))]
        public OrderType ContentOrderType { get; set; }

        /// <summary>
        /// 归档时间
        /// </summary>
        [DateTime("归档时间")]
        [ToolTip("设置仅对归档节点有效。")]
        public DateTime ArchivedTime { get; set; }

        /// <summary>
        /// 位置导航处显示
        /// </summary>
        [Boolean("位置导航处显示", "是", "否", BooleanUIType.VerticalButtonCheckBox, DefaultValue = true)]
        public bool ShowOnPath { get; set; }

        /// <summary>
        /// 网站地图处显示
        /// </summary>
        [Boolean("在网站地图（节点导航）处显示", "是", "否", BooleanUIType.VerticalButtonCheckBox, DefaultValue = true)]
        public bool ShowOnMap { get; set; }

        /// <summary>
        /// 在父节点的分类列表处显示
        /// </summary>
        [Boolean("在父节点的分类列表处显示", "是", "否", BooleanUIType.VerticalButtonCheckBox, DefaultValue = true)]
        public bool ShowOnParentNodeList { get; set; }

        /// <summary>
        /// 内容在新窗口
        /// </summary>
        [Boolean("内容在新窗口打开", "是", "否", BooleanUIType.VerticalButtonCheckBox, DefaultValue = true)]
        public bool ContentOpenInNewTarget { get; set; }
        #endregion
        #region 移动设备
        /// <summary>
        /// 启用手机端
        /// </summary>
        [Legend("移动设备")]
        [Boolean("是否启用手机端", "是", "否", BooleanUIType.VerticalButtonCheckBox, DefaultValue =false)]
        public bool PhoneViewEnabled { get; set; }

        /// <summary>
        /// 启用平板端
        /// </summary>
        [Boolean("是否启用平板端", "是", "否", BooleanUIType.VerticalButtonCheckBox, DefaultValue =false)]
        public bool PadViewEnabled { get; set; }
        #endregion

        /// <summary>
        /// 节点更新周期
        /// </summary>
        [IntegerSelect("节点更新周期")]
        public int NodeUpdateCycleId { get; set; }

        /// <summary>
        /// 审核流程
        /// </summary>
        [IntegerSelect("审核流程", UnspecifiedItemText = "默认一级审核流程")]
        public int? AuditProcessId { get; set; }

        /// <summary>
        /// 此节点相关内容的显示数
        /// </summary>
        [DynamicMetadata]
        [Integer("此节点相关内容的显示数", DefaultValue = "10")]
        public int RelatedContentCount { get; set; }

        /// <summary>
        /// 自动补全关联内容
        /// </summary>
        [DynamicMetadata]
        [Boolean("自动补全关联内容", "是", "否", BooleanUIType.VerticalButtonCheckBox, DefaultValue = true)]
        [ToolTip("如果开启，当手工设置的相关内容数量达不到在“此节点相关内容的显示数”这里指定的数值时，或没有手工设置相关内容时，系统自动通过全文检索功能找到包含了在“关键词”字段中设置的关键词的相关内容，并填充到相关内容列表中，以尽量保证足额显示相关内容（但如果通过全文检索也找不到相应数量的相关内容时，则无法足额显示）。")]
        public bool EnableAutoCompleteRelatedContent { get; set; }

        /// <summary>
        /// 开启/关闭评论
        /// </summary>
        [Boolean("是否开启评论", "是", "否", BooleanUIType.VerticalButtonCheckBox, DefaultValue = false)]
        [ToolTip("当内容管理配置的评论开关开启时<br/>该选项才会起作用！")]
        public bool EnabledComment { get; set; }

        /// <summary>
        /// 开启/关闭评论
        /// </summary>
        [Boolean("栏目下的内容是否默认开启评论", "是", "否", BooleanUIType.VerticalButtonCheckBox, DefaultValue = false)]
        [ToolTip("当节点的“是否开启评论”开启时<br/>该选项才会起作用！")]
        public bool DefaultEnabledContentComment { get; set; }

        /// <summary>
        /// 关闭后此节点下的内容审核通过后不可修改
        /// </summary>
        [Boolean("是否允许修改已经审核通过的内容", "是", "否", BooleanUIType.VerticalButtonCheckBox, DefaultValue = false)]
        [ToolTip("关闭后此节点下的内容审核通过后不可修改")]
        public bool EnableModifyAfterAudit { get; set; }

        /// <summary>
        /// 节点状态
        /// </summary>
        [Boolean("节点状态", "开启", "关闭", BooleanUIType.ButtonCheckBox, DefaultValue = false)]
        [ToolTip("节点状态：开启/关闭节点。")]
        public bool NodeStatus { get; set; }
    }
}
