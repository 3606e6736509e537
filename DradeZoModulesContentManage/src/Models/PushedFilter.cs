using System.ComponentModel.DataAnnotations;


namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// Values 0 and 1 filter within this site group. Values 2 to 4 filter by external interface,
    /// external site or external node.
    /// </summary>
    public enum PushedFilter
    {
        /// <summary>
        /// 本站群站点
        /// </summary>
       [Display(Name = "本站群站点")]
          Site=0,

        /// <summary>
        /// 本站群节点
        /// </summary>
        [Display(Name = "本站群节点")]
          SiteNode =1,

        /// <summary>
        /// 外站群接口
        /// </summary>
        [Display(Name = "外站群接口")]
          SiteInterface=2,

        /// <summary>
        /// 外站群站点
        /// </summary>
        [Display(Name = "外站群站点")]
          ExternalSite=3,

        /// <summary>
        /// 外站群节点
        /// </summary>
        [Display(Name = "外站群节点")]
          ExternalSiteNode =4

    }
}
