/*
 * Fans two operations out across six content models: article, photo, video, content, public
 * information and archive. Each model and its history type gets its own injected
 * TimedApproveWaitBusinessObject, which does the actual work. This class only picks the matching
 * object and forwards the call. BatchTimedApproveWait runs TimedApproveWaitContents on all six
 * objects, and TimedApproveWaitCacheInit runs TimedApproveWaitCacheInit on all six, both in the
 * same fixed order. The only state is the six readonly references set by the constructor, so
 * nothing is kept between calls.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedApproveWait
{
    public class TimedApproveWaitLogic : IInjectedService
    {
        /// <summary>
        /// One business object per model/history pair, each used by exactly two methods below: one
        /// Batch… method and one …CacheInit method.
        /// </summary>
        private readonly TimedApproveWaitBusinessObject<Article, ArticleHistory> articleTimedApproveWaitBusinessObject;
        private readonly TimedApproveWaitBusinessObject<Photo, PhotoHistory> photoTimedApproveWaitBusinessObject;
        private readonly TimedApproveWaitBusinessObject<Video, VideoHistory> videoTimedApproveWaitBusinessObject;

        private readonly TimedApproveWaitBusinessObject<Content, ContentHistory> contentTimedApproveWaitBusinessObject;

        private readonly TimedApproveWaitBusinessObject<PublicInformation, PublicInformationHistory> publicInformationTimedApproveWaitBusinessObject;

        private readonly TimedApproveWaitBusinessObject<Archive, ArchiveHistory> archiveTimedApproveWaitBusinessObject;

        /// <summary>
        /// Stores the six objects as given, with no null check. A missing one only shows up as a
        /// NullReferenceException when that model's method runs.
        /// </summary>
        public TimedApproveWaitLogic(TimedApproveWaitBusinessObject<Article, ArticleHistory> articleTimedApproveWaitBusinessObject, TimedApproveWaitBusinessObject<Photo, PhotoHistory> photoTimedApproveWaitBusinessObject, TimedApproveWaitBusinessObject<Video, VideoHistory> videoTimedApproveWaitBusinessObject, TimedApproveWaitBusinessObject<Content, ContentHistory> contentTimedApproveWaitBusinessObject, TimedApproveWaitBusinessObject<PublicInformation, PublicInformationHistory> publicInformationTimedApproveWaitBusinessObject, TimedApproveWaitBusinessObject<Archive, ArchiveHistory> archiveTimedApproveWaitBusinessObject)
        {
            this.articleTimedApproveWaitBusinessObject = articleTimedApproveWaitBusinessObject;
            this.photoTimedApproveWaitBusinessObject = photoTimedApproveWaitBusinessObject;
            this.videoTimedApproveWaitBusinessObject = videoTimedApproveWaitBusinessObject;
            this.contentTimedApproveWaitBusinessObject = contentTimedApproveWaitBusinessObject;
            this.publicInformationTimedApproveWaitBusinessObject = publicInformationTimedApproveWaitBusinessObject;
            this.archiveTimedApproveWaitBusinessObject = archiveTimedApproveWaitBusinessObject;
        }

        /// <summary>
        /// Does nothing beyond running the full batch. To process a single model, call its
        /// per-model Batch… method directly.
        /// </summary>
        public void AutoTimedApproveWaitEntry()
        {
            BatchTimedApproveWait();
        }

        /// <summary>
        /// Runs the six models one after another on the calling thread, with no exception handling
        /// here. If the video step throws, for example, content, public information and archive are
        /// skipped in that pass.
        /// </summary>
        public void BatchTimedApproveWait()
        {
            BatchTimedApproveWaitArticle();
            BatchTimedApproveWaitPhoto();
            BatchTimedApproveWaitVideo();
            BatchTimedApproveWaitContent();
            BatchTimedApproveWaitPublicInformation();
            BatchTimedApproveWaitArchive();
        }

        /// <summary>
        /// Uses the same fixed order as the batch, so a throw from one model's cache init likewise
        /// stops the models after it.
        /// </summary>
        public void TimedApproveWaitCacheInit()
        {
            ArticleTimedApproveWaitCacheInit();
            PhotoTimedApproveWaitCacheInit();
            VideoTimedApproveWaitCacheInit();
            ContentTimedApproveWaitCacheInit();
            PublicInformationTimedApproveWaitCacheInit();
            ArchiveTimedApproveWaitCacheInit();
        }
        
        /// <summary>
        /// Each Batch… method copies its field into a local and calls TimedApproveWaitContents on
        /// it; the local adds no behavior.
        /// </summary>
        public void BatchTimedApproveWaitArticle()
        {
            var articleLogic = articleTimedApproveWaitBusinessObject;
            articleLogic.TimedApproveWaitContents();
        }

        public void BatchTimedApproveWaitPhoto() {
            var photoLogic = photoTimedApproveWaitBusinessObject;
            photoLogic.TimedApproveWaitContents();
        }
        
        public void BatchTimedApproveWaitVideo()
        {
            var videoLogic = videoTimedApproveWaitBusinessObject;
            videoLogic.TimedApproveWaitContents();
        }
        
        public void BatchTimedApproveWaitContent()
        {
            var contentLogic = contentTimedApproveWaitBusinessObject;
            contentLogic.TimedApproveWaitContents();
        }
        
        public void BatchTimedApproveWaitPublicInformation() {
            var publicInformationLogic = publicInformationTimedApproveWaitBusinessObject;
            publicInformationLogic.TimedApproveWaitContents();
        }

        public void BatchTimedApproveWaitArchive()
        {
            var archiveLogic = archiveTimedApproveWaitBusinessObject;
            archiveLogic.TimedApproveWaitContents();
        }
        
        /// <summary>
        /// Each …CacheInit method forwards to the matching business object's
        /// TimedApproveWaitCacheInit in the same way.
        /// </summary>
        public void ArticleTimedApproveWaitCacheInit()
        {
            var articleLogic = articleTimedApproveWaitBusinessObject;
            articleLogic.TimedApproveWaitCacheInit();
        }
        

        public void PhotoTimedApproveWaitCacheInit()
        {
            var photoLogic = photoTimedApproveWaitBusinessObject;
            photoLogic.TimedApproveWaitCacheInit();
        }
        
        public void VideoTimedApproveWaitCacheInit()
        {
            var videoLogic = videoTimedApproveWaitBusinessObject;
            videoLogic.TimedApproveWaitCacheInit();
        }
        
        public void ContentTimedApproveWaitCacheInit()
        {
            var contentLogic = contentTimedApproveWaitBusinessObject;
            contentLogic.TimedApproveWaitCacheInit();
        }
        
        public void PublicInformationTimedApproveWaitCacheInit()
        {
            var publicInformationLogic = publicInformationTimedApproveWaitBusinessObject;
            publicInformationLogic.TimedApproveWaitCacheInit();
        }
        
        public void ArchiveTimedApproveWaitCacheInit()
        {
            var archiveLogic = archiveTimedApproveWaitBusinessObject;
            archiveLogic.TimedApproveWaitCacheInit();
        }
    }
}
