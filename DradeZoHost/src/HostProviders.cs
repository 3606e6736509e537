/*
 * Registers the host's implementations of the interfaces the modules consume, each with a chosen
 * lifetime, then sets up output caching and a route constraint. Some objects stand behind several
 * interfaces. PhoneMessageProvider is one singleton exposed under two interfaces. FrontPageCache
 * is a scoped instance exposed as both cache provider interfaces, so within one scope either
 * interface resolves to the same object. The call has to be made on the service collection before
 * the provider is built.
 */
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Upload;
using DradeZo.Host.Providers;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.PetitionPush;
using DradeZo.Stubs.Captcha;
using Microsoft.AspNetCore.Routing.Constraints;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Host
{
    /// <summary>
    /// 宿主交给模块的提供程序：会员、管理员、站点（库与登录身份之上），前台页面缓存
    /// </summary>
    public static class HostProviders
    {
        /// <summary>
        /// 管理员登录身份的角色声明；没有此角色的登录身份是会员
        /// </summary>
        public const string AdministratorRole = "Administrator";

        public static void Add(IServiceCollection services)
        {
            services.AddSingleton<ILogProvider, LogProvider>();
            services.AddScoped<IUserProvider, UserProvider>();
            services.AddScoped<IManagerProvider, ManagerProvider>();
            services.AddScoped<ISiteProvider, SiteProvider>();
            services.AddScoped<IMessageManagerProvider, MessageManagerProvider>();
            services.AddSingleton<IFileManageUploadProviderFactory, FileManageUploadProviderFactory>();
            services.AddScoped<IStaticHtmlProvider, StaticHtmlProvider>();
            services.AddSingleton<IMediaConverterProvider, MediaConverterProvider>();
            services.AddSingleton<PhoneMessageProvider>();
            // Forwarding through the concrete registration makes both interfaces share the single
            // PhoneMessageProvider instance instead of creating two.
            services.AddSingleton<IPhoneMessageHandleProvider>(provider => provider.GetRequiredService<PhoneMessageProvider>());
            services.AddSingleton<IPhoneMessageEnabledProvider>(provider => provider.GetRequiredService<PhoneMessageProvider>());
            services.AddScoped<ISiteRouteAnalyzer, SiteRouteAnalyzer>();
            services.AddScoped<IGlobalDepartmentProvider, GlobalDepartmentProvider>();
            services.AddSingleton<IFulltextSearchProvider, FulltextSearchProvider>();
            services.AddSingleton<ICollectionHistoryProvider, CollectionHistoryProvider>();
            services.AddSingleton<ICaptchaClient, UnavailableCaptchaClient>();
            services.AddSingleton<IPetitionPushHelper, PetitionPushHelper>();
            services.AddSingleton<IKnowledgeRepositorySearchProvider, KnowledgeRepositorySearchProvider>();
            services.AddSingleton<IStudyRecordManageProvider, StudyRecordManageProvider>();
            // The service type is whatever CreateProvider returns, resolved through the factory
            // once per scope. GetRequiredService throws at resolve time if no factory is
            // registered.
            services.AddScoped(provider => provider.GetRequiredService<IIndexInstructionProviderFactory>().CreateProvider());
            services.AddScoped<FrontPageCache>();
            services.AddScoped<IDataBaseOutputCacheProvider>(provider => provider.GetRequiredService<FrontPageCache>());
            services.AddScoped<IUrlCacheKeyProvider>(provider => provider.GetRequiredService<FrontPageCache>());
            // Every endpoint gets this base policy; FrontPageCache.Policy then decides for each
            // request whether to look up or store a response.
            services.AddOutputCache(options => options.AddBasePolicy(new FrontPageCache.Policy()));
            // 前台路由模板中的 {id:id?}：正整数Id
            services.Configure<Microsoft.AspNetCore.Routing.RouteOptions>(options => options.ConstraintMap["id"] = typeof(IntRouteConstraint));
        }
    }
}
