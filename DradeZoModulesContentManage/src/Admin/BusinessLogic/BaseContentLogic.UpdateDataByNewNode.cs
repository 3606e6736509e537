/*
 * When the content items of one node are moved to another node, this method moves them and undoes
 * their push and submit links to other content. It loads the old node's items once. For each
 * original item (one with no ActualContentId) it clears or deletes the rows that copied it and
 * resets its own source fields. It also resets the push and submit flags on the item's source and
 * sends a notice. After the loop it moves the originals in batch and deletes the mapping rows. It
 * then applies the same move or delete to the audit records chosen by T's name, and finally
 * detaches the original items' area mappings.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic
    where T : class, IContent, new()
    {
        //类别改变时修改数据
        public virtual void UpdateDataByNewNode(Node oldNode, Node newNode)
        {

            // The list is loaded once, before any change, and later steps reuse it. So the
            // grouping after the loop reflects each item's Status and ActualContentId as they were
            // when the method started.
            var contentList = GetMany(x => x.NodeId == oldNode.NodeId).ToList();
            // Only original items pass this filter. Mapping rows, whose ActualContentId is
            // non-zero, get no per-item cleanup here; they are deleted in batch after the loop.
            foreach (var item in contentList.Where(x => x.ActualContentId == null || x.ActualContentId == 0))
            {
                // The nullable flags are read here, before the item's own flags are cleared
                // further down in the same iteration. A null flag counts the same as false.
                if ((item.IsPushed != null && item.IsPushed.Value) || (item.IsSubmited != null && item.IsSubmited.Value))
                {
                    //更新引用数据
                    var dataList = GetMany(x => x.SourceId == item.ContentId && !string.IsNullOrEmpty(x.SourceNodeDirectory) && x.SourceSiteId > 0).ToList();
                    // Each row that took this item with a source node and source site keeps its
                    // content but loses every link back to the item. Its SourceType becomes
                    // HomeStation and its source and target fields are blanked, so it now stands
                    // as its own content.
                    foreach (var mapping in dataList)
                    {
                        mapping.SourceId = 0;
                        mapping.SourceSiteId = default(int?);
                        mapping.SourceType = SourceType.HomeStation;
                        mapping.SentToTargetNodeDirectory = string.Empty;
                        mapping.SourceNodeDirectory = string.Empty;
                        mapping.SiteInterfaceTargetSiteId = default(int?);
                        mapping.SiteInterfaceTargetSiteName = string.Empty;
                        mapping.SiteInterfaceTargetNodeId = default(int?);
                        mapping.SiteInterfaceTargetNodeName = string.Empty;
                        mapping.SiteInterfaceTargetContentId = default(int?);
                        Update(mapping);
                    }

                    // This query finds copies sent out through a site interface: rows with no
                    // node, site or source site, but with a target directory and a positive
                    // SiteInterfaceId. These rows are removed entirely instead of being unlinked.
                    var dataList2 = GetMany(x => x.SourceId == item.ContentId && x.NodeId == null && x.BelongSiteId == null && x.SourceSiteId == default(int?)
                    && !string.IsNullOrEmpty(x.SentToTargetNodeDirectory) && x.SiteInterfaceId > 0).ToList();

                    if (dataList2.Any())
                    {

                        foreach (var mapping in dataList2)
                        {
                            // Each remote delete runs on a background task that nothing awaits.
                            // The local BatchDelete below therefore goes ahead without waiting for
                            // the remote call, and any exception thrown inside the task is not
                            // seen by this method.
                            Task.Run(async () =>
                            {
                                await new ArticleContentManage().DeleteContent(mapping.ContentId, mapping.SiteInterfaceId);
                            });
                        }
                        // The ids are taken from the list already loaded, so the batch delete
                        // removes exactly the rows that were handed to the remote deletes.
                        var dataListIds = dataList2.Select(x => x.ContentId).ToList();
                        //删除映射数据
                        BatchDelete(dataListIds);
                    }
                }

                //源数据更改
                var sourceEntity = GetEntity(x => x.ContentId == item.SourceId);
                // If the item's SourceId is 0 or matches no row, GetEntity finds nothing and the
                // source is left as it is.
                if (sourceEntity != null)
                {
                    bool isPushedAndisSubmited = false;
                    bool isNotPushIsNotSubmited = false;
                    // This query reads stored data, and at this point the item itself may still
                    // match as a reference to its source, because its own source fields are reset
                    // later in this iteration.
                    var dataListForSourceEntity = GetMany(x => x.SourceId == sourceEntity.ContentId && !string.IsNullOrEmpty(x.SourceNodeDirectory) && x.SourceSiteId > 0).ToList();
                    // Example: with one matching reference row the flag becomes true, and with two
                    // it becomes false, since another reference still exists. A null or empty list
                    // also gives true.
                    if (dataListForSourceEntity != null && dataListForSourceEntity.Count > 1)
                    {
                        isPushedAndisSubmited = false;
                    }
                    else
                    {
                        isPushedAndisSubmited = true;
                    }
                    //数据引用关系中不能监测到，
                    var dataList3 = GetMany(x => x.SourceId == sourceEntity.ContentId && x.NodeId == null && x.BelongSiteId == null && x.SourceSiteId == default(int?)
                    && !string.IsNullOrEmpty(x.SentToTargetNodeDirectory) && x.SiteInterfaceId > 0).ToList();
                    // Any copy sent through an interface that still points at the source keeps the
                    // source marked as pushed or submitted.
                    if (dataList3.Any())
                    {
                        isNotPushIsNotSubmited = false;
                    }
                    else
                    {
                        isNotPushIsNotSubmited = true;
                    }
                    // The source's flags are cleared only when both checks allow it: at most one
                    // direct reference and no interface copies.
                    if (isPushedAndisSubmited && isNotPushIsNotSubmited)
                    {
                        sourceEntity.IsSubmited = null;
                        sourceEntity.IsPushed = null;
                        Update(sourceEntity);
                    }
                }






                //通知信息
                if (item.SourceId > 0 && (item.SourceType == SourceType.Push || item.SourceType == SourceType.Submit) && !string.IsNullOrEmpty(item.SourceNodeDirectory) && item.ExternalSiteId > 0)
                {
                    //消息提示，取消投稿，取消推送
                    var externalSiteId = item.ExternalSiteId;
                    // The site id and content id are copied into locals before the task starts.
                    // This matters because the item's ExternalSiteId is set to null a few lines
                    // below, and the task might otherwise read the cleared value.
                    var contentId = item.ContentId;
                    Task.Run(async () =>
                    {
                        // The notice text holds the old and new node names. It is sent in the
                        // background without being awaited, like the remote deletes.
                        await NoticeConfig.Notice($"类别\"{oldNode.NodeName}\"调整为\"{newNode.NodeName}\"", NoticeType.AdjustNodeNotice, externalSiteId, contentId);
                    });
                }

                //信息为原始创作信息 且被外部引用过，需将外部引用的 推送状态 和投稿状态 都取消
                if (item.IsPushed != null || item.IsSubmited != null)
                {
                    // Clearing these fields turns the item into home-station content with no push,
                    // submit or external origin. Because this runs after the notice values were
                    // captured, the notice still uses the old origin data.
                    item.IsPushed = null;
                    item.IsSubmited = null;
                    item.SourceId = 0;
                    item.SourceType = SourceType.HomeStation;
                    item.SentToTargetNodeDirectory = string.Empty;
                    item.SourceNodeDirectory = string.Empty;
                    item.SiteInterfaceTargetSiteId = default(int?);
                    item.SiteInterfaceTargetSiteName = string.Empty;
                    item.SiteInterfaceTargetNodeId = default(int?);
                    item.SiteInterfaceTargetNodeName = string.Empty;
                    item.SiteInterfaceTargetContentId = default(int?);
                    item.ExternalSiteId = default(int?);
                    item.ExternalSourceSiteId = default(int?);
                    item.ExternalSourceNodeId = default(int?);
                    item.ExternalSourceContentId = default(int?);
                    Update(item);
                }
            }

            //真实内容集合
            var actualContentList = contentList.Where(x => x.ActualContentId == null || x.ActualContentId == 0).Select(x => x.ContentId).ToList();
            //真实内容集合 已审核
            var actualContentAuditList = contentList.Where(x => (x.ActualContentId == null || x.ActualContentId == 0) && x.Status == Status.Audit).Select(x => x.ContentId).ToList();
            //真实内容集合 未审核
            var actualContentNoAuditList = contentList.Where(x => (x.ActualContentId == null || x.ActualContentId == 0) && x.Status != Status.Audit).Select(x => x.ContentId).ToList();
            //映射内容集合
            var isActualContentList = contentList.Where(x => x.ActualContentId != null && x.ActualContentId != 0).Select(x => x.ContentId).ToList();


            //更改已审核的数据审核为待审核状态
            if (actualContentAuditList.Any())
            {
                // Originals that were already audited move to the new node and site and drop back
                // to PendingAudit. The node filter limits the update to rows that are still in the
                // old node.
                BatchUpdate(pi => pi.NodeId.Value == oldNode.NodeId && actualContentAuditList.Contains(pi.ContentId),
                v => new T() { NodeId = newNode.NodeId, BelongSiteId = newNode.SiteId, Status = Status.PendingAudit });


            }

            //将未审核的数据审核转为类则正确的审核状态
            if (actualContentNoAuditList.Any())
            {
                // Unaudited originals move to the new node and site and keep their current status.
                BatchUpdate(pi => pi.NodeId.Value == oldNode.NodeId && actualContentNoAuditList.Contains(pi.ContentId),
               v => new T() { NodeId = newNode.NodeId, BelongSiteId = newNode.SiteId });

            }
            //删除映射数据
            if (isActualContentList.Any())
            {
                // Mapping rows are deleted here rather than moved. Their audit records are removed
                // in the switch below.
                BatchDelete(isActualContentList);
            }




            // The enum value comes from T's class name. Enum.Parse throws if that name is not a
            // MoldType member, and it throws at this point, after the content changes above have
            // already been made.
            var moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(T).Name);
            switch (moldType)
            {
                // Each case uses the same pattern on its own audit record table: records of
                // original items are moved to the new node, and records of deleted mapping rows
                // are removed. A MoldType not listed here skips the audit records.
                case MoldType.Article:
                    if (actualContentList.Any())
                    {
                        articleAuditRecordLogic.BatchUpdate(pi => pi.NodeId == oldNode.NodeId && actualContentList.Contains(pi.ContentId), v => new ArticleAuditRecord() { NodeId = newNode.NodeId });
                    }
                    if (isActualContentList.Any())
                    {
                        articleAuditRecordLogic.BatchDelete(x => isActualContentList.Contains(x.ContentId));
                    }
                    break;
                case MoldType.Content:
                    if (actualContentList.Any())
                    {
                        contentAuditRecordLogic.BatchUpdate(pi => pi.NodeId == oldNode.NodeId && actualContentList.Contains(pi.ContentId), v => new ContentAuditRecord() { NodeId = newNode.NodeId });
                    }
                    if (isActualContentList.Any())
                    {
                        contentAuditRecordLogic.BatchDelete(x => isActualContentList.Contains(x.ContentId));
                    }

                    break;
                case MoldType.Photo:
                    if (actualContentList.Any())
                    {
                        photoAuditRecordLogic.BatchUpdate(pi => pi.NodeId == oldNode.NodeId && actualContentList.Contains(pi.ContentId), v => new PhotoAuditRecord() { NodeId = newNode.NodeId });
                    }
                    if (isActualContentList.Any())
                    {
                        photoAuditRecordLogic.BatchDelete(x => isActualContentList.Contains(x.ContentId));
                    }

                    break;
                case MoldType.Video:
                    if (actualContentList.Any())
                    {
                        videoAuditRecordLogic.BatchUpdate(pi => pi.NodeId == oldNode.NodeId && actualContentList.Contains(pi.ContentId), v => new VideoAuditRecord() { NodeId = newNode.NodeId });
                    }
                    if (isActualContentList.Any())
                    {
                        videoAuditRecordLogic.BatchDelete(x => isActualContentList.Contains(x.ContentId));
                    }
                    break;
                case MoldType.PublicInformation:
                    if (actualContentList.Any())
                    {
                        publicInformationAuditRecordLogic.BatchUpdate(pi => pi.NodeId == oldNode.NodeId && actualContentList.Contains(pi.ContentId), v => new PublicInformationAuditRecord() { NodeId = newNode.NodeId });
                    }
                    if (isActualContentList.Any())
                    {
                        publicInformationAuditRecordLogic.BatchDelete(x => isActualContentList.Contains(x.ContentId));
                    }
                    break;
                case MoldType.Archive:
                    if (actualContentList.Any())
                    {
                        archiveAuditRecordLogic.BatchUpdate(pi => pi.NodeId == oldNode.NodeId && actualContentList.Contains(pi.ContentId), v => new ArchiveAuditRecord() { NodeId = newNode.NodeId });
                    }
                    if (isActualContentList.Any())
                    {
                        archiveAuditRecordLogic.BatchDelete(x => isActualContentList.Contains(x.ContentId));
                    }

                    break;
            }



            //区域信息，区域信息只有一个映射信息，这里只对真实内容映射到 区域信息内外信息中
            foreach (var item in actualContentList)
            {
                // Only mappings whose node is in the old node's site are detached. Setting
                // ActualContentId to null lets each such row stand alone, with no tie to the
                // original item that has moved.
                var mappingitemList = GetMany(x => x.ActualContentId.HasValue && x.ActualContentId == item && x.Node.SiteId == oldNode.SiteId).ToList();
                foreach (var mappingitem in mappingitemList)
                {
                    mappingitem.ActualContentId = default(int?);
                    Update(mappingitem);
                }
            }
        }


    }
}
