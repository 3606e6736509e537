/*
 * Holds one row of per-inputter submission and scoring figures: identifying text such as the
 * inputter, nickname, department and source, followed by integer counts and scores. Every member
 * is an auto-property with no logic, so TotalScore and the other figures are whatever the code
 * that fills the object assigns; nothing here derives one value from another. Unlike
 * ScoreOfDepartmentViewModel in the same namespace, which keys on DepartmentName, this class has a
 * separate integer Id and no department category fields.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    ///<summary>
    ///录入者总分视图
    ///</summary>
    [DisplayName("录入者总分统计")]
    [Grid(MultiSelect = false)]
    public class ScoreOfInputterViewModel
    {

        /// <summary>
        /// Id is the only member carrying the Id attribute. It also has ExcludeExport and a
        /// GridColumn with Hidden = true, which sets it apart from the name and score columns that
        /// have no Hidden setting.
        /// </summary>
        [Id]
        [ExcludeExport]
        [GridColumn("Id", Hidden = true)]
        public int Id { get; set; }

        /// <summary>
        /// 部门Id
        /// </summary>
        [ExcludeExport]
        public int? DepartmentId { get; set; }

        /// <summary>
        /// 录入者名称
        /// </summary>
        [GridColumn("录入者名称", Sortable = true)]
        [GridSearch]
        [Text("录入者名称")]
        public string AdministratorName { get; set; }

        /// <summary>
        /// 数据采集账户的昵称
        /// </summary>
        [GridColumn("昵称", Sortable = true)]
        [GridSearch]
        [Text("昵称")]
        public string NickName { get; set; }

        /// <summary>
        /// 部门名称
        /// </summary>
        [GridColumn("部门", Sortable = true)]
        [GridSearch]
        [Text("部门")]
        public string DepartmentName { get; set; }

        /// <summary>
        /// 数据来源
        /// </summary>
        [GridColumn("数据来源")]
        [Text("数据来源")]
        public string Source { get; set; }

        /// <summary>
        /// 报送量
        /// </summary>
        [GridColumn("报送量", Sortable = true, Fixed = true, Width = 8)]
        [Text("报送量")]
        public int DataCount { get; set; }

        /// <summary>
        /// 录用量
        /// </summary>
        [GridColumn("录用量", Sortable = true, Fixed = true, Width = 8)]
        [Text("录用量")]
        public int ApproveDataCount { get; set; }

        /// <summary>
        /// 内容总分数
        /// </summary>
        [GridColumn("内容总分数", Sortable = true, Fixed = true, Width = 8)]
        [Text("内容总分数")]
        public int ContentScore { get; set; }

        /// <summary>
        /// 图片总分数
        /// </summary>
        [GridColumn("图片总分数", Sortable = true, Fixed = true, Width = 8)]
        [Text("图片总分数")]
        public int PhotoScore { get; set; }

        /// <summary>
        /// 合稿总分数
        /// </summary>
        [GridColumn("合稿总分数", Sortable = true, Fixed = true, Width = 8)]
        [Text("合稿总分数")]
        public int MergeScore { get; set; }

        /// <summary>
        /// 时效总分数
        /// </summary>
        [GridColumn("时效总分数", Sortable = true, Fixed = true, Width = 8)]
        [Text("时效总分数")]
        public int TimeScore { get; set; }

        /// <summary>
        /// 总分
        /// </summary>
        [GridColumn("总分", Sortable = true, Fixed = true, Width = 8)]
        [Text("总分")]
        public int TotalScore { get; set; }
    }
}
