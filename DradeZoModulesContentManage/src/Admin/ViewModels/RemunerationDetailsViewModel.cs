using System;
using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 稿费统计明细模型
    /// </summary>
    [DisplayName("稿费统计明细")]
    [Grid(MultiSelect = false, SortOrder = SortOrder.Descending)]
    public class RemunerationDetailsViewModel
    {
        /// <summary>
        /// 录入者名称
        /// </summary>
        [Text("录入者")]
        [GridFilter(Label = "录入者")]
        [GridColumn("录入者名称", Key = true, Sortable = true)]
        public string AdministratorName{ get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        [Text("昵称")]
        [GridColumn("昵称", Sortable = true)]
        public string NickName { get; set; }


        /// <summary>
        /// 部门
        /// </summary>
        [Text("发文部门")]
        [GridFilter(Label = "发文部门")]
        [GridColumn("发文部门", Sortable = true)]
        public string DepartmentName { get; set; }

        /// <summary>
        /// 部门编号
        /// </summary>
        [ExcludeExport]
        public int? DepartmentId { get; set; }

        /// <summary>
        /// 数据来源
        /// </summary>
        [Text("数据来源")]
        [GridColumn("数据来源")]
        public string Source { get; set; }

        /// <summary>
        /// 文章标题
        /// </summary>
        [Text("文章标题")]
        [GridColumn("文章标题", Sortable = true)]
        public string Title { get; set; }

        /// <summary>
        /// 作者
        /// </summary>
        [Text("作者")]
        [GridColumn("作者", Sortable = true)]
        public string Author { get; set; }

        /// <summary>
        /// 稿费金额
        /// </summary>
        [Integer("稿费金额")]
        [GridFilter(Label = "稿费金额")]
        [GridColumn("稿费金额", Sortable = true)]
        public int Remuneration { get; set; }

        /// <summary>
        /// 评分时间
        /// </summary>        
        [DateTime("评分时间"), GridFilter(Label = "评分时间")]
        [GridColumn("评分时间", Sortable = true)]
        public DateTime ScoreTime { get; set; }
    }
}
