/*
 * Admin controller base for content documents. It deletes generated detail and list page files for
 * content. It fills defaults for new content and merges an edited model with its stored version,
 * including rewriting image URLs inside the body, then runs an edit service pipeline. On delete it
 * collects and removes linked rows, and it builds the select lists that editing forms use. The
 * single-model cache helper, the open-node cleanup and the delete path all use the current
 * SiteConfig and SiteRootPath. The batch cache helper instead resolves the root and config for
 * each content's own site. Select lists are scoped by the administrator's publish site and node.
 */
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Logging;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation;
using DradeZo.Foundation.Collections;
using DradeZo.Foundation.Html;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.ContentService.Pipeline;
using DradeZo.Foundation.Search;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services.Abstractions;
using System.Text.RegularExpressions;
using DradeZo.Modules.DataCenter.Admin;
using DradeZo.Modules.DataCenter.Models;



namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    [AdminAuthorize("TController", "Manage")]
    public partial class BaseInformationCenterController<TModel, TViewModel, TLogic> : AdminController<TModel, TLogic>
        where TModel : class, IContent, new()
        where TViewModel : class, IInformationCenter, new()
        where TLogic : BaseContentLogic<TModel>
    {
        #region Cache逻辑
        /// <summary>
        /// Groups the models by BelongSiteId so each site's own root path and config build the file
        /// paths. For example, models on sites 1, 1 and 2 give two groups: site 1 with two content
        /// ids and site 2 with one.
        /// </summary>
        void DelModelCache(IEnumerable<TModel> models)
        {
            // Returns on empty input before any site config is read.
            if (!models.Any()) return;

            var modelGroup = from m in models
                             group m by m.BelongSiteId into mg
                             select new
                             {
                                 siteId = mg.Key,
                                 contentIds = mg.Select(m=>m.ContentId).ToList()
                             };

            foreach (var site in modelGroup)
            {
                // Root and config come from the content's site, not from the controller's current
                // SiteConfig, so content of other sites is removed from the right folder.
                var root = SiteManager.RootPath(site.siteId);
                var siteConfig = CurrentConfig.GetSiteConfig(site.siteId);
                // Static HTML detail pages (desktop and mobile) are removed only when the site has
                // static mode on.
                if (siteConfig.StaticSetting.ContainStaticMode == YesOrNo.Yes)
                {
                    foreach (var contentId in site.contentIds)
                    {
                        PathHelper.TryDeleteFile(Cache.GetContentDetailHtmlPath(contentId, root, siteConfig.StaticSetting));
                        PathHelper.TryDeleteFile(Cache.GetContentDetailMobileHtmlPath(contentId, root, siteConfig.StaticSetting));
                    }
                }
                // PHP detail pages are removed only when the site has dynamic mode on.
                if (siteConfig.DynamicSetting.ContainDynamicMode == YesOrNo.Yes)
                {
                    foreach (var contentId in site.contentIds)
                    {
                        PathHelper.TryDeleteFile(Cache.GetContentDetailPhpPath(contentId, root, siteConfig.DynamicSetting));
                        PathHelper.TryDeleteFile(Cache.GetContentDetailMobilePhpPath(contentId, root, siteConfig.DynamicSetting));
                    }
                }

                // List files are removed for every site group regardless of the two mode flags;
                // the predicate matches entries whose ContentId is in this site's group.
                ContentListHtmlService.DeleteListHtmlFile(m => site.contentIds.Contains(m.ContentId), siteConfig, root);
                ContentListDynamicService.DeleteListFile(m => site.contentIds.Contains(m.ContentId), siteConfig, root);
            }
        }
        /// <summary>
        /// Single-model variant: paths are built from the current SiteConfig and SiteRootPath, not
        /// from model.BelongSiteId. The same mode checks apply as in the batch overload.
        /// </summary>
        void DelModelCache(TModel model)
        {
            //启动生成静态时
            if (SiteConfig.StaticSetting.ContainStaticMode == YesOrNo.Yes)
            {
                //清除页面
                PathHelper.TryDeleteFile(Cache.GetContentDetailHtmlPath(model.ContentId, SiteRootPath, SiteConfig.StaticSetting));
                PathHelper.TryDeleteFile(Cache.GetContentDetailMobileHtmlPath(model.ContentId, SiteRootPath, SiteConfig.StaticSetting));
            }

            //启动生成动态时
            if (SiteConfig.DynamicSetting.ContainDynamicMode == YesOrNo.Yes)
            {
                //清除页面
                PathHelper.TryDeleteFile(Cache.GetContentDetailPhpPath(model.ContentId, SiteRootPath, SiteConfig.DynamicSetting));
                PathHelper.TryDeleteFile(Cache.GetContentDetailMobilePhpPath(model.ContentId, SiteRootPath, SiteConfig.DynamicSetting));
            }

            // List entries are matched by this one ContentId.
            ContentListHtmlService.DeleteListHtmlFile(m => m.ContentId == model.ContentId, SiteConfig, SiteRootPath);
            ContentListDynamicService.DeleteListFile(c => c.ContentId == model.ContentId, SiteConfig, SiteRootPath);
        }
        /// <summary>
        /// Removes the detail files of live content tied to opened nodes. Live here means status at
        /// least Checked and not expired against the database UTC date. Two sets are gathered:
        /// top-level content whose node has OpenedByContent &gt;= No, and content whose
        /// ActualContentId points to live content that itself has ActualContentId &gt; 0.
        /// </summary>
        void DeleteOpenNodeHtmlCache()
        {
            // The inner join drops content with no matching GlobalNode row.
            var releaseIds = Logic.ContentQuery.Where(m =>
                            m.Status >= Status.Checked
                            && m.ActualContentId == 0
                            && (m.ExpiredTime == null || m.ExpiredTime > DbFunctions.GetUtcDate())
                            )
                              .Join(Context.GlobalNode,m => m.NodeId, n => n.NodeId, (m, n) => new { n.OpenedByContent, m.ContentId, NodeId = m.NodeId.Value })
                              .Where(x => x.OpenedByContent >= YesOrNo.No)
                              .Select(x=>x.ContentId).ToList();
            // Kept as an IQueryable so it is used as a subquery by the next query instead of being
            // loaded.
            var opennodecontentiss = Logic.ContentQuery.Where(m =>
                                                  m.Status >= Status.Checked
                                                  && m.ActualContentId > 0
                                                  && (m.ExpiredTime == null || m.ExpiredTime > DbFunctions.GetUtcDate())).Select(m=>m.ContentId);
            // Content derived from the ids above; it must itself be unexpired, but its status is
            // not checked.
            var contentids = Logic.ContentQuery.Where(m => opennodecontentiss.Contains(m.ActualContentId.Value)&&(m.ExpiredTime == null || m.ExpiredTime > DbFunctions.GetUtcDate())).Select(m=>m.ContentId).ToList();

            releaseIds.AddRange(contentids);
            releaseIds.Distinct();

            // All four detail files are deleted for each id without checking the static or dynamic
            // mode flags, unlike DelModelCache.
            foreach (var contentId in releaseIds)
            {
                PathHelper.TryDeleteFile(Cache.GetContentDetailHtmlPath(contentId, SiteRootPath, SiteConfig.StaticSetting));
                PathHelper.TryDeleteFile(Cache.GetContentDetailMobileHtmlPath(contentId, SiteRootPath, SiteConfig.StaticSetting));
                PathHelper.TryDeleteFile(Cache.GetContentDetailPhpPath(contentId, SiteRootPath, SiteConfig.DynamicSetting));
                PathHelper.TryDeleteFile(Cache.GetContentDetailMobilePhpPath(contentId, SiteRootPath, SiteConfig.DynamicSetting));
            }
        }
        /// <summary>
        /// Same as DeleteOpenNodeHtmlCache, except content placed in nodeId is left out of both
        /// result sets. The parent subquery below is not filtered by node.
        /// </summary>
        void DeleteOpenNodeHtmlCacheByNode(int nodeId)
        {
            var releaseIds = Logic.ContentQuery.Where(m =>
                                              m.Status >= Status.Checked
                                              && m.ActualContentId == 0
                                              && (m.ExpiredTime == null || m.ExpiredTime > DbFunctions.GetUtcDate())
                                              && m.NodeId != nodeId
                                              )
                              .Join(Context.GlobalNode, m => m.NodeId, n => n.NodeId, (m, n) => new { n.OpenedByContent, m.ContentId, NodeId = m.NodeId.Value })
                              .Where(x => x.OpenedByContent >= YesOrNo.No)
                              .Select(x => x.ContentId).ToList();
            var opennodecontentiss = Logic.ContentQuery.Where(m =>
                                                  m.Status >= Status.Checked
                                                  && m.ActualContentId > 0
                                                  && (m.ExpiredTime == null || m.ExpiredTime > DbFunctions.GetUtcDate())).Select(m => m.ContentId);
            // The node filter applies to the derived content itself, not to its parent.
            var contentids = Logic.ContentQuery.Where(m => opennodecontentiss.Contains(m.ActualContentId.Value) && m.NodeId != nodeId && (m.ExpiredTime == null || m.ExpiredTime > DbFunctions.GetUtcDate())).Select(m => m.ContentId).ToList();

            releaseIds.AddRange(contentids);
            releaseIds.Distinct();

            foreach (var contentId in releaseIds)
            {
                PathHelper.TryDeleteFile(Cache.GetContentDetailHtmlPath(contentId, SiteRootPath, SiteConfig.StaticSetting));
                PathHelper.TryDeleteFile(Cache.GetContentDetailMobileHtmlPath(contentId, SiteRootPath, SiteConfig.StaticSetting));
                PathHelper.TryDeleteFile(Cache.GetContentDetailPhpPath(contentId, SiteRootPath, SiteConfig.DynamicSetting));
                PathHelper.TryDeleteFile(Cache.GetContentDetailMobilePhpPath(contentId, SiteRootPath, SiteConfig.DynamicSetting));
            }
        }
        #endregion

        #region Read

        /// <summary>
        /// Only hands the logic and logger to the base controller.
        /// </summary>
        protected BaseInformationCenterController(TLogic logic, ILogger<BaseInformationCenterController<TModel, TViewModel, TLogic>> logger)
            : base(logic, logger)
        {
        }
        /// <summary>
        /// 设置主模型
        /// </summary>
        /// <param name="model"></param>
        protected virtual void SetMasterContent(TModel model)
        {
        }

        /// <summary>
        /// Accepts only page sizes 5, 10 or 20; any other value, e.g. 7, becomes 20. The size
        /// reaches the view through ViewBag.PageSize.
        /// </summary>
        public virtual ActionResult CheckedList(int id = 20)
        {
            if (id != 5 && id != 10 && id != 20)
                id = 20;
            ViewBag.PageSize = id;

            return View();
        }

        #endregion

        #region Create
        /// <summary>
        /// 设置新建模型,注意此时的ContentId 未赋值
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        protected virtual void SetContentDefaultEntity(TModel model)
        {
            //调用基类默认的实体
            base.SetDefaultEntity(model);

            //设置默认模型
            model.ContentId = 0;
            // Only an unset status becomes Draft, so a status preset by the caller survives; the
            // other fields below are overwritten unconditionally.
            if (model.Status == default(Status))
                model.Status = Status.Draft;
            model.IsTop = false;
            model.IsRed = false;
            model.PageViews = 0;
            // Creator, updater, editor and DownExamine all take the current administrator's name.
            model.CreateUser = ManageProvider.Administrator.AdministratorName;
            model.UpdateUser = ManageProvider.Administrator.AdministratorName;

            model.IsRed = false;
            model.IsImageNews = false;
            model.PageViews = 0;
            model.CommentCount = 0;
            model.StatusRemark = string.Empty;
            model.Editor = ManageProvider.Administrator.AdministratorName;
            model.BrowsePermissionDisplay = BrowsePermission.All;
            model.BrowsePermissions = RoleCollection.Empty;
            model.BelongPopedomIdDisplay = BelongPopedomType.All;
            model.CommentStatus = CommentStatus.AllowComment;
            // The review mode comes from the current configuration rather than from the posted
            // model.
            model.ExamineStatus = CurrentConfig.ExamineStatus;
            model.IsLinkContent = false;
            model.HitsFrequency = 10;
            model.Stars = 0;
            model.IsComment = true;
            model.DownExamine = ManageProvider.Administrator.AdministratorName;

        }
        /// <summary>
        /// 设置模型的默认值，控制器中便于重写
        /// </summary>
        protected override void SetDefaultEntity(TModel model)
        {
            // Routes the base hook through SetContentDefaultEntity, which itself calls
            // base.SetDefaultEntity first; overriding SetContentDefaultEntity therefore changes
            // both.
            SetContentDefaultEntity(model);
        }

        #endregion

        #region Edit
        /// <summary>
        /// Picks which audit fields an edit updates. Content edited with ManageList permission or
        /// with the master position mold, tractive content, content with both ActualContentId and
        /// NodeId 0, content with ExamineStatus None and Infe content only get UpdateUser. Other
        /// content may record the checker and is flagged with Updatedata = 1. Common timestamp and
        /// reviewer fields follow for every case.
        /// </summary>
        public override void SetEditEntity(TModel model)
        {
            //主文档
            if (ManageProvider.Administrator.CheckPermission(PermissionKeys.ManageList) || ModelKeys.MasterModel.Equals(model.ContentPositionMold, StringComparison.InvariantCultureIgnoreCase))
            {
                model.UpdateUser = ManageProvider.Administrator.AdministratorName;
            }
            //外部推送和互动文档
            else if (ModelKeys.TractiveModel.Equals(model.ContentPositionMold, StringComparison.InvariantCultureIgnoreCase) || (model.ActualContentId == 0 && model.NodeId == 0) || model.ExamineStatus == ExamineStatus.None)
            {
                model.UpdateUser = ManageProvider.Administrator.AdministratorName;
            }
            else
            {
                //通审文档编辑时 只有审核和发布
                if (model.ExamineStatus == ExamineStatus.Infe)
                {
                    model.UpdateUser = ManageProvider.Administrator.AdministratorName;
                }
                //编辑分文档(群文档)
                else
                {
                    //通审
                    //如果已发布文档 审核时记录用户信息 初次发布时不记录（发布时间等于空）
                    if (!(model.Status < Status.Checked || model.ReleaseTime == null))
                    {
                        model.CheckedTime = DateTime.Now;
                        model.CheckedUser = ManageProvider.Administrator.AdministratorName;
                    }
                    //编辑时回到总部审核
                    model.Updatedata = 1;
                }
            }

            // CreateUser is set to the editing administrator only when it is empty.
            if (string.IsNullOrEmpty(model.CreateUser)) model.CreateUser = ManageProvider.Administrator.AdministratorName;
            // Local server time, unlike the database UTC date used in the cache queries.
            model.UpdateTime = DateTime.Now;

            // Assignment fields are kept only when HandleStatus is 2 and cleared for every other
            // value.
            if (model.HandleStatus != 2)
            {
                model.Examiner = "";
                model.Receiver = "";
                model.Editor = "";
                model.ReceiveTime = null;
            }

            // DownExamine data is cleared on every edit.
            model.DownExamine = "";
            model.DownExamineTime = null;

            // BackDraft records who sent the document back and sets DelExamine to 1; any other
            // status clears these, so leaving BackDraft erases the record.
            if (model.Status == Status.BackDraft)
            {
                model.BackTheManuscript = ManageProvider.Administrator.AdministratorName;
                model.BackTime = DateTime.Now;
                model.DelExamine = 1;
            }
            else
            {
                model.BackTheManuscript = "";
                model.BackTime = null;
                model.DelExamine = 0;
            }
        }

        /// <summary>
        /// Merges the posted model with the stored beforeModel before saving, then runs the edit
        /// pipeline. NodeId is restored first because the virtual-node filter and the site lookup
        /// below both read model.NodeId.
        /// </summary>
        public override void SetEditBeforeEntity(TModel model, TModel beforeModel)
        {
            // Holds only this content's id; FirstOrDefault further down yields it for the pipeline
            // parameter.
            var ids = new List<int> { model.ContentId };
            // Reads below go through this separate context, while the pipeline runs on Context.
            var context = Logic.ContextFactory();

            //修改的时候 栏目ID需要重赋值
            model.NodeId = beforeModel.NodeId;

            //单文档文章 初始模型类型
            if (MoldType.SingleArticle == beforeModel.MoldType)
            {
                // Single-article documents keep their stored mold type whatever was posted.
                model.MoldType = beforeModel.MoldType;
            }

            //编辑文档的时候 如果编辑时，选择了所属栏目，而且该栏目是虚拟栏目就重新赋值了，并且修改了该栏目的所属站点。
            if (model.VirtualNodeIds != null)
            {
                // Drops non-positive ids, the primary node and duplicates. For example, [0, 5, 7,
                // 5] with NodeId 7 becomes [5].
                model.VirtualNodeIds = model.VirtualNodeIds.Where(c => c > 0 && c != model.NodeId).Distinct().ToList();

                var node = context.GlobalNode.FirstOrDefault(n => n.NodeId == model.NodeId);
                // The site set here can be replaced by the node lookup further down, which runs
                // for every edit.
                if (node != null)
                    model.BelongSiteId = node.SiteId;
            }

            var rids = new List<int>();
            if (model.MoldType == MoldType.Prefecture && model.ExamineStatus != ExamineStatus.None && model.ExamineStatus != ExamineStatus.Infe)
            {
                rids = context.MContent.Where(m => m.ActualContentId == model.ContentId).Select(m => m.ContentId).ToList();
                rids.Add(model.ContentId);
                // Prefecture content under a review mode other than None or Infe goes back to
                // WaitingCheck at Check1 on each edit.
                model.Status = Status.WaitingCheck;
                model.Grade = Grade.Check1;
            }

            #region 站点相关内容

            // With NodeId 0 the site is taken from SelectionFirstNodeId instead; if no node is
            // found BelongSiteId keeps its value.
            var EntityNode = context.GlobalNode.FirstOrDefault(m => m.NodeId == (model.NodeId == 0 ? model.SelectionFirstNodeId : model.NodeId));
            if (EntityNode != null)
            {
                model.BelongSiteId = EntityNode.SiteId;
            }

            #endregion

            //推荐版式值必须是选择的版式中的一个
            if (model.RelatedContentModuleStyle != -1 && !ContentModuleStyleCollection.Parse(model.ContentModuleStyle).ToList().Exists(p => p.ContentModuleStylekey == model.RelatedContentModuleStyle))
            {
                // -1 means no related style. Any key not among the styles parsed from
                // ContentModuleStyle is reset to -1.
                model.RelatedContentModuleStyle = -1;
            }

            //未编辑直接覆盖图片URL
            if (model.ImageUrl == beforeModel.ImageUrl)
            {
                //内容图片第一张 写入多图  源代码
                var match = Regex.Match(model.Content, "<img[^>]*src=\"?([^ |>|\"]*)\"?[^>]*?>", RegexOptions.IgnoreCase);
                // When the image field was not changed, it is replaced by the first img src found
                // in the body, or null if there is none. The capture stops at a space, '|', '>' or
                // quote, e.g. <img src="/a/b.jpg"> gives /a/b.jpg. Regex.Match throws on a null
                // input, so Content must be set here.
                model.ImageUrl = null;
                if (match.Success)
                {
                    model.ImageUrl = match.Groups[1].Value;
                }
            }
            else if (string.IsNullOrWhiteSpace(model.ImageUrl) == false)
            {
                //编辑过图片 则同步图片编辑器与图片组
                var imageUrl = GlobalPropertyService.RootImageUrl;
                // The trailing slash is dropped so that joining with paths that start with "/"
                // gives a single slash.
                if (imageUrl.EndsWith("/")) imageUrl = imageUrl.Substring(0, imageUrl.Length - 1);

                //源代码换图
                if (model.ImageUrl.Contains("|") == false)
                {
                    // Single image: the path is given a leading slash, e.g. "up/x.jpg" becomes
                    // "/up/x.jpg".
                    var sysUrlPath = model.ImageUrl.StartsWith("/") ? model.ImageUrl : ("/" + model.ImageUrl);
                    // The body is rewritten only when both a body and an old image path exist.
                    if (string.IsNullOrWhiteSpace(model.Content) == false && string.IsNullOrEmpty(beforeModel.ImageUrl) == false)
                    {
                        var oldUrlPath = beforeModel.ImageUrl.StartsWith("/") ? beforeModel.ImageUrl : ("/" + beforeModel.ImageUrl);
                        var oldUrl = imageUrl + oldUrlPath;

                        var old = model.Content.IndexOf(oldUrl);
                        // The absolute old URL is tried first and the relative path only if that
                        // is absent. Replace changes every occurrence, and "//" in the new path
                        // collapses to "/".
                        if (old >= 0)
                        {
                            model.Content = model.Content.Replace(oldUrl, imageUrl + sysUrlPath.Replace("//", "/"));
                        }
                        else
                        {
                            old = model.Content.IndexOf(oldUrlPath);
                            if (old >= 0)
                            {
                                model.Content = model.Content.Replace(oldUrlPath, sysUrlPath.Replace("//", "/"));
                            }
                        }
                    }
                    // The stored value keeps any "//" that the body replacement collapsed.
                    model.ImageUrl = sysUrlPath;
                }
                else
                {
                    //编辑器编辑多图，需要更新多图的源代码  源代码//修改的//新多图
                    var arrStr = model.ImageUrl.Substring(0, model.ImageUrl.Length - 1).Split('|');
                    // Multi-image values are '|'-separated with a trailing character that
                    // Substring removes, e.g. "a.jpg|b.jpg|" gives ["a.jpg", "b.jpg"]; the old
                    // value is split the same way.
                    var results = string.Empty;
                    var fireImg = string.Empty;

                    for (int i = 0; i < arrStr.Length; i++)
                    {
                        var path = arrStr[i];

                        path = path.StartsWith("/") ? path : ("/" + path);
                        // The first new path is kept as the fallback value for ImageUrl.
                        if (i == 0) fireImg = path;
                        // Without an old value, every path is appended to results with no
                        // separator and no "//" cleanup.
                        if (string.IsNullOrEmpty(beforeModel.ImageUrl)) { results += path; continue; }
                        var list = beforeModel.ImageUrl.Substring(0, beforeModel.ImageUrl.Length - 1).Split('|');

                        // The i-th new path replaces the i-th old path in the body; new paths
                        // beyond the old count are appended to results instead.
                        if (list.Length - 1 >= i)
                        {
                            var replacementContent = list[i].StartsWith("/") ? list[i] : ("/" + list[i]);
                            var oldUrl = imageUrl + replacementContent;

                            var old = model.Content.IndexOf(oldUrl);
                            if (old >= 0)
                            {
                                model.Content = model.Content.Replace(oldUrl, imageUrl + path.Replace("//", "/"));
                            }
                            else
                            {
                                old = model.Content.IndexOf(replacementContent);
                                if (old >= 0)
                                {
                                    model.Content = model.Content.Replace(replacementContent, path.Replace("//", "/"));
                                }
                            }
                        }
                        else
                        {
                            results += path.Replace("//", "/");
                        }
                    }

                    // For example, old "a|" and new "x|y|" gives: at i = 0, "/a" is replaced by
                    // "/x" in the body; at i = 1 there is no old path, so results becomes "/y" and
                    // ImageUrl is "/y". With no extra paths, the first image is stored.
                    model.ImageUrl = string.IsNullOrEmpty(results) ? fireImg : results;
                }
            }

            //专题类型（推送）强行修改编辑人，首页推荐到的也会修改编辑人
            if (model.MoldType == MoldType.Prefecture)
            {
                // Prefecture content always records the editing administrator as updater.
                model.UpdateUser = ManageProvider.Administrator.AdministratorName;
            }

            // Group flag and check level are handed to the view.
            ViewBag.isgroup = ManageProvider.Administrator.PrimaryGroup.IsGroup;
            ViewBag.viewtype = ManageProvider.Administrator.PrimaryGroup.CheckLevel;

            var param = new EditContentServicePipelineParam<TModel>(model, beforeModel, ids.FirstOrDefault());
            // The listed services are given in this order, running validation and sensitive-word
            // handling ahead of the image, attachment, file, tag and word updates. All of them
            // share the one parameter holding the model, the stored model and the content id.
            ServicePipeline<EditContentServicePipelineParam<TModel>>.StartPipeLine(param, Context, new ContentValidateService(), new WordSensitiveService(), new UpdateImageLibService(), new UpdateContentAttachmentService(), new UpdateImageService(), new UpdateFileService(), new UpdateTagService(), new UpdateWordService());
        }
        #endregion

        #region Delete
        /// <summary>
        /// 在删除文档之前清除相应的资源
        /// </summary>
        /// <param name="delIds"></param>
        /// <returns></returns>
        protected void ClearResource(IEnumerable<int> delIds)
        {
            // Resolves which of the given documents are cleared here and which are handed on.
            // Derived documents (ActualContentId > 0) and top-level Category documents are
            // excluded from resource removal. Documents related to those categories are flagged
            // for refresh.
            int currentSiteId = Manager.Administrator.PrimaryGroup.ManageSiteId;
            int? currentNodeId = Manager.Administrator.PrimaryGroup.ManageNodeId;
            // Stays an IQueryable, so each use below runs its own database query.
            var delContentQuery = Logic.ContentQuery.Where(m => delIds.Contains(m.ContentId));
            var excludeContentIds = delContentQuery.Where(m => m.ActualContentId > 0).Select(m => m.ContentId).ToList();//被排除的文档id
            var excludeCategoryIds = delContentQuery.Where(m => m.MoldType == MoldType.Category && m.ActualContentId == 0).Select(m => m.ContentId).ToList();//排除的分类文档
            var categoryIds = delContentQuery.Where(m => m.MoldType == MoldType.Category && m.ActualContentId == 0).SelectMany(m => m.CategoryRelations).Select(m => m.RelatedContentId).ToList();//分类下相关的文档

            // Sets ManualRefresh to 1 on the documents related to the deleted categories.
            Logic.ContentQuery.Where(m => categoryIds.Contains(m.ContentId)).SetProperty(m => m.ManualRefresh, 1);

            var categoryRelationIds = delIds.Except(excludeCategoryIds).ToList();//分类相关的文档
            // Loads the documents whose linked resources are removed: neither derived nor
            // top-level category.
            var model = delContentQuery.Where(m => !excludeContentIds.Contains(m.ContentId) && !excludeCategoryIds.Contains(m.ContentId)).ToList();//主动表过滤掉文档id和分类文档

            //清除资源文件 数据
            var sharedData = new SharedData();
            // Collects the related ids per row type into one SharedData, so all removals happen in
            // a single call after the loop.
            foreach (var content in model)
            {
                //清理关联关系
                sharedData.AddRangeId<ImageLib>(content.ImageLibs.Select(m => m.RelatedContentId));
                sharedData.AddRangeId<DradeZo.Modules.ContentManage.Models.Attachment>(content.Attachments.Select(m => m.RelatedContentId));
                sharedData.AddRangeId<DradeZo.Modules.ContentManage.Models.Image>(content.Images.Select(m => m.RelatedContentId));
                sharedData.AddRangeId<DradeZo.Modules.ContentManage.Models.EditorFile>(content.Files.Select(m => m.RelatedContentId));
                sharedData.AddRangeId<DradeZo.Modules.ContentManage.Models.Tag>(content.Tags.Select(m => m.RelatedContentId));
                sharedData.AddRangeId<DradeZo.Modules.ContentManage.Models.Word>(content.Words.Select(m => m.RelatedContentId));
                sharedData.AddRangeId<CategoryRelation>(content.CategoryRelations.Select(m => m.ContentId));
                sharedData.AddRangeId<CategoryRelation>(content.CategoryRelations.Select(m => m.RelatedContentId));
                sharedData.AddRangeId<Content>(content.CategoryRelations.Select(m => m.RelatedContentId));
                // A null ActualContentId is added as id 0.
                sharedData.AddId<Content>(content.ActualContentId ?? 0);

                //清除发布页的链接地址
                sharedData.AddId<RelatedUrl>(content.RelatedUrlId);

                // Detail and list files are removed per content using the current site's paths.
                DelModelCache(content);

                //相关专题
                sharedData.AddRangeId<RelatedContent>(content.RelatedContent1.Select(m => m.RecId));
            }

            // Removes every collected row at once.
            Context.RemoveSharedData(sharedData);

            // Only the ids that were not cleared above (derived and category documents) are passed
            // to SeedsService.
            SeedsService.Add<Content>(delIds.Except(model.Select(m => m.ContentId)));//非主动表

            // Receives the same SharedData after its rows were removed.
            DeclareController.ModelCreater(sharedData, SiteGlobalGroupId, SiteRootPath);

            var param = new DeleteContentServicePipelineParam(delIds);
            // The delete pipeline gets every requested id, including the excluded ones.
            ServicePipeline<DeleteContentServicePipelineParam>.StartPipeLine(param, Context, new ClearBackResourceServcie(), new ClearAdvertisementServcie(), new ClearRefreshCacheService());
        }


        /// <summary>
        /// 软删除(处理删除)
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize(PermissionKeys.DeleteWhole)]
        public virtual ActionResult DeleteWholeAsync(IEnumerable<int> ids)
        {
            //是否有权限删除
            var noDeletePermission = Logic.ContentQuery.Where(m => ids.Contains(m.ContentId))
                .Select(m => new { m.BelongSiteId, m.ContentId }).Distinct().AsEnumerable()
                .Where(c => c.BelongSiteId != Manager.Administrator.PrimaryGroup.ManageSiteId)
                .Select(c => c.ContentId).ToList();
            // The whole request is refused if any id belongs to a site other than the
            // administrator's managed site, and the message lists those ids. Ids with no matching
            // content are not in the query and do not block.
            if (noDeletePermission.Count > 0)
            {
                return Json(new
                {
                    success = false,
                    message = $"你没有删除编号为{string.Join(" ", noDeletePermission)}的权限"
                });
            }

            // Resources are cleared only after the permission check passes.
            ClearResource(ids);

            return Json(new { success = true });
        }

        #endregion

        #region Common

        /// <summary>
        /// 获取所属站点列表
        /// </summary>
        /// <returns></returns>
        protected IEnumerable<SelectListItem> GetBelongSiteIdList()
        {
            // Lists the sites whose RootSiteId equals the administrator's publish site.
            var siteId = Manager.Administrator.AdministratorBasePermissionGroup.PublishSiteId;
            var s = Context.Site.Where(m => m.RootSiteId == siteId).OrderBy(n => n.RootSiteId).ToList();
            return s.Select(m => new SelectListItem
            {
                Value = m.SiteId.ToString(),
                Text = m.SiteName
            });
        }
        /// <summary>
        /// 获取栏目类型列表
        /// </summary>
        /// <returns></returns>
        protected IEnumerable<SelectListItem> GetMoldTypeList()
        {
            return MoldType.Empty.AsEnumerable().Select(m => new SelectListItem
            {
                Text = m.GetShortName(),
                Value = m.ToString()
            });
        }
        /// <summary>
        /// 获取结点列表
        /// </summary>
        /// <returns></returns>
        protected IEnumerable<SelectListItem> GetNodeIdList()
        {
            var siteId = Manager.Administrator.AdministratorBasePermissionGroup.PublishSiteId;
            var nodeId = Manager.Administrator.AdministratorBasePermissionGroup.PublishNodeId;

            List<Node> nodes;

            var nodeLogic = NodeLogic.Create();
            nodes = nodeLogic.GetUserNodes(siteId, nodeId);

            // When the setting is on, nodes of the Page mold are left out.
            if (NodeLogic.GetCanReadCategoryNoHide())
            {
                nodes = (from n in nodes
                         where n.NodeMoldType != NodeMold.Page
                         select n).ToList();
            }

            return nodes.Select(m => new SelectListItem
            {
                Value = m.NodeId.ToString(),
                Text = m.Name
            });
        }


        /// <summary>
        /// 获取关联栏目的虚拟栏目
        /// </summary>
        /// <returns></returns>
        protected IEnumerable<SelectListItem> GetNodeVirtualList()
        {
            var siteId = Manager.Administrator.AdministratorBasePermissionGroup.PublishSiteId;
            var node = Manager.Administrator.AdministratorBasePermissionGroup.PublishNodeId;
            var nodeLogic = NodeLogic.Create();
            List<Node> nodes;
            // Keeps only nodes whose Script is an empty string; a null Script does not match.
            nodes = nodeLogic.GetUserNodes(siteId, node).Where(m => m.Script == "").ToList();

            return nodes.Select(m => new SelectListItem
            {
                Value = m.NodeId.ToString(),
                Text = m.Name
            });
        }

        /// <summary>
        /// 获取文档类型列表
        /// </summary>
        /// <returns></returns>
        protected IEnumerable<SelectListItem> GetContentModuleStyleList()
        {
            // Options are parsed from the global ContentModuleStyle setting.
            return ContentModuleStyleCollection.Parse(ContentGlobalProperty.ContentModuleStyle).Select(m => new SelectListItem { Value = m.ContentModuleStylekey.ToString(), Text = m.ContentModuleStyleName });
        }
        /// <summary>
        /// 获取标题样式
        /// </summary>
        /// <returns></returns>
        protected IEnumerable<SelectListItem> GetTitleStylesList()
        {
            // The option value is the style detail, not its name.
            var titleStyles = TitleStyle.Parse(ContentGlobalProperty.TitleStyles);
            return titleStyles.Select(m => new SelectListItem { Text = m.TitleStyleName, Value = m.TitleStyleDetail });
        }

        /// <summary>
        /// 获取主文档模型选择列表
        /// </summary>
        public IEnumerable<SelectListItem> GetMasterContentMoldList()
        {
            // Gathers allowed mold ids from the user's nodes (MoldId and MinorMoldIds), from the
            // group node's MasterMoldId links, from the system module molds and from the publish
            // node's MasterMoldId. Super administrators get every custom mold with MoldType above
            // Single; others get only those among the gathered ids.
            var siteId = Manager.Administrator.AdministratorBasePermissionGroup.PublishSiteId;
            var nodeId = Manager.Administrator.AdministratorBasePermissionGroup.PublishNodeId;
            IEnumerable<IList<int>> modelids;
            var context = Logic.ContextFactory();
            List<Node> nodes;
            var ids = new List<int>();

            var nodeLogic = NodeLogic.Create();
            nodes = nodeLogic.GetUserNodes(siteId, nodeId);
            ids.AddRange(nodes.Select(m => m.MoldId).Distinct());

            modelids = nodes.Where(m => m.MinorMoldIds != null).Select(m => m.MinorMoldIds);//栏目副文档模型的id

            // An empty list is returned if any GlobalNode matched by a user node's MasterMoldId is
            // disabled.
            if (Context.GlobalNode.Where(m => nodes.Select(n => n.MasterMoldId).Contains(m.NodeId) && !m.Enabled).ToList().Count > 0)
            {
                return Enumerable.Empty<SelectListItem>();
            }

            //分组栏目带来的可用模型
            var isGroup = Manager.Administrator.PrimaryGroup.IsGroup;
            var groupId = Manager.Administrator.PrimaryGroup.GroupNodeId;

            // Group nodes add the molds and minor molds reached through the group node's
            // MasterMoldId.
            if (isGroup && groupId > 0)
            {
                var nod = context.GlobalNode.Where(m => m.NodeId == groupId).ToList();
                var nodes1 = context.GlobalNode.Where(m => nod.Select(n => n.MasterMoldId).ToList().Contains(m.NodeId) && m.Enabled == true);
                ids.AddRange(context.GlobalMold.Where(m => nodes1.Select(n => n.NodeId).ToList().Contains(m.MoldId)).Select(m => m.MoldId).Distinct());
                modelids = modelids.Concat(context.GlobalNode.Where(m => nodes1.Select(n => n.NodeId).Contains(m.NodeId)).Select(m => m.MinorMoldIds));
            }

            // The group branch may add null MinorMoldIds, so nulls are filtered before flattening.
            modelids = from m in modelids
                       where m != null
                       select m;

            var moldIds = modelids.SelectMany(m => m);
            ids.AddRange(moldIds); //指定带模型
            // System molds are added through ToIds on the names in BaseContentLogic.ModuleMolds.
            ids.AddRange(BaseContentLogic.ModuleMolds.Select(m => m.MoldName).ToIds());//系统模型

            var revivalModelId = context.GlobalNode.Where(m => m.NodeId == nodeId).Select(m => m.MasterMoldId).FirstOrDefault();

            // A null or 0 MasterMoldId on the publish node adds nothing.
            if (revivalModelId != null && revivalModelId != 0)
            {
                ids.Add((int)revivalModelId);
            }

            List<Mold> molds;
            if (Manager.Administrator.IsSuperAdministrator())
            {
                molds = context.GlobalMold.FilterCustomMold().Where(m => m.MoldType > MoldType.Single).ToList();
            }
            else
            {
                molds = context.GlobalMold.Where(m => ids.Distinct().Contains(m.MoldId)).FilterCustomMold().Where(m=>m.MoldType > MoldType.Single).ToList();
            }
            return molds.ToList().Select(m => new SelectListItem
            {
                Text = m.MoldName,
                Value = m.MoldId.ToString(CultureInfo.InvariantCulture)
            });
        }
        /// <summary>
        /// 获取获取副文档模型选择列表
        /// </summary>
        public IEnumerable<SelectListItem> GetMinorMoldList()
        {
            // Candidate molds are those of the user's nodes plus, when the group node is enabled,
            // those reached through it. Only candidates whose id appears in some MinorMoldIds
            // list, belong to this module and have MoldType Minor are kept.
            var siteId = Manager.Administrator.AdministratorBasePermissionGroup.PublishSiteId;
            var nodeId = Manager.Administrator.AdministratorBasePermissionGroup.PublishNodeId;
            IEnumerable<IList<int>> molds;
            var nodeModels = new List<Mold>();
            var context = Logic.ContextFactory();

            var nodeLogic = NodeLogic.Create();
            var nodes = nodeLogic.GetUserNodes(siteId, nodeId);

            // With no user nodes there are no candidates.
            if (nodes != null && nodes.Count > 0)
            {
                nodeModels = context.GlobalMold.Where(m => nodes.Select(n => n.MoldId).Contains(m.MoldId)).ToList();
                molds = (from m in nodes
                         where m.MinorMoldIds != null
                         select m.MinorMoldIds).Distinct().ToArray();
            }
            else
            {
                molds = Enumerable.Empty<IList<int>>();
            }

            //分组栏目指定带来的可用模型
            bool isGroup = Manager.Administrator.PrimaryGroup.IsGroup;
            int groupId = Manager.Administrator.PrimaryGroup.GroupNodeId;

            if (isGroup && groupId > 0)
            {
                var nodestate = context.GlobalNode.Where(m => m.NodeId == groupId).ToList();
                // The group adds molds only when the group node itself is enabled.
                var nodestates = context.GlobalNode.FirstOrDefault(m => nodestate.Contains(m) && m.Enabled == true);
                if (nodestates != null)
                {
                    var nodes1 = context.GlobalNode.Where(m => nodestate.Select(n => n.MasterMoldId).ToList().Contains(m.NodeId) && m.Enabled == true);
                    nodeModels.AddRange(context.GlobalMold.Where(m => nodes1.Select(n => n.NodeId).ToList().Contains(m.MoldId)).ToList());
                    molds = molds.Concat(context.GlobalNode.Where(m => nodes1.Select(n => n.NodeId).ToList().Contains(m.NodeId)).Select(m => m.MinorMoldIds));
                }
            }

            // Same disabled-node rule as the master mold list: any match returns an empty list.
            if (context.GlobalNode.Where(m => nodes.Select(n => n.MasterMoldId).Contains(m.NodeId) && !m.Enabled).ToList().Count > 0)
            {
                return Enumerable.Empty<SelectListItem>();
            }

            //模型是副文档
            var moldIds = molds.SelectMany(m => m);
            var u = moldIds as int[] ?? moldIds.ToArray();
            // A mold listed in MinorMoldIds but absent from the candidates is not added.
            nodeModels = nodeModels.Where(m => u.Contains(m.MoldId)).Where(m => m.ModuleKey ==ContentManageModule.ModuleKey && m.MoldType == MoldType.Minor).ToList();

            //系统图集模型 图片库
            if (ModelKeys.ImageModel.Equals(ModelKeys.MasterImageModel, StringComparison.OrdinalIgnoreCase))
            {
                // When ImageModel equals MasterImageModel (ignoring case), the mold named
                // IlbMinorModel is added.
                nodeModels.AddRange(Context.GlobalMold.Where(m => m.MoldId == context.GlobalMold.FirstOrDefault(n => n.MoldName == ModelKeys.IlbMinorModel).MoldId));
            }

            return nodeModels.Select(m => new SelectListItem
            {
                Text = m.MoldName,
                Value = m.MoldId.ToString(CultureInfo.InvariantCulture)
            });
        }

        /// <summary>
        /// 获取星级列表
        /// </summary>
        /// <returns></returns>
        protected IEnumerable<SelectListItem> GetContentStarsList()
        {
            // Five options, values 0 to 4, with text formatted from
            // ManageResource.ContentStarText.
            return Enumerable.Range(0, 5).Select(m => new SelectListItem { Value = m.ToString(CultureInfo.InvariantCulture), Text = string.Format(ManageResource.ContentStarText, m.ToString(CultureInfo.InvariantCulture)) });
        }


        /// <summary>
        /// 获取可以可用专题
        /// </summary>
        /// <returns></returns>
        protected int[] GetSelectedSpecialNodeIdList(int contentId)
        {
            // contentId must exist: for a missing content FirstOrDefault returns null and the
            // member access throws.
            return Logic.ContentQuery.FirstOrDefault(m => m.ContentId == contentId).SpecialNodeIds.ToArray();
        }

        #endregion
    }
}
