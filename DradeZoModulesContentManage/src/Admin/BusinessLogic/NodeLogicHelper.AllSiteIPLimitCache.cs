/*
 * Rebuilds the IP access restriction cache for a whole site. It loads the site's nodes and keeps
 * those with a non-empty IPLimit as node cache entries. It then queries six content kinds for
 * restricted items that sit in any of those nodes and tags each item with its kind's name. Both
 * lists go to UpdateIPLimitCacheForUpdateRouteUrl, which is shared with the other parts of this
 * partial class.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.IPLimit;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic;

/// <summary>
/// 栏目业务逻辑的帮助类。
/// </summary>
public partial class NodeLogicHelper : IInjectedService
{
	/// <summary>
	/// 更新指定站点的所有内容的访问IP限制。
	/// </summary>
	public void UpdateAllSiteIPLimitCache(int siteId)
	{
		// Non-positive site IDs are treated as no site, so the cache routine is not called.
		if (siteId <= 0)
			return;

		var allSiteNodes = nodeLogic.GetMany(x => x.SiteId == siteId).ToList();
		// A site with no nodes also returns early, so the cache routine is not called for it.
		if (allSiteNodes == null || !allSiteNodes.Any())
			return;

		// Starts empty and is filled only by the concatenation below.
		var allIPLimitContents = new List<ContentIPLimitCacheModel>();

		// 取出本站点所有栏目的ID。
		var nodeIds = allSiteNodes.Select(x => x.NodeId).ToList();

		// 取出本站点所有设有访问IP限制的栏目。
		var allIPLimitNodes = allSiteNodes.Where(x => !string.IsNullOrEmpty(x.IPLimit)).Select(x => new NodeIPLimitCacheModel
		{
			SiteId = x.SiteId,
			NodeId = x.NodeId,
			Depth = x.Depth,
			RouteUrl = x.NodeRouteUrl
		}).ToList();

		// The per-kind logic services are resolved from this scope and disposed with it when the
		// block ends.
		using (var serviceScope = serviceScopeFactory.CreateScope())
		{
			// Each of the six queries has the same shape: restricted items whose node belongs to
			// this site, mapped to a cache model whose MoldType is the enum name, e.g. "Article".
			var oldIPLimitArticles = serviceScope.ServiceProvider.GetService<ArticleLogic>()
				.GetMany(x => !string.IsNullOrEmpty(x.IPLimit) && nodeIds.Contains(x.NodeId ?? 0))
				.Select(x => new ContentIPLimitCacheModel
				{
					ContentId = x.ContentId,
					RouteUrl = x.ContentRouteUrl,
					MoldType = MoldType.Article.ToString(),
					NodeId = x.NodeId.Value,
					SiteId = x.BelongSiteId.Value
				}).ToList();

			var oldIPLimitContents = serviceScope.ServiceProvider.GetService<ContentLogic>()
				.GetMany(x => !string.IsNullOrEmpty(x.IPLimit) && nodeIds.Contains(x.NodeId ?? 0))
				.Select(x => new ContentIPLimitCacheModel
				{
					ContentId = x.ContentId,
					RouteUrl = x.ContentRouteUrl,
					MoldType = MoldType.Content.ToString(),
					NodeId = x.NodeId.Value,
					SiteId = x.BelongSiteId.Value
				}).ToList();

			var oldIPLimitPhotos = serviceScope.ServiceProvider.GetService<PhotoLogic>()
				.GetMany(x => !string.IsNullOrEmpty(x.IPLimit) && nodeIds.Contains(x.NodeId ?? 0))
				.Select(x => new ContentIPLimitCacheModel
				{
					ContentId = x.ContentId,
					RouteUrl = x.ContentRouteUrl,
					MoldType = MoldType.Photo.ToString(),
					NodeId = x.NodeId.Value,
					SiteId = x.BelongSiteId.Value
				}).ToList();

			var oldIPLimitVideos = serviceScope.ServiceProvider.GetService<VideoLogic>()
				.GetMany(x => !string.IsNullOrEmpty(x.IPLimit) && nodeIds.Contains(x.NodeId ?? 0))
				.Select(x => new ContentIPLimitCacheModel
				{
					ContentId = x.ContentId,
					RouteUrl = x.ContentRouteUrl,
					MoldType = MoldType.Video.ToString(),
					NodeId = x.NodeId.Value,
					SiteId = x.BelongSiteId.Value
				}).ToList();

			var oldIPLimitPublics = serviceScope.ServiceProvider.GetService<PublicInformationLogic>()
				.GetMany(x => !string.IsNullOrEmpty(x.IPLimit) && nodeIds.Contains(x.NodeId ?? 0))
				.Select(x => new ContentIPLimitCacheModel
				{
					ContentId = x.ContentId,
					RouteUrl = x.ContentRouteUrl,
					MoldType = MoldType.PublicInformation.ToString(),
					NodeId = x.NodeId.Value,
					SiteId = x.BelongSiteId.Value
				}).ToList();

			var oldIPLimitArchieves = serviceScope.ServiceProvider.GetService<ArchiveLogic>()
				.GetMany(x => !string.IsNullOrEmpty(x.IPLimit) && nodeIds.Contains(x.NodeId ?? 0))
				.Select(x => new ContentIPLimitCacheModel
				{
					ContentId = x.ContentId,
					RouteUrl = x.ContentRouteUrl,
					MoldType = MoldType.Archive.ToString(),
					NodeId = x.NodeId.Value,
					SiteId = x.BelongSiteId.Value
				}).ToList();

			// The merged list is grouped by kind in this order, articles first and archives last.
			allIPLimitContents = allIPLimitContents
					.Concat(oldIPLimitArticles)
					.Concat(oldIPLimitContents)
					.Concat(oldIPLimitPhotos)
					.Concat(oldIPLimitVideos)
					.Concat(oldIPLimitPublics)
					.Concat(oldIPLimitArchieves)
					.ToList();

			// Either list may be empty, for example when no node has an IPLimit but some content
			// does.
			UpdateIPLimitCacheForUpdateRouteUrl(siteId, allIPLimitNodes, allIPLimitContents);
		}
	}
}
