/*
 * Runs queries on content entities of type T that plain LINQ on the entity does not cover. It
 * lists content by id for the front end, finds content ids through specials and their sections,
 * and filters, orders, pages and groups on values kept in the XML ExtendContent column. The
 * extend-field methods first check the field name with ContentExtendFieldService. They then build
 * raw SQL against the table PE_ContentManage_ plus T's type name, reading XML with value() and
 * nodes() and passing values as SqlParameters. The paged overloads run from the HTTP request's
 * extend-, orderby, sortorder and pageid values down to GetSqlQueryListByExtendFields and
 * GetSqlQueryCountByExtendFields, and the node overloads first widen a node to itself plus its
 * children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Services;

namespace DradeZo.Modules.ContentManage.Services
{
    public partial class ContentBaseService<T> : BaseService<T, GenericRepository<T, ContentManageDbContext>> where T : class, IContent, new()
    {
        /// <summary>
        /// Keeps rows the front-end show expression allows whose ContentId is in ids, and projects
        /// each into a new T that has only Title, BelongSiteId, LinkUrl and ContentRouteUrl set.
        /// The query is deferred and runs when the caller enumerates it.
        /// </summary>
        public virtual IEnumerable<T> GetListByContentId(ICollection<int> ids)
        {
            return Repository.DbSet.Where(ContentStatusHelper<T>.GetShowOnFrontExpression()).Where(c => ids.Contains(c.ContentId)).Select(c => new T()
            {
                Title = c.Title,
                BelongSiteId = c.BelongSiteId,
                LinkUrl = c.LinkUrl,
                ContentRouteUrl = c.ContentRouteUrl
            });
        }

        public virtual T GetEntityAsNoTracking(Expression<Func<T, bool>> expression)
        {
            // Returns null when nothing matches. Because of AsNoTracking the entity is not tracked
            // by the context, so edits to it are not saved by SaveChanges unless it is attached
            // again.
            return Repository.DbSet.AsNoTracking().FirstOrDefault(expression);
        }

        public virtual IQueryable<T> AppendQueryCondition(Dictionary<string, object> parameterDictionary, IQueryable<T> selector)
        {
            return null;
        }

        /// <summary>
        /// 获取包含特定专题栏目的ContentId列表
        /// </summary>
        /// <param name="siteIds">站点Id列表</param>
        /// <param name="specialSectionIdentifiers">专题栏目标识符列表</param>
        public List<int> GetContentIdBySpecialSection(List<int> siteIds, List<string> specialSectionIdentifiers)
        {
            // specialIds stays an IQueryable: Any() sends one query, and the later Contains
            // becomes a subquery instead of a loaded list. Only enabled specials in the given
            // sites count.
            var specialIds = Repository.DbContext.Specials.Where(x => siteIds.Contains(x.SiteId) && x.Enable).Select(x => x.SpecialId);
            // Returns null, not an empty list, when no enabled special matches, so callers must
            // check for null.
            if (!specialIds.Any())
            {
                return null;
            }

            // A section counts only if it belongs to one of those specials and its own Identifier
            // is in specialSectionIdentifiers.
            var specialSectionIds = Repository.DbContext.SpecialSections.Where(x => specialIds.Contains(x.SpecialId) && specialSectionIdentifiers.Contains(x.Identifier)).Select(x => x.SpecialSectionId);

            // Null again when no section matches, even though enabled specials exist.
            if (!specialSectionIds.Any())
            {
                return null;
            }
            // ToList runs the query. A ContentId appears once per section that holds it, so the
            // list can repeat ids.
            var result =
                Repository.DbContext.SpecialSectionContents.Where(x => specialSectionIds.Contains(x.SpecialSectionId)).Select(x => x.ContentId).ToList();

            return result;
        }

        /// <summary>
        /// 获取包含特定专题的ContentId列表
        /// </summary>
        /// <param name="siteIds">站点Id列表</param>
        /// <param name="specialIdentifiers">专题标识符列表</param>
        public List<int> GetContentIdBySpecial(List<int> siteIds, List<string> specialIdentifiers)
        {
            // Unlike GetContentIdBySpecialSection, the identifier filter applies to the special
            // itself, so every section of each matching special counts below.
            var specialIds = Repository.DbContext.Specials.Where(x => siteIds.Contains(x.SiteId) && x.Enable && specialIdentifiers.Contains(x.Identifier)).Select(x => x.SpecialId);
            if (!specialIds.Any())
            {
                return null;
            }

            // Returns null if the matched specials have no sections at all.
            var specialSectionIds = Repository.DbContext.SpecialSections.Where(x => specialIds.Contains(x.SpecialId)).Select(x => x.SpecialSectionId);

            if (!specialSectionIds.Any())
            {
                return null;
            }
            // Same final step as the section variant: one ContentId per matching link row, with
            // possible repeats.
            var result =
                Repository.DbContext.SpecialSectionContents.Where(x => specialSectionIds.Contains(x.SpecialSectionId)).Select(x => x.ContentId).ToList();

            return result;
        }


        /// <summary>
        /// Returns approved rows of the given nodes whose extend field fileName equals fileValue,
        /// ordered by orderBy. Returns an empty list at once when fileName is not a known extend
        /// field.
        /// </summary>
        public List<T> GetListByExtendContent(IEnumerable<Node> nodes, int outputCount, string fileName, string fileValue, string orderBy, bool includeNullValue = true)
        {
            if (!ContentExtendFieldService.Exists(pi => pi.ExtendFieldName == fileName))
            {
                return new List<T>();
            }
            Type type = typeof(T);
            string tableFlag = type.Name;
            var properties = type.GetProperties();
            // Defaults to all matching rows. An outputCount of 10 gives "top 10 *", and zero or
            // less keeps "*".
            var selectList = "*";
            var where = string.Empty;
            // Node ids go straight into the IN list, for example nodes 3 and 7 give "3,7".
            var nodeIds = string.Join(",", nodes.Select(pi => pi.NodeId.ToString()).ToArray());
            var orderList = new List<string>();
            var orderExtendList = new List<string>();
            if (outputCount > 0)
            {
                selectList = $"top {outputCount} *";
            }
            // Compares the first fileName element under the ExtendContent root, read as
            // nvarchar(1000), with @FileValue. With includeNullValue an empty value also matches,
            // and the brackets keep the OR from breaking out of the AND that joins it to Status
            // and NodeId.
            if (!string.IsNullOrEmpty(fileName))
            {
                where = $"ExtendContent.value('(ExtendContent/{fileName})[1]', 'nvarchar(1000)') = @FileValue ";
                if (includeNullValue)
                {
                    where = where + $"or ExtendContent.value('(ExtendContent/{fileName})[1]', 'nvarchar(1000)') = '' ";
                    where = "(" + where + ")";
                }
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                // Each comma-separated item has the form "name [asc|desc]", and blank items are
                // skipped.
                var orderByArray = orderBy.Split(',');
                foreach (var orderByParams in orderByArray)
                {
                    if (string.IsNullOrEmpty(orderByParams.Trim()))
                    {
                        continue;
                    }
                    // Takes the first and last space-separated tokens. "Hits desc" gives name Hits
                    // and type desc, while a lone "Hits" gives Hits for both, and the check below
                    // clears the type.
                    var orderName = orderByParams.Trim().Split(' ').FirstOrDefault();
                    var orderType = orderByParams.Trim().Split(' ').LastOrDefault();
                    // Any type other than asc or desc becomes empty, so SQL Server sorts that key
                    // ascending.
                    if (!string.Equals(orderType, "asc", StringComparison.OrdinalIgnoreCase) && !string.Equals(orderType, "desc", StringComparison.OrdinalIgnoreCase))
                    {
                        orderType = string.Empty;
                    }
                    // A name that matches a property of T, ignoring case, sorts as a plain column.
                    // Otherwise it is tried as an extend field, and names that are neither are
                    // dropped.
                    if (orderName != null && properties.Select(pi => pi.Name.ToLower()).Contains(orderName.ToLower()))
                    {
                        orderList.Add($"{orderName} {orderType}");
                    }
                    else if (ContentExtendFieldService.Exists(pi => pi.ExtendFieldName == orderName))
                    {
                        if (orderName == orderType)
                        {
                            orderType = string.Empty;
                        }
                        // Extend-field values sort as nvarchar text, so numbers sort by character:
                        // "10" comes before "9".
                        var extendParam = $"ExtendContent.value('(ExtendContent/{orderName})[1]', 'nvarchar(1000)') {orderType}";
                        orderExtendList.Add(extendParam);
                    }
                }
            }

            // The table name comes from T's type name, for example a T named Article reads
            // PE_ContentManage_Article.
            string sqlstring = $"select {selectList} from PE_ContentManage_{tableFlag} where Status=@Status and NodeId in ({nodeIds})";
            if (!string.IsNullOrEmpty(where))
            {
                sqlstring += @" and " + where;
            }
            // Column orders always come before extend-field orders in the ORDER BY, whatever order
            // the caller gave.
            if (orderList.Count > 0 || orderExtendList.Count > 0)
            {
                sqlstring += @" Order By ";
            }
            if (orderList.Count > 0)
            {
                sqlstring += string.Join(",", orderList);
            }

            if (orderExtendList.Count > 0)
            {
                if (orderList.Count > 0)
                {
                    sqlstring += ",";
                }
                sqlstring += string.Join(",", orderExtendList);
            }

            // @Status gets the approved status from the enum, and a null fileValue is sent as an
            // empty string.
            List<SqlParameter> parameters = new List<SqlParameter>
            {
                new SqlParameter("@Status", Status.Approve.GetHashCode()),
                new SqlParameter("@FileValue", fileValue ?? string.Empty)
            };


            // ToList runs the raw SQL through EF, and the rows come back as T entities.
            return DbSet.FromSqlRaw(sqlstring, parameters.ToArray()).ToList();
        }

        /// <summary>
        /// 根据扩展字段获取内容列表
        /// </summary>
        public IPagedList<T> GetPageListByExtendFields(Node node, int pageSite = 20,
           int departmentSiteId = 0, int departmentId = 0)
        {
            // Turns query-string keys into arguments. For example,
            // ?extend-Color=red&orderby=Hits,Title&sortorder=asc gives the filter Color=red and
            // the order "Hits asc,Title desc".
            var urlQuery = HttpContextTemp.Current.Request.Query;
            var extendFieldFilters = new Dictionary<string, string>();
            var orderList = new List<string>();
            var sortOrderList = new List<string>();
            var orderBy = new List<string>();
            var orderByParam = string.Empty;
            var currentOrderCount = 0;
            foreach (var key in urlQuery.Keys)
            {
                if (key.StartsWith("extend-"))
                {
                    // The "extend-" prefix is stripped, so the rest of the key is the extend field
                    // name.
                    extendFieldFilters.Add(key.Replace("extend-", string.Empty), urlQuery[key]);
                }
                if (key.StartsWith("orderby"))
                {
                    string[] orderItems = urlQuery[key].ToString().Split(',');
                    // currentOrderCount remembers how many fields the orderby key listed. The
                    // sortorder key uses it, so its directions match only orderby fields met
                    // earlier in the key loop.
                    currentOrderCount = orderItems.Length;
                    for (int i = 0; i < currentOrderCount; i++)
                    {
                        orderList.Add(orderItems[i]);
                    }
                }
                if (key.StartsWith("sortorder"))
                {
                    string[] sortOrderItems = urlQuery[key].ToString().Split(',');
                    for (int i = 0; i < currentOrderCount; i++)
                    {
                        // A position with no direction given defaults to desc.
                        if (sortOrderItems.Length - 1 < i)
                        {
                            sortOrderList.Add("desc");
                        }
                        else if (sortOrderItems[i].Equals("asc", StringComparison.CurrentCultureIgnoreCase) ||
                                     sortOrderItems[i].Equals("desc", StringComparison.CurrentCultureIgnoreCase))
                        {
                            sortOrderList.Add(sortOrderItems[i]);
                        }
                        else
                        {
                            // A direction other than asc or desc also becomes desc.
                            sortOrderList.Add("desc");
                        }
                    }
                }
            }
            // With no sortorder key at all, every orderby field sorts descending.
            if (sortOrderList.Count == 0)
            {
                foreach (var order in orderList)
                {
                    sortOrderList.Add("desc");
                }
            }
            if (orderList.Count > 0 && sortOrderList.Count > 0)
            {
                for (int i = 0; i < orderList.Count; i++)
                {
                    // Pairs each field with the direction at the same position, for example Hits
                    // with asc gives "Hits asc".
                    orderBy.Add(orderList[i] + " " + sortOrderList[i]);
                }
                orderByParam = string.Join(",", orderBy);
            }
            // No keywords are passed, and includeNullValue keeps its default of false.
            return GetPageListByExtendFields(node, pageSite, departmentSiteId, departmentId, extendFieldFilters, string.Empty, orderByParam);
        }

        /// <summary>
        ///根据扩展字段获取内容列表
        /// </summary>
        public IPagedList<T> GetPageListByExtendFields(Node node, int pageSize, int departmentSiteId, int departmentId, Dictionary<string, string> extendFieldFilters, string keywords, string orderBy, bool includeNullValue = false)
        {
            // Searches the node and its children: the children come first and the node itself is
            // added last.
            var nodes = nodeService.GetChildrenNodes(node.NodeId).ToList();
            nodes.Add(node);
            return GetPageListByExtendFields(nodes, pageSize, departmentSiteId, departmentId, extendFieldFilters, keywords, orderBy, includeNullValue);
        }

        /// <summary>
        ///根据扩展字段获取内容列表
        /// </summary>
        public IPagedList<T> GetPageListByExtendFields(IEnumerable<Node> nodes, int pageSize, int departmentSiteId, int departmentId, Dictionary<string, string> extendFieldFilters, string keywords, string orderBy, bool includeNullValue = false, bool convertToSimpleModelList = true)
        {
            // The page number comes from the pageid query value, then the route value, and
            // defaults to page 1.
            string pageId = HttpRequestBaseExtension.Query(HttpContextTemp.Current.Request, "pageid");
            if (string.IsNullOrEmpty(pageId))
            {
                pageId = HttpContextTemp.Current.GetRouteData().Values["pageid"]?.ToString();
            }
            // A pageSize below 1 becomes 20.
            pageSize = pageSize < 1 ? 20 : pageSize;
            // Convert.ToInt32 throws FormatException when pageid is not numeric.
            int pageIndex = pageId != null ? Convert.ToInt32(pageId) : 1;
            // The list and count queries get the same filters and 0 for the count argument. The
            // count feeds PagedList as the total, so paging does not need to count the list
            // itself.
            var query = GetSqlQueryListByExtendFields(nodes, 0, departmentSiteId, departmentId, extendFieldFilters, keywords, orderBy, includeNullValue, convertToSimpleModelList);
            var dataCount = GetSqlQueryCountByExtendFields(nodes, 0, departmentSiteId, departmentId, extendFieldFilters, keywords, orderBy, includeNullValue);
            var pagedList = new PagedList<T>(query.AsQueryable(), pageIndex, pageSize, dataCount, true, false);
            var pageModel = new PageModel { DataCount = dataCount, PageSize = pageSize, PageIndex = pageIndex };
            // Stores the page numbers in the HTTP context, where the pager helper can read them.
            PagerHelper.AddPageModelToHttpContext(pageModel);
            // Loads extend content for the items on the page before returning it.
            InitListExtendContent(pagedList);
            return pagedList;
        }

        /// <summary>
        /// 扩展字段统计数量
        /// </summary>
        public Dictionary<string, int> GroupByExtendField(Node node, string fileName, Dictionary<string, string> extendFieldFilters = null)
        {
            // Same widening as the paged overload: the node's children plus the node itself.
            var nodes = nodeService.GetChildrenNodes(node.NodeId).ToList();
            nodes.Add(node);
            return GroupByExtendField(nodes, fileName, extendFieldFilters);
        }

        public Dictionary<string, int> GroupByExtendField(IEnumerable<Node> nodes, string fileName, Dictionary<string, string> extendFieldFilters = null)
        {
            Type type = typeof(T);
            string tableFlag = type.Name;
            string queryCondition = " 1=1 ";
            // Returns null, not an empty dictionary, when fileName is not a known extend field.
            if (!ContentExtendFieldService.Exists(pi => pi.ExtendFieldName == fileName))
            {
                return null;
            }
            if (extendFieldFilters != null)
            {
                // Loops over a copy so unknown filter keys can be removed during the loop. The
                // removal changes the caller's dictionary.
                foreach (var item in extendFieldFilters.ToList())
                {
                    if (!ContentExtendFieldService.Exists(e => e.ExtendFieldName == item.Key))
                    {
                        extendFieldFilters.Remove(item.Key);
                    }
                }
                foreach (var item in extendFieldFilters)
                {
                    // Each remaining filter becomes an equality test with a parameter named after
                    // its key, for example Color uses @Color.
                    string queryByExtendField = $" ExtendContent.value('(ExtendContent/{item.Key})[1]', 'nvarchar(1000)') = @{item.Key}";
                    queryCondition = queryCondition + $" and ({queryByExtendField})";
                }
            }

            var nodeIds = string.Join(",", nodes.Select(pi => pi.NodeId.ToString()).ToArray());
            // CROSS APPLY over the /ExtendContent root reads the first fileName element of each
            // row as varchar(250), limited to Status 99 rows in the given nodes and to the
            // filters. The outer query drops empty values and counts rows per value.
            var sqlString = "select COUNT(*) As Total,Extend.Title from (SELECT Temp.Loc.value('" + fileName + "[1]','varchar(250)') as Title " +
                                " FROM  PE_ContentManage_" + tableFlag +
                                " CROSS APPLY ExtendContent.nodes('/ExtendContent') as Temp(Loc) where " + queryCondition + " and Status=99 and NodeId in (" + nodeIds + ")) as Extend" +
                                " Where Extend.Title !=''" +
                                " GROUP by Extend.Title";
            var countList = new Dictionary<string, int>();

            List<SqlParameter> parameters = new List<SqlParameter>();
            if (extendFieldFilters != null)
            {
                foreach (var filter in extendFieldFilters)
                {
                    // The parameter names here must match those built into queryCondition, so both
                    // loops run over the same filtered dictionary.
                    parameters.Add(new SqlParameter("@" + filter.Key, filter.Value ?? string.Empty));
                }
            }
            // QueryDataTable runs the SQL with the filter parameters and returns the grouped rows.
            var records = QueryDataTable(sqlString, parameters);
            foreach (DataRow row in records.Rows)
            {
                // Each row maps a value to its count, for example red, red and blue give red 2 and
                // blue 1.
                countList.Add(row["Title"].ToString(), Convert.ToInt32(row["Total"]));
            }

            return countList;
        }


    }
}
