using System.ComponentModel.DataAnnotations;


namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 公开信息：语种
    /// </summary>
    public enum Languages
    {
        /// <summary>
        /// 中文
        /// </summary>
        [Display(Name = "汉语（中文）")]
        Chinese = 0,

        /// <summary>
        /// 其他
        /// </summary>
        [Display(Name = "其他")]
        Other = 1
    }
}
