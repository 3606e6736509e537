/*
 * Push target: 0 is the local station group, 1 is a lower-level group of an external station.
 */
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    public enum PushType
    {
        /// <summary>
        /// 本站群
        /// </summary>
        [Display(Name = "本站群")]
        Station=0,

        /// <summary>
        /// 外站群下级站群
        /// </summary>
        [Display(Name = "外站下级站群")]
        ExternalStation=1
        
    }
}
