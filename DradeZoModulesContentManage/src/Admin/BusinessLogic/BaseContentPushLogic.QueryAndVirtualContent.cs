/*
 * Holds the query and virtual-content part of a generic content logic class. Paged lists combine
 * grid filters built by a Seeker with a caller expression, then convert the page to simple models.
 * Content that points elsewhere through ActualContentId is resolved to that target entity, and its
 * virtual copies are looked up by that id. Changes are pushed to synced copies in one batch
 * update, after which approved copies are queued for search reindexing. Collection records are
 * traced through an intermediate layer of node-less shared copies.
 */
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
	public partial class BaseContentPushLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
	{
		/// <summary>
		/// 获取内容分页列表
		/// </summary>
		/// <param name="gridParameters">分页信息</param>
		/// <param name="expression">表达式过滤条件</param>
		/// <param name="includes">Include查询，如：m => m.Student, m => m.Student.Info</param>
		public override IPagedList<T> GetPagedListByComplexFilter(PageSearchParameters gridParameters, Expression<Func<T, bool>> expression, params Expression<Func<T, object>>[] includes)
		{
			Expression<Func<T, bool>> expressionall = null;
			var seeker = new Seeker<T>(gridParameters, this as IFilterConstraintProvider);

			// The Seeker returns a dynamic LINQ string filter whose positional values come back in
			// myArray, and it may also set expressionall through ref.
			var complexFilterConstraint = seeker.GetComplexFilterConstraint(out object[] myArray, ref expressionall);
			if (expression != null)
			{
				// The caller's expression is AND-ed onto any expression the Seeker built, or used
				// alone when the Seeker built none.
				expressionall = expressionall == null ? expression : expressionall.And(expression);
			}

			var orderd = seeker.GetOrderConstraint();

			IQueryable<T> set = null;
			if (includes == null || includes.Length == 0)
			{
				set = Repository.DbSet.Where(complexFilterConstraint, myArray);
			}
			else
			{
				set = Repository.DbSet.Include(includes).Where(complexFilterConstraint, myArray);
			}

			if (expressionall != null)
			{
				set = set.Where(expressionall);
			}

			// Ordering and Count run on the whole filtered set before paging, so totalRecord is
			// the unpaged total.
			set = set.OrderBy(orderd);
			int totalRecord = set.Count();

			var entities = new PagedList<T>(set, gridParameters.PageIndex, gridParameters.PageSize, totalRecord, false, false);

			// Subset is filled only when some record matched.
			if (totalRecord > 0)
				entities.Subset = ConvertToSimpleModelList(entities.QueryableDateSet).ToList();

			return entities;
		}

		public IContent GetContentEntity(int contentId)
		{
			return this.GetEntity(contentId);
		}

		/// <summary>
		/// 自动同步源内容到同步内容
		/// </summary>
		public void AutoSyncContent(T model, Expression<Func<T, T>> updateExpression)
		{
			// Every synced copy of the model gets the same update expression in a single batch.
			var syncIds = GetSyncContentIds(model.ContentId);
			if (syncIds.Any())
			{
				this.BatchUpdate(m => syncIds.Contains(m.ContentId), updateExpression);
			}

			// This runs after the batch update, so it is the copies' status after the update that
			// decides whether they are Approve and get reindexed; when syncIds is empty nothing is
			// queued.
			var idsAll = this.GetMany(x => syncIds.Contains(x.ContentId) && x.Status == Status.Approve).Select(x => x.ContentId).ToList();
			if (idsAll.Any())
			{
				indexInstructionProvider.BatchAddUpdateInstruction(GetIndexContentProviderName(), idsAll);
			}
		}

		/// <summary>
		/// 获取搜索索引内容提供类型名称
		/// </summary>
		public string GetIndexContentProviderName()
		{
			// Matching is by exact type, so a subclass of one of these types falls through to
			// null.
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

			return null;
		}
		/// <summary>
		/// 获取实际内容实体
		/// </summary>
       public  T GetActualModel(T model)
        {
            // A positive ActualContentId means the model stands in for another content, so that
            // entity is loaded instead, and null is returned if it is not found.
            if (model.ActualContentId.HasValue && model.ActualContentId > 0)
            {
                var entity = this.GetEntity(model.ActualContentId.Value);
                // VirtualNodeIds is filled only when it is null or empty, so an existing list is
                // kept.
                if (entity != null && (entity.VirtualNodeIds == null || entity.VirtualNodeIds.Count == 0))
                {
                   entity.VirtualNodeIds= GetVirtualNodeId(entity.ContentId);
                }
                return entity; 
            }
            return model;
        }
		/// <summary>
		/// 获取虚拟节点Id
		/// </summary>
		public List<int> GetVirtualNodeId(int id)
        {
			// A copy with no NodeId contributes 0, so copies in nodes 5 and null give [5, 0].
			return Repository.GetMany(c => c.ActualContentId == id).Select(c => c.NodeId ?? 0).ToList();
        }

        /// <summary>
        /// 获取虚拟结果集
        /// </summary>
       public List<T> GetVirtualContent(int id)
        {
            // Narrower than GetVirtualNodeId, this keeps only copies with SourceId 0 and a node,
            // loaded untracked.
            return Repository.DbSet.AsNoTracking().Where(c => c.ActualContentId == id && c.SourceId == 0 && c.NodeId != null).ToList();
		}
		
		/// <summary>
		/// 获取被内容收藏记录
		/// </summary>
		/// <param name="contentId">内容编号</param>
		public List<ContentCollectionTrackViewModel> GetContentCollectionTrack(int contentId)
		{
			// The first step finds node-less shared copies of the content, and the second finds
			// content sourced from those copies that sits in a node; these are the collection
			// records.
			var shareDataContentIds = GetMany(x => x.SourceId == contentId && x.NodeId == null).Select(x => x.ContentId).ToList();
			var list = GetMany(x => shareDataContentIds.Contains(x.SourceId) && x.NodeId != null).ToList();
			var result = new List<ContentCollectionTrackViewModel>();
			foreach (var item in list)
			{
				var display = new ContentCollectionTrackViewModel();
				var contentNode =contentNodeLogic.GetEntity(item.NodeId.Value);
				display.NodeName = contentNode.NodeName;
				var site = SiteLogic.GetEntity(contentNode.SiteId);
				display.SiteName = site.SiteName;
				display.CollectionDateTime = item.CreateTime;
				result.Add(display);
			}
			// Records are sorted by site name, and those within one site keep the query order.
			return result.OrderBy(x => x.SiteName).ToList();
		}
	}
}
