/*
 * Provides the parts of the generic content logic that count archived and recycle-bin items, map
 * the content type to an index provider name, and handle virtual content. A virtual content row
 * points to another row through ActualContentId, so most methods here query rows by that link to
 * get their node ids or content ids, load them, or batch-delete them. GetActualModel follows the
 * link from a virtual row to the row it points to. Collection tracking instead follows SourceId
 * links in two steps, from node-less rows to rows that have a node.
 */
using HtmlAgilityPack;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        public object GetContentSum(int nodeId)
        {
            var siteId = SiteContext.Current.SiteId;
            // Both counts below reuse this node id list and are also limited to the current site.
            var permissionNodeIds = contentNodeLogic.GetNodeIds(nodeId, 0);
            // Archived rows are counted whatever their Status, so a row that is both archived and
            // deleted counts in both totals.
            var archiveCount = Count(m => m.Node.SiteId == siteId && permissionNodeIds.Contains(m.NodeId.Value) &&
                                          m.Archived);
            var recycleBinCount = Count(m => m.Node.SiteId == siteId && permissionNodeIds.Contains(m.NodeId.Value) &&
                                             m.Status == Status.Deleted);


            // Returned as an anonymous object, so callers only see the archiveCount and
            // recycleBinCount names.
            return new { archiveCount = archiveCount, recycleBinCount = recycleBinCount };
        }

        #region IIndexContent

        /// <summary>
        /// Matches T by exact type, so a subclass of one of these models falls through to the null
        /// at the end.
        /// </summary>
        public string GetIndexContentProviderName()
        {
            var type = typeof(T);

            if (type == typeof(Article))
            {
                return "ArticleIndexContentProvider";
            }
            if (type == typeof(Photo))
            {
                return "PhotoIndexContentProvider";
            }
            if (type == typeof(Video))
            {
                return "VideoIndexContentProvider";
            }
            if (type == typeof(Content))
            {
                return "ContentIndexContentProvider";
            }
            if (type == typeof(PublicInformation))
            {
                return "PublicInformationIndexContentProvider";
            }
            if (type == typeof(Archive))
            {
                return "ArchiveIndexContentProvider";
            }

            // Callers get null for any other content type and must handle it.
            return null;
        }

        #endregion

        #region 虚拟节点的公共方法

        /// <summary>
        /// 获取子类的实际模型 如果是虚拟节点并且 VirtualNodeId的IdList等于null 则连带生成该模型的所有的虚拟节点Id
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public T GetActualModel(T model)
        {
            // A null or zero ActualContentId fails this test, so a row that does not point
            // elsewhere is returned unchanged.
            if (model.ActualContentId > 0)
            {
                var actualModel = GetEntity(model.ActualContentId.Value);
                // VirtualNodeIds is filled only when it is empty, and a missing actual row is
                // returned as null.
                if (actualModel != null && (actualModel.VirtualNodeIds == null || actualModel.VirtualNodeIds.Count == 0))
                {
                    actualModel.VirtualNodeIds = GetVirtualNodeId(actualModel.ContentId);
                }
                return actualModel;
            }
            return model;
        }

        /// <summary>
        /// 获取所有关于Id的虚拟节点Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<int> GetVirtualNodeId(int id)
        {
            // Rows without a node map to 0, so the list can hold zeros, for example for the
            // node-less rows used in collection tracking.
            return
                Repository.GetMany(c => c.ActualContentId == id)
                    .Select(c => c.NodeId ?? 0).ToList();
        }

        /// <summary>
        /// 获取所有关于Id的虚拟节点
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<T> GetVirtualList(int id)
        {
            return Repository.GetMany(c => c.ActualContentId == id).ToList();
        }


        /// <summary>
        /// 获取所有关于Id的虚拟节点以及虚拟节点下的实际Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<int> GetVirtualContentId(int id)
        {
            return
                Repository.GetMany(c => c.ActualContentId == id)
                    .Select(c => c.ContentId).ToList();
        }



        /// <summary>
        /// 获取所有关于Id的虚拟节点以及虚拟节点下的实际Id
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public List<int> GetVirtualContentIdByIds(ICollection<int> ids)
        {
            return
                Repository.GetMany(c => ids.Contains(c.ActualContentId.Value))
                    .Select(c => c.ContentId).ToList();
        }


        /// <summary>
        /// 获取关联同一篇实际内容的虚拟内容不包含实际内容
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<T> GetVirtualContent(int id)
        {
            // AsNoTracking means changes to the returned entities are not saved by the context;
            // rows with SourceId of 1 or more and rows without a node are left out.
            return
                Repository.DbSet.AsNoTracking().Where(c => c.ActualContentId == id && c.SourceId < 1 && c.NodeId != null).ToList();
        }


        /// <summary>
        /// 删除关于Id的数据
        /// </summary>
        /// <param name="actualContentId"></param>
        public void DeleteVirtualContentId(int actualContentId)
        {
            // Removes only rows that point to actualContentId, not the actual content row itself.
            Repository.BatchDelete(c => c.ActualContentId == actualContentId);
        }

        #endregion


        /// <summary>
        /// 获取内容收集的节点信息，即该内容被哪些站点的哪些节点收集的过
        /// </summary>
        /// <param name="contentId"></param>
        /// <returns></returns>
        public List<ContentCollectionTrackViewModel> GetContentCollectionTrack(int contentId)
        {
            var shareDataContentIds =
                GetMany(x => x.SourceId == contentId && x.NodeId == null).Select(x => x.ContentId).ToList();  //共享数据的虚拟内容Id
            // Second step: rows that have a node and whose SourceId is one of the node-less rows
            // found above.
            var contentIds = GetMany(x => shareDataContentIds.Contains(x.SourceId) && x.NodeId != null).ToList();  //获取共享数据的虚拟内容对象

            var listVm = new List<ContentCollectionTrackViewModel>();

            foreach (var contentId1 in contentIds)
            {
                var viewModel = new ContentCollectionTrackViewModel();
                // NodeId.Value cannot be null here because the query kept only rows with a node;
                // each row costs one node lookup and one site lookup.
                var node = contentNodeLogic.GetEntity(contentId1.NodeId.Value);
                viewModel.NodeName = node.NodeName;
                var site = siteLogic.GetEntity(node.SiteId);
                viewModel.SiteName = site.SiteName;
                viewModel.CollectionDateTime = contentId1.CreateTime;

                listVm.Add(viewModel);
            }
            // Sorted only by site name, so rows from the same site keep their query order.
            return listVm.OrderBy(x => x.SiteName).ToList();
        }
    }
}
