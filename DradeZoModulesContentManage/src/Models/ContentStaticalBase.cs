namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 内容统计的一条内容：所属节点、站点、来源与状态
    /// </summary>
    public class ContentStaticalBase
    {
        public int ContentId { get; set; }

        public int? NodeId { get; set; }

        public int SourceId { get; set; }

        public int SourceSiteId { get; set; }

        public int? BelongSiteId { get; set; }

        public int SiteId { get; set; }

        public string SiteName { get; set; }

        public int? DepartmentId { get; set; }

        public string DepartmentName { get; set; }

        public Status Status { get; set; }
    }
}
