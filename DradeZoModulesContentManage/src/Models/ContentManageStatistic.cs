using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.EChart;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.WebChart;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 内容管理统计：按一种分组统计一种内容的数量，以图表显示
    /// </summary>
    [DisplayName("内容管理统计")]
    public class ContentManageStatistic
    {
        [Key]
        public int ContentManageStatisticId { get; set; }

        /// <summary>
        /// 统计名称
        /// </summary>
        [Required, Display(Name = "统计名称")]
        public string StatisticName { get; set; }

        /// <summary>
        /// 统计的内容类型
        /// </summary>
        [Display(Name = "内容类型")]
        public MoldType MoldType { get; set; }

        /// <summary>
        /// 分组方式
        /// </summary>
        [Display(Name = "统计选项")]
        public ContentManageGroupByType ContentManageGroupByType { get; set; }

        /// <summary>
        /// 是否统计分组值为空的内容
        /// </summary>
        [Display(Name = "统计选项值不限")]
        public bool GroupByTypeValueLimitable { get; set; }

        /// <summary>
        /// 是否统计实际内容（含引用产生的内容）
        /// </summary>
        [Display(Name = "统计实际内容")]
        public bool IsActualContentStatistic { get; set; }

        /// <summary>
        /// 统计的站点Id，以逗号分隔；为空时不限
        /// </summary>
        public string SiteConstraint { get; set; }

        /// <summary>
        /// 统计的站点（编辑时使用）
        /// </summary>
        [NotMapped, Display(Name = "统计站点")]
        public List<Site> Sites { get; set; }

        /// <summary>
        /// 图表类型
        /// </summary>
        [Display(Name = "图表类型")]
        public ChartType ChartType { get; set; }

        /// <summary>
        /// 图表配置（以 JSON 保存）
        /// </summary>
        public Option Option { get; set; } = new Option();

        /// <summary>
        /// 内容的筛选条件（以 JSON 保存）
        /// </summary>
        public SearchConstraint SearchConstraint { get; set; } = new SearchConstraint();

        /// <summary>
        /// 图表的系列（以 JSON 保存）
        /// </summary>
        public SeriesConstraint SeriesConstraint { get; set; } = new SeriesConstraint();
    }
}
