/*
 * Keeps the pending-audit flags of content nodes in step with saved content, and supplies audit
 * helpers: checking whether the signed-in administrator entered a piece of content, filling a
 * reminder template with node names and a title, and stamping content with its depth-0 and depth-1
 * ancestor node ids. The three node methods share one pattern. Each takes the ids from
 * GetNodeLevelDirectory for a node, sorted high to low, and skips ids whose GetChildNodeList is
 * empty. It then asks Exists whether content in that node has Status 0 and calls
 * BatchUpdateNodeExistsPendingAuditByTrue or ByFalse. SetNodeExistsPendingAudit runs when content
 * is saved, DeleteNodeUpdateAnyPendingAudit after a node is removed, and
 * CollectionUpdateAnyPendingAudit after collection.
 */
using Microsoft.EntityFrameworkCore;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using DradeZo.Foundation.Data;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()

    {
        /// <summary>
        /// Returns true when Inputter equals the current administrator's name, or is the nickname
        /// of an administrator with that name; an empty or null Inputter returns false before
        /// SiteContext is read.
        /// </summary>
        public bool IsCurrentAdminCreated(T model)
        {
            if (string.IsNullOrEmpty(model.Inputter))
            {
                return false;
            }

            // The direct name comparison comes first, so the administrator lookup runs only when
            // it fails.
            var isAdminCreated = model.Inputter == SiteContext.Current.Admin.AdministratorInfo.AdministratorName;
            if (!isAdminCreated)
            {
                // When no administrator has this nickname, the lookup result is null and the
                // null-conditional comparison yields false for any non-null current name.
                var nickName =
                    administratorLogic
                        .GetEntity(
                            x => x.NickName == model.Inputter);
                isAdminCreated = nickName?.AdministratorName == SiteContext.Current.Admin.AdministratorInfo.AdministratorName;
            }

            return isAdminCreated;
        }

        /// <summary>
        /// 替换待审核提醒内容
        /// </summary>
        /// <param name="template">模板</param>
        /// <param name="nodeNames">节点名集合</param>
        /// <param name="title">待审核标题</param>
        /// <returns></returns>
        public string ReplacePendingAuditNoticeRemindContent(string template, List<string> nodeNames, string title)

        {
            // A null nodeNames list would throw on Any; an empty template or empty list returns
            // the template unchanged.
            if (!string.IsNullOrEmpty(template) && nodeNames.Any())
            {
                var showCount = 10;
                // Only the first {Titles(n)} match is read; with no match Groups[1].Value is
                // empty, so showCount becomes 0 and the initial 10 never survives.
                var regTitles = new Regex(@"{Titles\((\d*)\)}");
                var count = regTitles.Match(template).Groups[1].Value;
                if (!string.IsNullOrEmpty(count))
                {
                    showCount = Convert.ToInt32(count);
                }
                else
                {
                    showCount = 0;
                }
                // {Count} always receives the total number of names, not the number shown.
                template = template.Replace("{Count}", nodeNames.Count.ToString());
                // Example: names A, B, C with {Titles(2)} join to "A，B，", the Substring below
                // drops the trailing comma to "A，B", and since 3 > 2 endStr is "...", giving the
                // node phrase "A，B...".
                var nodeName = string.Join("，", nodeNames.Take(showCount).ToArray()) + "，";
                var endStr = string.Empty;
                if (nodeNames.Count > showCount)
                {
                    endStr = "...";
                }
                // A missing placeholder or {Titles(0)} takes the else branch, which shows only the
                // first node name and fills {Title} instead.
                if (showCount > 0)
                {
                    template = template.Replace("{Titles(" + showCount + ")}", "节点 “" + nodeName.Substring(0, nodeName.Length - 1) + endStr + " ”下“" + title + "”");

                }
                else
                {
                    nodeName = nodeNames[0];
                    template = template.Replace("{Title}", "节点 “" + nodeName + " ”下“" + title + "”");
                }
                return template;

            }
            return template;

        }
        /// <summary>
        /// 给模型设置总节点id及部门节点id
        /// </summary>
        /// <param name="model"></param>
        /// <param name="node"></param>
        public void SetRootNodeIdAndMasterNodeId(T model, Node node)
        {
            /*总节点*/
            var rootNode = contentNodeLogic.GetEntity(x => x.Left <= node.Left && x.Right >= node.Right && x.Depth == 0 && x.SiteId == node.SiteId);
            /*部门节点*/
            var masterNode = contentNodeLogic.GetEntity(x => x.Left <= node.Left && x.Right >= node.Right && x.Depth == 1 && x.SiteId == node.SiteId);
            /*设置总节点*/
            if (node.Depth == 0)
            {
                // Both ancestor lookups use nested-set bounds: an ancestor-or-self has Left ≤
                // node.Left and Right ≥ node.Right, filtered to depth 0 or 1 in the same site. A
                // depth-0 node is its own root and has no department node.
                model.RootNodeID = node.NodeId;
                model.MasterNodeID = null;
            }
            else if (node.Depth == 1)
            {
                // A depth-1 node is its own department node; the root is null if the lookup found
                // none.
                model.RootNodeID = rootNode?.NodeId;
                model.MasterNodeID = node.NodeId;
            }
            else if (node.Depth >= 2)
            {
                // Deeper nodes take both ids from the lookups; a negative depth matches no branch
                // and leaves the model unchanged.
                model.RootNodeID = rootNode?.NodeId;
                model.MasterNodeID = masterNode?.NodeId;
            }
        }

        /// <summary>
        /// 根据节点选择是否有待审核
        /// </summary>
        /// <param name="model">保存的内容</param>
        /// <param name="node">新节点</param>
        /// <param name="oldModel"></param>
        public void SetNodeExistsPendingAudit(T model, Node node, T oldModel = null)
        {
            /*查询节点及父节点id*/
            var ids = contentNodeLogic.GetNodeLevelDirectory(node).Select(x => x.NodeId).OrderByDescending(m => m).ToList();
            // If the directory omits the node itself, its id is appended after the sorted
            // ancestors so it is still processed.
            if (!ids.Contains(node.NodeId))
            {
                ids.Add(node.NodeId);
            }

            // oldModel only separates add from edit and none of its fields are read; new content
            // that is not pending changes no flags.
            if (oldModel == null)
            {
                if (model.Status == Status.PendingAudit)
                {/*添加*/
                    foreach (int id in ids)
                    {
                        var nodes = contentNodeLogic.GetChildNodeList(id);
                        // Nodes without child nodes are skipped, so leaf nodes never have their
                        // flag changed here.
                        if (nodes.Any())
                        {
                            // The content being saved is excluded, so this counts only other items
                            // with Status 0 in the node.
                            bool nodeExistsPendingAudit = Exists(x => x.NodeId == id && x.Status == 0 && x.ContentId != model.ContentId);
                            if (!nodeExistsPendingAudit)
                            {
                                // BelongSiteId.Value throws InvalidOperationException when
                                // BelongSiteId is null.
                                contentNodeLogic.BatchUpdateNodeExistsPendingAuditByTrue(id, model.BelongSiteId.Value);
                            }
                            else
                            {
                                // When other pending content exists, the node's current flag is
                                // read first and ByTrue is called only if it reports false.
                                bool isExistsPendingAudit =
                                    contentNodeLogic.GetExistsPendingAudit(id, model.BelongSiteId.Value);

                                if (!isExistsPendingAudit)
                                {
                                    contentNodeLogic.BatchUpdateNodeExistsPendingAuditByTrue(id, model.BelongSiteId.Value);
                                }
                            }
                        }


                    }

                }


            }
            else
            {
                // An edit that leaves the content pending runs the same steps as an add.
                if (model.Status == Status.PendingAudit)
                {
                    foreach (var id in ids)
                    {
                        var nodes = contentNodeLogic.GetChildNodeList(id);
                        if (nodes.Any())
                        {
                            bool nodeExistsPendingAudit = Exists(x => x.NodeId == id && x.Status == 0 && x.ContentId != model.ContentId);
                            if (!nodeExistsPendingAudit)
                            {
                                contentNodeLogic.BatchUpdateNodeExistsPendingAuditByTrue(id, model.BelongSiteId.Value);
                            }
                            else
                            {
                                bool isExistsPendingAudit =
                                    contentNodeLogic.GetExistsPendingAudit(id, model.BelongSiteId.Value);

                                if (!isExistsPendingAudit)
                                {
                                    contentNodeLogic.BatchUpdateNodeExistsPendingAuditByTrue(id, model.BelongSiteId.Value);
                                }
                            }
                        }


                    }
                }
                else if (model.Status != Status.PendingAudit)
                {
                    // An edit that moves the content out of pending clears a node's flag only when
                    // no other content there has Status 0; ByFalse takes no site id.
                    foreach (var id in ids)
                    {
                        var nodes = contentNodeLogic.GetChildNodeList(id);
                        if (nodes.Any())
                        {
                            bool nodeExistsPendingAudit = Exists(x => x.NodeId == id && x.Status == 0 && x.ContentId != model.ContentId);
                            if (!nodeExistsPendingAudit)
                            {
                                contentNodeLogic.BatchUpdateNodeExistsPendingAuditByFalse(id);
                            }
                        }


                    }
                }
            }

        }

        /// <summary>
        /// 移除节点后更新是否存在待审核
        /// </summary>
        /// <param name="nodeId"></param>
        public void DeleteNodeUpdateAnyPendingAudit(int nodeId)
        {
            // The node is read before the ids are built because GetNodeLevelDirectory takes the
            // entity, not the id.
            var node = contentNodeLogic.GetEntity(nodeId);//获取节点
                                                          /*查询节点及父节点id*/
            var ids = contentNodeLogic.GetNodeLevelDirectory(node).Select(x => x.NodeId).OrderByDescending(m => m).ToList();
            if (!ids.Contains(nodeId))
            {
                ids.Add(nodeId);
            }
            foreach (int id in ids)

            {
                var nodes = contentNodeLogic.GetChildNodeList(id);
                if (nodes.Any())
                {
                    // Unlike the save path, no content is excluded here; any Status 0 row keeps
                    // the flag, and this loop only ever clears.
                    bool nodeExistsPendingAudit = Exists(x => x.NodeId == id && x.Status == 0);
                    if (!nodeExistsPendingAudit)
                    {
                        contentNodeLogic.BatchUpdateNodeExistsPendingAuditByFalse(id);
                    }

                }

            }

        }

        /// <summary>
        /// 收藏后需要批量修改节点存在待审核
        /// </summary>
        /// <param name="nodeId"></param>
        public void CollectionUpdateAnyPendingAudit(int nodeId)
        {
            var node = contentNodeLogic.GetEntity(nodeId);//获取节点
            /*查询节点及父节点id*/
            var ids = contentNodeLogic.GetNodeLevelDirectory(node).Select(x => x.NodeId).OrderByDescending(m => m).ToList();
            // The node's own id is not appended here, so it is processed only if
            // GetNodeLevelDirectory returns it; this loop only ever sets flags to true.
            foreach (int id in ids)
            {
                var nodes = contentNodeLogic.GetChildNodeList(id);
                if (nodes.Any())
                {
                    bool nodeExistsPendingAudit = Exists(x => x.NodeId == id && x.Status == 0);
                    if (nodeExistsPendingAudit)
                    {
                        // The site id comes from the node, not from any content record.
                        contentNodeLogic.BatchUpdateNodeExistsPendingAuditByTrue(id, node.SiteId);
                    }

                }

            }




        }
    }
}
