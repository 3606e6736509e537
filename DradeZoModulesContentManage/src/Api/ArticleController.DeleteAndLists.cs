/*
 * Provides a batch delete endpoint for articles and several read endpoints that return article
 * data as JSON. Delete reads a JSON envelope holding a settings object that names an administrator
 * and an array of serialized articles. It makes that administrator the acting admin in
 * SiteContext.Current, then handles each article on its own: it validates the identifiers, checks
 * site, node and ownership permissions, clears the data linked to the article, and deletes it.
 * Each item gets a result entry, and any failure text is added to one shared error string.
 * Approved articles affected by the deletions are collected and handed to UpdateStaticHtml once
 * the loop ends. The read endpoints fetch articles through the shared content query helpers or
 * Logic and project them into anonymous shapes with absolute image and route URLs; a separate GET
 * endpoint records hits and node traffic for mobile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using ImportSettingViewModel = DradeZo.Modules.ContentManage.ViewModel.ImportSettingViewModel;

namespace DradeZo.Modules.ContentManage.Api
{
    /// <summary>
    /// 文章接口
    /// </summary>
    public partial class ArticleController : BaseContentController<Article, ArticleLogic, ArticleHistory, ArticleHistoryLogic>
    {
        /// <summary>
        /// 文章导入（删除）
        /// <para>Json格式：{"Setting":{"AdministratorId":"1"},"Content":[]}</para>
        /// Content内放置 Article Model的字符串
        /// </summary>
        /// <param name="json">字符串序列</param>
        /// <returns>操作结果</returns>
        [HttpPost, WebApiAuthorize, DisableValidateAntiForgeryToken]
        public ActionResult Delete(object json)
        {
            // jsonViewModel is the envelope returned on every exit path. Status -1 means the
            // request was aborted, 0 means at least one item added error text, and 1 means no
            // error text was collected. It is always serialized to a string and wrapped in Ok, so
            // the HTTP status is 200 and callers must read Status.
            var jsonViewModel = new ArticleImportJsonViewModel();
            var jsonString = string.Empty; //操作结果json数据
            // jsonResults gets one DeleteResultContentViewModel per input item that reaches a
            // reporting branch. An item whose ContentId matches no stored article adds no entry
            // here, no error text and no history row.
            var jsonResults = new List<object>(); //返回的结果集
            var adminName = string.Empty;
            // Holds approved articles, plus approved virtual contents, affected by this request.
            // Duplicates are filtered on ContentId and NodeId, and the list is passed to
            // UpdateStaticHtml after the loop so static pages are regenerated once per request.
            var articleList = new List<Article>(); //存放操作成功的文章列表
            // A null body returns at once with Status -1 and an empty ResultContent. The message
            // points to setting.config.
            if (json == null)
            {
                jsonViewModel.Status = -1;
                jsonViewModel.ResultMessage = "服务器获取不到数据！请确认 setting.config 配置正确！";
                jsonString = JsonConvert.SerializeObject(jsonViewModel);
                return Ok(jsonString);
            }

            // This outer try catches failures outside the per-item handlers, such as a malformed
            // envelope, an administrator lookup failure or an UpdateStaticHtml error. It logs them
            // and returns Status -1 with the results gathered so far.
            try
            {
                var importHistoryLogic = articleImportHistoryLogic;
                var contentMoldLogic = this.contentMoldLogic;
                var nodeLogic = this.nodeLogic;
                var operationTitle = string.Empty;   //操作标题
                var erorContent = string.Empty;      //错误描述
                //把json转化成JObject
                var jsonstring = JsonConvert.DeserializeObject(json.ToString());
                // The body arrives as an object, so its text is parsed again. A root that is not a
                // JSON object makes this cast throw, and the outer catch turns that into Status
                // -1.
                var jObject = (JObject)jsonstring;
                //设置信息
                var jsonSetting = JsonConvert.DeserializeObject<ImportSettingViewModel>(jObject[ImportSetting].ToString());
                // The administrator id comes from the settings part of the payload, not from an
                // authenticated session. Every permission check below uses this administrator.
                var administratorId = jsonSetting.AdministratorId;
                var administratorLogic = this.administratorLogic;
                var administrator = administratorLogic.GetEntity(administratorId);
                // These SiteContext.Current assignments run before any item is processed. Later
                // calls that read the current admin, roles or site permission sets see the
                // administrator from the payload.
                SiteContext.Current.Admin.AdministratorInfo = administrator;
                SiteContext.Current.Admin.Roles = managerProvider.GetCurrentAdminRoleIds(administratorId);
                SiteContext.Current.Admin.SitePermissionSets = managerProvider.GetCurrentAdminSitePermissionSetIds(administratorId, false);
                //下面变量用来存储管理员与所选站点的关系
                var siteAuthorizeResult = SiteUserIdentity.未登录;
                adminName = administrator.NickName;
                //判断当前登录管理员是否是超级管理员
                var isSupperAdmin = administratorLogic.IsSupperAdmin(administrator.AdministratorId);
                SiteContext.Current.Admin.IsSuperAdmin = isSupperAdmin;
                // If the content key is missing, the indexer yields null, the cast gives a null
                // JArray and the foreach throws. The same happens if the value is not an array. In
                // both cases the outer catch answers with Status -1.
                var jArray = (JArray)jObject[ImportContent];
                //循环每一个Json数据
                foreach (var j in jArray)
                {
                    //初始化对象
                    var article = new Article();
                    operationTitle = string.Empty;
                    var importHistory = new ArticleImportHistory();
                    // The operation time is taken when the item starts, before lookup and
                    // deletion, and is later written into the import history row.
                    importHistory.OperationTime = DateTime.Now;
                    var deleteResult = new DeleteResultContentViewModel();
                    //反序列化
                    try
                    {
                        // Deserialization errors are caught per item, so one bad entry is reported
                        // with Status 0 and the loop continues with the next one.
                        article = JsonConvert.DeserializeObject<Article>(j.ToString());
                        //判断有Id才能执行删除
                        if (article.ContentId == 0)
                        {
                            // A ContentId of 0, which is also what an omitted ContentId
                            // deserializes to, cannot identify an article. The item is reported
                            // with ContentId 0, MoldId 0 and Status 0, and no import history row
                            // is written.
                            operationTitle = "文章没有ContentId！无法删除该条数据！\r\n";
                            erorContent += operationTitle;
                            deleteResult.ContentId = 0;
                            deleteResult.MoldId = 0;
                            deleteResult.Status = 0;
                            jsonResults.Add(deleteResult);
                            continue;
                        }

                        // The payload must carry a MoldId even though the cleanup below resolves
                        // the mold from the article's node. A missing MoldId gives the same
                        // failure entry as a missing ContentId.
                        if (article.MoldId == null)
                        {
                            operationTitle = "文章没有MoldId！无法删除该条数据！\r\n";
                            erorContent += operationTitle;
                            deleteResult.ContentId = 0;
                            deleteResult.MoldId = 0;
                            deleteResult.Status = 0;
                            jsonResults.Add(deleteResult);
                            continue;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The raw Json.NET exception message is kept unless it matches one of two
                        // patterns. Text about converting a string to integer together with
                        // ContentId, as for {"ContentId":"abc"}, becomes the string-Id message.
                        // Text about a null Int32 together with ContentId becomes the null-Id
                        // message.
                        var erorMessage = ex.Message;
                        if (ex.Message.Contains("Could not convert string to integer") && ex.Message.Contains("ContentId"))
                        {
                            erorMessage = "文章Id出现字符串，请检查导入数据是否正确后重试。";
                        }

                        if (ex.Message.Contains("converting value {null} to type 'System.Int32") && ex.Message.Contains("ContentId"))
                        {
                            erorMessage = "文章Id出现空值，请检查导入数据是否正确后重试。";
                        }

                        operationTitle = "文章出现未知的错误！无法删除该条数据！" + erorMessage + "\r\n";
                        erorContent += operationTitle;
                        deleteResult.ContentId = 0;
                        deleteResult.MoldId = 0;
                        deleteResult.Status = 0;
                        jsonResults.Add(deleteResult);
                        continue;
                    }

                    // These are set before the lookup so the catch below can report the title and
                    // site of a partly processed article. If the failure comes before they are
                    // assigned, the history row gets an empty title and site 0.
                    var deleteAtrticleTitle = string.Empty; //待删除的文章标题
                    var deleteSiteId = 0; //站点编号
                    try
                    {
                        //Id不为0的时候赋值
                        var deleteArticle = Logic.GetEntity(article.ContentId);
                        // The stored article, not the payload, supplies the node, title, inputter
                        // and status used below. The payload only contributes the ContentId and
                        // the MoldId check.
                        if (deleteArticle != null)
                        {
                            //初始化ID
                            var nodeId = deleteArticle.NodeId.Value;
                            var contentRepository = nodeLogic;
                            var node = contentRepository.GetEntity(nodeId);
                            importHistory.SiteId = node.SiteId;
                            deleteAtrticleTitle = deleteArticle.Title;
                            deleteSiteId = node.SiteId;
                            // Only non-super admins are checked against the article's site by
                            // administrator name. The result decides which of the access tiers
                            // below applies.
                            if (!isSupperAdmin)
                            {
                                siteAuthorizeResult = SiteManager.SiteAuthorize(administrator.AdministratorName, deleteSiteId);
                            }

                            var deleteError = false;
                            // There are three access tiers. A super admin passes outright and a
                            // site administrator passes. A node (栏目) administrator passes only if
                            // AuthorizeByNodeId grants "Delete" on the article's node in that
                            // site. Any other identity falls through to the no-permission branch.
                            if (isSupperAdmin || siteAuthorizeResult == SiteUserIdentity.网站管理员 || siteAuthorizeResult == SiteUserIdentity.栏目管理员)
                            {
                                var authorizeResult = true;
                                if (siteAuthorizeResult == SiteUserIdentity.栏目管理员)
                                {
                                    authorizeResult = nodeInformationPermission.AuthorizeByNodeId(
                                        deleteArticle.NodeId.Value, "Delete", administrator.AdministratorId, deleteSiteId);
                                }

                                if (authorizeResult)
                                {
                                    // Passing the site checks is not enough for non-super admins:
                                    // they may only delete articles whose Inputter equals their
                                    // AdministratorName. Others are reported as lacking
                                    // permission.
                                    if (isSupperAdmin || deleteArticle.Inputter == administrator.AdministratorName)
                                    {
                                        var newEntity = deleteArticle.AutoMapTo<Article, Article>();
                                        // Only approved articles are queued for static page
                                        // regeneration. The ContentId plus NodeId test stops the
                                        // same article from being queued twice when the input
                                        // lists it more than once.
                                        if (newEntity.Status == Status.Approve && !articleList.Exists(x => x.ContentId == newEntity.ContentId &&
                                                                                                           x.NodeId ==
                                                                                                           newEntity.NodeId))
                                        {
                                            articleList.Add(newEntity);
                                        }

                                        // SiteId is set to the article's site before the cleanup
                                        // calls below, and it stays set for later items until
                                        // another article changes it.
                                        SiteContext.Current.SiteId = deleteSiteId;
                                        // The mold comes from the node, not from the payload's
                                        // MoldId. When the node has no MoldId, contentMold is
                                        // null: the relation-count, audit, special-section and
                                        // relation-table cleanups are skipped, but the article is
                                        // still deleted.
                                        var contentMold = node.MoldId.HasValue ? contentMoldLogic.GetEntity(node.MoldId.Value) : null;
                                        var moldName = contentMold?.MoldName;
                                        var moldType = (int?)contentMold?.MoldType;

                                        //删除文章相关的推荐类型信息
                                        if (moldType.HasValue)
                                        {
                                            // The relation counts for this content are cleaned for
                                            // the node's mold type before the article row goes
                                            // away.
                                            CleanRelationCount(deleteArticle.ContentId, moldType.Value);
                                        }

                                        //取消收藏
                                        collectionHistoryProvider.Delete("Article", deleteArticle.ContentId);

                                        //处理虚拟内容
                                        var virtualContents = Logic.GetVirtualContent(deleteArticle.ContentId);
                                        // Approved virtual contents of the deleted article are
                                        // queued for regeneration too. Their duplicate test pairs
                                        // each entity's ContentId with the deleted article's
                                        // NodeId.
                                        if (virtualContents != null && virtualContents.Count > 0)
                                        {
                                            foreach (var entity in virtualContents)
                                            {
                                                if (entity.Status == Status.Approve && !articleList.Exists(x => x.ContentId == entity.ContentId &&
                                                                                                                x.NodeId ==
                                                                                                                deleteArticle.NodeId))
                                                {
                                                    articleList.Add(entity);
                                                }
                                            }
                                        }

                                        //发布到虚拟栏目
                                        baseContentLogicHelper.SendVirtualContent(deleteArticle, deleteArticle.Status);

                                        //将全文索引移动到删除索引池中
                                        indexInstructionProvider.AddDeleteInstruction("ArticleIndexContentProvider",
                                            deleteArticle.ContentId);

                                        // Audit records and special-section links are removed only
                                        // for the node's mold type. Special-section rows are
                                        // matched on both ContentId and the section's mold type,
                                        // so rows of other mold types with the same ContentId are
                                        // left alone.
                                        if (contentMold != null)
                                        {
                                            //清除审核记录
                                            Logic.DeleteAuditRecord(deleteArticle.ContentId, contentMold.MoldType);

                                            //清除关联到的专题信息
                                            specialSectionContentLogic.BatchDelete(c =>
                                                c.ContentId == deleteArticle.ContentId &&
                                                c.SpecialSection.ContentMold.MoldType == contentMold.MoldType);
                                        }

                                        //清除视图缓存（栏目下的所有栏目页、内容页）
                                        contentManageViewCacheManager.ClearViewCachesByNodeId(deleteArticle.NodeId.Value,
                                            nodeLogic.GetAffectedNodes);

                                        //清除模型关联的其它表数据
                                        if (contentMold != null)
                                        {
                                            // Every delegate registered in
                                            // RelationDeleteManager.ContentRelations is called
                                            // with the ContentId and the mold type as a string.
                                            // This clears tables that other modules tie to this
                                            // content before the article row itself is deleted.
                                            foreach (var depthRelation in RelationDeleteManager.ContentRelations)
                                            {
                                                depthRelation.Value(deleteArticle.ContentId, contentMold.MoldType.ToString());
                                            }
                                        }

                                        //删除文章数据 
                                        Logic.Delete(deleteArticle.ContentId);
                                        // This branch is reached only after Logic.Delete has
                                        // returned. It writes a Success history row and reports
                                        // Status 1 with the node's MoldId.
                                        operationTitle = "删除 " + deleteArticle.Title + " 文章成功！\r\n";
                                        AddArticleImportHistory(importHistory, importHistoryLogic, deleteArticle.ContentId, operationTitle, OperationType.Delete, ImportStatus.Success, deleteArticle.Title, node.SiteId);
                                        deleteResult.ContentId = deleteArticle.ContentId;
                                        deleteResult.MoldId = node.MoldId;
                                        deleteResult.Status = 1;
                                        jsonResults.Add(deleteResult);
                                    }
                                    else
                                    {
                                        // Set when the article's Inputter is not the acting
                                        // non-super administrator.
                                        deleteError = true;
                                    }

                                }
                                else
                                {
                                    // Set when a node administrator lacks "Delete" permission on
                                    // the article's node.
                                    deleteError = true;
                                }

                            }
                            else
                            {
                                // Set when a non-super administrator is neither a site nor a node
                                // administrator for the article's site.
                                deleteError = true;
                            }

                            //当前管理员无权限删除文章，返回提示消息
                            if (deleteError)
                            {
                                // All three permission failures share this message, which names
                                // the site through node.Site. The item is recorded as a Fail
                                // history row and reported with Status 0.
                                operationTitle = "该站点：" + node.Site.SiteName + " 管理员无权限删除这篇文章！" + "\r\n";
                                erorContent += operationTitle;
                                AddArticleImportHistory(importHistory, importHistoryLogic, deleteArticle.ContentId, operationTitle, OperationType.Delete, ImportStatus.Fail, deleteArticle.Title, node.SiteId);
                                deleteResult.ContentId = deleteArticle.ContentId;
                                deleteResult.MoldId = node.MoldId;
                                deleteResult.Status = 0;
                                jsonResults.Add(deleteResult);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Failures during lookup, permission checking or cleanup are logged to
                        // file. The item gets a Fail history row using the title and site captured
                        // so far, and is reported with the payload's ContentId and MoldId. The
                        // loop then continues with the next item.
                        Logger.AddFileLog(e, "删除数据发生错误！\r\n" + e.Message);
                        operationTitle = "删除 " + deleteAtrticleTitle + " 文章时出现错误：\r\n";
                        erorContent += operationTitle;
                        AddArticleImportHistory(importHistory, importHistoryLogic, article.ContentId, operationTitle, OperationType.Delete, ImportStatus.Fail, deleteAtrticleTitle, deleteSiteId);
                        deleteResult.ContentId = article.ContentId;
                        deleteResult.MoldId = article.MoldId;
                        deleteResult.Status = 0;
                        jsonResults.Add(deleteResult);
                    }
                }

                //调用静态页【生成/更新】服务
                UpdateStaticHtml(articleList, adminName, "删除");

                //是否有部分删除失败的情况
                if (!string.IsNullOrEmpty(erorContent))
                {
                    // Any error text from validation, permission or per-item failures turns the
                    // response into Status 0, while the results still list the items that
                    // succeeded. Items whose ContentId matched no article add no text and so do
                    // not trigger this branch.
                    jsonViewModel.Status = 0;
                    jsonViewModel.ResultMessage = "删除数据成功，但部分无法删除的异常情况: " + erorContent;
                    jsonViewModel.ResultContent = jsonResults;
                    jsonString = JsonConvert.SerializeObject(jsonViewModel);
                    return Ok(jsonString);
                }
            }
            catch (Exception e)
            {
                // Reached for failures outside the per-item handlers. jsonResults may already hold
                // entries for items processed before the failure.
                Logger.AddFileLog(e, "删除数据发生错误！\r\n" + e.Message);
                jsonViewModel.Status = -1;
                jsonViewModel.ResultMessage = "发生错误中断操作！";
                jsonViewModel.ResultContent = jsonResults;
                jsonString = JsonConvert.SerializeObject(jsonViewModel);
                return Ok(jsonString);
            }

            // Status 1 is reached only when no item added error text. That includes the case of an
            // empty Content array, which yields an empty ResultContent.
            jsonViewModel.Status = 1;
            jsonViewModel.ResultMessage = "删除数据成功！";
            jsonViewModel.ResultContent = jsonResults;
            jsonString = JsonConvert.SerializeObject(jsonViewModel);
            return Ok(jsonString);
        }

        /// <summary>
        /// 更新点击量（浏览记录）
        /// </summary>
        /// <param name="contentId">文章Id</param>
        [HttpGet]
        public void UpdateHitCount(int contentId)
        {
            //如果传进来的文章id为0则直接返回
            if (contentId <= 0)
            {
                // Ids of zero or below are ignored without touching counters.
                return;
            }
            // The hit is always recorded as a Mobile device hit. It is recorded before the article
            // is loaded, so it is requested even for an id with no matching article.
            articleService.UpdateHits(contentId, DeviceType.Mobile);


            // Node traffic is added only when the article exists, using the article's node and
            // that node's site, again as Mobile.
            var article = articleService.GetEntity(contentId);
            if (article != null)
            {
                var node = nodeService.GetEntity(article.NodeId.Value);
                NodeTrafficService.AddNodeTraffic(Convert.ToInt32(article.NodeId), DeviceType.Mobile, node.SiteId);
            }
        }

        /// <summary>
        /// 获取文章列表
        /// </summary>
        /// <param name="identifier">栏目标识、文章标题</param>
        /// <param name="count">返回数量</param>
        /// <param name="includePic">：是否只返回包含缩略图的相关文章 <para/>
        /// true：只返回包含缩略图数据，false：返回所有数据 <para/>
        /// </param>
        /// <param name="includeChildNodes">包含子栏目的数据<para/>
        /// 为false：则只返回本栏目的（不包含子栏目的）<para/>
        /// </param>
        /// <param name="initExtendContent">
        /// 是否要启用扩展字段和扩展关联字段内容。<para/>
        /// ture：是，false：否。如果选择是则查询的时候会进行relationextendfield表、<para/>
        /// extendfield表的查询，因此会影响性能。进而要求之前数据库进行相应字段的索引优化。<para/>
        /// extendcontent 字段的索引格式如下： [extendcontent] ASC,[ContentId] ASC <para/>
        /// relationextendfield 字段的索引如下：[ContentId] ASC <para/>
        /// </param>
        /// <param name="keyword">检索关键词数组<para/> 
        /// 每个关键词会到，文章标题、文章小标题、文章别名、作者、来源等字段里匹配<para/>
        /// </param>
        /// <param name="orderBy">排序方式：按某个字段进行排序</param>
        /// <param name="siteId">站点-Id</param>
        /// <param name="tag">标签</param>
        /// <returns>Article列表</returns>
        [DisableValidateAntiForgeryToken, ContentApiValidation, ApiDataCache]
        public virtual IActionResult GetList(string identifier, int count, bool includePic = false,
            bool includeChildNodes = true, bool initExtendContent = false, string keyword = "", string orderBy = "",
            int siteId = 1, string tag = "")
        {
            var site = siteLogic.GetEntity(s => s.SiteId == siteId);
            // GetContentData applies the node, keyword, tag, picture, child-node and ordering
            // filters. Take(count) is applied again on the projection, so at most count items are
            // returned.
            var articlesResult = GetContentData(identifier, count, includePic, includeChildNodes, initExtendContent,
                keyword, orderBy, siteId, tag: tag);
            // The two projections differ only in ExtendContent. Only this branch includes it: an
            // empty string becomes an empty object, and any other value goes through ConverJson.
            if (initExtendContent)
            {
                // FeaturedImage comes from the article's node and ContentFeaturedImage from the
                // article itself. Each is null when its source is null and otherwise becomes an
                // absolute URL. Content is ContentIntro with a limit of 100 and a "..." suffix.
                var result = articlesResult.Select(x => new
                {
                    x.ContentId,
                    x.NodeId,
                    FeaturedImage = x.Node.FeaturedImage == null
                        ? null
                        : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.Node.FeaturedImage)),
                    Title = x.Title,
                    NodeName = x.Node.NodeName,
                    x.Node.MoldId,
                    x.LinkUrl,
                    Content = ContentIntro(x, 100, "..."),
                    ContentFeaturedImage = x.FeaturedImage == null
                        ? null
                        : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.FeaturedImage)),
                    x.Author,
                    x.CopyFrom,
                    x.Hits,
                    x.PublishTime,
                    ExtendContent = x.ExtendContent == string.Empty ? new { } : ConverJson(x.ExtendContent),
                    xRouteUrl = string.IsNullOrEmpty(x.ContentRouteUrl) ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.ContentRouteUrl))
                }).Take(count).ToList();

                return base.JsonSuccessResult(result);
            }
            else
            {
                // This is the same shape as above minus ExtendContent. The field order differs,
                // which only affects the order of properties in the serialized JSON.
                var result = articlesResult.Select(x => new
                {
                    x.ContentId,
                    FeaturedImage = x.Node.FeaturedImage == null
                        ? null
                        : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.Node.FeaturedImage)),
                    x.NodeId,
                    Title = x.Title,
                    NodeName = x.Node.NodeName,
                    x.Node.MoldId,
                    x.LinkUrl,
                    Content = ContentIntro(x, 100, "..."),
                    ContentFeaturedImage = x.FeaturedImage == null
                        ? null
                        : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.FeaturedImage)),
                    x.Author,
                    x.CopyFrom,
                    x.Hits,
                    x.PublishTime,
                    xRouteUrl = string.IsNullOrEmpty(x.ContentRouteUrl) ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.ContentRouteUrl))
                }).Take(count).ToList();

                return base.JsonSuccessResult(result);
            }
        }

        /// <summary>
        /// 获取分页文章列表
        /// </summary>
        /// <param name="identifier">栏目标识、文章标题</param>
        /// <param name="pageId">当前页面</param>
        /// <param name="pageSize">每页数量</param>
        /// <param name="includePic">：是否只返回包含缩略图的相关文章 <para/>
        /// true：只返回包含缩略图数据，false：返回所有数据 <para/>
        /// </param>
        /// <param name="includeChildNodes">包含子栏目的数据<para/>
        /// 为false：则只返回本栏目的（不包含子栏目的）<para/>
        /// </param>
        /// <param name="initExtendContent">
        /// 是否要启用扩展字段和扩展关联字段内容。<para/>
        /// ture：是，false：否。如果选择是则查询的时候会进行relationextendfield表、<para/>
        /// extendfield表的查询，因此会影响性能。进而要求之前数据库进行相应字段的索引优化。<para/>
        /// extendcontent 字段的索引格式如下： [extendcontent] ASC,[ContentId] ASC <para/>
        /// relationextendfield 字段的索引如下：[ContentId] ASC <para/>
        /// </param>
        /// <param name="keyword">检索关键词数组<para/> 
        /// 每个关键词会到，文章标题、文章小标题、文章别名、作者、来源等字段里匹配<para/>
        /// </param>
        /// <param name="orderBy">排序方式：按某个字段进行排序</param>
        /// <param name="siteId">站点编号</param>
        /// <param name="tag">标签</param>
        /// <param name="includeActualContent">是否包含实际内容</param>
        /// <returns>Article列表</returns>
        [DisableValidateAntiForgeryToken, ContentApiValidation, ApiDataCache]
        public virtual IActionResult GetPageList(string identifier, int pageId, int pageSize,
            bool includePic = false, bool includeChildNodes = true, bool initExtendContent = false, string orderBy = "",
            string keyword = "", int siteId = 1, string tag = "", bool includeActualContent = true)
        {
            var site = siteLogic.GetEntity(s => s.SiteId == siteId);
            // The arguments are passed by position, so their order must follow
            // GetContentDataPage's parameter list, which differs from this method's own order.
            // includePic and keyword sit in different places here.
            var articlesResult = GetContentDataPage(identifier, pageId, pageSize, includeChildNodes, initExtendContent, orderBy, keyword, includePic, siteId, tag, includeActualContent);
            // Page count and total item count are read from the paged result before projection.
            // They describe the whole query, not just this page.
            var pageCount = articlesResult.PageCount;
            var totalCount = articlesResult.TotalItemCount;

            #region MyRegion

            // UpdateTime repeats PublishTime. Inputter and AuthorName turn null into an empty
            // string. ExtendContent is parsed only when initExtendContent is true and the stored
            // text is non-empty; otherwise it is null.
            var result = articlesResult.Select(x =>
                new
                {
                    x.ContentId,
                    x.NodeId,
                    ContentFeaturedImage =
                        x.FeaturedImage == null
                            ? null
                            : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.FeaturedImage)),
                    x.Author,
                    x.CopyFrom,
                    Title = x.Title,
                    NodeName = x.Node.NodeName,
                    x.Node.MoldId,
                    x.LinkUrl,
                    Content = ContentIntro(x, 100, "..."),
                    x.Hits,
                    x.PublishTime,
                    UpdateTime = x.PublishTime,
                    x.Subheading,
                    x.Status,
                    Inputter = x.Inputter ?? string.Empty,
                    AuthorName = x.Author ?? string.Empty,
                    x.WordQuantity,
                    x.AudioQuantity,
                    x.MultimediaQuantity,
                    x.PhotoQuantity,
                    Node = new { Id = x.NodeId, x.Node.NodeName },
                    ExtendContent = (initExtendContent && !string.IsNullOrEmpty(x.ExtendContent))
                        ? ConverJson(x.ExtendContent)
                        : null,
                    xRouteUrl = string.IsNullOrEmpty(x.ContentRouteUrl) ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.ContentRouteUrl))
                }).ToList();
            #endregion

            // Returns the page's items together with the page count and total count from the paged
            // query.
            return base.JsonSuccessPageResult(result, pageCount, totalCount);
        }

        /// <summary>
        /// 获取分页文章列表并按照日期进行分组
        /// <para/>
        /// 注意： 此方法没有初始化扩展模板字段内容。initExtendContent
        /// </summary>
        /// <param name="identifier">栏目标识、文章标题</param>
        /// <param name="pageid">当前页码</param>
        /// <param name="pageSize">分页大小</param>
        /// <param name="includePic">是否只包含图片 </param>
        /// <param name="includeChildNodes">包含子栏目的数据 </param>
        /// <param name="initExtendContent"> 是否要启用扩展字段和扩展关联字段内容</param>
        /// <param name="orderBy">排序方式</param>
        /// <param name="keyword">检索关键词</param>
        /// <param name="siteId">站点编号</param>
        /// <returns>按日期分组的Article列表</returns>
        [DisableValidateAntiForgeryToken, ContentApiValidation, ApiDataCache]
        public virtual IActionResult GetDateGroupPageList(string identifier, int pageid, int pageSize,
            bool includePic = false, bool includeChildNodes = true, bool initExtendContent = false,
            string orderBy = "",
            string keyword = "", int siteId = 1)
        {
            // No tag is passed here, and initExtendContent only reaches the query; the projection
            // below does not output extended fields.
            var articlesResult = GetContentDataPage(identifier, pageid, pageSize, includeChildNodes, initExtendContent, orderBy, keyword, includePic, siteId);
            var pageCount = articlesResult.PageCount;
            var totalCount = articlesResult.TotalItemCount;
            // Grouping runs only over the current page's articles, keyed by publish date as
            // yyyy-MM-dd. For example, a page with two articles from one day and one from the next
            // gives two groups. pageCount and totalCount still count articles, not groups.
            var groups = articlesResult.GroupBy(x => x.PublishTime.ToString("yyyy-MM-dd")).ToList();

            #region 返回数据

            // Each group becomes a PublishTime key with its articles under ContentData. Here
            // FeaturedImage is the article's own image, not the node's.
            var rsuult = groups.Select(b =>
                new
                {
                    PublishTime = b.Key,
                    ContentData = b.Select(x => new
                    {
                        x.ContentId,
                        x.NodeId,
                        FeaturedImage = x.FeaturedImage == null
                            ? null
                            : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.FeaturedImage)),
                        x.Author,
                        x.CopyFrom,
                        Title = x.Title,
                        NodeName = x.Node.NodeName,
                        x.LinkUrl,
                        Content = ContentIntro(x, 100, "..."),
                        x.Hits,
                        x.PublishTime
                    }),
                }).ToList();

            #endregion

            return base.JsonSuccessPageResult(rsuult, pageCount, totalCount);
        }

        /// <summary>
        /// 获取第一篇文章
        /// </summary>
        /// <param name="identifier">栏目唯一标识</param>
        /// <param name="siteId">站点编号</param>
        /// <returns>文章数据</returns>
        [DisableValidateAntiForgeryToken, ContentApiValidation, ApiDataCache]
        public IActionResult GetFirstArticle(string identifier, int siteId)
        {
            var nodeService = this.nodeService;
            //栏目
            var node = nodeService.GetNodeByIdentifier(identifier, siteId);
            // An identifier with no matching node in the site still returns a success result, with
            // an empty object as data.
            if (node == null)
            {
                return base.JsonSuccessResult(new { });
            }

            // Only the node itself is searched, not its child nodes. The newest approved article
            // is picked through the " PublishTime desc" ordering string, and the node's SiteId
            // must match the requested site.
            var article = Logic.FirstOrDefault(a => a.NodeId == node.NodeId && a.Status == Status.Approve && a.Node.SiteId == siteId, " PublishTime desc");
            if (article != null)
            {
                // NodeName comes from the node already loaded, and FeaturedImage from the article,
                // turned into an absolute URL when it is present.
                var entity = new
                {
                    article.ContentId,
                    article.NodeId,
                    article.Title,
                    FeaturedImage = article.FeaturedImage == null
                        ? null
                        : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(article.FeaturedImage)),
                    NodeName = node.NodeName,
                    Content = ContentIntro(article, 100, "..."),
                    article.Hits,
                    article.PublishTime
                };
                return base.JsonSuccessResult(entity);
            }
            else
            {
                // No approved article in the node also gives a success result with an empty
                // object, the same shape as an unknown identifier.
                return base.JsonSuccessResult(new { });
            }
        }
    }
}
