using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 站点
    /// </summary>
    public class Site
    {
        /// <summary>
        /// 站点Id
        /// </summary>
        [Key]
        public int SiteId { get; set; }

        /// <summary>
        /// 站点名称
        /// </summary>
        public string SiteName { get; set; }

        /// <summary>
        /// 站点标题
        /// </summary>
        public string SiteTitle { get; set; }

        /// <summary>
        /// 站点标识符
        /// </summary>
        public string Identifier { get; set; }

        /// <summary>
        /// 站点代码
        /// </summary>
        public string SiteCode { get; set; }

        /// <summary>
        /// 网站标识码
        /// </summary>
        public string SiteIDCode { get; set; }

        /// <summary>
        /// 子域名
        /// </summary>
        public string Subdomain { get; set; }

        /// <summary>
        /// 绑定的域名，逗号分隔
        /// </summary>
        public string Domains { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enable { get; set; }

        /// <summary>
        /// 前台是否开放
        /// </summary>
        public bool FrontEnable { get; set; }

        /// <summary>
        /// 是否启用目录域名
        /// </summary>
        public bool EnableCatalogDomain { get; set; }

        /// <summary>
        /// 是否生成静态页
        /// </summary>
        public bool IsStaticHtmlGeneration { get; set; }

        /// <summary>
        /// 自动推送的内容状态下限
        /// </summary>
        public int AutoPushStatus { get; set; }

        /// <summary>
        /// 其他站点的推送权限类型
        /// </summary>
        public OtherSiteSendPermissionType OtherSiteSendPermissionType { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 前台访问方式
        /// </summary>
        public DradeZo.Foundation.Web.ForegroundAccessMode ForegroundAccessMode { get; set; }

        /// <summary>
        /// 前台访问地址
        /// </summary>
        public string ForegroundAccessUrl { get; set; }

        /// <summary>
        /// 所属部门Id
        /// </summary>
        public int? DepartmentId { get; set; }

        /// <summary>
        /// 站点分类Id
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// 站点管理员Id
        /// </summary>
        public int AdministratorId { get; set; }

        /// <summary>
        /// 是否允许推送到其他站点
        /// </summary>
        public bool AllowSendToOtherSite { get; set; }

        /// <summary>
        /// IP访问限制（序列化的设置）
        /// </summary>
        public string IPLimit { get; set; }

        /// <summary>
        /// 允许推送的指定站点（接口）
        /// </summary>
        public virtual ICollection<SiteAllowDesignatedSiteRelation> SiteAllowDesignatedSiteRelations { get; set; }

        /// <summary>
        /// 子域名；appendSeparator 为 true 时后接分隔符（没有子域名时为空）
        /// </summary>
        public string GetSubdomain(bool appendSeparator = false, string separator = ".")
        {
            return string.IsNullOrEmpty(Subdomain) ? string.Empty : appendSeparator ? Subdomain + separator : Subdomain;
        }
    }
}
