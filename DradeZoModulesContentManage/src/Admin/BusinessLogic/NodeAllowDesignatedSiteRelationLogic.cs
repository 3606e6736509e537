/*
 * Filters incoming node-to-designated-site relations against those already stored, so that only
 * new pairs of node and designated site remain to be saved.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class NodeAllowDesignatedSiteRelationLogic : CachedBaseLogic<NodeAllowDesignatedSiteRelation, GenericCachedRepository<NodeAllowDesignatedSiteRelation, ContentManageDbContext>>
    {
        public NodeAllowDesignatedSiteRelationLogic(GenericCachedRepository<NodeAllowDesignatedSiteRelation, ContentManageDbContext> repository) : base(repository)
        {
        }

        /// <summary>
        /// 根据数据库中的节点与指定站点关联关系，过滤掉已经保存过的关系家节点
        /// </summary>
        /// <param name="nodeRelations"></param>
        /// <returns></returns>
        public List<NodeAllowDesignatedSiteRelation> GetNodeRelations(IList<NodeAllowDesignatedSiteRelation> nodeRelations)
        {
            // All stored relations are loaded; when there are none or the result is null, the
            // input is copied to a new list, or null is returned for null input.
            var oldNodeRelations = GetAll();

            if (oldNodeRelations != null && oldNodeRelations.Any())
            {
                // A pair counts as stored when both NodeId and DesignatedSiteIdValue match; with
                // stored node 5 and value A, incoming 5/A and 6/A yield only 6/A.
                nodeRelations =
                    nodeRelations.Where(
                        x =>
                            !oldNodeRelations.ToList()
                                .Exists(
                                    a =>
                                        a.DesignatedSiteIdValue == x.DesignatedSiteIdValue && a.NodeId == x.NodeId))?
                        .ToList();
                return nodeRelations.ToList();
            }
            return nodeRelations?.ToList();
        }
    }
}
