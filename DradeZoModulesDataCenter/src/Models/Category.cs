using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.DataCenter.Models
{
    /// <summary>
    /// 数据中心的共享分类
    /// </summary>
    public class Category
    {
        /// <summary>
        /// 分类Id
        /// </summary>
        [Key]
        public int CategoryId { get; set; }

        /// <summary>
        /// 分类名称
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 所属模块
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// 模块中的模型Id
        /// </summary>
        public int ModuleMoldId { get; set; }

        /// <summary>
        /// 上级分类Id
        /// </summary>
        public int? ParentId { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 有效天数；0 为长期有效
        /// </summary>
        public int EffectiveDays { get; set; }
    }
}
