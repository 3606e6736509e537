/*
 * Three grid actions list content of type TModel for the current site. Each builds a filter
 * expression, calls SetTimeoutForSearchContent and then GetPagedListByComplexFilter on Logic,
 * rewrites the inputter names on the page, and wraps the page together with per-row operation
 * permissions from GetOperateColumnPurviews in a GridResult. GetStatusContentList limits rows by
 * status and by node permissions, except for drafts and content-manage unapproved items, which it
 * limits to the current administrator's own entries. The other two actions always limit rows to
 * entries whose Inputter is the current administrator on the current site.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Models;
 

namespace DradeZo.Modules.ContentManage.Admin.Controllers

{
    /// <summary>
    /// 内容数据管理控制器基类
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    /// <typeparam name="TLogic"></typeparam>
    /// <typeparam name="THistory"></typeparam>
    /// <typeparam name="THistoryLogic"></typeparam>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel,TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 获取指定状态下的内容发布列表
        /// </summary>
        /// <param name="searchParameters">分页性息</param>
        /// <param name="status">记录状态</param>
        /// <param name="gridActionPurviews">记录的操作列表</param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurviewAttribute]
        public virtual ActionResult GetStatusContentList(PageSearchParameters searchParameters, Status status, int? nodeId, ICollection<string> gridActionPurviews
            , PageSourceType pageSourceType = PageSourceType.ContentManage)
        {
            IPagedList<TModel> list;
            // The content type's class name must match a MoldType member, or Enum.Parse throws
            // ArgumentException before any query runs.
            var moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
            // These are the nodes where the current administrator holds Contributor permission for
            // this mold type. Only the Deleted and NotApprove branches use them, as the filter
            // applied after the branches.
            var permittedNodeIds = nodePermissionSetRelationLogic.GetPermissionNodeIdList(DradeZo.Foundation.Web.SiteContext.Current
                    .SiteId, moldType, ManagerType.Contributor, DradeZo.Foundation.Web.SiteContext.Current.Admin.Id);

            var permissionNodeIds = new List<int>();
            if (status == Status.Deleted)
            {
                // A null or zero nodeId means every node of the current site. Any other value
                // takes the node list returned by GetChildNodeList for that node.
                if (nodeId == null || nodeId == 0)
                {
                    permissionNodeIds = contentNodeLogic.GetMany(n => n.SiteId == SiteContext.Current.SiteId).Select(n => n.NodeId).ToList();
                }
                else
                {
                    permissionNodeIds.AddRange(contentNodeLogic.GetChildNodeList(nodeId.Value).Select(c => c.NodeId));
                }
                // Deleted and unapproved lists are always sorted by UpdateTime, whatever sort
                // column the client sent.
                searchParameters.SortColumn = "UpdateTime";
            }
            else if (status == Status.NotApprove)
            {
                if (nodeId == null || nodeId == 0)
                {
                    permissionNodeIds = contentNodeLogic.GetMany(n => n.SiteId == SiteContext.Current.SiteId).Select(n => n.NodeId).ToList();
                }
                else
                {
                    permissionNodeIds.AddRange(contentNodeLogic.GetChildNodeList(nodeId.Value).Select(c => c.NodeId));
                }
                searchParameters.SortColumn = "UpdateTime";
            }
            else
            {
                // For every other status, the node set comes from GetNodeIds and is not
                // intersected with the contributor permissions.
                permissionNodeIds = contentNodeLogic.GetNodeIds(nodeId, 0, moldType).ToList();
            }

            if (status == Status.Deleted || status == Status.NotApprove)
            {
                // The candidate nodes are reduced to those the administrator may contribute to.
                // For example, site nodes {1,2,3} with permitted {2,3} give {2,3}. An empty
                // permission list leaves no nodes, and then the permission-scoped query returns no
                // rows.
                permissionNodeIds = permissionNodeIds.Where(id => permittedNodeIds.Contains(id)).ToList();
            }

            // Both sides are cast to int, so the comparison is made on the numeric status value.
            Expression<Func<TModel, bool>> statusFilter = x => (int)x.Status == (int)status;
            // searchParameters is passed by ref, so the call may change it. A null result adds no
            // inputter condition.
            var inputterRule = Logic.SetInputterRule(ref searchParameters);
            if (inputterRule != null)
            {
                statusFilter = statusFilter.And(inputterRule);
            }
            Logic.SetTimeoutForSearchContent(searchParameters);

            // && binds tighter than ||, so this reads (NotApprove and ContentManage) or Draft. An
            // unapproved list requested from another page source therefore takes the
            // node-permission path below.
            if (status == Status.NotApprove && pageSourceType == PageSourceType.ContentManage || status == Status.Draft)
            {
                //只显示自己创建的草稿
                list = Logic.GetPagedListByComplexFilter(searchParameters, statusFilter.And(x => x.Inputter == DradeZo.Foundation.Web.SiteContext.Current.Admin.AdministratorName && x.Archived == false && x.BelongSiteId == SiteContext.Current.SiteId));
            }
            else
            {
                // NodeId is read through .Value, so this filter takes each row's node from that
                // property.
                statusFilter = statusFilter.And(x => permissionNodeIds.Contains(x.NodeId.Value));
                list = Logic.GetPagedListByComplexFilter(searchParameters, statusFilter);
            }

            // Post-processing runs on the already-paged list, so it touches only the rows of the
            // current page.
            list = Logic.ModifyInputterOfList(list);
        
            list = Logic.SetUserNickNameOfList(list);
            // The operation permissions are computed from the final list, after the inputter names
            // have been rewritten.
            IList<PageGridActionPurview> operatePurviewModuleInfo =
                GetOperateColumnPurviews(list, gridActionPurviews);

            var result = GridResult.Create(list, operatePurviewModuleInfo);

            // With NotPage set, the page count is reported as 0 and the index as 1, regardless of
            // what the paged list holds.
            if (searchParameters.NotPage)
            {
                result.PageCount = 0;
                result.PageIndex = 1;
            }

            return result;
        }

        /// <summary>
        /// 获取栏目编辑自己审核的内容
        /// </summary>
        /// <param name="searchParameters">分页性息</param>
        /// <param name="status">记录状态</param>
        /// <param name="gridActionPurviews">记录的操作列表</param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurviewAttribute]
        public virtual ActionResult GetMyNotApproveContentList(PageSearchParameters searchParameters, Status status, int? nodeId,
            ICollection<string> gridActionPurviews)
        {
            // The site id is captured once and used in the filter below.
            var siteId = SiteContext.Current.SiteId;
            Logic.SetTimeoutForSearchContent(searchParameters);
            // Rows must match the requested status exactly, belong to this site, not be archived,
            // and have the current administrator as Inputter. Node permissions play no part here.
            var list = Logic.GetPagedListByComplexFilter(searchParameters
                                                         , x => (int)x.Status == (int)status
                                                                && x.BelongSiteId == siteId
                                                                && x.Archived==false
                                                                && x.Inputter == DradeZo.Foundation.Web.SiteContext.Current.Admin.AdministratorName
                                                                );
            list = Logic.ModifyInputterOfList(list);
            list = GetActualContentOfList(list);//用以处理转移文章的错误，即：转移的文章仍可以编辑
        
            // The permission columns are built from the list returned by GetActualContentOfList,
            // not from the raw query result.
            IList<PageGridActionPurview> operatePurviewModuleInfo = GetOperateColumnPurviews(list,gridActionPurviews);

            var result = GridResult.Create(list,  operatePurviewModuleInfo);

            if (searchParameters.NotPage)
            {
                result.PageCount = 0;
                result.PageIndex = 1;
            }

            return result;
        }



        /// <summary>
        /// 获取我的各状态的内容列表
        /// </summary>
        /// <param name="searchParameters">分页性息</param>        
        /// <param name="gridActionPurviews">记录的操作列表</param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurviewAttribute]
        public virtual ActionResult GetMyWorkContentList(PageSearchParameters searchParameters, ICollection<string> gridActionPurviews)
        {
            // This call runs before the timeout and the query, so both see whatever it changes in
            // searchParameters.
            FormatsearchParameters(searchParameters);
            // This result is not referenced again in this method. Only the inputter and site
            // conditions below scope the rows.
            var permissionNodeIds =
                nodePermissionSetRelationLogic.GetPermissionNodeIdList(DradeZo.Foundation.Web.SiteContext.Current
                    .SiteId, (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name), ManagerType.Contributor, DradeZo.Foundation.Web.SiteContext.Current.Admin.Id);

            // The query-string value is parsed with int.Parse, so a present but non-numeric value
            // throws FormatException.
            string superordinateid = Request.Query("superordinateid");

          
            var  sNodeId= 0;
            if (!string.IsNullOrEmpty(superordinateid))
            {
                sNodeId = int.Parse(superordinateid);
            }
            Logic.SetTimeoutForSearchContent(searchParameters);
            // Any status other than the raw values -3, -2 and -1 is included. The Archived flag is
            // not checked here, unlike in the other two actions.
            var list = Logic.GetPagedListByComplexFilter(searchParameters
                                                         , x =>
                                                           //排除归档废弃和彻底归档情况
                                                           (int)x.Status != -3 && (int)x.Status != -2 &&
                                                           (int)x.Status != -1 &&
                                                           x.BelongSiteId == SiteContext.Current.SiteId
                                                           && x.Inputter == DradeZo.Foundation.Web.SiteContext.Current.Admin.AdministratorName 
                       );        
            
            list = Logic.ModifyInputterOfList(list);

            // The dictionary holds a single entry, GridSearch.IsGridSearch set to false, which is
            // attached as dynamic metadata to the Inputter property. Every returned row already
            // has the current administrator as Inputter.
            Dictionary<string, object> additionalValue = new Dictionary<string, object>(1)
            {
                ["GridSearch.IsGridSearch"] = false
            };
            this.InjectPropertyDynamicMetadata<string>(x => x.Inputter, new DynamicPropertySetting
            {
                AdditionalValues = additionalValue
            });
            


            // The permissions are computed after the inputter names are modified, in the same
            // order as the other two actions.
            IList<PageGridActionPurview> operatePurviewModuleInfo = GetOperateColumnPurviews(list,gridActionPurviews);

            var result = GridResult.Create(list, operatePurviewModuleInfo);

            if (searchParameters.NotPage)
            {
                result.PageCount = 0;
                result.PageIndex = 1;
            }

            return result;
        }
    }
}
