/*
 * Builds the item list for an RSS feed of one node in the current site. The node is looked up by
 * identifier, and if it has a mold, the mold's MoldType picks which content service supplies the
 * items; a node without a mold falls back to the article service. The records are copied into
 * RssViewModel objects, and an empty result is replaced by one placeholder item, so the returned
 * list is never empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// RSS服务
    /// </summary>
    public class RssService
    {
        /// <summary>
        /// One service per content kind; GetRssDataList uses nodeService and contentMoldService for
        /// the lookup, then calls only the service that matches the node's mold type.
        /// </summary>
        private readonly ContentService contentService;
        private readonly ArticleService articleService;
        private readonly VideoService videoService;
        private readonly ContentMoldService contentMoldService;
        private readonly PhotoService photoService;
        private readonly PublicInformationService publicInformationService;
        private readonly NodeService nodeService;
        private readonly ArchiveService archiveService;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="contentService"></param>
        /// <param name="articleService"></param>
        /// <param name="videoService"></param>
        /// <param name="contentMoldService"></param>
        /// <param name="photoService"></param>
        /// <param name="publicInformationService"></param>
        /// <param name="nodeService"></param>
        /// <param name="archiveService"></param>
        public RssService(ContentService contentService, ArticleService articleService, VideoService videoService, ContentMoldService contentMoldService, PhotoService photoService, PublicInformationService publicInformationService, NodeService nodeService, ArchiveService archiveService)
        {
            this.contentService = contentService;
            this.articleService = articleService;
            this.videoService = videoService;
            this.contentMoldService = contentMoldService;
            this.photoService = photoService;
            this.publicInformationService = publicInformationService;
            this.nodeService = nodeService;
            this.archiveService = archiveService;
        }

        /// <summary>
        /// nodeIdentifier selects both the node and the rows asked from the chosen service; count
        /// goes to that GetList call unchanged, and this method adds no trimming, paging or
        /// ordering of its own.
        /// </summary>
        public IEnumerable<RssViewModel> GetRssDataList(string nodeIdentifier, int count = 10)
        {
            // The node lookup is scoped by the current site's id taken from SiteContext.
            var node = nodeService.GetNodeByIdentifier(nodeIdentifier, SiteContext.Current.SiteId);
            var dataSource = new List<RssViewModel>();
            // The nullable MoldId decides the path: with a value, the mold entity is loaded to
            // read its MoldType; without one, the else branch below reads articles.
            if (node.MoldId!=null)
            {
                var mold = contentMoldService.GetEntity(node.MoldId.Value);
                // The checks are separate ifs, each comparing the same mold; a MoldType that none
                // of them matches leaves dataSource empty, which leads to the placeholder item
                // below.
                if (mold.MoldType== MoldType.Article)
                {
                    // Only the article list call also takes the site id; the other services
                    // receive just the node identifier and count. ToList runs the query once
                    // before the mapping loop.
                    var dataList = articleService.GetList(nodeIdentifier, SiteContext.Current.SiteId, count).ToList();
                    foreach (var m in dataList)
                    {
                        dataSource.Add(new RssViewModel()
                        {
                            ContentRouteUrl = m.ContentRouteUrl,
                            CopyFrom = m.CopyFrom,
                            Author = m.Author,
                            Intro = m.Intro,
                            PublishTime = m.PublishTime,
                            Subheading = m.Subheading,
                            Title = m.Title
                        });
                    }
                }
                if (mold.MoldType == MoldType.Photo)
                {
                    // Photo records map the same seven fields as articles, including CopyFrom,
                    // Author and Intro.
                    var dataList = photoService.GetList(nodeIdentifier, count).ToList();
                    foreach (var m in dataList)
                    {
                        dataSource.Add(new RssViewModel()
                        {
                            ContentRouteUrl = m.ContentRouteUrl,
                            CopyFrom = m.CopyFrom,
                            Author = m.Author,
                            Intro = m.Intro,
                            PublishTime = m.PublishTime,
                            Subheading = m.Subheading,
                            Title = m.Title
                        });
                    }
                }
                if (mold.MoldType == MoldType.Video)
                {
                    // From here on, and in the fallback branch, only route URL, publish time,
                    // subheading and title are copied; the other RssViewModel fields keep their
                    // defaults.
                    var dataList = videoService.GetList(nodeIdentifier, count).ToList();
                    foreach (var m in dataList)
                    {
                        dataSource.Add(new RssViewModel()
                        {
                            ContentRouteUrl = m.ContentRouteUrl,
                            PublishTime = m.PublishTime,
                            Subheading = m.Subheading,
                            Title = m.Title
                        });
                    }
                }
                if (mold.MoldType == MoldType.Content)
                {
                    var dataList = contentService.GetList(nodeIdentifier, count).ToList();
                    foreach (var m in dataList)
                    {
                        dataSource.Add(new RssViewModel()
                        {
                            ContentRouteUrl = m.ContentRouteUrl,
                            PublishTime = m.PublishTime,
                            Subheading = m.Subheading,
                            Title = m.Title
                        });
                    }
                }
                if (mold.MoldType == MoldType.PublicInformation)
                {
                    var dataList = publicInformationService.GetList(nodeIdentifier, count).ToList();
                    foreach (var m in dataList)
                    {
                        dataSource.Add(new RssViewModel()
                        {
                            ContentRouteUrl = m.ContentRouteUrl,
                            PublishTime = m.PublishTime,
                            Subheading = m.Subheading,
                            Title = m.Title
                        });
                    }
                }
                if (mold.MoldType == MoldType.Archive)
                {
                    var dataList = archiveService.GetList(nodeIdentifier, count).ToList();
                    foreach (var m in dataList)
                    {
                        dataSource.Add(new RssViewModel()
                        {
                            ContentRouteUrl = m.ContentRouteUrl,
                            PublishTime = m.PublishTime,
                            Subheading = m.Subheading,
                            Title = m.Title
                        });
                    }
                }
            }
            else
            {
                // With no mold, the node is read as an article list with the same call as the
                // Article branch, but only four fields are mapped, so CopyFrom, Author and Intro
                // stay unset.
                var dataList = articleService.GetList(nodeIdentifier, SiteContext.Current.SiteId,count).ToList();
                foreach (var m in dataList)
                {
                    dataSource.Add(new RssViewModel()
                    {
                        ContentRouteUrl = m.ContentRouteUrl,
                        PublishTime = m.PublishTime,
                        Subheading = m.Subheading,
                        Title = m.Title
                    });
                }
            }
            // Ensures at least one item: for example, a node whose list call returns nothing
            // yields a single entry stamped with the current time and linking to the site root
            // "/".
            if (dataSource.Count==0)
            {
                dataSource.Add(new RssViewModel()
                {
                    Title = "暂无数据",

                    PublishTime = DateTime.Now,
                    Subheading = "暂无数据",
                    ContentRouteUrl = "/"
                });
            }
            return dataSource;
        }
    }
}
