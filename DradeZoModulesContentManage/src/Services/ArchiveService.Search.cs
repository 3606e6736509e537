/*
 * Turns search options into filtered, ordered archive lists for the content module. The main path
 * works out a department and builds an approved-only predicate scoped to a set of node ids. It
 * then fetches either a paged or a plain list and swaps each archive's node for the node it
 * references, so the referenced name is shown. Node lookup goes by identifier within the
 * department, then by id, then department-wide, and two helpers repeat it, so the filter and the
 * reference map resolve the same node for the same arguments. Other helpers narrow a given
 * IQueryable from a string-keyed parameter dictionary, and route data in the current HTTP context
 * supplies the site and page index.
 */
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Models = DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 文件管理业务逻辑类
    /// </summary>
    public partial class ArchiveService : ContentBaseService<Archive>
    {
        #region 属性
        /// <summary>
        /// 设置查询的列
        /// </summary>
        public override string SetColumns()
        {
            // The Photos column is always selected as null, so rows read with this column set
            // carry no photo data; the other six columns are read as stored.
            return " [ContentId], [Title], [LinkUrl], [ContentRouteUrl], [NodeId], [PublishTime], null AS [Photos]";

        }
        #endregion 属性
        #region 公共方法

        /// <summary>
        /// 查询文档列表
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Archive> Search(
            bool isPage = false,
            int outputCount = 0,
            int departmentId = 0,
            int nodeId = 0,
            string nodeIdentifier = "",
            string identifier = "",
            string searchKeyWord = "",
            string title = "",
            string content = "",
            string order = "")
        {

            // Zero or negative means no department was given; the site id comes from the route's
            // SiteId value, and Convert.ToInt32 turns a missing value into 0.
            if (departmentId <= 0)
            {
                // 指定的部门编号为空，尝试获取当前站点所属部门
                var siteId = Convert.ToInt32(HttpContextTemp.Current.GetRouteData().Values["SiteId"]);
                var siteFirstDepartment = globalDepartmentService.GetSiteFirstDepartment(siteId);
                departmentId = siteFirstDepartment.DepartmentId;
            }

            // The same departmentId and node arguments go to both the list query and the reference
            // lookup, so both resolve the same node; outputCount is passed as the row count for
            // either the paged or the plain query, and the category id and abbreviation filters
            // are switched off with 0 and an empty string.
            var contentList = GetArchiveList(departmentId, nodeId, nodeIdentifier, 0, identifier, searchKeyWord, title, content, string.Empty,
                isPage, outputCount, order);

            // 获取节点引用关系
            var referenceRelation = GetReferenceRelation(nodeId, nodeIdentifier, departmentId);

            // 替换节点为引用的节点（显示引用的节点名而非原节点名）
            contentList = ReplaceArchiveSubjectCategory(contentList, referenceRelation);

            // The result is a fully built list, since the replacement step has already enumerated
            // and collected every archive.
            return contentList;
        }

        /// <summary>
        /// 分析检索条件
        /// </summary>
        /// <param name="parameterDictionary"></param>
        /// <returns></returns>
        private IQueryable<Archive> AnalyzeKeyword(Dictionary<string, object> parameterDictionary, IQueryable<Archive> selector)
        {
            // An empty type makes the switch fall through to the default title search.
            string keywordParameterType = string.Empty;
            //如果指定了搜索字段
            if (parameterDictionary.ContainsKey("searchtype"))
            {
                keywordParameterType = parameterDictionary["searchtype"].ToString();
            }
            //搜索关键字
            if (parameterDictionary.ContainsKey("keyword"))
            {
                // Only a non-empty keyword adds a filter; the value is read through ToString, so
                // any object type is accepted.
                string keywordParameterString = parameterDictionary["keyword"].ToString();
                if (!string.IsNullOrEmpty(keywordParameterString))
                {
                    //文件编码，文号,处理部门
                    switch (keywordParameterType.ToLower())
                    {
                        // The type is compared in lower case, so FileNumber or FILENUMBER both
                        // pick the file-number field; each case returns at once, so only one field
                        // is ever searched.
                        case "filenumber":
                            return selector.Where(x => x.FileNumber.Contains(keywordParameterString));
                        case "referencenumber":
                            return selector.Where(x => x.ReferenceNumber.Contains(keywordParameterString));
                        case "writingdepartment":
                            return selector.Where(x => x.WritingDepartment.Contains(keywordParameterString));
                        // Any type that is missing, empty or not listed searches the title.
                        default:
                            return selector.Where(x => x.Title.Contains(keywordParameterString));
                    }                    
                }
            }
            // The query comes back unchanged when no keyword key exists or its value is empty.
            return selector;
        }

        /// <summary>
        /// 分析快捷筛选检索条件
        /// </summary>
        /// <param name="parameterDictionary"></param>
        /// <returns></returns>
        private IQueryable<Archive> AnalyzeQuickSearch(Dictionary<string, object> parameterDictionary, IQueryable<Archive> selector)
        {
            //在selector中添加过滤条件
            //分类ID
            if (parameterDictionary.ContainsKey(ArchiveCategoryParameterName))
            {
                // Each filter below follows the same pattern: a present, non-empty value is parsed
                // with int.TryParse, and only a result above 0 adds a condition, so text such as
                // abc or a value like -3 is ignored rather than rejected. Filters are chained, so
                // they combine with AND; for example category 5 plus department 2 keeps only
                // archives matching both.
                string archiveCategoryIdString = parameterDictionary[ArchiveCategoryParameterName].ToString();
                if (!string.IsNullOrEmpty(archiveCategoryIdString))
                {
                    var archiveCategoryId = 0;
                    int.TryParse(archiveCategoryIdString, out archiveCategoryId);
                    if (archiveCategoryId > 0)
                    {
                        selector= selector.Where(x => x.ArchiveCategoryId == archiveCategoryId);
                    }
                }
            }
            //部门
            if (parameterDictionary.ContainsKey(DepartmentParameterName))
            {
                string departmentIdString = parameterDictionary[DepartmentParameterName].ToString();
                if (!string.IsNullOrEmpty(departmentIdString))
                {
                    var departmentId = 0;
                    int.TryParse(departmentIdString, out departmentId);
                    if (departmentId > 0)
                    {
                        selector = selector.Where(x => x.DepartmentId == departmentId);
                    }
                }
            }
            //经办人
            if (parameterDictionary.ContainsKey(UndertakeOfficeName))
            {
                string undertakeOfficeIdString = parameterDictionary[UndertakeOfficeName].ToString();
                if (!string.IsNullOrEmpty(undertakeOfficeIdString))
                {
                    var undertakeOfficeId = 0;
                    int.TryParse(undertakeOfficeIdString, out undertakeOfficeId);
                    if (undertakeOfficeId > 0)
                    {
                        selector = selector.Where(x => x.UndertakeOfficeId == undertakeOfficeId);
                    }
                }
            }
            //年份
            if (parameterDictionary.ContainsKey(ArchiveDateParameterName))
            {
                string yearString = parameterDictionary[ArchiveDateParameterName].ToString();
                if (!string.IsNullOrEmpty(yearString))
                {
                    // The value must be exactly four digits under the invariant culture; on
                    // failure startYear stays DateTime.MinValue and the check below skips the
                    // filter.
                    DateTime.TryParseExact(yearString, "yyyy", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var startYear);
                    if (startYear > DateTime.MinValue)
                    {
                        // The range is half-open: from the first instant of the parsed year up to,
                        // but not including, the first instant of the next, so one whole calendar
                        // year is matched without counting the following January 1.
                        var endYear = startYear.AddYears(1);
                        selector= selector.Where(x => x.ArchiveDate >= startYear && x.ArchiveDate < endYear);
                    }
                }
            }
            //保密级
            if (parameterDictionary.ContainsKey(ConfidentialityLevelParameterName))
            {
                string confidentialityLevelIdString = parameterDictionary[ConfidentialityLevelParameterName].ToString();
                if (!string.IsNullOrEmpty(confidentialityLevelIdString))
                {
                    var confidentialityLevelId = 0;
                    int.TryParse(confidentialityLevelIdString, out confidentialityLevelId);
                    if (confidentialityLevelId > 0)
                    {
                        selector = selector.Where(x => x.ConfidentialityLevelId == confidentialityLevelId);
                    }
                }
            }
            //紧急程度
            if (parameterDictionary.ContainsKey(EmergencyLevelParameterName))
            {
                string emergencyLevelIdString = parameterDictionary[EmergencyLevelParameterName].ToString();
                if (!string.IsNullOrEmpty(emergencyLevelIdString))
                {
                    var emergencyLevelId = 0;
                    int.TryParse(emergencyLevelIdString, out emergencyLevelId);
                    if (emergencyLevelId > 0)
                    {
                        selector = selector.Where(x => x.EmergencyLevelId == emergencyLevelId);
                    }
                }
            }
            // Keys other than the six named ones are ignored; they can never add a condition.
            return selector;
        }

        /// <summary>
        /// 分析检索条件 是否包含图片
        /// </summary>
        /// <param name="parameterDictionary"></param>
        /// <returns></returns>
        private IQueryable<Archive> AnalyzeIllustrated(Dictionary<string, object> parameterDictionary, IQueryable<Archive> selector)
        {
            // bool.TryParse accepts true or false in any letter case; any other text parses as
            // false, and false leaves the query unfiltered rather than asking for archives without
            // images.
            if (parameterDictionary.ContainsKey("illustrated"))
            {
                bool.TryParse(parameterDictionary["illustrated"].ToString(), out var illustrated);
                //如果仅包含图片
                if (illustrated)
                {
                    // An archive counts as illustrated when its FeaturedImage value has at least
                    // one character.
                    return selector.Where(x => x.FeaturedImage.Length > 0);
                }
            }

            return selector;
        }

        /// <summary>
        /// 分析检索条件 是否属于某部门
        /// </summary>
        /// <param name="parameterDictionary"></param>
        /// <returns></returns>
        private IQueryable<Archive> AnalyzeDepartment(Dictionary<string, object> parameterDictionary, IQueryable<Archive> selector)
        {
            //部门ID
            var departmentSiteId = 0;
            var departmentId = 0;
            //如果传出了部门编号
            if (parameterDictionary.ContainsKey("departmentid"))
            {
                // The value is unboxed with a direct cast, so it must be stored as an int; a
                // string such as "7" would throw InvalidCastException.
                departmentId = (int)parameterDictionary["departmentid"];
            }
            //如果传出了部门的站点编号
            if (parameterDictionary.ContainsKey("departmentsiteid"))
            {
                departmentSiteId = (int)parameterDictionary["departmentsiteid"];
            }
            //如果至少传了一个参数
            if (!(departmentSiteId <= 0 && departmentId <= 0))
            {
                // Site scoping applies only when departmentId is exactly 0; a negative
                // departmentId with a positive site id passes the outer check but adds no filter.
                if (departmentSiteId > 0 && departmentId == 0)
                {
                    // The site's department ids are loaded into a list first so the query can test
                    // membership; archives also match when they have no department but their
                    // BelongSiteId is that site.
                    var siteDepartmentIds = dispatchDepartmentService.GetMany(d => d.SiteId == departmentSiteId).Select(d => d.DepartmentId).ToList();
                    selector = selector.Where(m => (m.DepartmentId.HasValue && siteDepartmentIds.Contains(m.DepartmentId.Value)) ||
                                                    (!m.DepartmentId.HasValue && m.BelongSiteId == departmentSiteId));
                }
                //如果设置了departmentId
                if (departmentId > 0)
                {
                    // A positive departmentId always wins: the site branch was skipped, and
                    // archives with no department are excluded.
                    selector = selector.Where(m => m.DepartmentId.HasValue && m.DepartmentId.Value == departmentId);
                }
            }
            return selector;
        }

        #endregion 静态和公共方法

        #region 私有方法


        /// <summary>
        /// 得到分页的索引
        /// </summary>
        /// <returns></returns>
        private int GetPageId()
        {
            object pageIdObject = HttpContextTemp.Current.GetRouteData().Values["pageid"];
            // A missing pageid route value means the first page, so page numbers start at 1.
            var pageId = pageIdObject != null ? Convert.ToInt32(pageIdObject) : 1;

            return pageId;
        }

        /// <summary>
        /// 设置数据分页Model
        /// </summary>
        private void SetPageModel(int dataCount, int pageSize, int pageIndex)
        {
            var pageModel = new PageModel
            {
                DataCount = dataCount,
                PageSize = pageSize,
                PageIndex = pageIndex
            };
            // The model is stored on the current request's context through PagerHelper rather than
            // returned.
            PagerHelper.AddPageModelToHttpContext(pageModel);
        }

        /// <summary>
        /// 获取文件列表
        /// </summary>
        /// <param name="departmentId"></param>
        /// <param name="nodeId"></param>
        /// <param name="nodeIdentifier"></param>
        /// <param name="departmentCategoryId"></param>
        /// <param name="identifier"></param>
        /// <param name="searchKeyWord"></param>
        /// <param name="title"></param>
        /// <param name="content"></param>
        /// <param name="departmentAbbreviation"></param>
        /// <param name="isPage"></param>
        /// <param name="count"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        private IEnumerable<Archive> GetArchiveList(
            int departmentId = 0,
            int nodeId = 0,
            string nodeIdentifier = "",
            int departmentCategoryId = 0,
            string identifier = "",
            string searchKeyWord = "",
            string title = "",
            string content = "",
            string departmentAbbreviation = "",
            bool isPage = false,
            int count = 20,
            string order = "")
        {
            // The filter always includes approved status and a node id set resolved from the node
            // and department arguments.
            var @where = GetArchiveWhere(nodeId, nodeIdentifier, departmentId, departmentCategoryId, identifier, searchKeyWord, title, content, departmentAbbreviation);
            // A blank order becomes the class's DefaultOrder.
            order = GetArchiveOrder(order);
            //获取数据
            List<Archive> archiveList;
            // Paging picks the base GetPagedList overload that takes the predicate; otherwise
            // GetList gets the same count. Both results are copied into a list, so the query runs
            // here.
            if (isPage)
            {
                archiveList = GetPagedList(count, @where, order).ToList();
            }
            else
            {
                archiveList = GetList(count, @where, order).ToList();
            }
            return archiveList;

        }


        /// <summary>
        /// 获取节点应用的关系
        /// Key是当前节点，Value是引用的节点对象
        /// </summary>
        /// <param name="nodeId"></param>
        /// 节点id
        /// <param name="nodeIdentifier"></param>
        /// 节点的标识符
        /// <param name="departmentId"></param>
        /// 部门编号
        /// <returns></returns>
        private Dictionary<int, Node> GetReferenceRelation(int nodeId = 0, string nodeIdentifier = "",int departmentId=0)
        {
            var nodeServiceObject = nodeService;

            Node subjectCategory = null;
            Dictionary<int, Node> referenceRelation = null;

            //如果设置了节点标识符，按标识符和部门编号获取节点
            if (!string.IsNullOrWhiteSpace(nodeIdentifier))
            {
                // An identifier is looked up only within the given department, so the same
                // identifier in another department is not matched; when found, its NodeId replaces
                // any nodeId argument.
                subjectCategory = nodeServiceObject.GetEntity(sc => sc.Identifier == nodeIdentifier && sc.DepartmentId == departmentId);

                if (subjectCategory != null)
                {
                    nodeId = subjectCategory.NodeId;
                }
            }

            if (nodeId > 0)
            {
                // A node already found by identifier is reused instead of being fetched again by
                // id.
                subjectCategory = subjectCategory ?? nodeServiceObject.GetEntity(nodeId);

                if (subjectCategory != null)
                {
                    referenceRelation = nodeServiceObject.GetNodeReferenceRelation(subjectCategory);
                }
            }

            // With no node found by identifier or id, the relation covers the whole department;
            // for example an unknown identifier with nodeId 0 ends up here.
            if (subjectCategory == null)
            {
                referenceRelation = nodeServiceObject.GetNodeReferenceRelation(departmentId);
            }


            return referenceRelation;
        }

        /// <summary>
        /// 替换Archive的栏目为引用栏目
        /// </summary>
        /// <param name="archiveList"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        private IEnumerable<Archive> ReplaceArchiveSubjectCategory(IEnumerable<Archive> archiveList, Dictionary<int, Node> items)
        {
            var replacedArchiveList = new List<Archive>();
            foreach (var archive in archiveList)
            {
                // Archives are changed in place and the same objects are collected; NodeId.Value
                // throws when an archive has no node id, and archives whose node has no entry keep
                // their own Node.
                if (items.ContainsKey(archive.NodeId.Value))
                {
                    var subjectCategory = items[archive.NodeId.Value];
                    archive.Node = subjectCategory;
                }
                replacedArchiveList.Add(archive);
            }
            return replacedArchiveList;
        }

        /// <summary>
        /// 获得Where 条件
        /// </summary>
        private System.Linq.Expressions.Expression<Func<Archive, bool>> GetArchiveWhere(
                int nodeId = 0,
                string nodeIdentifier = "",
                int departmentId = 0,
                int departmentCategoryId = 0,
                string identifier = "",
                string searchKeyWord = "",
                string title = "",
                string content = "",
                string departmentAbbreviation = ""
            )
        {
            // Node resolution here mirrors GetReferenceRelation, but yields the list of node ids
            // an archive must belong to.
            var nodeServiceObject = nodeService;
            Node subjectCategory = null;
            List<int> nodeIds = null;
            // Starting from an always-true predicate lets each optional condition be added with
            // And; status Approve is always required.
            var where = PredicateBuilder.True<Archive>();

            where = where.And(pi => pi.Status == Status.Approve);

            //部门类别
            if (departmentCategoryId > 0)
            {
                where = where.And(pi => pi.Node.Department.CategoryId == departmentCategoryId);
            }

            //编号
            if (!string.IsNullOrWhiteSpace(identifier))
            {
                where = where.And(pi => pi.Identifier.Contains(identifier));
            }
            //搜索关键词
            if (!string.IsNullOrWhiteSpace(searchKeyWord))
            {
                where = where.And(pi => pi.Title.Contains(searchKeyWord) || pi.Content.Contains(searchKeyWord));
            }
            //标题
            if (!string.IsNullOrWhiteSpace(title))
            {
                where = where.And(pi => pi.Title.Contains(title));
            }
            //内容
            if (!string.IsNullOrWhiteSpace(content))
            {
                where = where.And(pi => pi.Content.Contains(content));
            }


            //如果设置了节点标识符，按标识符和部门编号获取节点
            if (!string.IsNullOrWhiteSpace(nodeIdentifier))
            {
                subjectCategory = nodeServiceObject.GetEntity(sc => sc.Identifier == nodeIdentifier && sc.DepartmentId == departmentId);

                if (subjectCategory != null)
                {
                    nodeId = subjectCategory.NodeId;
                }
            }

            if (nodeId > 0)
            {
                subjectCategory = subjectCategory ?? nodeServiceObject.GetEntity(nodeId);

                if (subjectCategory != null)
                {
                    // The id list is built from the found node's identifier and its own
                    // DepartmentId, which may differ from the departmentId argument when the node
                    // was found by id.
                    nodeIds = nodeServiceObject.GetNodeIdList(subjectCategory.Identifier, subjectCategory.DepartmentId.Value, false);
                }
            }

            // Without a resolved node the scope falls back to the department's node id list; the
            // final condition then keeps only archives whose NodeId is in the chosen list.
            if (subjectCategory == null)
            {
                nodeIds = nodeServiceObject.GetNodeIdList(departmentId);
            }

            where = where.And(pi => nodeIds.Contains(pi.NodeId.Value));

            return where;
        }

        /// <summary>
        /// 设置 检索前记录排序。
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        private string GetArchiveOrder(string order = "")
        {
            // Null, empty or whitespace-only order strings are replaced by DefaultOrder; any other
            // text is passed through unchanged.
            if (string.IsNullOrWhiteSpace(order))
            {
                return DefaultOrder;
            }

            return order;
        }


        /// <summary>
        /// 得到文件记录分页列表
        /// </summary>
        /// <param name="count"></param>
        /// 记录数
        /// <param name="nodeIds"></param>
        /// 节点编号集合
        /// <param name="initExtendContent"></param>
        /// 初始化自定义模型内容
        /// <param name="sortExpression"></param>
        /// 排序条件
        /// <param name="where"></param>
        /// 筛选条件
        /// <returns></returns>
        private IEnumerable<Archive> GetPagedList(int count, List<int> nodeIds, bool initExtendContent = false, string sortExpression = "", System.Linq.Expressions.Expression<Func<Archive, bool>> @where = null)
        {
            // A null predicate is replaced by always-true so the approved and node conditions
            // below still have something to extend.
            if (@where == null)
            {
                @where = PredicateBuilder.True<Archive>();
            }

            System.Linq.Expressions.Expression<Func<Archive, bool>> whereLinq = @where;
            whereLinq = whereLinq.And(p => p.Status == Status.Approve);    // 筛选 已发布 的内容
            whereLinq = whereLinq.And(p => nodeIds.Contains(p.NodeId.Value));    // 筛选 指定节点 的内容

            // This calls the overload that takes the predicate and sort text, then copies the page
            // into a list before the extended-content step.
            var archiveList = GetPagedList(count, whereLinq, sortExpression).ToList();

            archiveList = InitExtendContent(initExtendContent, archiveList);

            return archiveList;
        }

        /// <summary>
        /// When the flag is true, each archive's extended-content object is filled from its node's
        /// mold fields and its stored ExtendContent; otherwise the list is returned untouched.
        /// Every archive then needs Node and Node.Mold loaded, and the same list instance is
        /// returned.
        /// </summary>
        private List<Archive> InitExtendContent(bool initExtendContent, List<Archive> archiveList)
        {
            if (initExtendContent)
            {
                foreach (var archive in archiveList)
                {
                    archive.ExtendContentObject.InitExtendContent(archive.Node.Mold.ExtendFields, archive.ExtendContent);
                }
            }
            return archiveList;
        }

        #endregion 私有方法
    }
}
