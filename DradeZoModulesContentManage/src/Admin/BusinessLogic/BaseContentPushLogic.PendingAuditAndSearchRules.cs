/*
 * Supports the generic content push logic in three ways: it clears a node's pending-audit flag up
 * the node hierarchy after content is removed, it turns a "StatusBarType" search rule into a
 * status filter, and it lengthens the EF Core command timeout for searches on the Content field.
 * The first works through contentNodeLogic and GetisExists. The other two read
 * PageSearchParameters and do not depend on each other.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentPushLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic
        where T : class, IContent, new()
    {
        /// <summary>
        /// 删除内容的时候，更新存在待审核的状态
        /// </summary>
        /// <param name="contentId">内容ID</param>
        /// <param name="nodeId">当前节点ID</param>
        public void DeletePushDataUpdateExistsPendingAudit(int contentId, int nodeId)
        {
            // The node entity looked up here is passed to GetNodeLevelDirectory, which supplies
            // the node IDs checked below.
            var isNodeExists = contentNodeLogic.GetEntity(x => x.NodeId == nodeId);
            //存在顶级节点
            var topNode = contentNodeLogic.GetNodeLevelDirectory(isNodeExists).Select(x => x.NodeId).OrderByDescending(m => m).ToList();
            // Visits the node IDs from GetNodeLevelDirectory in descending ID order, so each
            // node's children are checked separately.
            foreach (var node in topNode)
            {
                var childNode = contentNodeLogic.GetChildNodeList(node);
                // A node with no children is skipped, so its pending-audit flag is left unchanged.
                if (childNode.Any())
                {
                    var childNodeIds = childNode.Select(x => x.NodeId).ToList();
                    var isExists =
                        GetisExists(childNodeIds,
                            contentId); //存在子孩子节点，check分页推送表内是否存在此内容id，存在不做处理，不存在作出此节点待审核情况的修改 Isexists。
                    if (!isExists) //不存在
                    {
                        contentNodeLogic.BatchUpdateNodeExistsPendingAuditByFalse(node);
                    }
                }
            }
        }

        /// <summary>
        /// 设置推送状态
        /// </summary>
        /// <param name="searchParameters"></param>
        /// <returns></returns>
        public Expression<Func<T, bool>> SetStatusBarTypeRule(PageSearchParameters searchParameters)
        {
            // Null means no status filter, so callers must accept a null expression.
            Expression<Func<T, bool>> whereStatus = null;
            // The rule is taken by ShiftWhereRule, so this method handles StatusBarType apart from
            // the generic rules.
            var searchConstraint = searchParameters.ShiftWhereRule("StatusBarType");
            if (searchConstraint != null)
            {
                // If Data is not numeric, -99 is cast to PushStatus. Unless the enum defines that
                // value, no branch below matches and null is returned. For example, Data "abc"
                // becomes (PushStatus)(-99).
                var filterPushStatus = (PushStatus)(int.TryParse(searchConstraint.Data, out var pushStatus) ? pushStatus : -99);
                if (filterPushStatus == PushStatus.Approve)
                {
                    whereStatus = x => x.Status == Status.Approve ||
                                       x.Status == Status.Approve;
                }
                else if (filterPushStatus == PushStatus.PendingAudit)
                {
                    whereStatus = x => x.Status == Status.PendingAudit ||
                                       x.Status == Status.PendingAudit;
                }
                else if (filterPushStatus == PushStatus.Draft)
                {
                    whereStatus = x => x.Status == Status.Draft;
                }
                else if (filterPushStatus == PushStatus.NotApprove)
                {
                    whereStatus = x => x.Status == Status.NotApprove;
                }
            }

            return whereStatus;
        }

        /// <summary>
        /// 搜索正文内容可能内容比较多，延长ef执行超时时间
        /// </summary>
        /// <param name="searchParameters"></param>
        public void SetTimeoutForSearchContent(PageSearchParameters searchParameters)
        {
            bool isSearchReadContent = false;
            // The null-conditional chain means null parameters, a null Where or null Groups leave
            // the timeout unchanged.
            var searchConstraints = searchParameters?.Where?.Groups;
            if (searchConstraints != null)
            {
                foreach (var searchConstraint in searchConstraints)
                {
                    var rules = searchConstraint?.Rules;
                    if (rules != null)
                    {
                        // The match on "Content" is exact and case-sensitive, so a field named
                        // "content" does not raise the timeout.
                        if (rules.Any(c => c.Field.Equals("Content")))
                        {
                            isSearchReadContent = true;
                            break;
                        }
                    }
                }
            }

            // SetCommandTimeout takes seconds, so 300 allows five minutes for later commands on
            // this DbContext.
            if (isSearchReadContent)
            {
                //对范围大的赋值,久一点时间
                Repository.DbContext.Database.SetCommandTimeout(300);
            }
        }
    }
}
