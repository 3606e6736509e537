/*
 * Resolves upload providers for the content-management module by key, trying four sources in a
 * fixed order. First come keys in the shared UploadProviders registry's self table. Next is the
 * module's own list of built-in provider names, each built directly with the logic object it
 * needs. After that come factory functions registered by type, and last the file-management
 * factory. RegisterUploadProviderInject adds a container-resolved provider to the type table, so
 * such a provider is reached only when neither of the first two stages matches its key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Upload;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Business.UploadProviders
{
    using UploadProviders = DradeZo.Foundation.Upload.UploadProviders;

    /// <summary> 内容管理模块 上传提供类根工厂 。</summary>
    public class ContentManageUploadProviderFactory : BaseUploadProviderFactory, IUploadProviderFactory
    {
        /// <summary>
        /// Built-in provider names handed to the base factory. Each one has a matching case in the
        /// switch in GetUploadProvider, so adding a provider means updating both places.
        /// </summary>
        private static readonly List<string> UploadProviderKeys = new List<string>
        {
            nameof(ArticleFeaturedImageUploadProvider),
            nameof(ArticleRelatedPhotosUploadProvider),
            nameof(PhotoPhotosUploadProvider),
            nameof(VideoFeaturedImageUploadProvider),
            nameof(VideoVideoUrlUploadProvider),
            nameof(SpecialFeaturedImageUploadProvider),
            nameof(SpecialSectionFeaturedImageUploadProvider),
            nameof(NodeFeaturedImageUploadProvider),
            nameof(ArticleLinkUrlUrlUploadProvider),
            nameof(ContentLinkUrlUrlUploadProvider),
            nameof(PhotoLinkUrlUrlUploadProvider),
            nameof(VideoLinkUrlUrlUploadProvider),
            nameof(PublicInformationLinkUrlUrlUploadProvider),
            nameof(ContentDefaultShareImageUploadProvider),
            nameof(ArchiveFileUrlUploadProvider),
            nameof(ArchiveLinkUrlUrlUploadProvider),
        };

        private readonly NodeLogic nodeLogic;
        private readonly SpecialLogic specialLogic;
        private readonly SpecialSectionLogic specialSectionLogic;
        private readonly IFileManageUploadProviderFactory fileManageUploadProviderFactory;
        /// <summary>
        /// Resolves providers registered by type, and re-resolves registered providers that are
        /// generic over a DbContext.
        /// </summary>
        private readonly IServiceProvider serviceProvider;

        public ContentManageUploadProviderFactory(
            NodeLogic nodeLogic,
            SpecialLogic specialLogic,
            SpecialSectionLogic specialSectionLogic,
            IFileManageUploadProviderFactory fileManageUploadProviderFactory,
            IServiceProvider serviceProvider)
            : base(UploadProviderKeys)
        {
            this.nodeLogic = nodeLogic;
            this.specialLogic = specialLogic;
            this.specialSectionLogic = specialSectionLogic;
            this.fileManageUploadProviderFactory = fileManageUploadProviderFactory;
            this.serviceProvider = serviceProvider;
        }


        /// <summary>
        /// Resolves one T from the container only to read its key, so the key is fixed at
        /// registration time. GetRequiredService throws if T is not registered.
        /// </summary>
        public void RegisterUploadProviderInject<T>() where T : IUploadProvider
        {
            var uploadProvider = serviceProvider.GetRequiredService<T>();
            var uploadProviderKey = uploadProvider.GetUploadProviderKey();
            // The stored function resolves a new T from whichever service provider it is later
            // invoked with; GetUploadProvider passes this factory's serviceProvider.
            UploadProviders.RegisterType(uploadProviderKey, s => s.GetService<T>());
        }

        public IUploadProvider GetUploadProvider(string uploadProviderKey)
        {
            //若在重写的方法里注册过了这个key则调用,没有注册过的key返回结果就是null,继续往后执行
            if (UploadProviders.SelfContainsKey(uploadProviderKey))
            {
                // The registered instance is returned as is, unless its type has a generic
                // argument deriving from DbContext and its full name lacks "Cache". In that case
                // an instance of the same type is fetched from the container, which gives null if
                // that type is not registered there.
                var logicProvider = UploadProviders.GetNoLogicProvider(uploadProviderKey);

                //如果返回的类是可以用于执行逻辑的类,则通过上下文重新获取一个类实例
                if (logicProvider.GetType() is var type && type.GetGenericArguments() is var types && types != null &&
                    !type.FullName.Contains("Cache") && types.Any(t => t.IsSubclassOf(typeof(DbContext))))
                    logicProvider = serviceProvider.GetService(type) as IUploadProvider;
                return logicProvider;
            }

            // Every call to this switch builds a new provider, so built-in providers are never
            // shared between calls. Unlisted names fall through to the later stages.
            switch (GetUploadProviderName(uploadProviderKey))
            {
                case "ArticleFeaturedImageUploadProvider":
                    return new ArticleFeaturedImageUploadProvider(nodeLogic);
                case "ArticleRelatedPhotosUploadProvider":
                    return new ArticleRelatedPhotosUploadProvider(nodeLogic);
                case "PhotoPhotosUploadProvider":
                    return new PhotoPhotosUploadProvider(nodeLogic);
                case "VideoFeaturedImageUploadProvider":
                    return new VideoFeaturedImageUploadProvider(nodeLogic);
                case "VideoVideoUrlUploadProvider":
                    return new VideoVideoUrlUploadProvider(nodeLogic);
                case "SpecialFeaturedImageUploadProvider":
                    return new SpecialFeaturedImageUploadProvider(specialLogic);
                case "SpecialSectionFeaturedImageUploadProvider":
                    return new SpecialSectionFeaturedImageUploadProvider(specialSectionLogic);
                case "NodeFeaturedImageUploadProvider":
                    return new NodeFeaturedImageUploadProvider(nodeLogic);
                case "ArticleLinkUrlUrlUploadProvider":
                    return new ArticleLinkUrlUrlUploadProvider(nodeLogic);
                case "ContentLinkUrlUrlUploadProvider":
                    return new ContentLinkUrlUrlUploadProvider(nodeLogic);
                case "PhotoLinkUrlUrlUploadProvider":
                    return new PhotoLinkUrlUrlUploadProvider(nodeLogic);
                case "VideoLinkUrlUrlUploadProvider":
                    return new VideoLinkUrlUrlUploadProvider(nodeLogic);
                case "PublicInformationLinkUrlUrlUploadProvider":
                    return new PublicInformationLinkUrlUrlUploadProvider(nodeLogic);
                case "ContentDefaultShareImageUploadProvider":
                    // The share-image and archive-file providers take no logic dependency.
                    return new ContentDefaultShareImageUploadProvider();
                case "ArchiveFileUrlUploadProvider":
                    return new ArchiveFileUrlUploadProvider();
                case "ArchiveLinkUrlUrlUploadProvider":
                    return new ArchiveLinkUrlUrlUploadProvider(nodeLogic);
            }

            //若通过普通方法注册了这个key则调用
            if (UploadProviders.TypeContainsKey(uploadProviderKey))
            {
                // A registered function that returns null, or a missing function, falls through to
                // the file-management factory instead of ending the lookup.
                var provider = UploadProviders.GetIUploadProviderFunc(uploadProviderKey)?.Invoke(serviceProvider);
                if (provider != null) return provider;
            }

            //若都未匹配到则交由文件管理上传提供类工厂获取
            return fileManageUploadProviderFactory.GetUploadProvider(uploadProviderKey);
        }


        /// <summary>
        /// 当前的 Key 是否存在指定的上传提供类
        /// </summary>
        /// <param name="key">Key</param>
        public bool AnyContainsKey(string key)
        {
            // Follows the same order as GetUploadProvider and stops at the first source that knows
            // the key. For the file-management factory it uses that factory's own SelfContainsKey
            // check.
            return SelfContainsKey(key) ||
                   UploadProviders.SelfContainsKey(key) ||
                   UploadProviders.TypeContainsKey(key) ||
                   fileManageUploadProviderFactory.SelfContainsKey(key);
        }
    }
}
