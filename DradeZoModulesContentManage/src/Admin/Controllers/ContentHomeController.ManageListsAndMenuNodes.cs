/*
 * Works out which content model type a request belongs to, then redirects to the matching admin
 * action on the controller named after that type. It can also count a model's content for the
 * current site, or return column nodes as JSON for a tree. The type is taken from an explicit
 * parameter, a model record or a column's model, or found by probing the six content types in a
 * fixed order. All of this goes through the controller's shared model logic, column node logic and
 * per-type content logic objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using DradeZo.Foundation;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Mvc;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Security;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class ContentHomeController : AdminBaseController
    {
//内容模型业务逻辑类对象
//栏目节点业务逻辑类对象
//文章业务逻辑类
//图片
//视频
//内容
//公共信息
//档案


        /// <summary>
        /// (序列化器)获取管理列表
        /// </summary>
        /// <param name="moldType"></param>
        /// <param name="moldId"></param>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        [ExistsNode]
        [HttpGet]
        public ActionResult ManageContentList(int? moldType, int? moldId, int? nodeId, int? status)
        {
            // mt stays empty when neither moldType nor moldId is supplied, and is passed on
            // unchanged as the controller name.
            var mt = string.Empty;
            if (moldType.HasValue)
            {
                // moldType takes priority over moldId when both are given, and the enum member
                // name becomes the target controller, so MoldType.Photo gives "Photo".
                mt = ((MoldType)moldType.Value).ToString();
            }
            else if (moldId.HasValue)
            {
                // The model record is loaded only to read its MoldType; the moldId itself is
                // forwarded as well.
                mt = contentMoldLogic.GetEntity(moldId.Value).MoldType.ToString();
            }

            var reqQuery = Request.Query;
            var siteId = SiteContext.Current.SiteId;
            // pageSourceType is read as a raw query string and forwarded in both redirects below.
            var pageSourceType = Request.Get("pageSourceType");

            // filterparams 是用于首页快速查询的过滤参数
            if (reqQuery.Keys.Contains("filterparams"))
                return RedirectToAdminAction("ManageMoldContent", mt, new
                {
                    moldType,
                    moldId,
                    siteId,
                    filterparams = reqQuery["filterparams"],
                    status,
                    pageSourceType
                });

            // Normal case: the list is opened for the given column, with status and site passed
            // through.
            return RedirectToAdminAction("ManageMoldContent", mt, new
            {
                moldType,
                moldId,
                siteId,
                nodeId,
                status,
                pageSourceType
            });

        }

        /// <summary>
        /// (序列化器)获取管理列表
        /// </summary>
        /// <param name="moldType"></param>
        /// <param name="moldId"></param>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        [ExistsNode]
        [HttpGet]
        public ActionResult RelatedManageContentList(int moldId, int? nodeId, int? status)
        {
            // Unlike ManageContentList, moldId is required here and is the only source of the
            // target controller name.
            var cm = contentMoldLogic.GetEntity(moldId);
            var siteId = SiteContext.Current.SiteId;

            string pageSourceType = Request.Get("pageSourceType");
            // The two noDisplay values are forwarded as unparsed strings, so the target action
            // sees the same text the caller sent.
            string noDisplayContentId = Request.Get("noDisplayContentId");
            string noDisplayBaseMoldId = Request.Get("noDisplayBaseMoldId");

            return RedirectToAdminAction("RelatedManageMoldContent", cm.MoldType.ToString(), new
            {
                moldId,
                siteId,
                nodeId,
                status,
                pageSourceType,
                noDisplayContentId,
                noDisplayBaseMoldId
            });
        }


        /// <summary>
        /// 显示待审核列表
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        [AdminAuthorize("ContentManage", "BaseContent", "Manage", "status")]
        [HttpGet]
        public ActionResult ManageStatusList(Status status, int? nodeId, PageSourceType? pageSourceType, ManageListType? manageListType)
        {
            // Article is the fallback controller when neither the column nor any content lookup
            // picks another type.
            var moldType = MoldType.Article.ToString();

            // One predicate per entity type is needed because each content logic object queries
            // its own type. Every predicate starts from the same status filter and gains the same
            // extra conditions.
            Expression<Func<Article, bool>> articleExp = m => m.Status == status;
            Expression<Func<Photo, bool>> photoExp = m => m.Status == status;
            Expression<Func<Video, bool>> videoExp = m => m.Status == status;
            Expression<Func<Content, bool>> contentExp = m => m.Status == status;
            Expression<Func<PublicInformation, bool>> publicInfoExp = m => m.Status == status;
            Expression<Func<Archive, bool>> archiveExp = m => m.Status == status;

            // With a positive nodeId the search is limited to the ids from GetChildNodeList for
            // that node. Otherwise it is limited to the current site through BelongSiteId.
            if (nodeId.HasValue && nodeId.Value > 0)
            {
                // nodeList is a deferred sequence captured by all six predicates, and each NodeId
                // is read through .Value inside the predicate.
                var nodeList = nodeLogic.GetChildNodeList(nodeId.Value).Select(m => m.NodeId);

                articleExp = articleExp.And(m => nodeList.Contains(m.NodeId.Value));
                photoExp = photoExp.And(m => nodeList.Contains(m.NodeId.Value));
                videoExp = videoExp.And(m => nodeList.Contains(m.NodeId.Value));
                contentExp = contentExp.And(m => nodeList.Contains(m.NodeId.Value));
                publicInfoExp = publicInfoExp.And(m => nodeList.Contains(m.NodeId.Value));
                archiveExp = archiveExp.And(m => nodeList.Contains(m.NodeId.Value));

                var ids = nodeList.ToList();
                if (ids != null && ids.Any())
                {
                    // When exactly one id comes back, the column's own model type becomes the
                    // default. The Exists chain below still overrides it whenever any type has
                    // matching records.
                    if (ids.Count == 1)
                    {
                        var nodeModel = nodeLogic.GetEntity(nodeId.Value);
                        var cmType = contentMoldLogic.GetEntity(nodeModel.MoldId.Value);
                        moldType = cmType.MoldType.ToString();
                    }
                }
            }
            else
            {

                int siteId = SiteContext.Current.SiteId;

                articleExp = articleExp.And(m => m.BelongSiteId == siteId);
                photoExp = photoExp.And(m => m.BelongSiteId == siteId);
                videoExp = videoExp.And(m => m.BelongSiteId == siteId);
                contentExp = contentExp.And(m => m.BelongSiteId == siteId);
                publicInfoExp = publicInfoExp.And(m => m.BelongSiteId == siteId);
                archiveExp = archiveExp.And(m => m.BelongSiteId == siteId);
            }

            // The workbench view narrows every type to unarchived items entered by the current
            // administrator's name.
            if (pageSourceType == PageSourceType.MyWorkbench)
            {
                articleExp = articleExp.And(x => x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived == false);
                photoExp = photoExp.And(x => x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived == false);
                videoExp = videoExp.And(x => x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived == false);
                contentExp = contentExp.And(x => x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived == false);
                publicInfoExp = publicInfoExp.And(x => x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived == false);
                archiveExp = archiveExp.And(x => x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived == false);
            }

            // The first type with any matching record wins, in the order Article, Photo, Video,
            // Content, PublicInformation, Archive. For example, if no article matches but both
            // photos and videos do, the target is Photo.
            if (baseContentLogicArticle.Exists(articleExp))
            {
                moldType = MoldType.Article.ToString();
            }
            else if (baseContentLogicPhoto.Exists(photoExp))
            {
                moldType = MoldType.Photo.ToString();
            }
            else if (baseContentLogicVideo.Exists(videoExp))
            {
                moldType = MoldType.Video.ToString();
            }
            else if (baseContentLogicContent.Exists(contentExp))
            {
                moldType = MoldType.Content.ToString();
            }
            else if (baseContentLogicPublicInformation.Exists(publicInfoExp))
            {
                moldType = MoldType.PublicInformation.ToString();
            }
            else if (baseContentLogicArchive.Exists(archiveExp))
            {
                moldType = MoldType.Archive.ToString();
            }
            // The model record is found by comparing enum names as strings, and its MoldId is what
            // the target list receives.
            var cm = contentMoldLogic.GetEntity(m => m.MoldType.ToString() == moldType);
            var from = Request.Get("from");

            // pageIndex is copied from the query so paging survives the redirect.
            return RedirectToAdminAction("ManageStatusList", moldType, new
            {
                moldId = cm.MoldId,
                nodeId,
                status,
                pageIndex = Request.Get("pageIndex"),
                pageSourceType,
                manageListType
            });
        }


        /// <summary>
        /// 管理内容稿件审核记录，公共信息和档案不显示该功能
        /// </summary>
        /// <param name="superordinateId"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        [ExistsNode]
        [HttpGet]
        public ActionResult ManageContentAuditRecordList(int superordinateId, int? status)
        {
            // superordinateId is treated as a column node id. A missing node, or one without a
            // model, leaves the Article default in place.
            var node = nodeLogic.GetEntity(x => x.NodeId == superordinateId);

            MoldType moldType = MoldType.Article;

            if (node != null && node.MoldId.HasValue)
            {
                moldType = contentMoldLogic.GetEntity(x => x.MoldId == node.MoldId.Value).MoldType;
            }

            var pagesourcetype = Request.Get("pagesourcetype");
            var filterParams = Request.Get("filterparams");


            // The controller name is the type name with "AuditRecord" appended, e.g.
            // "VideoAuditRecord".
            return RedirectToAdminAction("ManageContent", moldType.ToString() + "AuditRecord", new
            {
                superordinateId,
                status,
                filterparams = filterParams,
                pagesourcetype = pagesourcetype
            });
        }


        /// <summary>
        /// 我的工作台 - 多模型管理：统一稿件修改，
        /// </summary>
        /// <param name="pagesourcetype">来自前台</param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult ManageMyWork(string pagesourcetype)
        {
            // Only the administrator name is used. Unlike ManageStatusList, no site or column
            // filter is applied here.
            var currentAdmin = SiteContext.Current.Admin.AdministratorInfo.AdministratorName;
            var moldType = MoldType.Article.ToString();


            // Each type matches items entered by this administrator whose status is Approve, Audit
            // or PendingAudit.
            Expression<Func<Article, bool>> articleExp = m => m.Inputter == currentAdmin && (m.Status == Status.Approve || m.Status == Status.Audit || m.Status == Status.PendingAudit);
            Expression<Func<Photo, bool>> photoExp = m => m.Inputter == currentAdmin && (m.Status == Status.Approve || m.Status == Status.Audit || m.Status == Status.PendingAudit);
            Expression<Func<Video, bool>> videoExp = m => m.Inputter == currentAdmin && (m.Status == Status.Approve || m.Status == Status.Audit || m.Status == Status.PendingAudit);
            Expression<Func<Content, bool>> contentExp = m => m.Inputter == currentAdmin && (m.Status == Status.Approve || m.Status == Status.Audit || m.Status == Status.PendingAudit);
            Expression<Func<PublicInformation, bool>> publicInfoExp = m => m.Inputter == currentAdmin && (m.Status == Status.Approve || m.Status == Status.Audit || m.Status == Status.PendingAudit);
            Expression<Func<Archive, bool>> archiveExp = m => m.Inputter == currentAdmin && (m.Status == Status.Approve || m.Status == Status.Audit || m.Status == Status.PendingAudit);

            // Same first-match order as ManageStatusList. If no type has matching items, Article
            // remains the target.
            if (baseContentLogicArticle.Exists(articleExp))
            {
                moldType = MoldType.Article.ToString();

            }
            else if (baseContentLogicPhoto.Exists(photoExp))
            {
                moldType = MoldType.Photo.ToString();

            }
            else if (baseContentLogicVideo.Exists(videoExp))
            {
                moldType = MoldType.Video.ToString();

            }
            else if (baseContentLogicContent.Exists(contentExp))
            {
                moldType = MoldType.Content.ToString();

            }
            else if (baseContentLogicPublicInformation.Exists(publicInfoExp))
            {
                moldType = MoldType.PublicInformation.ToString();

            }
            else if (baseContentLogicArchive.Exists(archiveExp))
            {
                moldType = MoldType.Archive.ToString();

            }
            // The resolved model's id is passed on so the target controller knows which model to
            // list.
            var cm = contentMoldLogic.GetEntity(m => m.MoldType.ToString() == moldType);
            return RedirectToAdminAction("ManageMyWork", moldType, new { moldId = cm.MoldId, pagesourcetype });
        }

        /// <summary>
        /// 按照模型统计内容数量
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public int GetSiteContentCount(int moldId)
        {
            int SiteID = SiteContext.Current.SiteId;
            int totalCount;

            var cm = contentMoldLogic.GetEntity(moldId);
            // Counts only items whose column belongs both to this model and to the current site.
            // The default branch covers Article and any type not listed.
            switch (cm.MoldType)
            {
                case MoldType.Content:
                    totalCount = baseContentLogicContent.Count(a => a.Node.MoldId == moldId && a.Node.SiteId == SiteID); break;
                case MoldType.Photo:
                    totalCount = baseContentLogicPhoto.Count(a => a.Node.MoldId == moldId && a.Node.SiteId == SiteID); break;
                case MoldType.Video:
                    totalCount = baseContentLogicVideo.Count(a => a.Node.MoldId == moldId && a.Node.SiteId == SiteID); break;
                case MoldType.PublicInformation:
                    totalCount = baseContentLogicPublicInformation.Count(a => a.Node.MoldId == moldId && a.Node.SiteId == SiteID); break;
                case MoldType.Archive:
                    totalCount = baseContentLogicArchive.Count(a => a.Node.MoldId == moldId && a.Node.SiteId == SiteID); break;
                default:
                    totalCount = baseContentLogicArticle.Count(a => a.Node.MoldId == moldId && a.Node.SiteId == SiteID); break;
            }
            return totalCount;
        }



        /// <summary>
        /// 获取节点列表 栏目逻辑树
        /// </summary>
        /// <param name="keyValue"></param>
        /// <param name="nodeId"></param>
        /// <param name="moldId">模型Id 当此参数不为0的时候，会读取指定模型下的栏目</param>
        /// <param name="includeArchivedNode">为true时过滤掉归档栏目，默认过滤</param>
        /// <param name="siteId">站点ID</param>
        /// <returns></returns>
        [DisableValidateAntiForgeryToken]
        public JsonResult GetMenuNodes(string keyValue, int moldId, int? nodeId, bool includeArchivedNode = true, int siteId = 0)
        {
            // A siteId of 0 means the current request's site.
            if (siteId == 0)
            {
                siteId = SiteContext.Current.SiteId;
            }
            var nodeBll = this.nodeLogic;
            List<MenuNodeViewModel> nodes;

            // The predicate starts from an always-true base so optional conditions can be chained
            // with And.
            Expression<Func<Node, bool>> exp = PredicateBuilder.True<Node>();
            // When true, archived columns are excluded; when false, no archive filter is applied.
            if (includeArchivedNode)
            {
                exp = exp.And(pi => !pi.Archived);
            }

            // A positive nodeId returns only that column's direct children, using nested-set
            // bounds plus one depth level. For example, a parent with Left 2, Right 9 and Depth 1
            // yields nodes with Left above 2, Right below 9 and Depth 2 in the same site.
            if (nodeId.HasValue && nodeId.Value > 0)
            {
                var pNode = nodeBll.GetEntity(nodeId.Value);
                exp = exp.And(n => n.Left > pNode.Left && n.Right < pNode.Right && n.Depth == (pNode.Depth + 1) && n.SiteId == siteId);
                nodes = nodeBll.BuildTreeNodeNodesList(nodeBll.GetMany(exp), false, false).ToList();
            }
            else//初始化
            {
                // The initial load filters by keyValue and site, and by model only when moldId is
                // non-zero; 0 becomes a null model list.
                nodes = nodeBll.GetFilterTreeListItems(keyValue, siteId, moldId == 0 ? null : new List<int>() { moldId }, exp).ToList();
            }

            // Fields are renamed to the short lowercase keys the tree client reads. @checked is
            // escaped because checked is a C# keyword, and pId comes from TreeParentNodeId while
            // id comes from ParentId.
            return this.Json(
                nodes.Select(c => new
                {
                    pId = c.TreeParentNodeId,
                    id = c.ParentId,
                    name = c.Name,
                    @checked = c.Checked,
                    isLeaf = c.IsLeaf,
                    indexUrl = c.IndexUrl,
                    icon = c.IconSkin,
                    moldName = c.MoldName
                })
            );
        }

    }
}
