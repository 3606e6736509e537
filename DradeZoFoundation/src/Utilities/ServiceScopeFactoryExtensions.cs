/*
 * Runs an action against the service provider of a new DI scope. The scope and its scoped services
 * are disposed as soon as the action returns or throws.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// 在新的服务作用域中执行（后台任务不依赖请求的服务）
    /// </summary>
    public static class ServiceScopeFactoryExtensions
    {
        public static void GetScopeServiceProvider(this IServiceScopeFactory serviceScopeFactory, Action<IServiceProvider> action)
        {
            using var scope = serviceScopeFactory.CreateScope();
            action(scope.ServiceProvider);
        }
    }
}
