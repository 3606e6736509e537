/*
 * Registered as the implementation of the open Lazy<>, it delays GetRequiredService<T> until Value
 * is first read, and that read throws if T is not registered.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Host
{
    /// <summary>
    /// 构造函数中的 Lazy&lt;T&gt;：首次取值时才从容器取出 T（用来打破逻辑类之间的循环依赖）
    /// </summary>
    public class LazyService<T> : Lazy<T>
    {
        public LazyService(IServiceProvider provider) : base(provider.GetRequiredService<T>)
        {
        }
    }
}
