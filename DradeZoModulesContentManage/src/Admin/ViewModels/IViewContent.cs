/*
 * Contract for a content row in admin views. It pairs ids and site with audit status, shared data
 * and the underlying IContent, plus sync, collection and extension fields.
 */
using System;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Models;


namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    public interface IViewContent
    {
        int ContentId { get; set; }
        int SiteId { get; set; }
        Site Site { get; set; }
        int SourceId { get; set; }
        AuditStatus AuditStatus { get; set; }
        SharedData SharedData { get; set; }
        IContent ContentData { get; set; }
        string Title { get; set; }
        bool AutoSync { get; set; }
        string ExtendContent { get; set; }
        /// <summary>
        /// Read-only, unlike the settable ExtendContent string. The type is written with its full
        /// namespace because this interface also has a member named ExtendContent.
        /// </summary>
        DradeZo.Infrastructure.ExtendMold.ExtendContent ExtendContentObject { get; }
        int? ExternalSiteId { get; set; }
        DateTime? SyncTime { get; set; }
        bool AlreadyCollection { get; set; }
        string ShowExpiryData { get; set; }
        string SubmittingPerson { get; set; }
        string LinkUrl { get; set; }
        int? WordQuantity { get; set; }

    }

}
