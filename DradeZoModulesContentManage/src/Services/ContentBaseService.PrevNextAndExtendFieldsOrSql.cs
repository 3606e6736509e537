/*
 * Builds the raw SQL that this content service runs for two jobs: finding the previous and next
 * approved items next to a content item, and listing or counting approved items filtered by values
 * stored in the ExtendContent XML column. For previous/next, SetNodeIdsWhere and SetOrderBy supply
 * a node filter fragment and an ORDER BY list. GetTempContents then finds neighbours with LAG/LEAD
 * window functions, while GetTempContentsForOtherSql uses session variables or a CTE with LIMIT 1.
 * Both map the PrevAndNextViewModel rows to T. For extend fields, GetSqlStringAndSqlParameters
 * produces one SQL string and its SqlParameter list, which the list method runs through FromSqlRaw
 * and the count method runs through an ADO.NET reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using MySql.EntityFrameworkCore.Extensions;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using Microsoft.AspNetCore.Http;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Foundation.Utilities;
using Newtonsoft.Json.Linq;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;

namespace DradeZo.Modules.ContentManage.Services
{
    public partial class ContentBaseService<T> : BaseService<T, GenericRepository<T, ContentManageDbContext>> where T : class, IContent, new()
    {
        #region 得到欲查询的节点ID列表
        /// <summary>
        /// Builds an extra WHERE fragment so that the previous/next queries also cover nodes
        /// related to nodeId through NodeReferenceRelationService. Both prev/next builders append
        /// it inside "(NodeId=... )", so with no related nodes the node's own id is the only
        /// filter.
        /// </summary>
        private string SetNodeIdsWhere(int nodeId)
        {
            var node = nodeService.GetEntity(n => n.NodeId == nodeId);
            var nodes = NodeReferenceRelationService.GetNodeReferenceRelation(node.NodeId);
            var nodeIds = nodes?.Select(n => n.NodeId);
            var nodeIdsString = nodeIds == null ? string.Empty : string.Join(",", nodeIds);
            // Example: related nodes 7 and 9 give " OR NodeId in (7,9)", with quot around NodeId.
            // A null or empty relation list gives an empty string, so nothing is appended.
            return string.IsNullOrEmpty(nodeIdsString) ? string.Empty : " OR "+ quot+ "NodeId" + quot + " in (" + nodeIdsString + ")";
        }

        #endregion

        #region 设置排序

        /// <summary>
        /// Maps the node's OrderType to an ORDER BY list in which Priority DESC always comes before
        /// the chosen key. When priorityOrderByPublishDate is true, a PublishTime prefix key is put
        /// in front of everything. A null value counts as false.
        /// </summary>
        private string SetOrderBy( OrderType contentOrderType,bool? priorityOrderByPublishDate)
        {
            string orderBy=string.Empty;

            switch (contentOrderType)
            {
                case OrderType.Hits:             
                    // With SQL Server style 120 the text is 'yyyy-mm-dd hh:mi:ss', and VARCHAR(12)
                    // keeps the date and the first hour digit. Items are therefore grouped
                    // coarsely by publish time, newest first, before Priority and the main key
                    // apply.
                    orderBy = priorityOrderByPublishDate.GetValueOrDefault() ? string.Format("CONVERT(VARCHAR(12),{0}PublishTime{1},120) DESC,{2}Priority{3} DESC,{4}Hits{5} DESC", quot, quot, quot, quot, quot, quot) : string.Format("{2}Priority{3} DESC,{4}Hits{5} DESC", quot, quot, quot, quot, quot, quot);
                    break;
                case OrderType.HitsAndPublishTime:
                    orderBy = priorityOrderByPublishDate.GetValueOrDefault() ? string.Format("CONVERT(VARCHAR(12),{0}PublishTime{1},120) DESC,{2}Priority{3} DESC,{4}Hits{5} DESC,{6}PublishTime{7} DESC", quot, quot, quot, quot, quot, quot, quot, quot) : string.Format("{2}Priority{3} DESC,{4}Hits{5} DESC,{6}PublishTime{7} DESC", quot, quot, quot, quot, quot, quot, quot, quot);
                    break;
                case OrderType.IdAsc:
                    // Example: IdAsc with the flag false gives "Priority DESC,ContentId ASC", with
                    // quot wrapped around each column name.
                    orderBy = priorityOrderByPublishDate.GetValueOrDefault() ? string.Format("CONVERT(VARCHAR(12),{0}PublishTime{1},120) DESC,{2}Priority{3} DESC,{4}ContentId{5} ASC", quot, quot, quot, quot, quot, quot) : string.Format("{0}Priority{1} DESC,{2}ContentId{3} ASC", quot, quot, quot, quot);
                    break;
                case OrderType.IdDesc:
                    orderBy = priorityOrderByPublishDate.GetValueOrDefault() ? string.Format("CONVERT(VARCHAR(12),{0}PublishTime{1},120) DESC,{2}Priority{3} DESC,{4}ContentId{5} DESC", quot, quot, quot, quot, quot, quot) : string.Format("{0}Priority{1} DESC,{2}ContentId{3} DESC", quot, quot, quot, quot);
                    break;
                case OrderType.PublishTimeAsc:
                    orderBy = priorityOrderByPublishDate.GetValueOrDefault() ? string.Format("CONVERT(VARCHAR(12),{0}PublishTime{1},120) DESC,{2}Priority{3} DESC,{4}PublishTime{5} ASC", quot, quot, quot, quot, quot, quot) : string.Format("{0}Priority{1} DESC,{2}PublishTime{3} ASC", quot, quot, quot, quot);
                    break;
                case OrderType.PublishTimeDesc:
                    orderBy = priorityOrderByPublishDate.GetValueOrDefault() ? string.Format("CONVERT(VARCHAR(12),{0}PublishTime{1},120) DESC,{2}Priority{3} DESC,{4}PublishTime{5} DESC", quot, quot, quot, quot, quot, quot) : string.Format("{0}Priority{1} DESC,{2}PublishTime{3} DESC", quot, quot, quot, quot);
                    break;
                // Any other OrderType is ordered the same way as IdDesc.
                default:
                    orderBy = priorityOrderByPublishDate.GetValueOrDefault() ? string.Format("CONVERT(VARCHAR(12),{0}PublishTime{1},120) DESC,{2}Priority{3} DESC,{4}ContentId{5} DESC", quot, quot, quot, quot, quot, quot) : string.Format("{0}Priority{1} DESC,{2}ContentId{3} DESC", quot, quot, quot, quot);
                    break;
            }

            return orderBy;
        }
        #endregion

        #region 内容上一篇下一篇方法

        /// <summary>
        /// Returns the approved neighbours of contentId in the node's ordering, using window
        /// functions in one parameterised query. isPrevOrNext true asks for the previous item only,
        /// false for the next only, and null for both. The result is null when no neighbour row
        /// comes back or when the query throws.
        /// </summary>
        private List<T> GetTempContents(Node node, int contentId, bool? priorityOrderByPublishDate, bool? isPrevOrNext = null)
        {
            var nodeIdsWhere = SetNodeIdsWhere(node.NodeId);

            string columns = SetColumns();

            string orderBy = SetOrderBy(node.ContentOrderType, priorityOrderByPublishDate);

            // The SQL Server date prefix is rewritten for the other engines that IsDm and IsMySql
            // detect, keeping a 12-character prefix of the same date layout. The search text has
            // no quot around PublishTime, so it matches the prefix SetOrderBy built only when quot
            // is empty.
            if (priorityOrderByPublishDate.GetValueOrDefault()!=false)
            {
                if (Repository.DbContext.Database.IsDm())
                {
                    orderBy = orderBy.Replace("CONVERT(VARCHAR(12),PublishTime,120)", "substr(to_char(PublishTime, 'yyyy-MM-dd hh24:mi:ss'), 0, 12)");
                }
                else if (Repository.DbContext.Database.IsMySql())
                {
                    orderBy = orderBy.Replace("CONVERT(VARCHAR(12),PublishTime,120)", "LEFT(DATE_FORMAT(PublishTime, \"%Y-%m-%d %T\"), 12)");
                }
            }
            var type = typeof(T);
            string modelName = type.Name;

            var sb = new System.Text.StringBuilder();

            if (isPrevOrNext != null)
            {
                if ((bool)isPrevOrNext)
                {
                    // The inner query numbers every approved row of the node set in order. LAG
                    // reads the id one row earlier, defaulting to 0 when there is none. The outer
                    // join then fetches the full row whose ContentId equals that id, and the id is
                    // returned in SourceId.
                    sb.Append($@"SELECT p.PrevContentId AS SourceId, null AS ExternalSourceContentId, {columns}
                                    FROM PE_ContentManage_{modelName}, (SELECT PrevContentId
                                        FROM (SELECT LAG(ContentId,1,0) OVER (ORDER BY {orderBy}) AS PrevContentId, ContentId
                                            FROM PE_ContentManage_{modelName}
                                            WHERE Status={{0}} AND (NodeId={{1}} {nodeIdsWhere})
                                        ) AS T WHERE ContentId={{2}}) AS p
                                    WHERE ContentId=p.PrevContentId"); 
                }
                else
                {
                    // Mirror of the previous query using LEAD. The next item's id is carried in
                    // ExternalSourceContentId, and SourceId is fixed at 0.
                    sb.Append($@"SELECT 0 AS SourceId, p.NextContentId AS ExternalSourceContentId, {columns}
                                    FROM PE_ContentManage_{modelName}, (SELECT NextContentId
                                        FROM (SELECT LEAD(ContentId,1,0) OVER (ORDER BY {orderBy}) AS NextContentId, ContentId
                                            FROM PE_ContentManage_{modelName}
                                            WHERE Status={{0}} AND (NodeId={{1}} {nodeIdsWhere})
                                        ) AS T WHERE ContentId={{2}}) AS p
                                    WHERE ContentId=p.NextContentId");
                }
            }
            else
            {
                // Computes both neighbours in one pass and returns up to two rows via IN. Each row
                // carries both ids in SourceId and ExternalSourceContentId, so it can be told
                // apart by comparing its ContentId with them.
                sb.Append($@"SELECT p.PrevContentId AS SourceId, p.NextContentId AS ExternalSourceContentId, {columns} FROM PE_ContentManage_{modelName},
                                    (SELECT PrevContentId, NextContentId
                                    FROM (
                                        SELECT LAG(ContentId,1,0) OVER (ORDER BY {orderBy}) AS PrevContentId, LEAD(ContentId,1,0) OVER (ORDER BY {orderBy}) AS NextContentId, ContentId
                                        FROM PE_ContentManage_{modelName} WHERE Status={{0}} AND (NodeId={{1}} {nodeIdsWhere})
                                    ) AS T WHERE ContentId={{2}}) AS p
                                    WHERE ContentId IN (p.PrevContentId, p.NextContentId)");
            }

            DbSet.AsNoTracking();
            List<PrevAndNextViewModel> content;
            try
            {
                // The doubled braces in the interpolated strings leave literal {0}, {1} and {2},
                // which FromSqlRaw binds as DbParameters: approved status, node id and content id,
                // in that order.
                content = Repository.DbContext.PrevAndNextViewModels.FromSqlRaw(sb.ToString(), (int)Status.Approve, node.NodeId, contentId)?.ToList();
                List<T> contents = null;

                // An empty result leaves contents null rather than an empty list.
                if (content != null && content.Any())
                {
                    var nodeUrl = contentRouteUrlHelperExtend.GetNodeUrl(node, null);

                    contents = new List<T>();
                    content.ForEach(x =>
                    {
                        // Rows from a referenced node, when the node has references, get the
                        // node's route URL plus "__" in front of their own route. Every row's
                        // NodeId is then set to the queried node, so links resolve under that
                        // node.
                        x.ContentRouteUrl = x.NodeId == node.NodeId || node.NodeReferenceCount <= 0 ? x.ContentRouteUrl : node.NodeRouteUrl + "__" + x.ContentRouteUrl;
                        x.NodeId = node.NodeId;
                        contents.Add(x.AutoMapTo<PrevAndNextViewModel, T>());
                    });
                }
                return contents;
            }
            catch 
            {
                // Any failure while running or mapping the query is swallowed and reported as
                // null, the same as no result.
                return null;
            }
        }

        /// <summary>
        /// Variant of GetTempContents that does not use window functions. It reads the current
        /// item's PublishTime, Priority and Hits first, then takes the nearest approved row on each
        /// side with ORDER BY ... LIMIT 1. Its direction flag, URL mapping and null results match
        /// GetTempContents.
        /// </summary>
        private List<T> GetTempContentsForOtherSql(Node node, int contentId, bool? priorityOrderByPublishDate, bool? isPrevOrNext = null)
        {
            var nodeIdsWhere = SetNodeIdsWhere(node.NodeId);

            string columns = SetColumns();

            string orderBy = SetOrderBy(node.ContentOrderType, priorityOrderByPublishDate);

            if (priorityOrderByPublishDate.GetValueOrDefault() != false)
            {
                if (Repository.DbContext.Database.IsDm())
                {
                    orderBy = orderBy.Replace("CONVERT(VARCHAR(12),PublishTime,120)", "substr(to_char(PublishTime, 'yyyy-MM-dd hh24:mi:ss'), 0, 12)");
                }
                else if (Repository.DbContext.Database.IsMySql())
                {
                    orderBy = orderBy.Replace("CONVERT(VARCHAR(12),PublishTime,120)", "LEFT(DATE_FORMAT(PublishTime, \"%Y-%m-%d %T\"), 12)");
                }
            }
            var type = typeof(T);
            string modelName = type.Name;

            var sb = new System.Text.StringBuilder();

            // Kdbndp and Npgsql get a CTE named vars holding the current row's values. Other
            // engines get session variables @PublishTimePara, @PriorityPara and @HitsPara filled
            // by SELECT ... INTO, so the statement runs as several statements separated by
            // semicolons.
            if (Repository.DbContext.Database.IsKdbndp()|| Repository.DbContext.Database.IsNpgsql())
            {
                sb.Append($"WITH vars AS(SELECT {quot}PublishTime{quot}, {quot}Priority{quot}, {quot}Hits{quot} FROM {quot}PE_ContentManage_{modelName}{quot} WHERE {quot}ContentId{quot} = {contentId}) ");
            }
            else
            {
                sb.Append($"SELECT PublishTime,Priority,Hits INTO @PublishTimePara,@PriorityPara,@HitsPara FROM PE_ContentManage_{modelName} WHERE ContentId = {contentId};");
            }

            if (isPrevOrNext != null)
            {
                // MysqlCondition supplies the WHERE comparison against those stored values for the
                // chosen direction. ContentId <> contentId keeps the current item out of the
                // result.
                var condition = MysqlCondition(node.ContentOrderType, priorityOrderByPublishDate, contentId, (bool)isPrevOrNext);
                if ((bool)isPrevOrNext)
                {
                    sb.Append($@"SELECT ContentId AS SourceId, null AS ExternalSourceContentId, {columns}
                                    FROM PE_ContentManage_{modelName} 
                                    WHERE {condition} AND ContentId <> {contentId} AND Status={(int)Status.Approve} AND (NodeId={node.NodeId} {nodeIdsWhere})
                                            ORDER BY {orderBy} LIMIT 1;");
                }
                else
                {
                    sb.Append($@"SELECT 0 AS SourceId, ContentId AS ExternalSourceContentId, {columns}
                                    FROM PE_ContentManage_{modelName} 
                                    WHERE {condition} AND ContentId <> {contentId} AND Status={(int)Status.Approve} AND (NodeId={node.NodeId} {nodeIdsWhere})
                                            ORDER BY {orderBy} LIMIT 1;");
                }
            }
            else
            {
                var conditionPre = MysqlCondition(node.ContentOrderType, priorityOrderByPublishDate, contentId, true);
                // The previous item is the first row in reversed order, so ASC and DESC are
                // swapped. Temporary tokens are used so that the second replace does not undo the
                // first. Example: "Priority DESC,ContentId ASC" becomes "Priority ASC,ContentId
                // DESC".
                var newOrderBy = orderBy.Replace("DESC", "ORDER1").Replace("ASC", "ORDER2");
                newOrderBy = newOrderBy.Replace("ORDER1", "ASC").Replace("ORDER2", "DESC");
                // Each half is parenthesised so that its own ORDER BY and LIMIT 1 apply before
                // UNION joins at most one previous and one next row.
                sb.Append(string.Format(@"(SELECT {0}ContentId{1} AS SourceId, null AS ExternalSourceContentId, {2}
                                    FROM {3}PE_ContentManage_{4}{5} 
                                    WHERE {6} AND {7}ContentId{8} <> {9} AND {10}Status{11} = {12} AND ({13}NodeId{14} = {15} {16})
                                            ORDER BY {17} LIMIT 1) UNION ", quot, quot, columns, quot, modelName, quot, conditionPre, quot, quot, contentId, quot, quot, (int)Status.Approve, quot, quot, node.NodeId, nodeIdsWhere, newOrderBy));

                var conditionNext = MysqlCondition(node.ContentOrderType, priorityOrderByPublishDate, contentId, false);
                sb.Append(string.Format(@"(SELECT 0 AS SourceId, {0}ContentId{1} AS ExternalSourceContentId, {2}
                                    FROM {3}PE_ContentManage_{4}{5} 
                                    WHERE {6} AND {7}ContentId{8} <> {9} AND {10}Status{11} = {12} AND ({13}NodeId{14} = {15} {16})
                                            ORDER BY {17} LIMIT 1);", quot, quot, columns, quot, modelName, quot, conditionNext, quot, quot, contentId, quot, quot, (int)Status.Approve, quot, quot, node.NodeId, nodeIdsWhere, orderBy));
            }

            DbSet.AsNoTracking();
            List<PrevAndNextViewModel> content;
            try
            {
                // No parameters are passed here; contentId, node id and status are inlined as
                // integers in the SQL text.
                content = Repository.DbContext.PrevAndNextViewModels.FromSqlRaw(sb.ToString())?.ToList();
                List<T> contents = null;

                if (content != null && content.Any())
                {
                    var nodeUrl = contentRouteUrlHelperExtend.GetNodeUrl(node, null);

                    contents = new List<T>();
                    content.ForEach(x =>
                    {
                        // Same route prefixing and NodeId overwrite as in GetTempContents.
                        x.ContentRouteUrl = x.NodeId == node.NodeId || node.NodeReferenceCount <= 0 ? x.ContentRouteUrl : node.NodeRouteUrl + "__" + x.ContentRouteUrl;
                        x.NodeId = node.NodeId;
                        contents.Add(x.AutoMapTo<PrevAndNextViewModel, T>());
                    });
                }
                return contents;
            }
            catch
            {
                return null;
            }
        }
        #endregion

        #region 根据扩展字段查询包含任一指定值的结果存储过程

        /// <summary>
        /// 根据扩展字段查询结果存储过程
        /// </summary>
        /// <param name="nodes">节点集合</param>
        /// <param name="outputCount">输出的记录笔数，0为输出所有</param>
        /// <param name="extendFieldFilters">扩展字段过滤集合</param>
        /// <param name="orderBy">排序方式 (如：ContentId asc)</param>
        /// <param name="includeNullValue">是否包含扩展字段值为空的内容</param> 
        /// <returns>返回查询结果的IQueryable集合</returns>
        private IQueryable<T> GetSqlQueryListByExtendFieldsOr(IEnumerable<Node> nodes, int outputCount,
            int departmentSiteId, int departmentId, Dictionary<string, string> extendFieldFilters, string keywords, string orderBy, bool includeNullValue = false, bool convertToSimpleModelList = true)
        {
            // Returns the query as an IQueryable built with FromSqlRaw, so it runs only when
            // enumerated, and the SqlParameters carry the keyword, status and extend-field values.
            var (sql, parameter) = GetSqlStringAndSqlParameters(nodes, outputCount, departmentSiteId, departmentId, extendFieldFilters, keywords, orderBy, includeNullValue, convertToSimpleModelList);
            return DbSet.FromSqlRaw(sql, parameter.ToArray());
        }

        /// <summary>
        /// 根据扩展字段查询结果笔数存储过程
        /// </summary>
        /// <param name="nodes">节点集合</param>
        /// <param name="outputCount">输出的记录笔数，0为输出所有</param>
        /// <param name="extendFieldFilters">扩展字段过滤集合</param>
        /// <param name="orderBy">排序方式 (如：ContentId asc)</param>
        /// <param name="includeNullValue">是否包含扩展字段值为空的内容</param> 
        /// <returns>返回查询结果的笔数</returns>
        private int GetSqlQueryCountByExtendFieldsOr(IEnumerable<Node> nodes, int outputCount, int departmentSiteId, int departmentId, Dictionary<string, string> extendFieldFilters, string keywords, string orderBy, bool includeNullValue = false)
        {
            // Builds the same SQL with convertToSimpleModelList false and isCount true, so each
            // matching row selects the constant 1. A positive outputCount still adds TOP, so the
            // count is capped at outputCount.
            var (sql, parameter) = GetSqlStringAndSqlParameters(nodes, outputCount, departmentSiteId, departmentId, extendFieldFilters, keywords, orderBy, includeNullValue, false, true);
            var connection = Repository.DbContext.Database.GetDbConnection();
            // The connection is opened only if it was not open already and is closed only in that
            // case, leaving a connection that EF already holds open untouched.
            bool opened = connection.State != ConnectionState.Open;
            if (opened)
            {
                connection.Open();
            }
            int count = 0;
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    // Enlists the command in the context's current transaction, if there is one,
                    // so the count sees uncommitted changes made in that transaction.
                    command.Transaction = Repository.DbContext.Database.CurrentTransaction?.GetDbTransaction();
                    command.Parameters.AddRange(parameter.ToArray());
                    using (var reader = command.ExecuteReader())
                    {
                        // The count is obtained by reading every returned row rather than by SQL
                        // COUNT.
                        while (reader.Read())
                        {
                            count++;
                        }
                    }
                }
            }
            finally
            {
                if (opened)
                {
                    connection.Close();
                }
            }
            return count;
        }

        /// <summary>
        /// 根据扩展字段查询结果sql语句
        /// </summary>
        /// <param name="nodes">节点集合</param>
        /// <param name="outputCount">输出的记录笔数，0为输出所有</param>
        /// <param name="extendFieldFilters">扩展字段过滤集合</param>
        /// <param name="keywords">关键词搜索</param>
        /// <param name="orderBy">排序方式 (如：ContentId asc)</param>
        /// <param name="includeNullValue">是否包含扩展字段值为空的内容</param> 
        /// <param name="convertToSimpleModelList">是否只查询字符串和数字字段</param> 
        /// <param name="isCount">是否为统计数量（为true忽略outputCount和orderBy，只统计数量）</param> 
        /// <returns>返回sql语句及参数集合</returns>
        private (string, List<SqlParameter>) GetSqlStringAndSqlParameters(IEnumerable<Node> nodes, int outputCount,
            int departmentSiteId, int departmentId, Dictionary<string, string> extendFieldFilters, string keywords, string orderBy, bool includeNullValue = false,bool convertToSimpleModelList=true, bool isCount=false)
        {
            ContentExtendFieldService contentExtendFieldService = ContentExtendFieldService;

            // Iterates a copy because keys are removed from extendFieldFilters inside the loop.
            // The caller's dictionary is changed: keys with no matching ContentExtendFieldService
            // entry are dropped before any SQL is built.
            var mc = extendFieldFilters.ToList();
            foreach (var item in mc)
            {
                bool isExists = contentExtendFieldService.Exists(e => e.ExtendFieldName == item.Key);
                if (!isExists)
                {
                    extendFieldFilters.Remove(item.Key);
                }
            }

            var type = typeof(T);
            string modelName = type.Name;//获取当前的模型名

            PropertyInfo[] pi = type.GetProperties();

            #region 根据扩展字段查询结果
            // Column choice: the simple-model list selects an empty Content plus the columns from
            // GetSqlColumns. Otherwise a count selects 1 and a full list selects *.
            // convertToSimpleModelList takes precedence over isCount.
            string outputColumn = "*";
            if (convertToSimpleModelList)
            {
                outputColumn = "'' as Content," + GetSqlColumns(modelName);
            }
            else if (isCount)
            {
                outputColumn = "1";
            }
            string columnsWhere = " 1=1 ";
            var nodeIds = string.Join(",", nodes.Select(pi => pi.NodeId.ToString()).ToArray());

            var orderbylist = new List<string>();
            var extendFieldOrderByList = new List<string>();

            // A positive outputCount adds "top N". A zero or negative outputCount still caps
            // non-count queries at 20 rows, and leaves count queries unlimited. Example: 5 with
            // the simple list gives "top 5 '' as Content,...".
            if (outputCount > 0)
                outputColumn = string.Format("top {0} {1}", outputCount, outputColumn);
            else if (!isCount)
                outputColumn = string.Format("top 20 {0}", outputColumn);

            var extendFieldParameters = new Dictionary<string, string>();
            foreach (var item in extendFieldFilters)
            {
                string columnsWhereString = string.Empty;
                if (item.Key != string.Empty)
                {
                    // Each comma-separated value becomes its own parameter named key plus index,
                    // and values within a key are OR-ed. Example: key Color with "red,blue" adds
                    // tests against @Color0 and @Color1, bound to red and blue.
                    var values = item.Value.Split(',');
                    for (int i = 0; i < values.Length; i++)
                    {
                        columnsWhereString += "( ExtendContent.value('(ExtendContent/" + item.Key + ")[1]', 'nvarchar(1000)') = @" + item.Key + i + ")";
                        extendFieldParameters.Add(item.Key + i, values[i]);
                        if (i != values.Length - 1)
                        {
                            columnsWhereString += " or ";//组内或
                        }
                    }
                }
                // Also matches items whose XML node holds an empty string. This OR is added inside
                // the same group, so it widens only this key's test.
                if (includeNullValue)
                {
                    columnsWhereString += " or ExtendContent.value('(ExtendContent/" + item.Key + ")[1]', 'nvarchar(1000)') = '' ";
                }
                // Groups for different keys are AND-ed onto the seed " 1=1 ", so an item must
                // match at least one value of every remaining key.
                columnsWhere += " and (" + columnsWhereString + ")";
            }
            if (!orderBy.IsEmpty())
            {
                var orderByArray = orderBy.Split(',');
                foreach (var item in orderByArray)
                {
                    if (item.Trim().IsEmpty()) continue;
                    var orderParts = item.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    // Order items with more than two words, or whose second word is not asc/desc
                    // (case-insensitive), are skipped entirely.
                    if (orderParts.Length > 2 || (orderParts.Length == 2 && !orderParts[1].Equals("asc", StringComparison.OrdinalIgnoreCase) && !orderParts[1].Equals("desc", StringComparison.OrdinalIgnoreCase))) continue;
                    var orderName = item.Trim().Split(' ').FirstOrDefault();
                    var orderFun = item.Trim().Split(' ').LastOrDefault();
                    // A name matching a property of T (case-insensitive) is kept as written.
                    // Otherwise a known extend field name is turned into an XML value expression.
                    // Any other name is dropped.
                    if (orderName != null && pi.Select(pij => pij.Name.ToLower()).Contains(orderName.ToLower()))
                    {
                        orderbylist.Add(item);
                    }
                    else if (contentExtendFieldService.Exists(pij => pij.ExtendFieldName == orderName))
                    {
                        // For a one-word item the first and last words are the same, so the
                        // direction is cleared and SQL Server's default ascending order applies.
                        if (orderName == orderFun)
                            orderFun = string.Empty;
                        var nitem = "ExtendContent.value('(ExtendContent/" + orderName + ")[1]', 'nvarchar(1000)') " + orderFun;
                        extendFieldOrderByList.Add(nitem);
                    }
                }
            }

            var sqlString = "select " + outputColumn + " from PE_ContentManage_" + modelName + " where Status=@Status and NodeId in (" + nodeIds + ")";
            var parameter = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(keywords))
            {
                // The keyword is bound as @Keywords and wrapped in % on the server, giving a
                // substring match on title.
                sqlString = sqlString + " and title like '%' + @Keywords + '%'";
                parameter.Add(new SqlParameter("@Keywords", keywords));
            }
            if (departmentSiteId > 0 || departmentId > 0)
            {
                // With only a site given, the query matches items whose department is one of that
                // site's dispatch departments, or whose SourceSiteId equals the site. When the
                // site has no departments, only the SourceSiteId test is used.
                if (departmentSiteId > 0 && departmentId == 0)
                {
                    var departmentIds = dispatchDepartmentService.GetMany(d => d.SiteId == departmentSiteId).Select(d => d.DepartmentId).ToArray();
                    if (departmentIds.Length > 0)
                    {
                        var departmentIdString = string.Join(",", departmentIds);
                        sqlString += string.Format(" and (departmentId in ({0}) or (SourceSiteId is not null and SourceSiteId={1}))", departmentIdString, departmentSiteId);
                    }
                    else
                    {
                        sqlString += string.Format(" and (SourceSiteId is not null and SourceSiteId={0})", departmentSiteId);
                    }
                }
                // A department id takes the place of the site filter, because the site-only branch
                // runs only when departmentId is 0.
                if (departmentId > 0)
                {
                    sqlString = sqlString + " and departmentId=" + departmentId;
                }
            }
            // columnsWhere always holds at least " 1=1 ", so this clause is always appended.
            if (!columnsWhere.IsEmpty())
            {
                sqlString = sqlString + " and " + columnsWhere;
            }
            // Property columns come first and extend-field expressions after, whatever their order
            // in the orderBy string. Example: "Color asc,Hits desc" becomes "Hits
            // desc,ExtendContent.value(...) asc".
            if (orderbylist.Count > 0 || extendFieldOrderByList.Count > 0)
            {
                sqlString += " Order By ";
            }
            if (orderbylist.Count > 0)
            {
                sqlString += string.Join(",", orderbylist);
            }
            if (extendFieldOrderByList.Count > 0)
            {
                sqlString += (orderbylist.Count > 0 ? "," : string.Empty) + string.Join(",", extendFieldOrderByList);
            }
            // @Status is bound from Status.Approve, followed by one parameter per extend-field
            // value, each named to match the placeholders built above.
            parameter.Add(new SqlParameter("@Status", Status.Approve.GetHashCode()));
            foreach (var item in extendFieldParameters)
            {
                parameter.Add(new SqlParameter("@" + item.Key, item.Value ?? string.Empty));
            }

            return (sqlString, parameter);
            #endregion
        }


        #endregion
    }
}
