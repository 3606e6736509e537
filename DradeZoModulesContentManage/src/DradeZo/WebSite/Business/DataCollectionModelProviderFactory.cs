/*
 * Picks the data-collection provider that handles a content type. The dependency container
 * supplies both provider instances through the constructor, and GetDataCollectionModelProvider
 * returns one of them by name without creating anything new. The factory also receives content,
 * site, node, indexing and logging services and keeps them in fields. A caller asks for a provider
 * by type name and gets back either a shared instance or a NotSupportedException.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Utilities;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System;

namespace DradeZo.WebSite.Business
{
    /// <summary>
    /// Maps a content type name to one of the two injected data-collection providers.
    /// </summary>
    public class DataCollectionModelProviderFactory : IDataCollectionModelProviderFactory, IInjectedService
    {
        /// <summary>
        /// The constructor stores this along with the other service fields below, while
        /// GetDataCollectionModelProvider reads only the two provider fields.
        /// </summary>
        private readonly NodeLogic nodeLogic;
        private readonly SiteLogic siteLogic;
        private readonly ArticleLogic articleLogic;
        private readonly PublicInformationLogic publicInformationLogic;
        private readonly BaseContentLogic<PublicInformation> baseContentLogicPublicInformation;
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;
        private readonly UEditorDownHelper uEditorDownHelper;
        private readonly IIndexInstructionProviderFactory indexInstructionProviderFactory;
        /// <summary>
        /// The two loggers are typed by provider class, so each one logs under that provider's
        /// category rather than under this factory's.
        /// </summary>
        private readonly Microsoft.Extensions.Logging.ILogger<ArticleDataCollectionProvider> articleLogger;
        private readonly Microsoft.Extensions.Logging.ILogger<PublicInformationDataCollectionProvider> publicInformationLogger;
        private readonly NodeCollectRelationLogic nodeCollectRelationLogic;
        /// <summary>
        /// This provider is returned for the "PublicInformation" name and, like the article
        /// provider, is handed out as is, so every caller gets the same object.
        /// </summary>
        private readonly PublicInformationDataCollectionProvider publicInformationDataCollectionProvider;
        private readonly ArticleDataCollectionProvider articleDataCollectionProvider;

        /// <summary>
        /// No argument is checked for null here, so a null provider passed in would come back as a
        /// null result from GetDataCollectionModelProvider instead of raising an exception.
        /// </summary>
        public DataCollectionModelProviderFactory(
            NodeLogic nodeLogic,
            SiteLogic siteLogic,
            ArticleLogic articleLogic,
            PublicInformationLogic publicInformationLogic,
            BaseContentLogic<PublicInformation> baseContentLogicPublicInformation,
            ContentExtendFieldLogic contentExtendFieldLogic,
            UEditorDownHelper uEditorDownHelper,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            Microsoft.Extensions.Logging.ILogger<ArticleDataCollectionProvider> articleLogger,
            Microsoft.Extensions.Logging.ILogger<PublicInformationDataCollectionProvider> publicInformationLogger,
            NodeCollectRelationLogic nodeCollectRelationLogic,
            PublicInformationDataCollectionProvider publicInformationDataCollectionProvider,
            ArticleDataCollectionProvider articleDataCollectionProvider)
        {
            this.nodeLogic = nodeLogic;
            this.siteLogic = siteLogic;
            this.articleLogic = articleLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.baseContentLogicPublicInformation = baseContentLogicPublicInformation;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
            this.uEditorDownHelper = uEditorDownHelper;
            this.indexInstructionProviderFactory = indexInstructionProviderFactory;
            this.articleLogger = articleLogger;
            this.publicInformationLogger = publicInformationLogger;
            this.nodeCollectRelationLogic = nodeCollectRelationLogic;
            this.publicInformationDataCollectionProvider = publicInformationDataCollectionProvider;
            this.articleDataCollectionProvider = articleDataCollectionProvider;
        }

        /// <summary>
        /// Matching is exact and case-sensitive. A null or unknown name reaches the throw below.
        /// </summary>
        public IDataCollectionModelProvider GetDataCollectionModelProvider(String moldType)
        {
            // String cases compare ordinally, so moldType "article" matches neither label. It
            // falls to default and the call throws NotSupportedException with the message
            // "article".
            switch (moldType)
            {
                case "Article":
                    // The same injected instance is returned on every call, so all callers share
                    // it for the life of this factory.
                    return articleDataCollectionProvider;
                // The label matches the name of the PublicInformation model type.
                case "PublicInformation":
                    return publicInformationDataCollectionProvider;
                // Breaking here instead of throwing keeps the single throw after the switch as the
                // only failure path.
                default:
                    break;
            }

            // Only the default branch gets here. The requested type name becomes the exception
            // message.
            throw new NotSupportedException(moldType);
        }
    }
}
