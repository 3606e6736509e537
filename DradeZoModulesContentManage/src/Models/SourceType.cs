using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 内容来源
    /// </summary>
    public enum SourceType
    {
        /// <summary>
        /// 本站录入
        /// </summary>
        [Display(Name = "本站")]
        HomeStation = 0,

        /// <summary>
        /// 推送
        /// </summary>
        [Display(Name = "推送")]
        Push = 1,

        /// <summary>
        /// 会员投稿
        /// </summary>
        [Display(Name = "投稿")]
        Submit = 2,

        /// <summary>
        /// 接口导入
        /// </summary>
        [Display(Name = "接口导入")]
        APIImport = 3,

        /// <summary>
        /// 采用其他站点的内容
        /// </summary>
        [Display(Name = "采用")]
        Adoptanother = 4,

        /// <summary>
        /// 数据采集
        /// </summary>
        [Display(Name = "数据采集")]
        DataCollection = 5,

        /// <summary>
        /// 自定义项目
        /// </summary>
        [Display(Name = "自定义项目")]
        CustomProject = 6,

        /// <summary>
        /// 会员在前台投稿
        /// </summary>
        [Display(Name = "会员投稿")]
        UserSubmit = 7
    }
}
