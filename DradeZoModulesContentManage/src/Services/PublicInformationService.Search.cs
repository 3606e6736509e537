/*
 * Builds and runs filtered queries for approved public information items in a partial content
 * service. Search falls back to the first department of the site in the route data when no
 * department is given. It then has GetPublicInformationList combine a predicate from
 * GetPublicInformationWhere with a sort string and fetch either a paged or a plain list.
 * Afterwards GetReferenceRelation builds a node map, and ReplacePublicInformationSubjectCategory
 * uses it to swap each item's node and prefix its route URL. Both the predicate builder and the
 * reference lookup resolve the node the same way: identifier first, then id, else the whole
 * department. Other helpers narrow an IQueryable from a parameter dictionary, read the page index
 * from route data and store paging data in the HTTP context.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Routing;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Power;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Services;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 信息公开服务类
    /// </summary>
    public partial class PublicInformationService : ContentBaseService<PublicInformation>
    {
        /// <summary>
        /// Returns the column list. Photos is selected as a literal null, so the column is present
        /// in results but carries no stored value.
        /// </summary>
        public override string SetColumns()
        {
            return " ContentId, Title, LinkUrl, ContentRouteUrl, NodeId, PublishTime, null AS Photos";
        }

        /// <summary>
        /// 搜索信息公开内容
        /// </summary>
        public IEnumerable<PublicInformation> Search(
            bool isPage = false,
            int outputCount = 0,
            int departmentId = 0,
            int nodeId = 0,
            string nodeIdentifier = "",
            int themeCategoryId = 0,
            int departmentCategoryId = 0,
            DateTime? date = null,
            int year = 0,
            int month = 0,
            string identifier = "",
            string documentNumber = "",
            string searchKeyWord = "",
            string title = "",
            string content = "",
            string order = "")
        {
            //判断departmentId是否为0，为0时默认取当前站点的一级部门的id作为部门id
            if (departmentId <= 0)
            {
                // Convert.ToInt32 turns a missing SiteId route value (null) into 0, so the lookup
                // then runs with site 0.
                int siteid = Convert.ToInt32(HttpContextTemp.Current.GetRouteData().Values["SiteId"]);
                var siteFirstDepartment = globalDepartmentService.GetSiteFirstDepartment(siteid);
                departmentId = siteFirstDepartment.DepartmentId;
            }
            // Search passes 0 for the customer and group categories and an empty department
            // abbreviation, so those three filters never apply on this path. outputCount becomes
            // the count handed to the list fetch.
            IEnumerable<PublicInformation> PublicInformationList = GetPublicInformationList(departmentId, nodeId, nodeIdentifier, themeCategoryId, 0, 0, departmentCategoryId, date, year, month, identifier, documentNumber, searchKeyWord, title, content, string.Empty, isPage, outputCount, order);
            // The reference map is built from the same node and department inputs as the filter,
            // so the same node is resolved for both.
            var items = GetReferenceRelation(nodeId, nodeIdentifier, departmentId);
            // Items whose node appears in the map get that node and a prefixed route URL. All
            // other items pass through unchanged.
            PublicInformationList = ReplacePublicInformationSubjectCategory(PublicInformationList, items);
            return PublicInformationList;
        }

        /// <summary>
        /// 解析关键字参数(传入文件名还是索引号)
        /// </summary>
        private IQueryable<PublicInformation> AnalyzeKeyword(Dictionary<string, object> parameterDictionary,
                                                            IQueryable<PublicInformation> selector)
        {

            // Unlike AnalyzeDepartment, this returns null instead of the input selector when no
            // filter applies, so callers must check for null.
            if (parameterDictionary.ContainsKey("keyword"))
            {
                var keywordParameterString = parameterDictionary["keyword"].ToString();
                // "fruit" picks which field the keyword is matched against. When it is absent,
                // TryGetValue leaves null and the next line defaults it to file name, which means
                // Title.
                parameterDictionary.TryGetValue("fruit", out var fruitTypeObj);
                fruitTypeObj = fruitTypeObj ?? "文件名";
                if (!string.IsNullOrEmpty(keywordParameterString))
                {
                    // The switch on an object matches a case only when the value is a string equal
                    // to that constant. Any other value falls to default and the method returns
                    // null. For example, fruit "索引号" with keyword "A12" keeps items whose
                    // Identifier contains "A12".
                    switch (fruitTypeObj)
                    {
                        case "文件名":
                            return selector.Where(x => x.Title.Contains(keywordParameterString));
                        case "索引号":
                            return selector.Where(x => x.Identifier.Contains(keywordParameterString));
                        default:
                            break;
                    }
                }
            }

            // Reached when the keyword key is missing, the keyword is empty, or fruit names an
            // unknown field.
            return null;
        }
        /// <summary>
        /// 解析是否插图参数
        /// </summary>
        private IQueryable<PublicInformation> AnalyzeIllustrated(Dictionary<string, object> parameterDictionary,
                                                            IQueryable<PublicInformation> selector)
        {
            if (parameterDictionary.ContainsKey("illustrated"))
            {
                // bool.TryParse accepts "true" or "True" in any casing. Any other text leaves
                // illustrated false, so no filter is applied.
                bool.TryParse(parameterDictionary["illustrated"].ToString(), out var illustrated);
                if (illustrated)
                {
                    //插图带有图片。
                    return selector.Where(x => x.FeaturedImage.Length > 0);
                }
            }
            // default for IQueryable is null, so the caller gets null unless illustrated parsed as
            // true.
            return default;
        }
        /// <summary>
        /// 解析部门参数
        /// </summary>
        private IQueryable<PublicInformation> AnalyzeDepartment(Dictionary<string, object> parameterDictionary,
                                                            IQueryable<PublicInformation> selector)
        {
            int departmentSiteId = 0;
            int departmentId = 0;

            if (parameterDictionary.ContainsKey("departmentid"))
            {
                // This is a direct unboxing cast, so the value must be a boxed int. A string such
                // as "5" or a long throws InvalidCastException.
                departmentId = (int)parameterDictionary["departmentid"];
            }
            if (parameterDictionary.ContainsKey("departmentsiteid"))
            {
                departmentSiteId = (int)parameterDictionary["departmentsiteid"];
            }

            if (departmentSiteId > 0 || departmentId > 0)
            {
                // The site filter applies only when no department id is given. When both are
                // given, only the department filter below is used.
                if (departmentSiteId > 0 && departmentId == 0)
                {
                    //部门站点只能查询到该站点下主部门的信息，需先找到该站点下的所有主部门
                    //先查询到该站点下的主部门Id
                    var siteDepartmentIds = dispatchDepartmentService
                        .GetMany(d => d.SiteId == departmentSiteId)
                        .Select(d => d.DepartmentId).ToList();
                    //筛选出所有主部门信息、该站点下的所有公开信息(应该是主部门)
                    selector = selector.Where(m => (m.DepartmentId.HasValue && siteDepartmentIds.Contains(m.DepartmentId.Value)) || (!m.DepartmentId.HasValue && m.BelongSiteId == departmentSiteId));
                }

                if (departmentId > 0)
                {
                    selector = selector.Where(m => m.DepartmentId.HasValue && (m.DepartmentId.Value == departmentId));
                }



            }
            // Returns the input selector unchanged when neither key holds a positive value.
            return selector;
        }

        /// <summary>
        /// 获取页面当前的页索引
        /// </summary>
        private int GetPageId()
        {
            var pageIdObj = HttpContextTemp.Current.GetRouteData().Values["pageid"];
            // A missing pageid route value gives page 1, so page indices here start at 1.
            return pageIdObj != null ? Convert.ToInt32(pageIdObj) : 1;
        }

        /// <summary>
        /// 设置PageModel参数
        /// </summary>
        private void SetPageModel(int dataCount, int pageSize, int pageIndex)
        {
            PageModel pageModel = new PageModel
            {
                DataCount = dataCount,
                PageSize = pageSize,
                PageIndex = pageIndex,
            };
            // Stores the paging model in the current HTTP context rather than returning it.
            PagerHelper.AddPageModelToHttpContext(pageModel);
        }

        /// <summary>
        /// 获取公开信息列表
        /// </summary>
        private IEnumerable<PublicInformation> GetPublicInformationList(
            int departmentId = 0,
            int nodeId = 0,
            string nodeIdentifier = "",
            int themeCategoryId = 0,
            int customerCategoryId = 0,
            int groupCategoryId = 0,
            int departmentCategoryId = 0,
            DateTime? date = null,
            int year = 0,
            int month = 0,
            string identifier = "",
            string documentNumber = "",
            string searchKeyWord = "",
            string title = "",
            string content = "",
            string departmentAbbreviation = "",
            bool isPage = false,
            int count = 20,
            string order = "")
        {
            // Every filter, including the always-on Approve status and the node restriction, is
            // built into one expression before the data is fetched.
            var @where = GetPublicInformationWhere(nodeId, nodeIdentifier, departmentId, themeCategoryId, customerCategoryId, groupCategoryId, departmentCategoryId, date, year, month, identifier, documentNumber, searchKeyWord, title, content, departmentAbbreviation);

            // A blank order falls back to DefaultOrder.
            order = GetPublicInformationOrder(order);

            List<PublicInformation> publicInformationList;
            if (isPage)
            {
                // Binds to the overload that takes a predicate and a sort string. It does not bind
                // to the private overload below, whose second parameter is a List<int>.
                publicInformationList = GetPagedList(count, @where, order).ToList();
            }
            else
            {
                publicInformationList = GetList(count, @where, order).ToList();
            }

            // The result was already materialized by ToList, so enumerating it again does not
            // repeat the query.
            return publicInformationList;
        }


        /// <summary>
        /// 获取关联引用的内容
        /// </summary>
        private Dictionary<int, Node> GetReferenceRelation(
        int nodeId = 0,
        string nodeIdentifier = "",
        int departmentId = 0)
        {
            var nodeService = this.nodeService;
            Node node = null;
            Dictionary<int, Node> items = null;
            // The identifier is looked up only within departmentId. A match replaces any nodeId
            // the caller passed in.
            if (!string.IsNullOrWhiteSpace(nodeIdentifier))
            {
                node = nodeService.GetEntity(sc => sc.Identifier == nodeIdentifier && sc.DepartmentId == departmentId);
                if (node != null)
                {
                    nodeId = node.NodeId;
                }
            }

            if (nodeId > 0)
            {
                // Reuses the node found by identifier, which avoids a second fetch.
                node = node ?? nodeService.GetEntity(nodeId);
                if (node != null)
                {
                    items = nodeService.GetNodeReferenceRelation(node);
                }
            }
            // Falls back to the map for the whole department whenever no node was resolved. This
            // includes a nodeId with no matching entity and an identifier with no match.
            if (node == null)
            {
                items = nodeService.GetNodeReferenceRelation(departmentId);
            }

            return items;
        }

        /// <summary>
        /// 把公开信息的主题分类转换为引用源的主题分类
        /// </summary>
        private IEnumerable<PublicInformation> ReplacePublicInformationSubjectCategory(IEnumerable<PublicInformation> publicInformationList, Dictionary<int, Node> items)
        {
            List<PublicInformation> newPublicInformationList = new List<PublicInformation>();
            foreach (PublicInformation publicInformation in publicInformationList)
            {
                // NodeId.Value assumes every item has a node id. Items from
                // GetPublicInformationWhere are filtered on NodeId, so each one has a value.
                if (items.ContainsKey(publicInformation.NodeId.Value))
                {
                    var referenceNode = items[publicInformation.NodeId.Value];

                    // The same instances are changed in place, so objects in the input sequence
                    // also carry the new node and URL. The new list holds the same references.
                    publicInformation.Node = referenceNode;
                    // For example, NodeRouteUrl "news" and route URL "123" give "news__123".
                    publicInformation.PublicInformationRouteUrl = referenceNode.NodeRouteUrl + "__" + publicInformation.PublicInformationRouteUrl;
                }
                newPublicInformationList.Add(publicInformation);
            }
            return newPublicInformationList;

        }

        /// <summary>
        /// 获取公开信息查询表达式
        /// </summary>
        private Expression<Func<PublicInformation, bool>> GetPublicInformationWhere(int nodeId = 0, string nodeIdentifier = "", int departmentId = 0, int themeCategoryId = 0, int customerCategoryId = 0, int groupCategoryId = 0, int departmentCategoryId = 0, DateTime? date = null, int year = 0, int month = 0, string identifier = "", string documentNumber = "", string searchKeyWord = "", string title = "", string content = "", string departmentAbbreviation = "")
        {
            var nodeService = this.nodeService;
            Node node = null;
            List<int> nodeIds = null;

            // Starts from an always-true predicate and ANDs each condition on. Approve status is
            // always required.
            var where = PredicateBuilder.True<PublicInformation>();
            where = where.And(pi => pi.Status == Status.Approve);
            if (themeCategoryId > 0)
            {
                where = where.And(pi => pi.ThemeCategoryId == themeCategoryId);
            }
            if (customerCategoryId > 0)
            {
                // Matches the chosen customer category and all of its children. The group branch
                // below does the same for group categories.
                var customerCategoryIds = customerCategoryService.GetChildrenNodes(customerCategoryId).Select(c => c.CustomerCategoryId).ToList();
                customerCategoryIds.Add(customerCategoryId);
                where = where.And(pi => customerCategoryIds.Contains(pi.CustomerCategoryId.Value));
            }

            if (groupCategoryId > 0)
            {
                var groupCategoryIds = groupCategoryService.GetChildrenNodes(groupCategoryId).Select(c => c.GroupCategoryId).ToList();
                groupCategoryIds.Add(groupCategoryId);
                where = where.And(pi => groupCategoryIds.Contains(pi.GroupCategoryId.Value));
            }
            if (departmentCategoryId > 0)
            {
                where = where.And(pi => pi.Node.Department.CategoryId == departmentCategoryId);
            }
            // date must equal the stored Date exactly, time included.
            if (date != null)
            {
                where = where.And(pi => pi.Date == date);
            }
            // Year and month filters combine. For example, year 0 with month 3 keeps March items
            // from any year.
            if (year > 0)
            {
                where = where.And(a => a.Date.Year == year);
            }
            if (month > 0)
            {
                where = where.And(a => a.Date.Month == month);
            }
            if (!string.IsNullOrWhiteSpace(identifier))
            {
                where = where.And(pi => pi.Identifier.Contains(identifier));
            }
            if (!string.IsNullOrWhiteSpace(documentNumber))
            {
                where = where.And(pi => pi.DocumentNumber.Contains(documentNumber));
            }
            if (!string.IsNullOrWhiteSpace(searchKeyWord))
            {
                where = where.And(pi => pi.Title.Contains(searchKeyWord) || pi.Content.Contains(searchKeyWord));
            }
            if (!string.IsNullOrWhiteSpace(title))
            {
                where = where.And(pi => pi.Title.Contains(title));
            }
            if (!string.IsNullOrWhiteSpace(content))
            {
                where = where.And(pi => pi.Content.Contains(content));
            }
            if (!string.IsNullOrWhiteSpace(departmentAbbreviation))
            {
                where = where.And(pi => pi.Publisher.Contains(departmentAbbreviation));
            }

            // Resolves the node with the same rules as GetReferenceRelation. The two must stay in
            // step, or the reference map will not match the filtered nodes.
            if (!string.IsNullOrWhiteSpace(nodeIdentifier))
            {
                node = nodeService.GetEntity(sc => sc.Identifier == nodeIdentifier && sc.DepartmentId == departmentId);
                if (node != null)
                {
                    nodeId = node.NodeId;
                }
            }

            if (nodeId > 0)
            {
                node = node ?? nodeService.GetEntity(nodeId);
                if (node != null)
                {
                    // Node ids come from the node's identifier and its own department, not from
                    // the departmentId argument.
                    nodeIds = nodeService.GetNodeIdList(node.Identifier, node.DepartmentId.Value, false);
                }
            }
            if (node == null)
            {
                // With no resolved node, items from every node of the department qualify.
                nodeIds = nodeService.GetNodeIdList(departmentId);
            }

            where = where.And(pi => nodeIds.Contains(pi.NodeId.Value));

            return where;
        }

        /// <summary>
        /// 获取公开信息的排序方式
        /// </summary>
        private string GetPublicInformationOrder(string order = "")
        {

            // A null, empty or whitespace order is replaced by DefaultOrder. Any other value is
            // passed through as is.
            order = (string.IsNullOrWhiteSpace(order)) ? DefaultOrder : order;
            return order;
        }

        /// <summary>
        /// 获取指定数目的信息公开
        /// </summary>
        /// <param name="count">需获取数据的条数</param>
        /// <param name="nodeIds">频道ID列表</param>
        /// <param name="initExtendContent">是否初始化扩展属性，为True时请确认包含ExtendContent字段</param>
        /// <param name="sortExpression">排序方式</param>
        /// <param name="where">额外的查询条件</param>
        private IEnumerable<PublicInformation> GetPagedList(int count, List<int> nodeIds, bool initExtendContent = false, string sortExpression = "", Expression<Func<PublicInformation, bool>> where = null)
        {
            // A null predicate becomes always-true, so the two conditions below can always be
            // ANDed on.
            if (where == null)
                where = PredicateBuilder.True<PublicInformation>();

            where = where.And(p => p.Status == Status.Approve);
            where = where.And(p => nodeIds.Contains(p.NodeId.Value));

            // Calls the inherited predicate-and-sort overload with the combined filter, then
            // materializes the result.
            var publicInformationList = GetPagedList(count, @where, sortExpression).ToList();

            // Extended fields are filled only when the caller asks for them. Otherwise the list is
            // returned as fetched.
            publicInformationList = InitExtendContent(initExtendContent, publicInformationList);

            return publicInformationList;
        }

        /// <summary>
        /// 初始化文档对象的扩展属性
        /// </summary>
        private List<PublicInformation> InitExtendContent(bool initExtendContent, List<PublicInformation> publicInformationList)
        {
            if (initExtendContent)
            {
                foreach (var publicInformation in publicInformationList)
                {
                    // Passes each item's Node.Mold.ExtendFields and its raw ExtendContent to
                    // ExtendContentObject.InitExtendContent. This needs Node and Mold to be loaded
                    // on every item.
                    publicInformation.ExtendContentObject.InitExtendContent(publicInformation.Node.Mold.ExtendFields, publicInformation.ExtendContent);
                }
            }
            return publicInformationList;
        }

    }
}
