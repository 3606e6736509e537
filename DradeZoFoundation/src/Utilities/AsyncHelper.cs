/*
 * Starts work on the thread pool; each run gets its own dependency-injection scope and the
 * caller's site context, and any exception is logged rather than rethrown.
 */
using System;
using System.Threading.Tasks;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Logging;

namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// 在后台执行任务：每个任务有自己的服务作用域，并带上当前请求的站点与管理员
    /// </summary>
    public class AsyncHelper : IInjectedService
    {
        private readonly IServiceScopeFactory serviceScopeFactory;
        private readonly ILogger<AsyncHelper> logger;

        public AsyncHelper(IServiceScopeFactory serviceScopeFactory, ILogger<AsyncHelper> logger)
        {
            this.serviceScopeFactory = serviceScopeFactory;
            this.logger = logger;
        }

        public Task RunAsync(Action<IServiceProvider> action)
        {
            // Read on the calling thread and set again inside the task so the action sees the
            // caller's site.
            var siteContext = SiteContext.Current;
            return Task.Run(() =>
            {
                SiteContext.Current = siteContext;
                // The scope and the services it created are disposed when the action returns.
                using var scope = serviceScopeFactory.CreateScope();
                try
                {
                    action(scope.ServiceProvider);
                }
                catch (Exception ex)
                {
                    // The exception is swallowed here, so the returned task still completes
                    // successfully.
                    logger.AddFileLog(ex, "后台任务失败：" + ex.Message);
                }
            });
        }

        public Task RunAsync<T>(Action<T> action)
        {
            // A missing registration for T throws inside the task and is logged by the same
            // handler.
            return RunAsync(provider => action(provider.GetRequiredService<T>()));
        }

        public Task RunAsync<T>(Action<T, IServiceProvider> action)
        {
            return RunAsync(provider => action(provider.GetRequiredService<T>(), provider));
        }
    }
}
