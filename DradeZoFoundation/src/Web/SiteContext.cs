/*
 * Holds the current site, administrator and member. Current uses HttpContext.Items while a request
 * is in scope and an AsyncLocal otherwise, creating an empty context on first read. Until
 * Configure runs, every access falls back to the AsyncLocal. AddTaskCach defers work until the
 * response completes.
 */
using System;
using System.Threading;
using DradeZo.Foundation.Principal;
using Microsoft.AspNetCore.Http;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 当前请求的站点、管理员和会员。请求中存放在 HttpContext.Items，请求之外（后台任务）存放在当前异步流程中。
    /// 由宿主的中间件在请求开始时填写。
    /// </summary>
    public class SiteContext
    {
        private const string ItemKey = "DradeZo.SiteContext";
        /// <summary>
        /// The value flows into awaited continuations and child tasks, but a value set in a child
        /// does not flow back to the caller.
        /// </summary>
        private static readonly AsyncLocal<SiteContext> Ambient = new AsyncLocal<SiteContext>();
        private static IHttpContextAccessor httpContextAccessor;

        public SiteContext(HttpContext context)
        {
            Context = context;
        }

        /// <summary>
        /// 由宿主在启动时设置
        /// </summary>
        public static void Configure(IHttpContextAccessor accessor)
        {
            httpContextAccessor = accessor;
        }

        /// <summary>
        /// 当前上下文
        /// </summary>
        public static SiteContext Current
        {
            get
            {
                var http = httpContextAccessor?.HttpContext;
                if (http != null)
                {
                    // The first read in a request creates and stores a context bound to that
                    // request, so later reads see the same instance.
                    if (!(http.Items[ItemKey] is SiteContext context))
                    {
                        http.Items[ItemKey] = context = new SiteContext(http);
                    }
                    return context;
                }
                // Outside a request the context has a null HttpContext. The created instance is
                // stored, so the same async flow keeps it.
                return Ambient.Value ?? (Ambient.Value = new SiteContext(null));
            }
            set
            {
                var http = httpContextAccessor?.HttpContext;
                if (http != null)
                {
                    // Setting null clears the entry, and the next read creates a fresh one.
                    http.Items[ItemKey] = value;
                }
                else
                {
                    Ambient.Value = value;
                }
            }
        }

        /// <summary>
        /// 当前请求；后台任务中为 null
        /// </summary>
        public HttpContext Context { get; }

        public int SiteId { get; set; }

        public string SiteIdentifier { get; set; }

        public string SiteSubdomain { get; set; }

        /// <summary>
        /// 是否启用目录域名
        /// </summary>
        public bool EnableCatalogDomain { get; set; }

        /// <summary>
        /// 公共资源的路径
        /// </summary>
        public string PublicResourcePath { get; set; } = "/Content/_Common";

        /// <summary>
        /// 已登录的管理员；未登录时为 null
        /// </summary>
        public AdminIdentity Admin { get; set; }

        /// <summary>
        /// 已登录的会员；未登录时为 null
        /// </summary>
        public UserIdentity User { get; set; }

        /// <summary>
        /// 0 when no member is signed in.
        /// </summary>
        public int UserId => User?.Id ?? 0;

        /// <summary>
        /// 在当前请求结束后执行任务；不在请求中时立即执行
        /// </summary>
        public static void AddTaskCach(Action task)
        {
            var http = httpContextAccessor?.HttpContext;
            if (http == null)
            {
                task();
                return;
            }
            // Runs after the response has been sent, so the task does not delay it.
            http.Response.OnCompleted(() =>
            {
                task();
                return System.Threading.Tasks.Task.CompletedTask;
            });
        }
    }
}
