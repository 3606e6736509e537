/*
 * Returns a mold's extend fields for deleted-record handling. It sends a GetExtendFieldsRequest
 * through MediatR inside a new service scope and blocks until the reply arrives.
 */
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Abstractions;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Business
{
    public class ContentManageDeletedRecordExtendFieldProvider : IDeletedRecordExtendFieldProvider, IInjectedService
    {
        private readonly IServiceScopeFactory serviceScopeFactory;

        public ContentManageDeletedRecordExtendFieldProvider(IServiceScopeFactory serviceScopeFactory)
        {
            this.serviceScopeFactory = serviceScopeFactory;
        }


        #region IDeletedRecordExtendFieldProvider 成员

        /// <summary>
        /// The interface method is synchronous, so the asynchronous send is waited on here and the
        /// caller's thread blocks until the handler finishes.
        /// </summary>
        public IEnumerable<BaseExtendField> GetExtendFields(int moldId)
        {
            // The scope lives only for this call, so scoped services resolved for the request are
            // disposed when the method returns.
            using var scope = serviceScopeFactory.CreateScope();
            var mediator = scope.ServiceProvider.GetService<MediatR.IMediator>();
            { return mediator.Send(new GetExtendFieldsRequest(moldId)).ConfigureAwait(true).GetAwaiter().GetResult(); }
        }

        #endregion
    }
	
	
}
