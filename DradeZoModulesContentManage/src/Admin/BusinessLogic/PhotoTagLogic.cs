/*
 * Connects the generic tag logic to photos. It supplies how to load photos from the content
 * database context by ContentId, one at a time or in bulk, and which key identifies a photo.
 */
using DradeZo.Foundation.Data;
using DradeZo.Infrastructure.Tag;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 图片标签逻辑
    /// </summary>
    public class PhotoTagLogic : TagLogicBase<PhotoTag, Photo, PhotoTagRelation, GenericCachedRepository<PhotoTag, ContentManageDbContext>>
    {
        public PhotoTagLogic(GenericCachedRepository<PhotoTag, ContentManageDbContext> repository) : base(repository)
        {
        }

        protected override Photo GetContent(int id) => Repository.DbContext.Photos.Find(id);

        /// <summary>
        /// Ids that are not found produce no entry, so the list can be shorter than ids.
        /// </summary>
        protected override IList<Photo> GetContents(ICollection<int> ids) => Repository.DbContext.Photos.Where(x => ids.Contains(x.ContentId)).ToList();

        protected override int GetContentId(Photo content) => content.ContentId;
    }
}
