using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 录入者稿费统计模型
    /// </summary>
    [DisplayName("录入者稿费")]
    [Grid(MultiSelect = false)]
    public class RemunerationOfInputterViewModel
    {
        /// <summary>
        /// 录入者名称
        /// </summary>
        [Text("录入者名称")]
        [GridSearch]
        [GridColumn("录入者名称", Key = true)]
        public string AdministratorName { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        [Text("昵称")]
        [GridSearch]
        [GridColumn("昵称")]
        public string NickName { get; set; }

        /// <summary>
        /// 稿费总分数
        /// </summary>
        [Text("稿费总分数")]
        [GridColumn("稿费总分数", Sortable = true)]
        public int Remuneration { get; set; }
    }
}
