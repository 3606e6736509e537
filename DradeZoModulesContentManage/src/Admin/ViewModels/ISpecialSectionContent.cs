/*
 * Contract for one content item shown in a special section: its id, node, owning section, title,
 * publish time and the underlying content record.
 */
using System;
using DradeZo.Modules.ContentManage.Models;


namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    public interface ISpecialSectionContent
    {
        int ContentId { get; set; }
        Node Node { get; set; }
        SpecialSection BelongSection { get; set; }
        string Title { get; set; }
        DateTime PublishTime { get; set; }
        IContent ContentData { get; set; }

    }

}
