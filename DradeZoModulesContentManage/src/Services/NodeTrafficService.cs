using System;
using System.Collections.Concurrent;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using MediatR;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 节点浏览量：每次访问计入内存中按日期和节点的计数，每隔 <see cref="FlushInterval"/> 以
    /// <see cref="UpdateNodeVistorCountRequest"/> 写入数据库
    /// </summary>
    public class NodeTrafficService : BaseService<NodeTraffic, GenericRepository<NodeTraffic, ContentManageDbContext>>
    {
        /// <summary>
        /// 写入数据库的间隔
        /// </summary>
        public static TimeSpan FlushInterval { get; set; } = TimeSpan.FromMinutes(1);

        private static readonly object Locker = new object();
        private static ConcurrentDictionary<string, ConcurrentDictionary<int, NodeTraffic>> buffer = new ConcurrentDictionary<string, ConcurrentDictionary<int, NodeTraffic>>();
        private static DateTime lastFlush = DateTime.Now;

        private readonly IServiceScopeFactory serviceScopeFactory;

        public NodeTrafficService(GenericRepository<NodeTraffic, ContentManageDbContext> repository, IServiceScopeFactory serviceScopeFactory) : base(repository)
        {
            this.serviceScopeFactory = serviceScopeFactory;
        }

        /// <summary>
        /// 计入一次节点访问
        /// </summary>
        public void AddNodeTraffic(int nodeId, DeviceType deviceType, int siteId)
        {
            var today = DateTime.Today;
            var day = buffer.GetOrAdd(today.ToString("yyyy-MM-dd"), _ => new ConcurrentDictionary<int, NodeTraffic>());
            var traffic = day.GetOrAdd(nodeId, id => new NodeTraffic { NodeId = id, RecordDate = today });
            lock (traffic)
            {
                switch (deviceType)
                {
                    case DeviceType.Pad:
                        traffic.PadPvCount++;
                        break;
                    case DeviceType.Mobile:
                        traffic.PhonePvCount++;
                        break;
                    case DeviceType.WeChatMiniProgram:
                        traffic.WeiXinPvCount++;
                        break;
                    default:
                        traffic.PcPvCount++;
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
            ConcurrentDictionary<string, ConcurrentDictionary<int, NodeTraffic>> data;
            lock (Locker)
            {
                data = buffer;
                buffer = new ConcurrentDictionary<string, ConcurrentDictionary<int, NodeTraffic>>();
                lastFlush = DateTime.Now;
            }
            if (data.IsEmpty)
            {
                return;
            }
            using var scope = serviceScopeFactory.CreateScope();
            scope.ServiceProvider.GetRequiredService<IMediator>().Send(new UpdateNodeVistorCountRequest(data)).GetAwaiter().GetResult();
        }
    }
}
