/*
 * Runs timed publishing across the six content types by delegating to one
 * TimedPublishBusinessObject per type. The types always run in the order article, photo, video,
 * content, public information, archive. BatchTimedPublish publishes each type's due items from the
 * timed-publish cache, and TimedPublishCacheInit fills that cache from rows with a scheduled time.
 * Publishing reads only the cache, so the cache must be initialised, or filled as items are
 * scheduled, before a batch run can find anything.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;

public class TimedPublishLogic : IInjectedService
{
    /// <summary>
    /// Each field's type arguments must be a model and history pair whose logic objects SetAllLogic
    /// can match by name.
    /// </summary>
    private readonly TimedPublishBusinessObject<Article, ArticleHistory> articleTimedPublishBusinessObject;
    private readonly TimedPublishBusinessObject<Photo, PhotoHistory> photoTimedPublishBusinessObject;
    private readonly TimedPublishBusinessObject<Video, VideoHistory> videoTimedPublishBusinessObject;
    private readonly TimedPublishBusinessObject<Content, ContentHistory> contentTimedPublishBusinessObject;
    private readonly TimedPublishBusinessObject<PublicInformation, PublicInformationHistory> publicInformationTimedPublishBusinessObject;
    private readonly TimedPublishBusinessObject<Archive, ArchiveHistory> archiveTimedPublishBusinessObject;


    public TimedPublishLogic(
        TimedPublishBusinessObject<Article, ArticleHistory> articleTimedPublishBusinessObject,
        TimedPublishBusinessObject<Photo, PhotoHistory> photoTimedPublishBusinessObject,
        TimedPublishBusinessObject<Video, VideoHistory> videoTimedPublishBusinessObject,
        TimedPublishBusinessObject<Content, ContentHistory> contentTimedPublishBusinessObject,
        TimedPublishBusinessObject<PublicInformation, PublicInformationHistory> publicInformationTimedPublishBusinessObject,
        TimedPublishBusinessObject<Archive, ArchiveHistory> archiveTimedPublishBusinessObject)
    {
        this.articleTimedPublishBusinessObject = articleTimedPublishBusinessObject;
        this.photoTimedPublishBusinessObject = photoTimedPublishBusinessObject;
        this.videoTimedPublishBusinessObject = videoTimedPublishBusinessObject;
        this.contentTimedPublishBusinessObject = contentTimedPublishBusinessObject;
        this.publicInformationTimedPublishBusinessObject = publicInformationTimedPublishBusinessObject;
        this.archiveTimedPublishBusinessObject = archiveTimedPublishBusinessObject;
    }

    /// <summary>
    /// Runs one full batch; it does not initialise the cache first.
    /// </summary>
    public void AutoTimedPublishEntry()
    {
        BatchTimedPublish();
    }

    /// <summary>
    /// 批量定时发布
    /// </summary>
    public void BatchTimedPublish()
    {
        // Types run one after another in this call. Exceptions inside a type's per-item loop are
        // logged there, but any thrown outside that loop propagate and skip the types that follow.
        BatchTimedPublishArticle();

        BatchTimedPublishPhoto();

        BatchTimedPublishVideo();

        BatchTimedPublishContent();

        BatchTimedPublishPublicInformation();

        BatchTimedPublishArchive();
       
    }

    /// <summary>
    /// 定时发布缓存初始化
    /// </summary>
    public void TimedPublishCacheInit()
    {
        // Each call loads that type's rows with a scheduled time, whatever their status, and adds
        // them to the shared cache.
        ArticleTimedPublishCacheInit();
        PhotoTimedPublishCacheInit();
        VideoTimedPublishCacheInit();
        ContentTimedPublishCacheInit();
        PublicInformationTimedPublishCacheInit();
        ArchiveTimedPublishCacheInit();
    }


    /// <summary>
    /// 批量定时发布
    /// </summary>
    public void BatchTimedPublishArticle()
    {
        // When no article entry in the cache is due, this returns without querying the database.
        articleTimedPublishBusinessObject.TimedPublishContents();

    }
    /// <summary>
    /// 批量定时发布
    /// </summary>
    public void BatchTimedPublishPhoto()
    {
        photoTimedPublishBusinessObject.TimedPublishContents();

    }
    /// <summary>
    /// 批量定时发布
    /// </summary>
    public void BatchTimedPublishVideo()
    {
        videoTimedPublishBusinessObject.TimedPublishContents();

    }
    /// <summary>
    /// 批量定时发布
    /// </summary>
    public void BatchTimedPublishContent()
    {
        contentTimedPublishBusinessObject.TimedPublishContents();

    }
    /// <summary>
    /// 批量定时发布
    /// </summary>
    public void BatchTimedPublishPublicInformation()
    {
        publicInformationTimedPublishBusinessObject.TimedPublishContents();

    }

    /// <summary>
    /// 批量定时发布
    /// </summary>
    public void BatchTimedPublishArchive()
    {
        archiveTimedPublishBusinessObject.TimedPublishContents();

    }

    #region 定时发布缓存初始化
    /// <summary>
    /// 定时发布缓存初始化
    /// </summary>
    public void ArticleTimedPublishCacheInit()
    {
        // The init and batch methods for one type share the same business object, so its Logic and
        // lazily resolved Administrator are reused between them.
        articleTimedPublishBusinessObject.TimedPublishCacheInit();
    }

    /// <summary>
    /// 定时发布缓存初始化
    /// </summary>
    public void PhotoTimedPublishCacheInit()
    {
        photoTimedPublishBusinessObject.TimedPublishCacheInit();
    }

    /// <summary>
    /// 定时发布缓存初始化
    /// </summary>
    public void VideoTimedPublishCacheInit()
    {
        videoTimedPublishBusinessObject.TimedPublishCacheInit();
    }

    /// <summary>
    /// 定时发布缓存初始化
    /// </summary>
    public void ContentTimedPublishCacheInit()
    {
        contentTimedPublishBusinessObject.TimedPublishCacheInit();
    }

    /// <summary>
    /// 定时发布缓存初始化
    /// </summary>
    public void PublicInformationTimedPublishCacheInit()
    {
        publicInformationTimedPublishBusinessObject.TimedPublishCacheInit();
    }

    /// <summary>
    /// 定时发布缓存初始化
    /// </summary>
    public void ArchiveTimedPublishCacheInit()
    {
        archiveTimedPublishBusinessObject.TimedPublishCacheInit();
    }
    #endregion


}
