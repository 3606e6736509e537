using DradeZo.Foundation.Annotations;
using DradeZo.Modules.ContentManage.Models;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 模型内容数量
    /// </summary>
    public class ContentCountViewModel
    {
        /// <summary>
        /// 模型ID
        /// </summary>
        public int MoldId { get; set; }

        /// <summary>
        /// 模型名称
        /// </summary>
        public string MoldName { get; set; }

        /// <summary>
        /// 模型类型
        /// </summary>
        public MoldType MoldType { get; set; }

        /// <summary>
        /// 所有稿件数量
        /// </summary>
        public int AllContentCount { get; set; }

        /// <summary>
        /// 待审核稿件数量
        /// </summary>
        public int PendingAdoptContentCount { get; set; }

        /// <summary>
        /// 已审核稿件数量
        /// </summary>
        public int AuditedContentCount { get; set; }

        /// <summary>
        /// 草稿稿件数量
        /// </summary>
        public int DraftContentCount { get; set; }

        /// <summary>
        /// 退稿件数
        ///  “我的投稿”独有属性
        /// </summary>
        public int BackspacingCount { get; set; }

        /// <summary>
        /// 是否存在不通过的稿件
        ///  “我的投稿”独有属性
        /// </summary>
        public bool BackspacingExists { get; set; }
    }
}
