/*
 * Private helpers of a generic admin content controller. They rewrite list-screen search input
 * into the entity's stored fields, reopen a hidden content node, turn empty child collections on a
 * posted model into null, and decide whether an audit step may delete or send back an item. The
 * search rewrite changes the PageSearchParameters object in place: its sort column, rule fields
 * and rule values. The node and audit checks read data through the shared contentNodeLogic and
 * auditProcessLogic fields. The helpers do not call each other, so they need no order among them.
 */
using System;
using System.Linq;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Logging;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 基础内容模型控制器
    /// </summary>
    /// <typeparam name="TModel">模型类型。</typeparam>
    /// <typeparam name="TLogic">逻辑类型。</typeparam>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>,
        ICustomSiteConstraint<TModel> //自定义数据关联站点的必须实现接口
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
    {
        private void FormatsearchParameters(PageSearchParameters searchParameters)
        {
            // Sorting on the PublishedStatus column is redirected to the Status column.
            if (!string.IsNullOrEmpty(searchParameters.SortColumn) && searchParameters.SortColumn == "PublishedStatus")
            {
                searchParameters.SortColumn = "Status";
            }

            //所有已发布的会修改为审核通过了
            if (searchParameters.Where != null && searchParameters.Where.Groups.Any())
            {
                foreach (SearchConstraint rule in searchParameters.Where.Groups)
                {
                    // FindAll returns a separate list, so adding to rule.Rules inside the loop
                    // below does not disturb this iteration.
                    var statusList = rule.Rules.FindAll(c => c.Field.Equals("Status", StringComparison.CurrentCultureIgnoreCase));
                    if (statusList.Any())
                    {
                        foreach (ConstraintRule constraint in statusList)
                        {
                            // A Status filter for 99 gets a sibling Equal filter for 98 in the
                            // same group, and the 99 rule is kept.
                            if (constraint.Data == "99")
                            {
                                ConstraintRule newConstraint = new ConstraintRule { Field = "Status", Data = "98", Operator = ConditionalOperator.Equal };
                                rule.Rules.Add(newConstraint);
                            }
                        }
                    }

                    // This runs after the Status pass, so a PublishedStatus rule renamed here
                    // never receives the extra 98 rule.
                    var publishedStatusList = rule.Rules.FindAll(c => c.Field.Equals("PublishedStatus", StringComparison.CurrentCultureIgnoreCase));
                    if (publishedStatusList.Any())
                    {
                        foreach (ConstraintRule constraint in publishedStatusList)
                        {
                            constraint.Field = "Status";
                        }
                    }

                    var pushSourceList = rule.Rules.FindAll(c => c.Field.Equals("PushSource", StringComparison.CurrentCultureIgnoreCase));
                    if (pushSourceList.Any())
                    {
                        foreach (ConstraintRule constraint in pushSourceList)
                        {
                            // The suffix picks the target column. For example, "5|0" becomes
                            // SourceSiteId "5" and "5|1" becomes ExternalSiteId "5". Replace
                            // strips every occurrence of the suffix, and values with neither
                            // suffix stay unchanged.
                            if (constraint.Data.Contains("|0"))
                            {
                                constraint.Field = "SourceSiteId";
                                constraint.Data = constraint.Data.Replace("|0", string.Empty);
                            }
                            else if (constraint.Data.Contains("|1"))
                            {
                                constraint.Field = "ExternalSiteId";
                                constraint.Data = constraint.Data.Replace("|1", string.Empty);
                            }
                        }
                    }

                    var sinaWeiboList = rule.Rules.FindAll(c => c.Field.Equals("PushToWeibo", StringComparison.CurrentCultureIgnoreCase));
                    if (sinaWeiboList.Any())
                    {
                        foreach (ConstraintRule constraint in sinaWeiboList)
                        {
                            // Codes 0, 1 and 2 move the filter to IsPushed, IsSubmited or
                            // PushToWeibo with value true. Codes 3 and 4 keep the PushToWeibo
                            // field and only set the value to true. Any other code is left as
                            // sent.
                            switch (constraint.Data)
                            {
                                case "0":
                                    constraint.Field = "IsPushed";
                                    constraint.Data = "true";
                                    break;
                                case "1":
                                    constraint.Field = "IsSubmited";
                                    constraint.Data = "true";
                                    break;
                                case "2":
                                    constraint.Field = "PushToWeibo";
                                    constraint.Data = "true";
                                    break;
                                case "3":
                                    constraint.Data = "true";
                                    break;
                                case "4":
                                    constraint.Data = "true";
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the node without tracking and writes it back through Modify only when it changes.
        /// A hidden node is switched to Open and reports true, a closed node reports false, and any
        /// other status reports true unchanged.
        /// </summary>
        private bool UpdateNodeStatus(int? nodeId)
        {
            var node = contentNodeLogic.GetEntityAsNoTracking(pi => pi.NodeId == nodeId);
            if (node.NodeStatus == NodeStatus.Hide)
            {
                node.NodeStatus = NodeStatus.Open;
                contentNodeLogic.Modify(node);
                return true;
            }
            else if (node.NodeStatus == NodeStatus.Close)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each of the three collections ends as null when it was null or had no items; non-empty
        /// collections are left untouched.
        /// </summary>
        private void FormatModel(TModel model)
        {
            //待办会增加一个空内容
            if (model.ContentCollectionTrackList == null || model.ContentCollectionTrackList.Count() == 0)
            {
                model.ContentCollectionTrackList = null;
            }

            //待办会增加一个空内容
            if (model.ContentAuditProcessNotApproveOpinionList == null || model.ContentAuditProcessNotApproveOpinionList.Count() == 0)
            {
                model.ContentAuditProcessNotApproveOpinionList = null;
            }

            if (model.ContentNotApproveOpinionList == null || model.ContentNotApproveOpinionList.Count() == 0)
            {
                model.ContentNotApproveOpinionList = null;
            }
        }

        private bool CheckAuditProcessDeletePermission(TModel model, int status)
        {
            // The negated clause equals status == AuditProcessStepStatus && !IsNotApprove. So for
            // an unapproved item at step 2, status 2 may delete while the item is not rejected,
            // and status 1 may delete once it is rejected.
            if (!model.IsApprove() && (!(status != model.AuditProcessStepStatus || model.IsNotApprove) ||
                                       (status == model.AuditProcessStepStatus - 1 && model.IsNotApprove)))
            {
                return true;
            }

            return false;
        }

        private bool CheckAuditProcessCancelPermission(TModel model, int status)
        {
            // NodeId.Value is read directly, so the model must carry a node id. auditProcess stays
            // null when the node has no audit process.
            var node = contentNodeLogic.GetEntity(model.NodeId.Value);
            var auditProcess = node.AuditProcessId != null ? auditProcessLogic.GetEntity(node.AuditProcessId.Value) : null;

            //驳回权限。
            if (
                (status == model.AuditProcessStepStatus - 1) && (!model.IsNotApprove) ||
                ((status + 1 == auditProcess?.AuditProcessLevel) && (model.IsApprove() || model.Status == Status.ApproveWait)
                     && model.AuditProcessStepStatus == 0 && !model.IsNotApprove))
            {
                // && binds tighter than ||, so two cases reach here. The first is the step just
                // below the current one while the item is not rejected, such as step 3 with status
                // 2. The second is the last level (status + 1 == AuditProcessLevel) with the item
                // approved or awaiting approval, at step 0 and not rejected. With no audit
                // process, the comparison against null is false, which leaves only the first case.
                return true;
            }

            return false;
        }
    }
}
