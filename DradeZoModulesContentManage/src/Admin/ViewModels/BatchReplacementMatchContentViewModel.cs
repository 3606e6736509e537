using System;
using System.Linq;
using DradeZo.Foundation.Annotations;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 批量内容替换匹配内容试图模型
    /// </summary>
    public class BatchReplacementMatchContentViewModel
    {
        /// <summary>
        /// 内容Id
        /// </summary>
        [GridColumn("内容Id")]
        [Id]
        public int ContentId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        [GridColumn("标题", Width = 400)]
        [GridSearch(Label = "标题", Operators = DradeZo.Foundation.Annotations.ConditionalOperator.Contains)]
        public string Title { get; set; }
        /// <summary>
        /// 匹配字段
        /// </summary>
        [GridColumn("匹配字段", CustomFormatter = "ReplaceFields")]
        [GridSearch(Label = "匹配字段", Operators = DradeZo.Foundation.Annotations.ConditionalOperator.Contains)]
        public string Fields { get; set; }
        /// <summary>
        /// 所属栏目
        /// </summary>
        [GridColumn("所属栏目")]
        [GridSearch(Label = "所属栏目", Operators = DradeZo.Foundation.Annotations.ConditionalOperator.Contains)]
        public string NodeName { get; set; }
    }
}
