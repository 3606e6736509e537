/*
 * A slim row for one content item: its ids, title, site, sync time, word count, detail link and
 * whether it is already collected.
 */
using System;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    public class DataCenterContentDataSimpleViewModel
    {
        public int ContentId { get; set; }

        public int DataId { get; set; }
        public string Title { get; set; }
        public string SiteName { get; set; }

        public DateTime SyncTime { get; set; }

        /// <summary>
        /// WordQuantity is nullable, so a missing count stays null rather than 0.
        /// </summary>
        public int? WordQuantity { get; set; }

        public string DetailsUrl { get; set; }

        public bool AlreadyCollection { get; set; }

    }
}
