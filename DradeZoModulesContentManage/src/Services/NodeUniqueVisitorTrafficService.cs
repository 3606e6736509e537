using System;
using System.Collections.Concurrent;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 节点独立访客量：同一浏览器每天每个节点只计一次（以 Cookie 识别），计数在内存中累积，每隔
    /// <see cref="FlushInterval"/> 以 <see cref="UpdateNodeUniqueVistorCountRequest"/> 写入数据库
    /// </summary>
    public class NodeUniqueVisitorTrafficService : BaseService<NodeUniqueVisitorTraffic, GenericRepository<NodeUniqueVisitorTraffic, ContentManageDbContext>>
    {
        /// <summary>
        /// 写入数据库的间隔
        /// </summary>
        public static TimeSpan FlushInterval { get; set; } = TimeSpan.FromMinutes(1);

        private const string CookiePrefix = "DradeZo_UV_";
        private static readonly object Locker = new object();
        private static ConcurrentDictionary<string, ConcurrentDictionary<int, NodeUniqueVisitorTraffic>> buffer = new ConcurrentDictionary<string, ConcurrentDictionary<int, NodeUniqueVisitorTraffic>>();
        private static DateTime lastFlush = DateTime.Now;

        private readonly IServiceScopeFactory serviceScopeFactory;

        public NodeUniqueVisitorTrafficService(GenericRepository<NodeUniqueVisitorTraffic, ContentManageDbContext> repository, IServiceScopeFactory serviceScopeFactory) : base(repository)
        {
            this.serviceScopeFactory = serviceScopeFactory;
        }

        /// <summary>
        /// 访客今天第一次访问该节点时计入一次
        /// </summary>
        public void AddNodeUniqueVistorTraffic(HttpContext context, DeviceType deviceType, int nodeId, int siteId)
        {
            if (context == null)
            {
                return;
            }
            var cookieName = CookiePrefix + nodeId;
            var today = DateTime.Today;
            if (context.Request.Cookies[cookieName] == today.ToString("yyyyMMdd"))
            {
                return;
            }
            context.Response.Cookies.Append(cookieName, today.ToString("yyyyMMdd"), new CookieOptions { Expires = today.AddDays(1), HttpOnly = true });
            var day = buffer.GetOrAdd(today.ToString("yyyy-MM-dd"), _ => new ConcurrentDictionary<int, NodeUniqueVisitorTraffic>());
            var traffic = day.GetOrAdd(nodeId, id => new NodeUniqueVisitorTraffic { NodeId = id, RecordDate = today });
            lock (traffic)
            {
                switch (deviceType)
                {
                    case DeviceType.Pad:
                        traffic.PadUvCount++;
                        break;
                    case DeviceType.Mobile:
                        traffic.PhoneUvCount++;
                        break;
                    case DeviceType.WeChatMiniProgram:
                        traffic.WeiXinUvCount++;
                        break;
                    default:
                        traffic.PcUvCount++;
                        break;
                }
            }
            if (DateTime.Now - lastFlush >= FlushInterval)
            {
                Flush();
            }
        }

        /// <summary>
        /// 把内存中的计数写入数据库
        /// </summary>
        public void Flush()
        {
            ConcurrentDictionary<string, ConcurrentDictionary<int, NodeUniqueVisitorTraffic>> data;
            lock (Locker)
            {
                data = buffer;
                buffer = new ConcurrentDictionary<string, ConcurrentDictionary<int, NodeUniqueVisitorTraffic>>();
                lastFlush = DateTime.Now;
            }
            if (data.IsEmpty)
            {
                return;
            }
            using var scope = serviceScopeFactory.CreateScope();
            scope.ServiceProvider.GetRequiredService<IMediator>().Send(new UpdateNodeUniqueVistorCountRequest(data)).GetAwaiter().GetResult();
        }
    }
}
