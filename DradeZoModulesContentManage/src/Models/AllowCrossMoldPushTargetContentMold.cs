using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 允许跨模型推送的目标模型
    /// </summary>
    public class AllowCrossMoldPushTargetContentMold
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// 当前模型Id
        /// </summary>
        public int CurrentMoldId { get; set; }

        /// <summary>
        /// 目标模型Id
        /// </summary>
        public int MoldId { get; set; }
    }
}
