/*
 * Adds batched unique-visitor counts to the per-node, per-date traffic table. Request data maps a
 * date string to a map from node id to the counts to add. For SQL Server and for databases
 * detected by IsDm, the handler issues one raw upsert per node. For any other database it reads
 * and then updates or inserts the entity through NodeUniqueVisitorTrafficService.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 定时更新节点独立访问统计
    /// </summary>
    public class UpdateNodeUniqueVistorCountRequest : IRequest
    {
        public UpdateNodeUniqueVistorCountRequest(
            ConcurrentDictionary<string, ConcurrentDictionary<int, NodeUniqueVisitorTraffic>> data)
        {
            Data = data;
        }

        public ConcurrentDictionary<string, ConcurrentDictionary<int, NodeUniqueVisitorTraffic>> Data { get; set; }
    }

    public class UpdateNodeUniqueVistorCountRequestHandler : IRequestHandler<UpdateNodeUniqueVistorCountRequest>
    {
        private readonly NodeUniqueVisitorTrafficService nodeUniqueVisitorTrafficService;
        private readonly ILogger<UpdateNodeUniqueVistorCountRequestHandler> logger;

        public UpdateNodeUniqueVistorCountRequestHandler(
            NodeUniqueVisitorTrafficService nodeUniqueVisitorTrafficService,
            ILogger<UpdateNodeUniqueVistorCountRequestHandler> logger)
        {
            this.nodeUniqueVisitorTrafficService = nodeUniqueVisitorTrafficService;
            this.logger = logger;
        }

        /// <summary>
        /// Counts are added to the stored row, never written over it. For example, a stored
        /// PcUvCount of 10 and a batch value of 3 give 13.
        /// </summary>
        public Task<Unit> Handle(UpdateNodeUniqueVistorCountRequest request, CancellationToken cancellationToken)
        {
            var db = nodeUniqueVisitorTrafficService.Repository.DbContext.Database;

            string sql = string.Empty;
            bool isSql = false;
            // The numbered placeholders are left in the text for ExecuteSqlRaw, which binds its
            // arguments to them as parameters: 0 is the node id, 1 to 4 are the four counts, and 5
            // is the record date.
            string ifExists = "SELECT * FROM PE_ContentManage_NodeUniqueVisitorTraffic WHERE NodeId = {0} and RecordDate = {5}";
            string sqlUpdate = @"UPDATE PE_ContentManage_NodeUniqueVisitorTraffic 
                                SET PcUvCount = PcUvCount + {1},
                                    PadUvCount = PadUvCount + {2},
                                    PhoneUvCount = PhoneUvCount + {3},
                                    WeiXinUvCount = WeiXinUvCount + {4}
                              WHERE NodeId = {0} and RecordDate = {5}";
            string sqlInsert = @"INSERT INTO PE_ContentManage_NodeUniqueVisitorTraffic (NodeId,PcUvCount,PadUvCount,PhoneUvCount,WeiXinUvCount,RecordDate)
                                VALUES({0}, {1}, {2}, {3}, {4}, {5})";

            if (db.IsSqlServer())
            {
                // Interpolation only fills the outer holes with the three strings, so the {0} to
                // {5} markers inside them reach ExecuteSqlRaw unchanged.
                sql = $"IF EXISTS({ifExists}) BEGIN {sqlUpdate} END ELSE BEGIN {sqlInsert} END";
                isSql = true;
            }
            else if (db.IsDm())
            {
                // Block for the IsDm branch: it counts matching rows into v_cnt from dual, then
                // updates when the count is non-zero and inserts otherwise.
                sql = $@"declare v_cnt number;
                                    begin select count(*) into v_cnt from dual where exists ({ifExists});
                                      if v_cnt <> 0 then
                                        {sqlUpdate};
                                      else
                                        {sqlInsert};
                                      end if;
                                    end;";
                isSql = true;
            }
            // The outer key is parsed with Convert.ToDateTime, which follows the current culture,
            // to give the record date. The inner key is the node id.
            foreach (var item in request.Data)
            {
                foreach (var node in item.Value)
                {
                    // Each node is handled in its own try block, so one failed row is logged and
                    // the remaining nodes still run.
                    try
                    {
                        if (isSql)
                        {
                            db.ExecuteSqlRaw(sql, node.Key, node.Value.PcUvCount, node.Value.PadUvCount, node.Value.PhoneUvCount, node.Value.WeiXinUvCount, Convert.ToDateTime(item.Key));
                        }
                        else
                        {
                            var time = Convert.ToDateTime(item.Key);
                            // Looks up an existing row for this node id and record date before
                            // choosing between update and insert.
                            var entity = nodeUniqueVisitorTrafficService.GetEntity(c => c.NodeId == node.Key && c.RecordDate == time);
                            if (entity != null)
                            {
                                entity.PcUvCount += node.Value.PcUvCount;
                                entity.PadUvCount += node.Value.PadUvCount;
                                entity.PhoneUvCount += node.Value.PhoneUvCount;
                                entity.WeiXinUvCount += node.Value.WeiXinUvCount;
                                nodeUniqueVisitorTrafficService.Update(entity);
                            }
                            else
                            {
                                // The new entity takes its node id and date from the keys, and the
                                // batch counts are added to its initial values.
                                entity = new NodeUniqueVisitorTraffic
                                {
                                    NodeId = node.Key,
                                    RecordDate = Convert.ToDateTime(item.Key)
                                };
                                entity.PcUvCount += node.Value.PcUvCount;
                                entity.PadUvCount += node.Value.PadUvCount;
                                entity.PhoneUvCount += node.Value.PhoneUvCount;
                                entity.WeiXinUvCount += node.Value.WeiXinUvCount;
                                nodeUniqueVisitorTrafficService.Add(entity);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.AddFileLog(ex, "更新节点独立访问量出错");
                    }
                }
            }
            return Task.FromResult(Unit.Value);
        }
    }
}
