/*
 * Clears cached content pages when a "ContentViewCache" message arrives. A message is either
 * "Url$virtualPath$siteId", which clears the file cache for that path through the URL cache key
 * provider, or "TypeName_Id", which calls DeleteContentCacheHandle<T> for the matching content
 * type. Empty messages are ignored, and a type name matching none of the six content types does
 * nothing. A new service scope is opened per message so that scoped logic services can be resolved
 * and then disposed when processing ends.
 */
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System;
using DradeZo.Infrastructure;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;

namespace DradeZo.Modules.ContentManage.Business;

/// <summary>
///内容页面静态化消息服务器
/// </summary>
public class ContentViewCacheMessageProcessProvider : IInjectedService, IMessageProcessProvider
{
    private readonly IServiceScopeFactory serviceScopeFactory;
    private readonly IUrlCacheKeyProvider urlCacheKeyProvider;

    /// <summary>
    ///     初始化一个<see cref="ContentViewCacheMessageProcessProvider" />类型的实例,消息参数如下：
    ///         类名_内容Id
    ///         类名取值：
    ///             typeof(Article)
    ///             typeof(Photo)
    ///             typeof(Video)
    ///             typeof(Content)
    ///             typeof(PublicInformation)
    ///             typeof(Archive)
    ///         或 Url$虚拟路径$站点Id
    /// </summary>
    public ContentViewCacheMessageProcessProvider(IServiceScopeFactory serviceScopeFactory, IUrlCacheKeyProvider urlCacheKeyProvider)
    {
        this.serviceScopeFactory = serviceScopeFactory;
        this.urlCacheKeyProvider = urlCacheKeyProvider;
    }

    /// <summary>
    /// 消息处理器名称
    /// </summary>
    public string MessageProcessProviderName => "ContentViewCache";

    /// <summary>
    /// 消息处理
    /// </summary>
    /// <param name="message"></param>
    public void MessageProcess(string message)
    {
        if (!string.IsNullOrEmpty(message))
        {
            // The provider itself holds only the scope factory, so each message gets its own
            // scope, disposed when the method returns.
            using var scope = serviceScopeFactory.CreateScope();
            var serviceProvider = scope.ServiceProvider;

            if (message.StartsWith("Url$"))
            {
                // For "Url$/news/index.html$3" the parts are "Url", "/news/index.html" and "3"; a
                // path containing '$' would shift the site id, and int.Parse throws if that part
                // is not a number.
                var data = message.Split('$');
                var  virtualPath= data[1];
                var siteId = int.Parse(data[2]);
                urlCacheKeyProvider.ClearFileCache(virtualPath,siteId);
            }
            else
            {
                //Article_500
                var data = message.Split('_');
                // Type.ToString() gives the namespace-qualified type name, so the prefix must be
                // that full name; a bare "Article" matches none of the checks below.
                var typeName = data[0];
                // A missing or non-numeric id after '_' makes this throw before any cache is
                // touched.
                var contentId = int.Parse(data[1]);
                var logic = serviceProvider.GetService<BaseContentLogicHelper>();

                // The checks are separate ifs, but because the six type names differ, at most one
                // branch runs for a message.
                if (typeName == typeof(Article).ToString())
                {
                    // 清除Article缓存
                    logic.DeleteContentCacheHandle<Article>(contentId,false,false);
                }

                if (typeName == typeof(Photo).ToString())
                {
                    // 清除Photo缓存
                    logic.DeleteContentCacheHandle<Photo>(contentId,false,false);
                }

                if (typeName == typeof(Video).ToString())
                {
                    // 清除Video缓存
                    logic.DeleteContentCacheHandle<Video>(contentId,false,false);
                }

                if (typeName == typeof(Models.Content).ToString())
                {
                    // 清除Content缓存
                    logic.DeleteContentCacheHandle<Models.Content>(contentId,false,false);
                }

                if (typeName == typeof(PublicInformation).ToString())
                {
                    // 清除PublicInformation缓存
                    logic.DeleteContentCacheHandle<PublicInformation>(contentId,false,false);
                }

                if (typeName == typeof(Archive).ToString())
                {
                    // 清除Archive缓存
                    logic.DeleteContentCacheHandle<Archive>(contentId,false,false);
                }

            }

        }
    }
}
