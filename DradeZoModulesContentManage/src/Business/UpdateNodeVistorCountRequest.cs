/*
 * Defines a MediatR request with no response value. It carries a batch of NodeTraffic entries
 * keyed by a string, then by an int.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using System.Collections.Concurrent;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 定时更新节点浏览统计
    /// </summary>
    public class UpdateNodeVistorCountRequest : IRequest
    {
        public UpdateNodeVistorCountRequest(ConcurrentDictionary<string, ConcurrentDictionary<int, NodeTraffic>> data)
        {
            Data = data;
        }

        /// <summary>
        /// Settable after construction, so the request's batch can be replaced before it is sent.
        /// </summary>
        public ConcurrentDictionary<string, ConcurrentDictionary<int, NodeTraffic>> Data { get; set; }
    }
}
