/*
 * Batch-publishes the content ids posted by an administrator. The ids are narrowed in three steps:
 * first to items the current administrator may release under the node's audit process, then to
 * items whose node is open, then to items whose status is Approve or higher. If any step leaves
 * nothing, an error message is returned at once and no data is changed. For the remaining items it
 * updates each node's publish-cycle statistics and writes a history record for each item. It then
 * clears node view caches and queues search index updates. Next it sets Approve on the items and
 * on their copies, removes timed-publish entries, deletes content caches and queues static pages
 * for each site. History is written before the status update, so each record captures the status
 * the item had before publishing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.IPLimit;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class BaseInformationCenterController<TModel, TViewModel, TLogic> : AdminController<TModel, TLogic>
        where TModel : class, IContent, new()
        where TViewModel : class, IInformationCenter, new()
        where TLogic : BaseContentLogic<TModel>
    {


        #region 批量发布
        //批量发布
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("TController", "ManageContent")]
        public ActionResult BatchApproveAndRelease(ICollection<int> ids)
        {
            // Typed as IEnumerable but backed by a List, so the permission loop can append to it
            // through a cast; it stays empty if no posted id matches a row.
            IEnumerable<int> releaseIds = new List<int>();

            //获取有权限发布的ids
            var query = Logic.GetAll().Where(x => ids.Contains(x.ContentId)).Select(x => new { x.ContentId, x.NodeId, x.AuditProcessStepStatus }).ToList();

            if (query != null && query.Any())
            {
                // GetValueOrDefault turns a missing node id into 0 for this lookup list.
                List<int> contentNodeIdLists = query.Select(x => x.NodeId.GetValueOrDefault()).ToList();
                // Loads the nodes of the selected items so the loop can find each item's audit
                // process.
                IQueryable<Node> nodeList = nodeLogic.GetMany(x => contentNodeIdLists.Contains(x.NodeId));
                IEnumerable<int> contentIds = query.Select(x => x.ContentId);

                #region 验证有权限的文章
                //有权限发布的内容编号
                foreach (int id in contentIds)
                {
                    // contentIds comes from query itself, so this finds the row for the current
                    // id.
                    var model = query.FirstOrDefault(x => x.ContentId == id);
                    Node node = nodeList.FirstOrDefault(x => x.NodeId == model.NodeId.Value);
                    // A node without an AuditProcessId gets null here, which means no staged
                    // review applies to it.
                    AuditProcess? auditProcess = node.AuditProcessId.HasValue ? auditProcessLogic.GetEntity(node.AuditProcessId.Value) : null;

                    //判断节点是否有阶段 判断当前用户是否为总管理员
                    if ((auditProcess == null && SiteContext.Current.Admin.IsSuperAdmin == false) || SiteContext.Current.Admin.IsSuperAdmin)
                    {
                        (releaseIds as List<int>)!.Add(id);
                    }
                    else
                    {
                        // Other cases fetch the role ids allowed to act on the node's audit steps.
                        // Example: an item at step status 3 qualifies when the list contains 2,
                        // and a process with AuditProcessLevel 4 qualifies when the list contains
                        // 3.
                        List<int>? actionRoleIds = auditProcessStepLogic.GetAuditProcessStepStatus(model.NodeId.Value);

                        //判断当前用户身份是否在文章阶段中执行操作对应身份中
                        if (actionRoleIds != null && !SiteContext.Current.Admin.IsSuperAdmin && (actionRoleIds.Contains(model.AuditProcessStepStatus - 1) || (auditProcess != null && actionRoleIds.Contains(auditProcess.AuditProcessLevel - 1))))
                        {
                            (releaseIds as List<int>)!.Add(id);
                        }
                    }
                }
                #endregion
            }



            // No rows have been written yet, so this rejection changes no data.
            if (!releaseIds.Any())
            {
                return ErrorMessage("您无权限执行此操作！");
            }


            //判断所属节点是否被关闭
            IQueryable<int> opennodecontentiss = Logic.GetMany(m => releaseIds.Contains(m.ContentId) && (int)m.Node!.NodeStatus == 1).Select(m => m.ContentId);
            // Only items whose node has NodeStatus value 1 pass. The query is deferred and is
            // reused as a subquery in the status filter below.
            if (!opennodecontentiss.Any())
            {
                return ErrorMessage("节点已关闭，无法执行此操作！");
            }

            //状态不符合发布条件
            List<TModel> releasableContents = Logic.GetMany(m => opennodecontentiss.Contains(m.ContentId) && m.Status >= Status.Approve).ToList();
            // Status is compared by order, so Approve and every higher value pass.
            if (!releasableContents.Any())
            {
                return ErrorMessage("只有终审通过待发布的内容才能批量发布！");
            }

            // This is evaluated lazily from the in-memory releasableContents list, so every later use
            // sees the same ids.
            IEnumerable<int> contentids = releasableContents.Select(m => m.ContentId);

            #region 更新相关节点发布周期
            // Runs once per item, so a node holding several items is updated several times, each
            // time with that item's PublishTime.
            foreach (TModel content in releasableContents)
            {
                nodeUpdateCycleStatisticsLogic.UpdateNodeStatus(content.PublishTime, content.NodeId.Value);
            }
            #endregion

            #region 批量修改内容历史
            foreach (TModel content in releasableContents)
            {
                // The history type is picked by the name of the runtime type's direct base class.
                // A base name that matches no case gets no history record.
                string name = content.GetType().BaseType?.Name!;
                switch (name)
                {
                    case "Article":
                        // Details is a JSON text with the new status (Approve) and the old status.
                        // content.Status still holds the value from before publishing because the
                        // batch update runs later.
                        var articleHistory = new ArticleHistory()
                        {
                            SourceId = content.ContentId,
                            Details = "{\"NewData\":{\"Status\":"
                            + (int)Status.Approve + "},\"OldData\":{\"Status\":"
                            + (int)content.Status + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        // Each case adds its record through the matching history logic; all six
                        // cases build the same fields.
                        ArticleHistoryLogic.Add(articleHistory);
                        break;
                    case "Photo":
                        var photoHistory = new PhotoHistory()
                        {
                            SourceId = content.ContentId,
                            Details = "{\"NewData\":{\"Status\":"
                            + (int)Status.Approve + "},\"OldData\":{\"Status\":"
                            + (int)content.Status + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        PhotoHistoryLogic.Add(photoHistory);
                        break;
                    case "Video":
                        var videoHistory = new VideoHistory()
                        {
                            SourceId = content.ContentId,
                            Details = "{\"NewData\":{\"Status\":"
                            + (int)Status.Approve + "},\"OldData\":{\"Status\":"
                            + (int)content.Status + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        VideoHistoryLogic.Add(videoHistory);
                        break;
                    case "Content":
                        var contentHistory = new ContentHistory()
                        {
                            SourceId = content.ContentId,
                            Details = "{\"NewData\":{\"Status\":"
                            + (int)Status.Approve + "},\"OldData\":{\"Status\":"
                            + (int)content.Status + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        ContentHistoryLogic.Add(contentHistory);
                        break;
                    case "PublicInformation":
                        var publicInformationHistory = new PublicInformationHistory()
                        {
                            SourceId = content.ContentId,
                            Details = "{\"NewData\":{\"Status\":"
                            + (int)Status.Approve + "},\"OldData\":{\"Status\":"
                            + (int)content.Status + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        PublicInformationHistoryLogic.Add(publicInformationHistory);
                        break;
                    case "Archive":
                        var archiveHistory = new ArchiveHistory()
                        {
                            SourceId = content.ContentId,
                            Details = "{\"NewData\":{\"Status\":"
                            + (int)Status.Approve + "},\"OldData\":{\"Status\":"
                            + (int)content.Status + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        ArchiveHistoryLogic.Add(archiveHistory);
                        break;
                }
            }
            #endregion

            //清除栏目的静态缓存
            contentManageViewCacheManager.ClearViewCachesByNodeIds(releasableContents.Select(x => x.NodeId!.Value), nodeLogic.GetAffectedNodes);

            //更新搜索
            indexInstructionProvider.BatchAddUpdateInstruction(Logic.GetIndexContentProviderName(), contentids.ToArray());

            #region 更新数据

            //更新原文和副本
            Logic.BatchUpdate(m => contentids.Contains(m.ActualContentId!.Value) && m.SourceId == 0 && m.NodeId != null, m => new TModel
            {
                Status = Status.Approve,
                TimedPublishTime = null,
                AutoSync = false
            });


            #endregion

            // Copies are found with the same filter used for the batch update just above: rows
            // whose ActualContentId is one of the published ids, with SourceId 0 and a node set.
            // Their ids are then used to clear timed-publish entries.
            IEnumerable<int> copyIds = Logic.Repository.GetMany(m => contentids.Contains(m.ActualContentId!.Value) && m.SourceId == 0 && m.NodeId != null).Select(c => c.ContentId);
            //删除该内容关联定时发布信息
            timedPublishCacheLogic.BatchDeleteCache(copyIds, typeof(TModel).Name);

            //修改发布状态
            BatchUpdate(m => contentids.Contains(m.ContentId), m => new TModel
            {
                Status = Status.Approve,
                TimedPublishTime = null,
                AutoSync = false
            });

            //删除该内容关联定时发布信息
            timedPublishCacheLogic.BatchDeleteCache(contentids, typeof(TModel).Name);

            //删除缓存
            baseContentLogicHelper.DeleteContentCache<TModel>(contentids.ToArray());

            //生成静态页
            var contentsBySite = releasableContents.GroupBy(entity => entity.BelongSiteId).Select(modelGroup => new { SiteId = modelGroup.Key, ContentIds = modelGroup.Select(m => m.ContentId).ToList() });
            // Items are grouped by BelongSiteId so each site gets a single static-page batch
            // holding only its own content ids.
            foreach (var siteContents in contentsBySite)
            {
                // Passes the administrator's name and a message template that still contains the
                // {MoldName} placeholder.
                staticHtmlContentHelper.BatchAdd<TModel>(siteContents.SiteId!.Value, SiteContext.Current.Admin.AdministratorName!, siteContents.ContentIds, "批量发布{MoldName}");
            }
            // Reached only after the caches, index, status, timed-publish and static-page steps
            // have all been issued.
            return SuccessMessage("已批量将发布状态设置成已发布！");
        }
        #endregion
    }
}
