/*
 * At module startup, fills the framework's static registries. It registers the fixed upload
 * providers, then upload providers built by four extend-field logic services, then deleted-record
 * providers keyed by the module name. After those come a data-center category provider, four
 * message process providers and a view-modify observer. Most of these instances are resolved from
 * the given service provider, so those services must already be registered when this runs.
 */
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.AspNetCore.DependencyInjection;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Observer;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Utilities;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using System;

namespace DradeZo.Modules.ContentManage
{
	public class ModuleStartup : IConfigureServices
	{
		public void ConfigureServices(IServiceProvider services)
		{
			// These providers are constructed directly with new instead of being resolved from the
			// container.
			UploadProviders.Register(new IUploadProvider[]
			{
				new DepartmentFeaturedImageUploadProvider(),
				new ArticleContentImageUploadProvider(),
				new ArticleContentFileUploadProvider(),
				new ArticleContentVideoUploadProvider(),
				new NodeDescriptionImageUploadProvider(),
				new NodeDescriptionFileUploadProvider(),
				new NodeDescriptionVideoUploadProvider(),
				new SpecialDescriptionImageUploadProvider(),
				new SpecialDescriptionFileUploadProvider(),
				new SpecialDescriptionVideoUploadProvider(),
				new ArticleContentAudioUploadProvider(),
				new PublicInformationContentFileUploadProvider(),
				new PublicInformationContentImageUploadProvider(),
				new PublicInformationContentVideoUploadProvider(),
				new PublicInformationExcelFileUploadProvider(),
			});


			// The same scope factory is passed to each of the four extend-field logic services
			// when they build their upload providers.
			var serviceScopeFactory = services.GetService<IServiceScopeFactory>();
			UploadProviders.Register(services.GetService<ContentExtendFieldLogic>().GetUploadProviders(serviceScopeFactory));
			UploadProviders.Register(services.GetService<NodeExtendFieldLogic>().GetUploadProviders(serviceScopeFactory));
			UploadProviders.Register(services.GetService<SpecialExtendFieldLogic>().GetUploadProviders(serviceScopeFactory));
			UploadProviders.Register(services.GetService<DispatchDepartmentExtendFieldLogic>().GetUploadProviders(serviceScopeFactory));


			// Both deleted-record registrations use the ModuleName constant from
			// ModuleAreaRegistration. The record provider is created with new, while the
			// extend-field provider comes from the container.
			DeletedRecordProviders.Register(ModuleAreaRegistration.ModuleName, new ContentManageDeletedRecordProvider());
			DeletedRecordExtendFieldProviders.Register(ModuleAreaRegistration.ModuleName, services.GetService<ContentManageDeletedRecordExtendFieldProvider>());

			DataCenterCategoryProvider.AddDataCenterCategoryProvider(services.GetService<ContentManageDataCenterProvider>());

			MessageProcessProviders.AddMessageProcessProvider(services.GetService<NodeViewCacheMessageProcessProvider>());
			MessageProcessProviders.AddMessageProcessProvider(services.GetService<NodeDataCacheMessageProcessProvider>());
			MessageProcessProviders.AddMessageProcessProvider(services.GetService<ContentViewCacheMessageProcessProvider>());
			MessageProcessProviders.AddMessageProcessProvider(services.GetService<AllContentViewCacheMessageProcessProvider>());


			ViewModifyObservable.RegisterObserver(services.GetService<ViewModifyObserver>());
		}
	}
}
