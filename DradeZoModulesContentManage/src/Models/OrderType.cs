using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// PublishTimeDesc is 0 and so is the default order. Hits and HitsAndPublishTime both sort by
    /// clicks, highest first. The second one orders equal click counts by newest publish time.
    /// </summary>
    public enum OrderType
    {
        /// <summary>
        /// 按发布时间降序
        /// </summary>
        [Display(Name = "按发布时间降序")]
        PublishTimeDesc = 0,

        /// <summary>
        /// 按发布时间升序
        /// </summary>
        [Display(Name = "按发布时间升序")]
        PublishTimeAsc = 1,

        /// <summary>
        /// 按ID降序
        /// </summary>
        [Display(Name = "按Id降序")]
        IdDesc = 2,

        /// <summary>
        /// 按Id升序
        /// </summary>
        [Display(Name = "按Id升序")]
        IdAsc = 3,

        /// <summary>
        /// 按点击数降序
        /// </summary>
        [Display(Name = "按点击数降序")]
        Hits = 4,

        /// <summary>
        /// 按点击数降序/发布时间降序
        /// </summary>
        [Display(Name = "按点击数降序/发布时间降序")]
        HitsAndPublishTime = 5
    }
}
