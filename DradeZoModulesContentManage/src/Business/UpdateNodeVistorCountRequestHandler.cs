/*
 * Adds batched per-node page-view counts to the daily PE_ContentManage_NodeTraffic rows when
 * MediatR dispatches an UpdateNodeVistorCountRequest. request.Data is keyed by a date value passed
 * through Convert.ToDateTime, and each entry maps node ids to PC, pad, phone and WeiXin counts. On
 * SQL Server and DM, one raw upsert runs per node and date. Any other provider reads the row
 * through NodeTrafficService and then updates or adds it. Each node's write has its own try block,
 * so a failure is logged and the remaining nodes are still processed.
 */
namespace DradeZo.Modules.ContentManage.Business
{
    using AutoMapper;
    using MediatR;
    using DradeZo.Foundation.Logging;
    using DradeZo.Modules.ContentManage.Models;
    using DradeZo.Modules.ContentManage.Data;
    using DradeZo.Modules.ContentManage.Business;
    using DradeZo.Modules.ContentManage.Services;
    using System.Collections.Concurrent;
    using System.Threading;
    using System.Threading.Tasks;
    using System;
    using Microsoft.Extensions.Logging;
    using Microsoft.EntityFrameworkCore;

    public class UpdateNodeVistorCountRequestHandler : IRequestHandler<UpdateNodeVistorCountRequest>
    {
        /// <summary>
        /// This service provides both the DbContext for raw SQL and the entity lookups for the
        /// fallback path.
        /// </summary>
        private readonly NodeTrafficService nodeTrafficService;
        private readonly ILogger<UpdateNodeVistorCountRequestHandler> logger;

        public UpdateNodeVistorCountRequestHandler(NodeTrafficService nodeTrafficService, ILogger<UpdateNodeVistorCountRequestHandler> logger)
        {
            this.nodeTrafficService = nodeTrafficService;
            this.logger = logger;
        }

        public Task<Unit> Handle(UpdateNodeVistorCountRequest request, CancellationToken cancellationToken)
        {
            // The EF Core DatabaseFacade of the repository's DbContext runs the raw SQL and also
            // decides which dialect is chosen below.
            var database = this.nodeTrafficService.Repository.DbContext.Database;

            string sql = string.Empty;
            // True when one of the raw upsert statements below fits the provider; false sends each
            // row through the entity path instead.
            bool isMultiDatabase = true;

            if (database.IsSqlServer()) 
            {
                // {0} to {5} are ExecuteSqlRaw placeholders that EF Core sends as parameters: {0}
                // is the node id, {1} to {4} the four counts, and {5} the record date. Checking
                // for the row and then updating or inserting keeps one row per node and date.
                sql = @"IF EXISTS(SELECT * FROM PE_ContentManage_NodeTraffic WHERE NodeId = {0} and RecordDate= {5})
                            BEGIN
                                UPDATE PE_ContentManage_NodeTraffic
                                SET PcPvCount = PcPvCount + {1},
                                    PadPvCount = PadPvCount + {2},
                                    PhonePvCount = PhonePvCount + {3},
                                    WeiXinPvCount = WeiXinPvCount + {4}
                                WHERE NodeId = {0} and RecordDate = {5}
                            END
                            ELSE
                            BEGIN
                                INSERT INTO PE_ContentManage_NodeTraffic (NodeId,PcPvCount,PadPvCount,PhonePvCount,WeiXinPvCount,RecordDate)
                                VALUES({0}, {1}, {2}, {3}, {4}, {5})
                            END";
            }
            else if (database.IsDm())
            {
                // This is the same upsert as a DM block: count(*) from dual where exists puts 0 or
                // 1 into v_cnt, which picks UPDATE or INSERT.
                sql = @"declare v_cnt number;
                            begin select count(*) into v_cnt from dual where exists (SELECT * FROM PE_ContentManage_NodeTraffic WHERE NodeId = {0} and RecordDate= {5});
                              if v_cnt <> 0 then
                                UPDATE PE_ContentManage_NodeTraffic
                                SET PcPvCount = PcPvCount + {1},
                                    PadPvCount = PadPvCount + {2},
                                    PhonePvCount = PhonePvCount + {3},
                                    WeiXinPvCount = WeiXinPvCount + {4}
                                WHERE NodeId = {0} and RecordDate = {5};
                              else
                                INSERT INTO PE_ContentManage_NodeTraffic (NodeId,PcPvCount,PadPvCount,PhonePvCount,WeiXinPvCount,RecordDate)
                                VALUES({0}, {1}, {2}, {3}, {4}, {5});
                              end if;
                            end;";
            }
            else
            {
                isMultiDatabase = false;
            }

            // The outer loop runs per recorded date and the inner loop per node on that date; a
            // date holding nodes 5 and 9 gives two writes.
            foreach (var item in request.Data)
            {
                var data = item.Value;
                foreach (var node in data)
                {
                    try
                    {
                        if (isMultiDatabase)
                        {
                            // Convert.ToDateTime runs inside the try, so an unparseable date key
                            // is logged for each node instead of stopping the batch.
                            database.ExecuteSqlRaw(sql, node.Key, node.Value.PcPvCount, node.Value.PadPvCount, node.Value.PhonePvCount, node.Value.WeiXinPvCount, Convert.ToDateTime(item.Key));
                        }
                        else
                        {
                            DateTime dt = Convert.ToDateTime(item.Key);
                            // Rows are matched on the exact DateTime from the key, so keys that
                            // differ only in time of day land in separate rows.
                            var entity = nodeTrafficService.GetEntity(c => c.NodeId == node.Key && c.RecordDate == dt);
                            if (entity != null)
                            {
                                // The counts are added to the stored totals, so a request carries
                                // increments, not totals.
                                entity.PcPvCount += node.Value.PcPvCount;
                                entity.PadPvCount += node.Value.PadPvCount;
                                entity.PhonePvCount += node.Value.PhonePvCount;
                                entity.WeiXinPvCount += node.Value.WeiXinPvCount;
                                nodeTrafficService.Update(entity);
                            }
                            else
                            {
                                entity = new NodeTraffic
                                {
                                    NodeId = node.Key, RecordDate = Convert.ToDateTime(item.Key),
                                };
                                entity.PcPvCount += node.Value.PcPvCount;
                                entity.PadPvCount += node.Value.PadPvCount;
                                entity.PhonePvCount += node.Value.PhonePvCount;
                                entity.WeiXinPvCount += node.Value.WeiXinPvCount;
                                nodeTrafficService.Add(entity);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs the exception to file with a message saying updating node visit
                        // counts failed, then continues with the next node; nothing is rethrown to
                        // the caller.
                        this.logger.AddFileLog(ex, "更新节点访问量出错");
                    }
                }
            }

            return Task.FromResult(Unit.Value);
        }
    }
}
