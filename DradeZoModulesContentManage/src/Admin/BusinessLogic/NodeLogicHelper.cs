/*
 * Collects the content-management logic services and the caching, search-index, messaging and
 * request-filtering helpers an admin node helper works with, receiving them all through one
 * dependency-injected constructor. The constructor stores each dependency as given, except the
 * index instruction provider, which it builds from a factory. GetNodeContentSum loads the content
 * mold record for the given id and passes the count to the logic service that matches that mold's
 * type. Counting therefore needs both a mold id that resolves to a record and the node id to count
 * within.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.RequestFiltering;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic;

public partial class NodeLogicHelper : IInjectedService
{
    /// <summary>
    /// The per-type logic services in this block are what GetNodeContentSum chooses between;
    /// contentMoldLogic supplies the mold record whose type makes that choice.
    /// </summary>
    private readonly ContentMoldLogic contentMoldLogic;
    private readonly ArticleLogic articleLogic;
    private readonly ContentLogic contentLogic;
    private readonly PhotoLogic photoLogic;
    private readonly VideoLogic videoLogic;
    private readonly PublicInformationLogic publicInformationLogic;
    private readonly ArchiveLogic archiveLogic;
    /// <summary>
    /// One audit-record logic service exists for each content type except archives, matching the
    /// article, content, photo, video and public-information logic services above.
    /// </summary>
    private readonly ArticleAuditRecordLogic articleAuditRecordLogic;
    private readonly ContentAuditRecordLogic contentAuditRecordLogic;
    private readonly PhotoAuditRecordLogic photoAuditRecordLogic;
    private readonly VideoAuditRecordLogic videoAuditRecordLogic;
    private readonly PublicInformationAuditRecordLogic publicInformationAuditRecordLogic;
    private readonly RabbitMQHelper rabbitMqHelper;
    private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
    private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
    private readonly NodeLogic nodeLogic;
    private readonly SiteLogic siteLogic;
    private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
    private readonly TemplatePartialRelationLogic templatePartialRelationLogic;
    private readonly SiteHelperBusiness siteHelperBusiness;
    private readonly IUrlCacheKeyProvider urlCacheKeyProvider;
    /// <summary>
    /// No provider of this type is injected. It exists only after the constructor has asked the
    /// injected factory for one, so it cannot be set from outside.
    /// </summary>
    private readonly IIndexInstructionProvider indexInstructionProvider;
    private readonly ILogger<NodeLogicHelper> logger;
    private readonly IStaticHtmlProvider staticHtmlProvider;
    private readonly IDataBaseOutputCacheProvider dataBaseOutputCacheProvider;
    private readonly IServiceScopeFactory serviceScopeFactory;
    /// <summary>
    /// The two request-filtering cache helpers are the same generic helper, closed over the node
    /// and content IP-limit cache models respectively, so each one is a separate injected service.
    /// </summary>
    private readonly RequestFilteringCacheHelper<NodeIPLimitCacheModel> nodeIPLimitCacheModelHelper;
    private readonly RequestFilteringCacheHelper<ContentIPLimitCacheModel> contentIPLimitCacheModelHelper;

    public NodeLogicHelper(ContentMoldLogic contentMoldLogic, ArticleLogic articleLogic, ContentLogic contentLogic,
        PhotoLogic photoLogic, VideoLogic videoLogic, PublicInformationLogic publicInformationLogic,
        ArchiveLogic archiveLogic, NodeLogic nodeLogic, SiteLogic siteLogic,
        NodeReferenceRelationLogic nodeReferenceRelationLogic, TemplatePartialRelationLogic templatePartialRelationLogic,
        ArticleAuditRecordLogic articleAuditRecordLogic, ContentAuditRecordLogic contentAuditRecordLogic,
        PhotoAuditRecordLogic photoAuditRecordLogic, VideoAuditRecordLogic videoAuditRecordLogic,
        PublicInformationAuditRecordLogic publicInformationAuditRecordLogic, RabbitMQHelper rabbitMQHelper,
        NodePermissionSetRelationLogic nodePermissionSetRelationLogic, SiteHelperBusiness siteHelperBusiness,
        IUrlCacheKeyProvider urlCacheKeyProvider, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
        IIndexInstructionProviderFactory indexInstructionProviderFactory, ILogger<NodeLogicHelper> logger,
        IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, IStaticHtmlProvider staticHtmlProvider,
        IServiceScopeFactory serviceScopeFactory,
        RequestFilteringCacheHelper<NodeIPLimitCacheModel> nodeIPLimitCacheModelHelper,
        RequestFilteringCacheHelper<ContentIPLimitCacheModel> contentIPLimitCacheModelHelper)
    {
        this.contentMoldLogic = contentMoldLogic;
        this.articleLogic = articleLogic;
        this.contentLogic = contentLogic;
        this.photoLogic = photoLogic;
        this.videoLogic = videoLogic;
        this.publicInformationLogic = publicInformationLogic;
        this.archiveLogic = archiveLogic;
        this.nodeLogic = nodeLogic;
        this.siteLogic = siteLogic;
        this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
        this.templatePartialRelationLogic = templatePartialRelationLogic;
        this.articleAuditRecordLogic = articleAuditRecordLogic;
        this.contentAuditRecordLogic = contentAuditRecordLogic;
        this.photoAuditRecordLogic = photoAuditRecordLogic;
        this.videoAuditRecordLogic = videoAuditRecordLogic;
        this.publicInformationAuditRecordLogic = publicInformationAuditRecordLogic;
        // The parameter is spelled rabbitMQHelper and the field rabbitMqHelper, so the
        // this-qualified assignment is not needed to tell them apart. It still writes the field.
        this.rabbitMqHelper = rabbitMQHelper;
        this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
        this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
        this.siteHelperBusiness = siteHelperBusiness;
        this.urlCacheKeyProvider = urlCacheKeyProvider;
        // Every instance of this helper asks the factory for the Database implementation type.
        // Changing that enum value switches the index instruction implementation for all code that
        // reads this field.
        indexInstructionProvider =
            indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);
        this.logger = logger;
        this.dataBaseOutputCacheProvider = dataBaseOutputCacheProvider;
        this.staticHtmlProvider = staticHtmlProvider;
        this.serviceScopeFactory = serviceScopeFactory;
        this.nodeIPLimitCacheModelHelper = nodeIPLimitCacheModelHelper;
        this.contentIPLimitCacheModelHelper = contentIPLimitCacheModelHelper;
    }

    /// <summary>
    /// 获取该节点下的内容数量
    /// </summary>
    public int GetNodeContentSum(int moldId, int nodeId)
    {
        // The lookup must return a record, because the switch below reads its MoldType with no
        // null check.
        var mold = contentMoldLogic.GetEntity(moldId);
        // Only the mold's type chooses the service, and moldId and nodeId pass through unchanged.
        // For example, a Video mold with nodeId 5 is counted by
        // videoLogic.GetNodeContentSum(moldId, 5). Any MoldType without its own arm falls to
        // articleLogic, so a type added to the enum later is counted as articles until it gets an
        // arm here.
        return mold.MoldType switch
        {
            MoldType.Content => contentLogic.GetNodeContentSum(moldId, nodeId),
            MoldType.Photo => photoLogic.GetNodeContentSum(moldId, nodeId),
            MoldType.Video => videoLogic.GetNodeContentSum(moldId, nodeId),
            MoldType.PublicInformation => publicInformationLogic.GetNodeContentSum(moldId, nodeId),
            MoldType.Archive => archiveLogic.GetNodeContentSum(moldId, nodeId),
            _ => articleLogic.GetNodeContentSum(moldId, nodeId),
        };
    }
}
