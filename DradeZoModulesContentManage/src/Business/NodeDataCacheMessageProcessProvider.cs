/*
 * Processes messages for the "NodeDataCache" handler by refreshing or removing one node's cached
 * data on a background task. A message is a node id and an action joined by '&', such as
 * "42&Update" or "42&Delete". Each non-empty message gets its own DI scope, from which
 * NodeCacheLogic is resolved. That scope is disposed only after the background work ends.
 */
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using System;
using System.Threading.Tasks;

namespace DradeZo.Modules.ContentManage.Business
{
    public class NodeDataCacheMessageProcessProvider : IInjectedService, IMessageProcessProvider
    {
        private readonly IServiceScopeFactory serviceScopeFactory;

        /// <summary>
        /// Leaves serviceScopeFactory unset; only the other constructor supplies what
        /// MessageProcess needs.
        /// </summary>
        public NodeDataCacheMessageProcessProvider()
        { }

        public NodeDataCacheMessageProcessProvider(IServiceScopeFactory serviceScopeFactory)
        {
            this.serviceScopeFactory = serviceScopeFactory;
        }

        /// <summary>
        /// 消息处理程序名称
        /// </summary>
        public string MessageProcessProviderName => "NodeDataCache";

        /// <summary>
        /// 消息处理
        /// </summary>
        /// <param name="message">消息</param>
        public void MessageProcess(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                // The scope is not wrapped in a using block because the Task.Run work below still
                // uses services from it after this method returns; it is disposed in the
                // continuation at the end.
                var scope = serviceScopeFactory.CreateScope();
                var serviceProvider = scope.ServiceProvider;
                Task work = Task.CompletedTask;
                // "42&Update" splits into ["42", "Update"]; only the first two parts are read, so
                // extra parts are ignored. A message without '&' or with any other action
                // schedules no work.
                var nodeDataCacheMsg = message.Split('&');

                if (nodeDataCacheMsg.Length > 1)
                {
                    var logic = serviceProvider.GetService<NodeCacheLogic>();
                    switch (nodeDataCacheMsg[1])
                    {
                        case "Update":
                            // int.Parse runs inside the task, so a non-numeric id faults the task
                            // instead of throwing to the caller.
                            work = Task.Run(() => logic.Update(int.Parse(nodeDataCacheMsg[0])));
                            break;
                        case "Delete":
                            work = Task.Run(() => logic.Delete(int.Parse(nodeDataCacheMsg[0])));
                            break;
                    }
                }

                // A default ContinueWith runs whether the work succeeded or faulted, so the scope
                // is released either way; when no work was scheduled it is disposed right away.
                work.ContinueWith(_ => scope.Dispose());
            }
        }
    }
}
