/*
 * Handles cross-site pushing of content: notifying administrators or the inputter when pushed
 * content changes review state, turning a push selection into per-target items, building readable
 * node paths, filling push records for each target and setting up adopted copies. A typical push
 * path runs GetPushTargetInfo to parse the selection, then SetPushModelInfo once per parsed target
 * item. Adoption runs InitUseData, which uses GetPushSourceNodeDirectory and CheckModelAuditStatus
 * and may lower the requested status to pending audit. Several steps read the current site and
 * administrator from SiteContext.Current, so they need a request with an admin context.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 基础内容推送逻辑
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public partial class BaseContentPushLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        /// <summary>
        /// 待审核时提示相关管理
        /// </summary>
        /// <param name="model"></param>
        /// <param name="isPendingAuditNotify"></param>
        /// <param name="urlHelper"></param>
        public void ContentManageNotify(T model, bool isPendingAuditNotify, IUrlHelper urlHelper)
        {
            // Builds the detail link from the admin Details action of the controller named after
            // T, plus a fixed content-manage navigation link, then delegates with the current site
            // and administrator ids taken from SiteContext.Current.
            ContentManageNotify(model, isPendingAuditNotify, urlHelper.AdminAction("Details", typeof(T).Name, new { contentId = model.ContentId, moduleName = ModuleName }), urlHelper.AdminAction("navigation", "contenthome", "contentmanage"), SiteContext.Current.SiteId, SiteContext.Current.Admin.AdministratorInfo.AdministratorId);
        }

        /// <summary>
        /// 待审核时提示相关管理
        /// </summary>
        /// <param name="model"></param>
        /// <param name="isPendingAuditNotify"></param>
        /// <param name="contentDetailUrl"></param>
        /// <param name="dataMenuUrl"></param>
        /// <param name="currentSiteId"></param>
        /// <param name="administratorId"></param>
        public void ContentManageNotify(T model, bool isPendingAuditNotify, string contentDetailUrl, string dataMenuUrl, int currentSiteId, int administratorId)
        {
            // Notifications are sent only for content that IsPushFromOtherSite reports as pushed
            // from another site relative to currentSiteId, and only when it has a node; otherwise
            // the method does nothing.
            if (model.IsPushFromOtherSite(currentSiteId))
            {
                #region 通知标题
                var categoryStr = string.Empty;
                var reviewStateStr = string.Empty;
                if (model.NodeId.HasValue)
                {
                    var contentNode = contentNodeLogic.GetEntity(model.NodeId.Value);

                    // The node's mold decides which category word goes into the title.
                    var currentContentType = ContentMoldLogic.GetEntity(x => x.MoldId == contentNode.MoldId.Value).MoldType;

                    // Mold types not listed here leave the category word empty, so the title still
                    // builds but without it.
                    switch (currentContentType)
                    {
                        case MoldType.Content:
                            categoryStr = "内容";
                            break;

                        case MoldType.Article:
                            categoryStr = "文章";
                            break;

                        case MoldType.Photo:
                            categoryStr = "图片";
                            break;

                        case MoldType.Video:
                            categoryStr = "视频";
                            break;

                        case MoldType.PublicInformation:
                            categoryStr = "公开信息";
                            break;

                        case MoldType.Archive:
                            categoryStr = "档案";
                            break;
                    }

                    // Only Approve and PendingAudit yield a state word; for PendingAudit the flag
                    // picks between "pending audit" and "audit cancelled". For example, an Article
                    // mold with status Approve gives the title "您有一篇文章审核通过".
                    switch (model.Status)
                    {
                        case Status.Approve:
                            reviewStateStr = "审核通过";
                            break;

                        case Status.PendingAudit:
                            reviewStateStr = isPendingAuditNotify ? "待审核" : "取消审核";
                            break;
                    }
                    var notificationTitle = "您有一篇" + categoryStr + reviewStateStr;
                    #endregion

                    #region 消息管理
                    var content = string.Empty;

                    // The message body is an HTML link built from the title and both URLs, then
                    // passed through GetPushDomain together with the source site and the belonging
                    // site.
                    content = NotificationManager.NotifyContentLink(model.Title, contentDetailUrl, dataMenuUrl).ToHtmlString();

                    var targetSite = SiteLogic.GetEntity(s => s.SiteId == model.SourceSiteId.Value);

                    var currentSite = SiteLogic.GetEntity(s => s.SiteId == model.BelongSiteId.Value);

                    content = GetPushDomain(content, targetSite, currentSite);

                    if (isPendingAuditNotify)
                    {
                        // When announcing pending audit, recipients are the administrators that
                        // GetPermissionAdministratorIds returns for "Audit" on this node in the
                        // node's site.
                        var administratorIds = nodePermissionSetLogic.GetPermissionAdministratorIds("Audit", contentNode.SiteId, new List<int?> { model.NodeId.Value }, administratorId, false, currentSiteId);

                        if (administratorIds.Any())
                        {
                            // For content on site 1 the super administrators are added and
                            // duplicates removed, e.g. [3, 5] plus [1, 3] becomes [3, 5, 1].
                            if (contentNode.SiteId == 1)
                            {
                                var administratorIds2 = new List<int>(administratorIds);
                                administratorIds2 = administratorIds2.Concat(managerProvider.GetSupperAdminIds().ToList()).ToList();
                                administratorIds2 = administratorIds2.Distinct().ToList();
                                administratorIds = administratorIds2.ToArray();
                            }
                            // The same names receive both an in-app notification and a system
                            // message.
                            var administratorNameArray = managerProvider.GetAdministratorByAdminIds(administratorIds).Select(n => n.AdministratorName);
                            notificationManager.Notify(administratorNameArray.ToArray(), notificationTitle, content);

                            messageManagerProvider.SystemSendMessage(administratorNameArray.ToArray(), notificationTitle, content);
                        }
                    }
                    else
                    {
                        // For approvals and cancellations only the inputter is told, and nobody is
                        // told when no inputter is recorded.
                        if (!string.IsNullOrEmpty(model.Inputter))
                        {
                            notificationManager.Notify(model.Inputter, notificationTitle, content);
                            messageManagerProvider.SystemSendMessage(model.Inputter, notificationTitle, content);
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// 解析推送目标站信息
        /// </summary>
        /// <param name="pushViewModel"></param>
        /// <returns></returns>
        public PushTargetInfoModel GetPushTargetInfo(PushViewModel pushViewModel)
        {
            // With a null view model or an empty site-node list, a fresh model is returned and no
            // targets list is assigned to it here.
            var pushTargetInfo = new PushTargetInfoModel();

            if (pushViewModel != null && !string.IsNullOrEmpty(pushViewModel.PushSiteNodeList))
            {
                pushTargetInfo = new PushTargetInfoModel { TargetIntos = new List<PushTargetInfoModel.PushTargetInfoItemModel>() };

                var siteNodes = pushViewModel.PushSiteNodeList.Split(',');

                // The two comma lists are parallel: entry i of the directory list describes entry
                // i of the site-node list, so it needs at least as many entries.
                var nodeDirectorys = pushViewModel.SentToTargetNodeDirectorys.Split(',');

                for (var i = 0; i < siteNodes.Length; i++)
                {
                    var nodeDirectory = nodeDirectorys[i];
                    // Each site-node entry has the form interfaceId_siteId_nodeId, e.g. "0_12_345"
                    // gives interface 0, site 12, node 345; non-numeric pieces make int.Parse
                    // throw.
                    var pieces = siteNodes[i].Split('_');
                    var dataExchangeInterfaceId = int.Parse(pieces[0]);
                    var siteId = int.Parse(pieces[1]);
                    var targetNodeId = int.Parse(pieces[2]);
                    // Splitting on '>' turns each " >> " separator into an empty piece, which the
                    // next line removes; "Site >> News >> Local" yields "Site ", " News ", "
                    // Local".
                    var directorys = nodeDirectorys[i].Trim().Split(new char[] { '>', '>' });
                    directorys = directorys.Where(s => !string.IsNullOrEmpty(s)).ToArray();
                    // With interface id 0 the site name is the first segment; otherwise the first
                    // segment is skipped and the second is used. The node name is always the last
                    // segment.
                    var siteName = dataExchangeInterfaceId == 0 ? directorys[0].Trim() : directorys[1].Trim();
                    var targetNodeName = directorys[directorys.Length - 1].Trim();

                    pushTargetInfo.TargetIntos.Add(new PushTargetInfoModel.PushTargetInfoItemModel
                    {
                        DataExchangeInterfaceId = dataExchangeInterfaceId,

                        SiteId = siteId,

                        SiteName = siteName,

                        NodeId = targetNodeId,

                        NodeName = targetNodeName,

                        NodeDirectory = nodeDirectory
                    });
                }
            }
            return pushTargetInfo;
        }

        /// <summary>
        /// 获取推送内容所属目录
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        public string GetPushSourceNodeDirectory(int nodeId)
        {
            // Produces "SiteName >> node >> node" from the node names GetNodeLevelDirectory
            // returns, in that order, or an empty string when the node is not found; a missing
            // site leaves the text starting with " >> ".
            var node = contentNodeLogic.GetEntity(x => x.NodeId == nodeId);
            if (node != null)
            {
                var site = SiteLogic.GetEntity(s => s.SiteId == node.SiteId);

                var nodeLevelDirectory = contentNodeLogic.GetNodeLevelDirectory(node).Select(x => x.NodeName);

                var nodeDirectory = string.Join(" >> ", nodeLevelDirectory);

                return site?.SiteName + " >> " + nodeDirectory;
            }
            return string.Empty;
        }

        /// <summary>
        /// 设置推送表实体基础信息
        /// </summary>
        /// <param name="mapperModel"></param>
        /// <param name="dbModel"></param>
        /// <param name="paramModel"></param>
        /// <param name="targetInfo"></param>
        /// <param name="sourceNodeDirectory"></param>
        /// <param name="currentSiteId"></param>
        /// <returns></returns>
        public T SetPushModelInfo(T mapperModel, T dbModel, T paramModel, PushTargetInfoModel.PushTargetInfoItemModel targetInfo, string sourceNodeDirectory, int currentSiteId)
        {
            // Status and source type start as copies from the request model and may be overridden
            // below.
            mapperModel.Status = paramModel.Status;

            mapperModel.SourceType = paramModel.SourceType;

            mapperModel.SentToTargetNodeDirectory = targetInfo.NodeDirectory;

            //集团站或其他站投稿时重新设置为状态改为待审

            if ((currentSiteId != 1) || paramModel.SourceType == SourceType.Submit)
            {
                // Content submitted for review, or handled from any site other than 1, goes back
                // to pending audit with its pinning and priority cleared.
                mapperModel.Status = Status.PendingAudit;

                mapperModel.TopPriorityDate = null;

                mapperModel.Priority = 0;
            }

            if (paramModel.SourceType == SourceType.Push)
            {
                // A Push source type restores the requested status, priority and top date, undoing
                // the reset above even on other sites.
                mapperModel.Status = paramModel.Status;

                // This relies on the Status enum order: ApproveWait and every status valued above
                // it get a fresh update time.
                if (mapperModel.Status >= Status.ApproveWait)
                {
                    mapperModel.StatusUpdateTime = DateTime.Now;
                }

                mapperModel.Priority = paramModel.Priority;

                mapperModel.TopPriorityDate = paramModel.TopPriorityDate;
            }

            var scope = serviceScopeFactory.CreateScope();
            var provider = scope.ServiceProvider;
            // NodeLogic is resolved from a new service scope, and this method uses it to read the
            // target and source nodes.
            var nodeLogic = provider.GetService<NodeLogic>();
            // Interface id 0 means a push inside this platform: the source path is stored, the
            // push relation is set up and the department is taken from the target node. Any other
            // id goes through the interface mapping instead.
            if (targetInfo.DataExchangeInterfaceId == 0)
            {
                mapperModel.SourceNodeDirectory = sourceNodeDirectory;

                // When the stored record has no belonging site, the current request's site is used
                // as the origin.
                mapperModel = HandelPushRelation(mapperModel, targetInfo.NodeId, paramModel.ContentId, targetInfo.SiteId, dbModel.BelongSiteId.HasValue ? dbModel.BelongSiteId.Value : SiteContext.Current.SiteId);
                mapperModel = GetModifyPushModel(mapperModel, dbModel, paramModel);

                var targetNode = nodeLogic.GetEntity(targetInfo.NodeId);
                mapperModel.DepartmentId = targetNode.DepartmentId;
            }
            else
            {
                mapperModel = HandlePushMappingModel(mapperModel, paramModel.ContentId, targetInfo.DataExchangeInterfaceId, dbModel.BelongSiteId.HasValue ? dbModel.BelongSiteId.Value : SiteContext.Current.SiteId);

                mapperModel = GetModifyPushModel(mapperModel, dbModel, paramModel);
            }
            //LinkUrl信息存在则实时计算
            if (!string.IsNullOrEmpty(mapperModel.LinkUrl) && !string.IsNullOrEmpty(paramModel.LinkUrl))
            {
                // LinkUrl is replaced from the request only when both sides already have one; an
                // empty value on either side leaves it as it is.
                if (mapperModel.LinkUrl != paramModel.LinkUrl)
                {
                    mapperModel.LinkUrl = paramModel.LinkUrl;
                }
            }
            // The chosen target site and node, with their parsed names, are recorded on the push
            // record.
            mapperModel.SiteInterfaceTargetSiteId = targetInfo.SiteId;

            mapperModel.SiteInterfaceTargetNodeId = targetInfo.NodeId;

            mapperModel.SiteInterfaceTargetSiteName = targetInfo.SiteName;

            mapperModel.SiteInterfaceTargetNodeName = targetInfo.NodeName;
            //重新取destinationNode
            if (mapperModel.NodeId.HasValue && mapperModel.NodeId.Value > 0)
            {
                var sourceNode = nodeLogic.GetEntity(mapperModel.NodeId.Value);
                var destinationNode = nodeLogic.GetEntity(targetInfo.NodeId);

                if (sourceNode != null && sourceNode.MoldId.HasValue && destinationNode != null && destinationNode.MoldId.HasValue)
                {
                    //当截取进来的节点目标类别和原始的不同时，做引用字段的输出纠正工作
                    if (sourceNode.MoldId != destinationNode.MoldId)
                    {
                        // When source and destination nodes use different molds, the extended
                        // fields are reset to an empty element, since the old field set does not
                        // match the new mold.
                        mapperModel.ExtendContent = "<ExtendContent />";
                    }
                }
            }
            return mapperModel;
        }

        /// <summary>
        /// 获取修改后的映射表实体
        /// </summary>
        /// <param name="mapperModel"></param>
        /// <param name="paramModel"></param>
        public virtual T GetModifyUseModel(T mapperModel, T paramModel)
        {
            // Base hook that returns the model untouched; derived logic can override it to copy
            // type-specific fields.
            return mapperModel;
        }

        /// <summary>
        /// 初始化useTable数据
        /// </summary>
        /// <param name="model"></param>
        /// <param name="sourceModel"></param>
        /// <param name="paramModel"></param>
        /// <param name="targetNode"></param>
        /// <param name="dataExchangeInterfaceId"></param>
        /// <param name="status"></param>
        public void InitUseData(T model, T sourceModel, T paramModel, Node targetNode, int dataExchangeInterfaceId = 0, Status status = Status.PendingAudit)
        {   
            // Fills a copy being adopted into targetNode. Target fields come from the node, and
            // the source fields depend on whether the copy comes from a data exchange interface or
            // from another site.
            var siteName = SiteLogic.GetSiteName(targetNode.SiteId);

            model.SourceType = SourceType.Adoptanother;

            // The target path is computed from the target node with the same formatting used for
            // source paths.
            model.SentToTargetNodeDirectory = GetPushSourceNodeDirectory(targetNode.NodeId);

            model.NodeId = targetNode.NodeId;

            model.SourceId = sourceModel.ContentId;

            model.BelongSiteId = targetNode.SiteId;

            model.SiteInterfaceTargetSiteId = targetNode.SiteId;

            model.SiteInterfaceTargetNodeId = targetNode.NodeId;

            model.SiteInterfaceTargetSiteName = siteName;

            model.SiteInterfaceTargetNodeName = targetNode.NodeName;

            if (paramModel != null)
            {
                // An explicit request model supplies status and priority; without it the status
                // argument is used, which defaults to PendingAudit.
                model.Status = paramModel.Status;

                model.TopPriorityDate = paramModel.TopPriorityDate;

                model.Priority = paramModel.Priority;
            }
            else
            {
                model.Status = status;
            }

            //待审核权限验证
            model = CheckModelAuditStatus(model, targetNode);
            // External-source fields are cleared first so that only adoption from a data source,
            // below, sets them.
            model.SiteInterfaceId = null;

            model.ExternalSiteId = null;

            model.ExternalSourceSiteId = null;

            model.ExternalSourceNodeId = null;

            model.ExternalSourceContentId = null;
            //从数据源点击采用时
            if (dataExchangeInterfaceId > 0)
            {
                // A positive interface id means adoption from a data source: the copy points to
                // the interface's target interface and keeps the original site, node and content
                // ids as external references.
                var dataExchangeInterface = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == dataExchangeInterfaceId);

                model.SourceSiteId = null;

                model.SiteInterfaceId = dataExchangeInterface.TargetDataExchangeInterfaceId;

                model.ExternalSiteId = dataExchangeInterfaceId;

                model.ExternalSourceSiteId = sourceModel.BelongSiteId;

                model.ExternalSourceNodeId = sourceModel.NodeId;

                model.ExternalSourceContentId = sourceModel.ContentId;

                // The source path gets the interface name as a prefix, matching the layout that
                // GetPushTargetInfo skips past when it reads site names.
                model.SourceNodeDirectory = dataExchangeInterface.DataExchangeInterfaceName + " >> " + sourceModel.SourceNodeDirectory;
            }
            else
            {//从集团站或分站点击采用
                // For adoption between sites, the source site falls back to the source node's site
                // when the belonging site is unset.
                model.SourceSiteId = sourceModel.BelongSiteId ?? sourceModel.Node.SiteId;

                model.SourceNodeDirectory = GetPushSourceNodeDirectory(sourceModel.NodeId.GetValueOrDefault(0));
            }

            // The hook gets the request model when there is one, otherwise the source record.
            GetModifyUseModel(model, paramModel == null ? sourceModel : paramModel);
        }

        /// <summary>
        /// 审核验证待审中采集到审核中的状态转变【截取】、【交换】
        /// </summary>
        /// <param name="model"></param>
        /// <param name="targetNode"></param>
        /// <returns></returns>
        public T CheckModelAuditStatus(T model, Node targetNode)
        {
            // Only approve-type statuses are checked; any other status passes through unchanged.
            if (model.Status == Status.ApproveWait || model.Status == Status.Approve)
            {
                var currentAdministratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;

                // A super administrator is either listed for the target node's site or flagged as
                // super admin in the current session.
                var superAdministratorIds = SiteManager.GetSiteSupperAdminIds(targetNode.SiteId);
                //当前操作人是否超级管理员
                var isSuperAdministrator = superAdministratorIds.Contains(currentAdministratorId) || SiteContext.Current.Admin.IsSuperAdmin;

                if (!isSuperAdministrator)
                {//非超级管理员不能采集和交换未审核数据
                    // Other administrators without Audit permission on the target node cannot
                    // bring in approved content, so it drops to pending audit.
                    var hasAudit = nodeInformationPermissionHelper.AuthorizeByNodeId(targetNode.NodeId, "Audit");

                    if (!hasAudit)
                    {
                        model.Status = Status.PendingAudit;
                    }
                }

                // A target node with an audit process also forces pending audit for anyone who is
                // not a super administrator, and hands the copy to AuditProcessByCrossCopy. For
                // example, Approve from such an administrator, even one holding Audit permission,
                // ends as PendingAudit.
                if (!isSuperAdministrator && targetNode.AuditProcess != null)
                {
                    model.Status = Status.PendingAudit;

                    AuditProcessByCrossCopy(model, true);//Node 带有审核流程时特殊处理
                }
            }

            // The update time is stamped only if the status is still approve-type after the checks
            // above.
            if (model.Status == Status.ApproveWait || model.Status == Status.Approve)
            {
                model.StatusUpdateTime = DateTime.Now;
            }

            return model;
        }
    }
}
