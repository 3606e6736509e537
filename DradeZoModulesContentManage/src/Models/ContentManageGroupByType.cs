using System.ComponentModel.DataAnnotations;


namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 内容管理分组查询类型
    /// </summary>
    public enum ContentManageGroupByType
    {
        #region 通用类型
        /// <summary>
        /// 所属站点
        /// </summary>
        [Display(Name = "按所属站点分组")]
        BelongSite = 1,

        /// <summary>
        /// 来源站点
        /// </summary>
        [Display(Name = "按来源站点分组")]
        SourceSite = 2,

        /// <summary>
        /// 节点
        /// </summary>
        [Display(Name = "按节点分组")]
        Node = 3,

        /// <summary>
        /// 发文人员
        /// </summary>
        [Display(Name = "按发文人员分组")]
        Inputter = 4,

        /// <summary>
        /// 信息模型
        /// </summary>
        [Display(Name = "按内容模型分组")]
        ContentMold = 5,

        /// <summary>
        /// 年份
        /// </summary>
        [Display(Name = "按发布时间年份分组")]
        Year = 6,

        /// <summary>
        /// 月份
        /// </summary>
        [Display(Name = "按发布时间月份分组")]
        Month = 7,

        /// <summary>
        /// 日份
        /// </summary>
        [Display(Name = "按发布时间日份分组")]
        Day = 8,
        #endregion


        #region 原公开信息查询类型

        /// <summary>
        /// 按体裁分类
        /// </summary>
        [Display(Name = "按体裁分组")]
        ThemeCategory = 9,

        /// <summary>
        /// 按信息公开目录分类
        /// </summary>
        [Display(Name = "按信息公开目录分组")]
        SubjectCategory = 10,

        /// <summary>
        /// 按服务对象分类
        /// </summary>
        [Display(Name = "按服务对象分组")]
        CustomerCategory = 11,

        /// <summary>
        /// 按发布部门分组
        /// </summary>
        [Display(Name = "按部门分组")]
        Department = 12,

        /// <summary>
        /// 按发文机构分组
        /// </summary>
        [Display(Name = "按发文机构分组")]
        PublishDepartment = 13,

        /// <summary>
        /// 按生成日期年份分组
        /// </summary>
        [Display(Name = "按生成日期年份分组")]
        PublicInformationYear = 14,

        /// <summary>
        /// 按生成日期月份分组
        /// </summary>
        [Display(Name = "按生成日期月份分组")]
        PublicInformationMonth = 15,

        /// <summary>
        /// 按生成日期日份分组
        /// </summary>
        [Display(Name = "按生成日期日份分组")]
        PublicInformationDay = 16,


        /// <summary>
        /// 所属站点
        /// </summary>
        [Display(Name = "按所属站点分组")]
        PublicInformationBelongSite = 17,

        /// <summary>
        /// 来源站点
        /// </summary>
        [Display(Name = "按来源站点分组")]
        PublicInformationSourceSite = 18,

        /// <summary>
        /// 组配分类
        /// </summary>
        [Display(Name = "按组配分类分组")]
        GroupCategory = 19

        #endregion
    }
}
