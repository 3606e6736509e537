/*
 * Maintains a node's designated-site send permissions and the interface relations mirrored from
 * them, and queues site-wide page regeneration and full-text reindexing work.
 * UpdateNodeInterfaceRealtons compares a node's submitted relations with its stored ones. It
 * passes additions through BatchCreateNodePermissionSetRelation, which rebuilds the entities and
 * hands them to BatchCreateNodeAllowDesignatedSiteRelation to be saved, and it deletes removals in
 * chunks. Relation values are strings: the part before '|' is an id, and the text after it marks a
 * site or an interface. Node and relation caches are cleared after writes so that later reads see
 * the changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using MediatR;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeLogic : CachedTreeSubordinateLogic<Node, NodeRepository>
    {
        /// <summary>
        /// 批量设置节点报送权限后，为站点的全部节点添加生成任务
        /// </summary>
        public void AddBatchNodeAllowDesignatedSiteRelationTask(int siteId, string creator)
        {
            // Collects every node id of the site; a site with no nodes still leads to a BatchAdd
            // call with an empty list.
            var nodeIds = GetMany(x => x.SiteId == siteId).Select(x => x.NodeId).ToList();
            // The helper is resolved from a fresh scope that is disposed when the using block
            // ends, so it does not outlive this call.
            using (var scope = serviceScopeFactory.CreateScope())
            {
                scope.ServiceProvider.GetService<StaticHtmlNodeHelper>().BatchAdd(siteId, nodeIds, creator, "批量设置节点报送权限");
            }
        }

        /// <summary>
        /// 重建全文索引：为全部内容添加索引更新指令
        /// </summary>
        public void RebuildElasticSearchIndex()
        {
            var db = Repository.DbContext;
            // Each content table is queued under its provider name with all of its content ids,
            // loaded into memory by ToList; only update instructions are queued here.
            indexInstructionProvider.BatchAddUpdateInstruction("ArticleIndexContentProvider", db.Articles.Select(a => a.ContentId).ToList());
            indexInstructionProvider.BatchAddUpdateInstruction("PhotoIndexContentProvider", db.Photos.Select(a => a.ContentId).ToList());
            indexInstructionProvider.BatchAddUpdateInstruction("ContentIndexContentProvider", db.Contents.Select(a => a.ContentId).ToList());
            indexInstructionProvider.BatchAddUpdateInstruction("VideoIndexContentProvider", db.Videos.Select(a => a.ContentId).ToList());
            indexInstructionProvider.BatchAddUpdateInstruction("PublicInformationIndexContentProvider", db.PublicInformations.Select(a => a.ContentId).ToList());
            indexInstructionProvider.BatchAddUpdateInstruction("ArchiveIndexContentProvider", db.Archives.Select(a => a.ContentId).ToList());
        }

        /// <summary>
        /// 节点修改数据接口相关性
        /// </summary>
        public void UpdateNodeInterfaceRealtons(Node model, ICollection<NodeAllowDesignatedSiteRelation> newNodeRelations, Node oldNode = null)
        {
            var nodelogic = nodeAllowDesignatedSiteRelationLogic;
            var intlogic = interfaceAllowDesignatedSiteRelationLogic;
            // Relations are synced only when some were submitted and the node sends to designated
            // sites; otherwise the else branch removes all of the node's relations and their
            // interface mirrors.
            if (newNodeRelations != null && newNodeRelations.Any() && model.SendPermissionType == SendPermissionType.AllowDesignatedSiteSend)
            {
                var nodeRelations = new List<NodeAllowDesignatedSiteRelation>();
                var deleteNodeRelations = new List<NodeAllowDesignatedSiteRelation>();
                // Old and new relations are matched by their raw DesignatedSiteIdValue string, so
                // values with the same id but a different marker count as different entries.
                var oldNodeRelation = oldNode?.NodeAllowDesignatedSiteRelations?.ToList();
                if (oldNodeRelation != null && oldNodeRelation.Any())
                {
                    newNodeRelations.ToList().ForEach(x =>
                    {
                        // A submitted value that is absent from the old set is an addition. Its id
                        // is parsed from the text before '|', so '12|2' gives DesignatedSiteId 12
                        // and, because it contains '|2', SiteOrInterface 2.
                        if (!oldNodeRelation.Exists(a => a.DesignatedSiteIdValue == x.DesignatedSiteIdValue))
                        {
                            x.DesignatedSiteId = Convert.ToInt32(x.DesignatedSiteIdValue.Split('|')[0]);
                            x.SiteOrInterface = (PushedFilter)(x.DesignatedSiteIdValue.Contains("|" + 2) ? 2 : 0);
                            nodeRelations.Add(x);
                        }
                    });
                    // Old values missing from the submission become deletions. Their id and kind
                    // are recomputed because the interface cleanup below filters on
                    // SiteOrInterface and reads DesignatedSiteId as the interface id.
                    oldNodeRelation.ForEach(x =>
                    {
                        if (!newNodeRelations.ToList().Exists(a => a.DesignatedSiteIdValue == x.DesignatedSiteIdValue))
                        {
                            x.DesignatedSiteId = Convert.ToInt32(x.DesignatedSiteIdValue.Split('|')[0]);
                            x.SiteOrInterface = (PushedFilter)(x.DesignatedSiteIdValue.Contains("|" + 2) ? 2 : 0);
                            deleteNodeRelations.Add(x);
                        }
                    });
                }
                // With no stored relations nothing can be deleted, so every submitted relation is
                // treated as new. When the old and new sets are equal, nodeRelations stays empty
                // and nothing is created.
                if ((oldNodeRelation == null || !oldNodeRelation.Any()) && (deleteNodeRelations == null || !deleteNodeRelations.Any()))
                {
                    nodeRelations = newNodeRelations?.ToList();
                    nodeRelations.ForEach(x =>
                    {
                        x.DesignatedSiteId = Convert.ToInt32(x.DesignatedSiteIdValue.Split('|')[0]);
                        x.SiteOrInterface = (PushedFilter)(x.DesignatedSiteIdValue.Contains("|" + 2) ? 2 : 0);
                    });
                }
                if (nodeRelations.Any())
                {
                    var viewModel = new NodeAllowDesignatedSiteRelationViewModel()
                    {
                        NodeId = model.NodeId,
                        SendPermissionType = model.SendPermissionType,
                        NodeAllowDesignatedSiteRelations = nodeRelations
                    };
                    // Only the additions are written; unchanged relations keep their stored rows.
                    BatchCreateNodePermissionSetRelation(viewModel);
                }
                // Additions whose value carries the interface marker each get a mirror row on the
                // interface side, keyed by this node.
                List<NodeAllowDesignatedSiteRelation> nodeInterfaceRelations = nodeRelations?.Where(x => x.DesignatedSiteIdValue.Contains("|" + Convert.ToInt32(PushedFilter.SiteInterface)))?.ToList();
                if (nodeInterfaceRelations != null && nodeInterfaceRelations.Any())
                {
                    var interfaceRelations = new List<InterfaceAllowDesignatedSiteRelation>();
                    nodeInterfaceRelations.ToList().ForEach(x =>
                    {
                        // The mirror stores the interface id from the value prefix and the node id
                        // as DesignatedSiteId. Its value is built as interfaceId_siteId_nodeId
                        // from the current site context, so prefix 7 on node 40 in site 3 gives
                        // '7_3_40'.
                        interfaceRelations.Add(new InterfaceAllowDesignatedSiteRelation()
                        {
                            DataExchangeInterfaceId = Convert.ToInt32(x.DesignatedSiteIdValue.Split('|')[0]),
                            DesignatedSiteId = model.NodeId,
                            DesignatedSiteName = GetParentNodeName(model),
                            IsSiteOrNode = false,
                            DesignatedSiteIdValue = x.DesignatedSiteIdValue.Split('|')[0] + "_" + SiteContext.Current.SiteId + "_" + model.NodeId,
                        });
                    });
                    intlogic.BatchCreate(interfaceRelations);
                }

                if (deleteNodeRelations != null && deleteNodeRelations.Any())
                {
                    var deleteIds = deleteNodeRelations.Select(x => x.NodeAllowDesignatedSiteRelationId).ToList();
                    // Ids are deleted in chunks of 2000. For example, 4500 ids give Ceiling(2.25)
                    // = 3 passes, of 2000, 2000 and 500 ids.
                    if (deleteIds.Count > 2000)
                    {
                        var newSaveData = new List<int>();

                        for (var i = 0; i < System.Math.Ceiling(deleteIds.Count / 2000.0); i++)
                        {
                            newSaveData = deleteIds.Skip(i * 2000).Take(2000).ToList();
                            nodelogic.BatchDelete(newSaveData);
                        }
                    }
                    else
                    {
                        nodelogic.BatchDelete(deleteIds);
                    }

                    // Mirrors are looked up by the removed links' interface ids, the section id and
                    // IsSiteOrNode false.
                    var interfaceDeleteIds = deleteNodeRelations.Where(x => x.SiteOrInterface == PushedFilter.SiteInterface).Select(x => x.DesignatedSiteId).ToList();
                    var ids = intlogic.GetMany(x => interfaceDeleteIds.Contains(x.DataExchangeInterfaceId) && x.DesignatedSiteId == model.NodeId && !x.IsSiteOrNode).Select(x => x.Id).ToList();

                    // The mirror ids go through the same 2000-id chunking as the relation ids
                    // above.
                    if (ids.Count > 2000)
                    {
                        var newSaveData = new List<int>();

                        for (var i = 0; i < System.Math.Ceiling(ids.Count / 2000.0); i++)
                        {
                            newSaveData = ids.Skip(i * 2000).Take(2000).ToList();
                            intlogic.BatchDelete(newSaveData);
                        }
                    }
                    else
                    {
                        intlogic.BatchDelete(ids);
                    }
                }

                // Both caches are cleared only after all inserts and deletes, so reads that follow
                // see the final state.
                nodelogic.ClearCache();
                intlogic.ClearCache();
            }
            else
            {
                // Deletes every relation of the node, then the interface rows tied to it whose
                // value carries the interface marker or that are node-level (IsSiteOrNode false).
                nodelogic.BatchDelete(c => c.NodeId == model.NodeId);
                nodelogic.ClearCache();
                intlogic.BatchDelete(c => c.DesignatedSiteId == model.NodeId && (c.DesignatedSiteIdValue.Contains("|" + (int)PushedFilter.SiteInterface) || c.IsSiteOrNode == false));
                intlogic.ClearCache();
            }
        }

        /// <summary>
        /// 节点批量生成发布许可配置
        /// </summary>
        public void BatchCreateNodeAllowDesignatedSiteRelation(List<NodeAllowDesignatedSiteRelation> nodeRelations)
        {
            // The list is replaced by whatever GetNodeRelations returns; a null or empty result
            // skips all writes.
            nodeRelations = nodeAllowDesignatedSiteRelationLogic.GetNodeRelations(nodeRelations);

            if (nodeRelations != null && nodeRelations.Any())
            {
                // Pairs each relation's node id with its attached node, loading an untracked copy
                // when none is attached; a relation with neither a node nor a NodeId throws on
                // .Value.
                var updateNode = nodeRelations.Select(x => new { NodeId = x.NodeId, Node = x.Node ?? GetEntityAsNoTracking(x.NodeId.Value) }).Distinct()?.ToList();
                updateNode.ForEach(a =>
                {
                    // The same fallback is applied again in case the pair's node is still null.
                    var node = a.Node ?? GetEntityAsNoTracking(a.NodeId.Value);
                    if (node != null)
                    {
                        // Only NotAllowSend is switched to designated-site sending; any other setting is
                        // kept as it is.
                        node.SendPermissionType = node.SendPermissionType == SendPermissionType.NotAllowSend ? SendPermissionType.AllowDesignatedSiteSend : node.SendPermissionType;
                        Modify(node);
                    }
                });
                // Nodes are modified and the node cache cleared before the relations are added and
                // saved; the relation cache is cleared last.
                ClearCache();
                nodeAllowDesignatedSiteRelationLogic.Repository.AddRange(nodeRelations);
                nodeAllowDesignatedSiteRelationLogic.Repository.Save();
                nodeAllowDesignatedSiteRelationLogic.ClearCache();
            }
        }

        /// <summary>
        /// 权限设置另一种方式
        /// </summary>
        public void BatchCreateNodePermissionSetRelation(NodeAllowDesignatedSiteRelationViewModel relation)
        {
            int nodeId = relation.NodeId;
            var nodeRelations = new List<NodeAllowDesignatedSiteRelation>();
            foreach (var modelItem in relation.NodeAllowDesignatedSiteRelations)
            {
                // Fresh entities are built, so only the view model's node id and each item's raw
                // value are carried over.
                var nodeRelation = new NodeAllowDesignatedSiteRelation
                {
                    NodeId = nodeId,
                    DesignatedSiteIdValue = modelItem.DesignatedSiteIdValue,
                };
                // The site marker is checked first, so a value matching both markers is classed as
                // a site; a value matching neither keeps the default SiteOrInterface.
                if (modelItem.DesignatedSiteIdValue.Contains("|" + Convert.ToInt32(PushedFilter.Site)))
                {
                    nodeRelation.SiteOrInterface = PushedFilter.Site;
                }
                else if (modelItem.DesignatedSiteIdValue.Contains("|" + Convert.ToInt32(PushedFilter.SiteInterface)))
                {
                    nodeRelation.SiteOrInterface = PushedFilter.SiteInterface;
                }
                // A value without '|', or with a non-numeric prefix, leaves DesignatedSiteId at
                // its default, because parse errors are swallowed.
                if (modelItem.DesignatedSiteIdValue.Contains('|'))
                {
                    try
                    {
                        nodeRelation.DesignatedSiteId = Convert.ToInt32(modelItem.DesignatedSiteIdValue.Split('|')[0]);
                    }
                    catch { }
                }
                nodeRelations.Add(nodeRelation);
            }
            // Saving the relations and switching the node's permission type happen in
            // BatchCreateNodeAllowDesignatedSiteRelation.
            BatchCreateNodeAllowDesignatedSiteRelation(nodeRelations);
            ClearCache();
        }
    }
}
