/*
 * Implementations get the built IServiceProvider, which resolves services but cannot add new
 * registrations.
 */
using System;

namespace DradeZo.Foundation.AspNetCore.DependencyInjection
{
    /// <summary>
    /// 模块在应用启动后用根服务登记自己的提供程序（宿主在启动时调用各模块的实现）
    /// </summary>
    public interface IConfigureServices
    {
        void ConfigureServices(IServiceProvider services);
    }
}
