/*
 * Join entity that pairs one photo (ContentId, Content) with one photo tag (TagId, Tag),
 * implementing ITagRelation for Photo and PhotoTag.
 */
using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Infrastructure.Tag;

namespace DradeZo.Modules.ContentManage.Models
{
    [DisplayName("图片标记关系")]
    public class PhotoTagRelation : ITagRelation<Photo, PhotoTag>
    {
        public int TagId { get; set; }

        [GridColumn(Label = "图片标记")]
        public virtual PhotoTag Tag { get; set; }

        public int ContentId { get; set; }

        public virtual Photo Content { get; set; }
    }
}
