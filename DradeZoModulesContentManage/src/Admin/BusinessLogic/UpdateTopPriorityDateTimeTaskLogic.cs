/*
 * Resets expired top-priority placement on articles, photos, general contents, videos, public
 * information and archives. For each kind in turn, one pass asks that kind's logic object for
 * every record whose TopPriorityDate is set and earlier than the current local time. It then
 * clears the date, sets Priority back to 0 and saves the record through Modify. The passes share
 * no state beyond the injected logic objects, and each reads DateTime.Now on its own, so the
 * cutoff moves slightly forward from one kind to the next.
 */
using System;
using System.Linq;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
	

    public class UpdateTopPriorityDateTimeTaskLogic
    {
        private readonly VideoLogic videoLogic;
        private readonly ArticleLogic articleLogic;
        private readonly ContentLogic contentLogic;
        private readonly PublicInformationLogic publicInformationLogic;
        private readonly PhotoLogic photoLogic;
        private readonly ArchiveLogic archiveLogic;

        public UpdateTopPriorityDateTimeTaskLogic(VideoLogic videoLogic, ArticleLogic articleLogic, ContentLogic contentLogic, PublicInformationLogic publicInformationLogic, PhotoLogic photoLogic, ArchiveLogic archiveLogic)
        {
            this.videoLogic = videoLogic;
            this.articleLogic = articleLogic;
            this.contentLogic = contentLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.photoLogic = photoLogic;
            this.archiveLogic = archiveLogic;
        }
        /// <summary>
        /// A second call made right after the first finds nothing left to change, because each
        /// cleared TopPriorityDate no longer matches the filter.
        /// </summary>
        public void UpdateTopPriorityDateAndPriority()
        {
            ///将文章、图集、普通内容、视频、公共信息、归档的置顶（推荐结束时间 小于当前时间） 优先级修改为初始状态，推荐时间为Null清空
            var article = articleLogic.GetMany(x => x.TopPriorityDate != null && x.TopPriorityDate < DateTime.Now)?.ToList();
            // The null-conditional ToList gives null when GetMany returns null, so both a null and
            // an empty result skip the pass; the same guard is repeated for every kind below.
            if (article != null && article.Any())
            {
                foreach (var item in article)
                {
                    // Both fields are reset together, so this path never leaves a record with a
                    // raised Priority and no end date.
                    item.TopPriorityDate = null;
                    item.Priority = 0;
                    // Each record is saved with its own Modify call, not as one batch.
                    articleLogic.Modify(item);
                }
            }
            var photo = photoLogic.GetMany(x => x.TopPriorityDate != null && x.TopPriorityDate < DateTime.Now)?.ToList();
            if (photo != null && photo.Any())
            {
                foreach (var item in photo)
                {
                    item.TopPriorityDate = null;
                    item.Priority = 0;
                    photoLogic.Modify(item);
                }
            }
            var contents = contentLogic.GetMany(x => x.TopPriorityDate != null && x.TopPriorityDate < DateTime.Now)?.ToList();
            if (contents != null && contents.Any())
            {
                foreach (var item in contents)
                {
                    item.TopPriorityDate = null;
                    item.Priority = 0;
                    contentLogic.Modify(item);
                }
            }
            var video = videoLogic.GetMany(x => x.TopPriorityDate != null && x.TopPriorityDate < DateTime.Now)?.ToList();
            if (video != null && video.Any())
            {
                foreach (var item in video)
                {
                    item.TopPriorityDate = null;
                    item.Priority = 0;
                    videoLogic.Modify(item);
                }
            }
            var publicInformation = publicInformationLogic.GetMany(x => x.TopPriorityDate != null && x.TopPriorityDate < DateTime.Now)?.ToList();
            if (publicInformation != null && publicInformation.Any())
            {
                foreach (var item in publicInformation)
                {
                    item.TopPriorityDate = null;
                    item.Priority = 0;
                    publicInformationLogic.Modify(item);
                }
            }
            //归档
            var archive = archiveLogic.GetMany(x => x.TopPriorityDate != null && x.TopPriorityDate < DateTime.Now)?.ToList();
            if (archive != null && archive.Any())
            {
                foreach (var item in archive)
                {
                    item.TopPriorityDate = null;
                    item.Priority = 0;
                    archiveLogic.Modify(item);
                }
            }
        }
    }
}
