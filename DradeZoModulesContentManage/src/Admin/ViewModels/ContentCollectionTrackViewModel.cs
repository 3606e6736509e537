/*
 * Records where a content item was collected: the site name, the node name and the collection
 * time.
 */
using System;


namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    public class ContentCollectionTrackViewModel
    {
        public string SiteName { get; set; }

        public string NodeName { get; set; }

        public DateTime CollectionDateTime { get; set; }
    }
}
