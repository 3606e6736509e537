using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 内容模型
    /// </summary>
    public class ContentMold
    {
        /// <summary>
        /// 模型Id
        /// </summary>
        [Key]
        public int MoldId { get; set; }

        /// <summary>
        /// 模型名称
        /// </summary>
        public string MoldName { get; set; }

        /// <summary>
        /// 模型分类
        /// </summary>
        public MoldType MoldType { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 是否允许推送到其他模型的节点
        /// </summary>
        public bool AllowCrossMoldPush { get; set; }

        /// <summary>
        /// 默认列表页模板
        /// </summary>
        public string DefaultListViewPath { get; set; }

        /// <summary>
        /// 默认内容页模板
        /// </summary>
        public string DefaultContentViewPath { get; set; }

        /// <summary>
        /// 高级搜索页模板
        /// </summary>
        public string AdvancedSearchViewPath { get; set; }

        /// <summary>
        /// 后台管理页视图
        /// </summary>
        public string ManageViewPath { get; set; }

        /// <summary>
        /// 后台添加页视图
        /// </summary>
        public string CreateViewPath { get; set; }

        /// <summary>
        /// 后台修改页视图
        /// </summary>
        public string ModifyViewPath { get; set; }

        /// <summary>
        /// 后台查看页视图
        /// </summary>
        public string DetailsViewPath { get; set; }

        /// <summary>
        /// 扩展字段
        /// </summary>
        public ICollection<ContentExtendField> ExtendFields { get; set; } = new List<ContentExtendField>();

        /// <summary>
        /// 允许跨模型推送的目标模型
        /// </summary>
        public ICollection<AllowCrossMoldPushTargetContentMold> AllowCrossMoldPushTargetContentMolds { get; set; } = new List<AllowCrossMoldPushTargetContentMold>();
    }
}
