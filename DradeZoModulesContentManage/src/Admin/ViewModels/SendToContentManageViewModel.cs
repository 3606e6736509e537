/*
 * Carries collected data bound for content management as plain auto-properties with no validation
 * or defaults, so PublishTime and CreateTime stay DateTime.MinValue unless assigned.
 */
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.DataCenter.Models;
using System;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// <c> 采编数据到内容管理展示实体 </c>
    /// </summary>
    public class SendToContentManageViewModel
    {
        public int ContentId { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string Intro { get; set; }
        public string Keyword { get; set; }
        public DateTime PublishTime { get; set; }
        public Status Status { get; set; }
        public DateTime CreateTime { get; set; }
        public int NodeId { get; set; }
        public int SiteId { get; set; }
        /// <summary>
        /// ContentList is the only member here with an attribute, UEditor.
        /// </summary>
        [UEditor]
        public string ContentList { get; set; }

    }
}
