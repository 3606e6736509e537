using DradeZo.Modules.ContentManage.Models;
using System;

namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 栏目统计新增时间
    /// </summary>
    public class NodeLastTimeViewModel
    {
        /// <summary>
        /// 栏目id
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// 栏目最近新增时间
        /// </summary>
        public DateTime LastTime { get; set; }
    }
}
