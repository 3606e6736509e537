/*
 * Builds content queries for the content service: node-id predicates for LINQ queries, a raw SQL
 * statement that filters and sorts on XML extend fields of the content table, and post-processing
 * of fetched lists. GetSqlQueryStringAndParameters is the shared builder.
 * GetSqlQueryListByExtendFields hands its text and parameters to the entity set, while
 * GetSqlQueryCountByExtendFields runs it in count mode through QueryDataTable on a separate
 * ADO.NET connection and counts the returned rows. GetSearchPagedList combines a title match with
 * a node-reference expression and pages through the generic content service. ReplaceDataNode and
 * MarkKeywordHighLight change the entities of a materialized list and return that list, and
 * AnalyzeSite turns a "site" parameter into enabled site ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Modules.DepartmentManage.Services;
using DradeZo.Foundation.Power;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;

namespace DradeZo.Modules.ContentManage.Services
{
    public partial class ContentBaseService<T> : BaseService<T, GenericRepository<T, ContentManageDbContext>> where T : class, IContent, new()
    {
        /// <summary>
        /// 构造表达式
        /// </summary>
        /// <param name="node">栏目</param>
        /// <param name="includeChildNodes">是否包含子栏目</param>
        /// <returns></returns>
        private Expression<Func<T, bool>> CreateNodeExpression(Node node, bool includeChildNodes)
        {
            //where:x=>x.NodeId==node.NodeId
            var whereNodeId = PredicateBuilder.Create<T>(x => x.NodeId == node.NodeId);
            // Without child nodes the predicate matches only the given node; with them, each node
            // returned by GetAllChildNodeList adds one OR branch, so three child nodes give four
            // equality tests joined by OR.
            if (includeChildNodes)
            {
                var childNodes = nodeService.GetAllChildNodeList(node);

                foreach (var childNode in childNodes)
                {
                    //or:x=>x.NodeId==childNode.NodeId
                    whereNodeId = PredicateBuilder.Or(whereNodeId, x => x.NodeId == childNode.NodeId);
                }
            }
            return whereNodeId;
        }

        /// <summary>
        /// 将复制的内容的数据栏目转换为实际栏目
        /// </summary>
        /// <param name="dataSet">内容列表</param>
        /// <param name="dictionary">被复制的栏目集合</param>
        private IEnumerable<T> ReplaceDataNode(IEnumerable<T> dataSet, Dictionary<int, Node> dictionary)
        {
            // The sequence is materialized once so the loop and the return value refer to the same
            // entity instances being modified.
            var contents = dataSet.ToList();

            if (dictionary != null)
            {
                foreach (var item in contents)
                {
                    // Only items whose NodeId is a key of the dictionary are rewritten; a null
                    // dictionary or an unmatched NodeId leaves the item unchanged.
                    if (item.NodeId.HasValue && dictionary.ContainsKey(item.NodeId.Value))
                    {
                        // The route URL is prefixed before NodeId is overwritten because both
                        // lookups use the old NodeId; e.g. key 5 mapping to a node with route url
                        // "news" and id 12 turns route "a1" into "news__a1" and NodeId 5 into 12.
                        item.ContentRouteUrl = dictionary[item.NodeId.Value].NodeRouteUrl + "__" + item.ContentRouteUrl;
                        item.NodeId = dictionary[item.NodeId.Value].NodeId;
                    }
                }
            }

            return contents;
        }

        /// <summary>
        /// 搜索查询数据集
        /// </summary>
        /// <param name="nodeIdentifier">栏目标识符</param>
        /// <param name="keyword">关键词 </param>
        /// <param name="count">记录数量</param>
        /// <param name="where">附加条件</param>
        /// <returns></returns>
        private IEnumerable<T> GetSearchPagedList(string nodeIdentifier, string keyword, int count, Expression<Func<T, bool>> where = null)
        {
            var nodeService = this.nodeService;
            // The node is resolved by identifier within the current site.
            var node = nodeService.GetNodeByIdentifier(nodeIdentifier, SiteContext.Current.SiteId);
            var childNodes = nodeService.GetAllChildNodeList(node);
            var nodeIds = childNodes.Select(m => m.NodeId).ToList();
            // A count of zero is replaced by the page size that GetPageCount derives from the
            // first child node.
            if (count == 0)
                count = GetPageCount(count, childNodes.FirstOrDefault());

            var pageIndex = GetPageIndex();
            var orderBy = @"PublishTime Desc";

            //标题搜索
            if (where == null)
                where = PredicateBuilder.Create<T>(m => m.Title.Contains(keyword));
            else
                where = where.Or(m => m.Title.Contains(keyword));

            //查询指定栏目或所有栏目
            var whereNode = GetReferenceNodeIdsExpression(node, true, false);
            where = where.And(whereNode);
            // The final predicate is (caller condition OR title contains keyword) AND the
            // node-reference condition from GetReferenceNodeIdsExpression, so the node restriction
            // applies to both branches; results are sorted newest PublishTime first and paged by
            // count and pageIndex.
            return genericContentService.GetList(count, pageIndex, where, orderBy);
        }

        /// <summary>
        /// 为关键词的匹配标识为不同颜色
        /// </summary>
        /// <param name="dataSet">数据集</param>
        /// <param name="keyword">关键词</param>
        /// <param name="preTag">标签前缀  如<font color="#FF0000">（红色）</param>
        /// <param name="postTag">标签后缀  如</font></param>
        /// <returns></returns>
        private IEnumerable<T> MarkKeywordHighLight(IEnumerable<T> dataSet, string keyword, string preTag, string postTag)
        {
            var contents = dataSet.ToList();

            foreach (var item in contents)
            {
                // Every occurrence of the keyword is wrapped, e.g. keyword "AI" in "AI and AI"
                // with tags <b> and </b> gives "<b>AI</b> and <b>AI</b>"; matching is
                // case-sensitive, and an empty keyword is skipped because Replace throws on an
                // empty search string.
                if (!string.IsNullOrEmpty(keyword) && item.Title.Contains(keyword))
                    item.Title = item.Title.Replace(keyword, preTag + keyword + postTag);
            }
            return contents;
        }

        /// <summary>
        /// 通过模型的扩展字段获取数据集合
        /// </summary>
        /// <param name="nodes">栏目</param>
        /// <param name="outputCount">输出条数</param>
        /// <param name="departmentSiteId">部门站点ID</param>
        /// <param name="departmentId">部门ID</param>
        /// <param name="extendFieldFilters">扩展字段筛选</param>
        /// <param name="keywords">关键字</param>
        /// <param name="orderBy">排序字段</param>
        /// <param name="includeNullValue">是否包含空值</param>
        /// <param name="convertToSimpleModelList">是否需要将数据集合类型转换为仅包含系统默认字段的轻量级的模型实体，默认为true,进而避免扩展字段的高耗时读取 </param>
        /// <returns></returns>
        private IQueryable<T> GetSqlQueryListByExtendFields(IEnumerable<Node> nodes, int outputCount, int departmentSiteId, int departmentId,
                                                          Dictionary<string, string> extendFieldFilters, string keywords,
                                                          string orderBy, bool includeNullValue = false, bool convertToSimpleModelList = true)
        {
            #region 通过首次查询先确定查询语句，然后通过执行when then语句实现参数化，防止sql注射

            // The shared builder runs in list mode; FromSqlRaw binds the SqlParameter objects by
            // the names used in the text, and the returned IQueryable executes only when
            // enumerated.
            var (sql, paras) = GetSqlQueryStringAndParameters(nodes, outputCount, departmentSiteId, departmentId, extendFieldFilters, keywords, orderBy, includeNullValue, convertToSimpleModelList);

            #endregion

            return base.DbSet.FromSqlRaw(sql, paras.ToArray());
        }

        /// <summary>
        /// 获取通过模型的扩展字段筛选的数据 总数
        /// </summary>
        /// <param name="nodes">栏目</param>
        /// <param name="outputCount">输出条数</param>
        /// <param name="departmentSiteId">部门站点ID</param>
        /// <param name="departmentId">部门ID</param>
        /// <param name="extendFieldFilters">扩展字段筛选</param>
        /// <param name="keywords">关键字</param>
        /// <param name="orderBy">排序字段</param>
        /// <param name="includeNullValue">是否包含空值</param>
        /// <returns></returns>
        private int GetSqlQueryCountByExtendFields(IEnumerable<Node> nodes, int outputCount, int departmentSiteId, int departmentId,
                                                          Dictionary<string, string> extendFieldFilters, string keywords,
                                                          string orderBy, bool includeNullValue = false)
        {
            #region 通过首次查询先确定查询语句，然后通过执行when then语句实现参数化，防止sql注射

            // Count mode selects the constant 1, and with outputCount 0 no TOP clause is added, so
            // the row count equals the number of matches; a positive outputCount caps it.
            var (sql, paras) = GetSqlQueryStringAndParameters(nodes, outputCount, departmentSiteId, departmentId, extendFieldFilters, keywords, orderBy, includeNullValue, false, true);

            #endregion

            // All matching rows are loaded into memory and the count is the row count of the first
            // returned table.
            return QueryDataTable(sql, paras).Rows.Count;
        }


        /// <summary>
        /// 获取查询字符串语句与参数
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="outputCount"></param>
        /// <param name="departmentSiteId"></param>
        /// <param name="departmentId"></param>
        /// <param name="extendFieldFilters"></param>
        /// <param name="keywords"></param>
        /// <param name="orderBy"></param>
        /// <param name="includeNullValue"></param>
        /// <param name="convertToSimpleModelList"></param>
        /// <param name="isCount"></param>
        /// <returns></returns>
        private (string, List<SqlParameter>) GetSqlQueryStringAndParameters(IEnumerable<Node> nodes, int outputCount, int departmentSiteId, int departmentId, Dictionary<string, string> extendFieldFilters, string keywords, string orderBy, bool includeNullValue = false, bool convertToSimpleModelList = true, bool isCount = false)
        {

            #region 去除不存在的扩展字段

            var extendFieldService = this.ContentExtendFieldService;

            // Filter keys with no extend field of that name are removed, so only names known to
            // the extend field service are placed into the XML paths below; the caller's
            // dictionary itself is changed, and ToList iterates a snapshot so removal during the
            // loop is allowed.
            foreach (var item in extendFieldFilters.ToList())
            {
                //验证扩展字段名的安全性
                if (!extendFieldService.Exists(e => e.ExtendFieldName == item.Key))
                {
                    extendFieldFilters.Remove(item.Key);
                }
            }

            #endregion

            #region 获取与验证数据 去除类似 drop database xxdatabase and id=1

            // The table name comes from the entity type name, and its properties decide which
            // orderBy names sort on real columns.
            var type = typeof(T);
            var tableName = type.Name;
            var properties = type.GetProperties();

            var columns = "*";

            // Simple-model mode takes precedence over count mode and selects an empty Content
            // column plus the columns from GetSqlColumns; count mode alone selects the constant 1;
            // otherwise every column is selected.
            if (convertToSimpleModelList)
                columns = "'' as Content," + GetSqlColumns(tableName);
            else if (isCount)
                columns = "1";

            var sqlWhere = " 1=1 ";
            // Node ids are joined into a literal IN list, e.g. nodes 3 and 7 give "3,7".
            var nodeWhere = string.Join(",", nodes.Select(pi => pi.NodeId.ToString()).ToArray());
            var orderPropertyList = new List<string>();
            var orderSubPropertyList = new List<string>();

            // A positive outputCount becomes TOP n; otherwise list queries are capped at TOP 20
            // while count queries stay unbounded.
            if (outputCount > 0)
                columns = $"top {outputCount} {columns}";
            else if (!isCount)
                columns = "top 20 " + columns;
            #region 例如ExtendContent.value('(ExtendContent/NewPic)[1]', 'nvarchar(1000)') = @NewPic

            foreach (var extendFieldItem in extendFieldFilters)
            {
                // Each filter reads the first element of that name inside the ExtendContent XML as
                // nvarchar(1000) and compares it to a parameter named after the key, e.g. key
                // NewPic gives "= @NewPic"; that parameter is added near the end.
                var item = @" ExtendContent.value('(ExtendContent/" + extendFieldItem.Key + ")[1]', 'nvarchar(1000)') = @" + extendFieldItem.Key;

                //是否包含空值
                if (includeNullValue)
                    item += @" or ExtendContent.value('(ExtendContent/" + extendFieldItem.Key + ")[1]', 'nvarchar(1000)') = '' ";
                // Parentheses keep the optional OR for empty values inside each filter, so
                // separate filters are still ANDed together.
                sqlWhere += " and (" + item + ")";
            }

            #endregion

            #region 排序

            if (!orderBy.IsEmpty())
            {
                // Each comma-separated part is read as a name and an optional direction, e.g.
                // "Hits desc, Price" gives Hits with desc and Price with no direction; a last word
                // other than asc or desc is dropped.
                var orders = orderBy.Split(',');//按逗号拆分
                foreach (var item in orders)
                {
                    if (item.Trim().IsEmpty())
                        continue;

                    var orderName = item.Trim().Split(' ').FirstOrDefault();
                    var orderBySort = item.Trim().Split(' ').LastOrDefault();
                    if (!string.Equals(orderBySort, "asc", StringComparison.OrdinalIgnoreCase) && !string.Equals(orderBySort, "desc", StringComparison.OrdinalIgnoreCase))
                        orderBySort = string.Empty;

                    // Names matching a property of T case-insensitively sort on that column; other
                    // names sort on the XML value only when an extend field of that name exists;
                    // anything else is ignored.
                    if (orderName != null && properties.Select(pi => pi.Name.ToLower()).Contains(orderName.ToLower()))
                    {
                        orderPropertyList.Add(orderName + " " + orderBySort);
                    }
                    else if (extendFieldService.Exists(pi => pi.ExtendFieldName == orderName))
                    {
                        if (orderName == orderBySort)
                            orderBySort = string.Empty;
                        var substring = $@"ExtendContent.value('(ExtendContent/{orderName})[1]', 'nvarchar(1000)') {orderBySort}";
                        orderSubPropertyList.Add(substring);
                    }
                }
            }

            #endregion
            // Rows are read from PE_ContentManage_ plus the type name, e.g.
            // PE_ContentManage_Article for a type Article, limited to the Status parameter and the
            // node id list.
            var sqlStr = string.Format(@"select {0} from PE_ContentManage_" + tableName + " where Status=@Status and NodeId in ({1})", columns, nodeWhere);
            var parameters = new List<SqlParameter>();
            #region 对应where条件 参数列表

            if (!string.IsNullOrEmpty(keywords))
            {
                sqlStr += @" and title like @Keywords";
                // The keyword becomes a parameterized LIKE with wildcards on both sides, so "abc"
                // matches any title containing abc.
                parameters.Add(new SqlParameter("@Keywords", "%" + keywords + "%"));
            }

            #endregion

            // A site id alone expands to that site's department ids and matches rows from those
            // departments or with SourceSiteId equal to the site; a department id filters on that
            // department alone, and when both are given only the department condition applies.
            if (departmentSiteId > 0 || departmentId > 0)
            {
                if (departmentSiteId > 0 && departmentId == 0)
                {
                    var departmentIds = dispatchDepartmentService.GetMany(d => d.SiteId == departmentSiteId).Select(d => d.DepartmentId).ToArray();
                    if (departmentIds.Length > 0)
                    {
                        var str = string.Join(",", departmentIds);
                        sqlStr += string.Format(" and (departmentId in ({0}) or (SourceSiteId is not null and SourceSiteId={1}))", str, departmentSiteId);
                    }
                    else
                    {
                        sqlStr += string.Format(" and (SourceSiteId is not null and SourceSiteId={0})", departmentSiteId);
                    }
                }

                if (departmentId > 0)
                    sqlStr += " and departmentId=" + departmentId;
            }

            // sqlWhere always starts as " 1=1 ", so this always appends it together with any
            // extend field conditions.
            if (!sqlWhere.IsEmpty()) sqlStr += @" and " + sqlWhere;

            //排序
            if (orderPropertyList.Count > 0 || orderSubPropertyList.Count > 0)
            {
                sqlStr += @" Order By ";
            }

            // Property columns always sort before extend field values whatever their order in
            // orderBy, e.g. "Price desc, Hits" with Price an extend field gives Hits first, then
            // Price's XML value descending.
            var orderParts = new List<string>();
            orderParts.AddRange(orderPropertyList);
            orderParts.AddRange(orderSubPropertyList);

            if (orderParts.Count > 0)
                sqlStr += string.Join(",", orderParts);

            #region 对应where条件 参数列表
            // The Status parameter is Status.Approve's GetHashCode, which for an int-based enum is
            // its numeric value; each remaining filter gets a parameter named after its key, with
            // null values sent as empty strings.
            parameters.Add(new SqlParameter("@Status", Status.Approve.GetHashCode()));
            foreach (var extendFieldItem in extendFieldFilters)
            {
                parameters.Add(new SqlParameter("@" + extendFieldItem.Key, extendFieldItem.Value ?? string.Empty));
            }

            #endregion

            #endregion


            return (sqlStr, parameters);
        }

        /// <summary>
        /// 查询数据集
        /// </summary>
        /// <param name="sqlString">sql语句</param>
        /// <param name="parameters">参数集合</param>
        /// <returns></returns>
        private DataTable QueryDataTable(string sqlString, List<SqlParameter> parameters)
        {
            // A new connection is opened on templateEngineDbContext's connection string and
            // disposed when the using block ends.
            using (var sqlConnection =
                new SqlConnection(
                    templateEngineDbContext.Database.GetDbConnection().ConnectionString))
            {
                var cmd = new SqlCommand();

                if (sqlConnection.State != ConnectionState.Open)
                    sqlConnection.Open();
                cmd.Connection = sqlConnection;
                cmd.CommandText = sqlString;
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.AddRange(parameters.ToArray());
                var dataAdapter = new SqlDataAdapter(cmd);
                var dataSet = new DataSet();
                dataAdapter.Fill(dataSet, "DataBySql");
                // Clearing detaches the SqlParameter objects from this command, since a parameter
                // still held by one command's collection cannot be added to another.
                cmd.Parameters.Clear();

                return dataSet.Tables[0];
            }
        }

        /// <summary>
        /// 通过参数集合解析站点ID集合
        /// </summary>
        /// <param name="parameterDictionary"></param>
        /// <returns></returns>
        private List<int> AnalyzeSite(Dictionary<string, object> parameterDictionary)
        {
            var siteIds = new List<int>();
            // Without a "site" key the current site id is returned.
            if (parameterDictionary.ContainsKey("site"))
            {
                var value = parameterDictionary["site"];
                var siteId = 0;
                // A numeric value that is positive adds that id; zero or negative returns every
                // enabled site at once.
                if (int.TryParse(value.ToString(), out siteId))
                {
                    if (siteId > 0) siteIds.Add(siteId);
                    else
                    {
                        siteIds.AddRange(siteService.GetMany(x => x.Enable).Select(x => x.SiteId));
                        return siteIds;
                    }
                }
                // A string such as "[1, main]" or "main,2" is split on commas; in bracketed form
                // numeric entries add ids directly, and in either form every entry is also matched
                // against site identifiers.
                if (value is string)
                {
                    var str = value.ToString();
                    if (!string.IsNullOrEmpty(str))
                    {
                        if (str.StartsWith("[") && str.EndsWith("]"))
                        {
                            var strAarray = str.TrimStart('[').TrimEnd(']').Split(',');
                            foreach (var siteIdentifier in strAarray)
                            {
                                var identifier = siteIdentifier.Trim();
                                //可能是ID
                                int.TryParse(identifier, out siteId);
                                if (siteId > 0) siteIds.Add(siteId);
                            }
                        }
                        var siteIdentifiers = (str.StartsWith("[") && str.EndsWith("]") ? str.TrimStart('[').TrimEnd(']') : str).Split(',').Select(x => x.Trim());

                        if (siteIdentifiers.Any())
                        {
                            var list = siteService.GetMany(x => siteIdentifiers.Contains(x.Identifier)).Select(x => x.SiteId);
                            siteIds.AddRange(list);
                        }
                    }
                }
                // Collected ids are deduplicated and reduced to enabled existing sites, so if none
                // survive an empty list is returned instead of the current site.
                if (siteIds.Any())
                {
                    siteIds = siteIds.Distinct().ToList();
                    siteIds = siteService.GetMany(x => siteIds.Contains(x.SiteId) && x.Enable).Select(x => x.SiteId).ToList();
                    return siteIds;
                }
            }
            // Reached when there is no "site" key, or when the value is neither numeric nor a
            // string.
            siteIds.Add(SiteContext.Current.SiteId);
            return siteIds;
        }

    }
}
