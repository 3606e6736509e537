using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 节点状态
    /// </summary>    
    public enum NodeStatus
    {
        /// <summary>
        /// 开启
        /// </summary>
        [Display(Name = "开启")]
        Open = 1,

        /// <summary>
        /// 关闭
        /// </summary>
        [Display(Name = "关闭")]
        Close = 0,

        /// <summary>
        /// 隐藏
        /// </summary>
        [Display(Name = "自动隐藏")]
        Hide = -1
    }
}
