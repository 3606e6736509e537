using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 节点类型
    /// </summary>
    public enum NodeType
    {
        /// <summary>
        /// 内容列表
        /// </summary>
        [Display(Name = "内容节点")]
        Content = 0,

        /// <summary>
        /// 单页
        /// </summary>
        [Display(Name = "单页节点")]
        Single = 1,

        /// <summary>
        /// 链接
        /// </summary>
        [Display(Name = "链接节点")]
        Link = 2
    }
}
