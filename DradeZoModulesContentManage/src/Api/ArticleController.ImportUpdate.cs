/*
 * Updates one existing article from a JSON payload and answers with a serialized status object:
 * Status -1 means the input was unusable or an unexpected exception occurred, 0 means the update
 * stopped or finished with errors, and 1 means full success. The request is split into import
 * settings and article content, checked for required fields, and then matched against the stored
 * article and the administrator's super-admin, site, node and edit rights. Once allowed,
 * referenced media is handled by UploadContent and the stored row and its virtual contents are
 * overwritten and set to pending audit. After that, the search index, route, view cache, full-text
 * keywords, import history and static pages are refreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DradeZo.Foundation;
using DradeZo.Foundation.EntityFrameworkCore;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.ViewModel;

namespace DradeZo.Modules.ContentManage.Api
{
    /// <summary>
    /// 文章API控制器
    /// </summary>
    public partial class ArticleController : BaseContentController<Article, ArticleLogic, ArticleHistory, ArticleHistoryLogic>
    {
        /// <summary>
        /// 更新文章(使用此方法前请确认setting.config文件中的配置是否配置正确，否则可能会导致，无法导入或者导入文件到错误路径的问题)
        /// </summary>
        /// <param name="json">
        /// {
        ///   "ImportContent": {
        ///     "ContentId": 1,
        ///     "Title": "文章测试3",
        ///     "Content": "文章测试内容",
        ///     "MoldId": "1",
        ///     "NodeId": "6"
        ///   },
        ///   "ImportSetting": {
        ///     "AdministratorId": "1",
        ///     "FileType": "Local"
        ///   }
        /// }
        ///
        /// AdministratorId 创建导入操作的用户，该参数是必须项
        ///        FileType  导入文件的类型，分为本地文件和网络文件,local 表示 本地文件，web 表示网络文件.
        /// </param>
        /// <remarks>
        ///     本方法执行过程中出现的错误信息都会记录到数据库中，查看数据统一到 设置->导入与导出管理 界面查看
        /// </remarks>
        [DisableValidateAntiForgeryToken]
        [WebApiAuthorize]
        public ActionResult Update(Object json)
        {
            // Every exit serializes this object into a string and returns it through Ok, so
            // failures arrive with an HTTP 200 and are told apart only by Status and
            // ResultMessage.
            var resultMessage = new ArticleImportJsonViewModel();
            var message = string.Empty;

            // A null body stops the call before any parsing, with Status -1.
            if (json == null)
            {
                resultMessage.Status = -1;
                resultMessage.ResultMessage = "服务器获取不到数据！请确认 setting.config 配置正确！";
                message = JsonConvert.SerializeObject(resultMessage);
                return Ok(message);
            }

            try
            {
                // error gathers problems found during and after the permission checks, and
                // seterror gathers field problems from the pre-checks. Either one being non-empty
                // at the end turns the reply into Status 0.
                var error = string.Empty;
                var seterror = string.Empty;
                // Each configured extension list is split on commas and passed with its
                // single-file size limit to UploadContent. These decide which images, videos and
                // files found in the content are processed.
                var imageExtensions = ContentManageConfig.Instance.ArticleContentImageUploadConfig.Extensions.Split(',');
                var videoExtensions = ContentManageConfig.Instance.ArticleContentVideoUploadConfig.Extensions.Split(',');
                var fileExtensions = ContentManageConfig.Instance.ArticleContentFileUploadConfig.Extensions.Split(',');
                var imageSizeLimit = ContentManageConfig.Instance.ArticleContentImageUploadConfig.FileSingleSizeLimit;
                var videoSizeLimit = ContentManageConfig.Instance.ArticleContentVideoUploadConfig.FileSingleSizeLimit;
                var fileSizeLimit = ContentManageConfig.Instance.ArticleContentFileUploadConfig.FileSingleSizeLimit;
                // Collects the article entries that were approved before this update, so their
                // static pages can be regenerated at the end.
                var nodes = new List<Article>();

                var administratorId = 0;
                var administratorName = string.Empty;

                #region 记录导入导出数据和设置变量

                // Each Add on this logic records one import-history row, on model-validation
                // failure, on success or on a failed write.
                var import = articleImportHistoryLogic;

                #endregion 记录导入导出数据和设置变量
                //首先获取数据
                var jObject = (JObject)JsonConvert.DeserializeObject(json.ToString());

                #region 实例化要导入的数据列表

                var importsetting = JsonConvert.DeserializeObject<ImportSettingViewModel>(jObject[ImportSetting].ToString());
                // FileType must equal Web or Local, ignoring case. For example "local" passes,
                // while "ftp" or an empty value returns Status -1 before any database access.
                if (string.IsNullOrEmpty(importsetting.FileType) || !(importsetting.FileType.Equals("Web", StringComparison.CurrentCultureIgnoreCase) || importsetting.FileType.Equals("Local", StringComparison.CurrentCultureIgnoreCase)))
                {
                    resultMessage.Status = -1;
                    resultMessage.ResultMessage = "setting.config中FileType（数据中包含的文件的类型）配置有误！";
                    message = JsonConvert.SerializeObject(resultMessage);
                    return Ok(message);
                }

                administratorId = importsetting.AdministratorId;

                // The administrator comes from the id in the settings, not from the caller's
                // session. If no entity is found, reading NickName throws and the outer catch
                // answers -1.
                var admin = administratorLogic.GetEntity(administratorId);

                administratorName = admin.NickName; //获取创建和修改该条导入数据的管理员昵称

                #region 实例化要导入的数据

                // The raw keys are scanned before deserializing because the typed Article cannot
                // show whether Hits or Priority were actually supplied. The flags set here decide
                // later whether the stored values are kept.
                var articleitems = (JObject)jObject[ImportContent];
                var hits = false;
                var priority = false;

                foreach (var item in articleitems)
                {
                    if (item.Key.ToLower() == "hits")
                    {
                        if (!string.IsNullOrEmpty(item.Value.ToString()))
                        {
                            hits = true;
                        }
                    }
                    if (item.Key.ToLower() == "priority")
                    {
                        if (!string.IsNullOrEmpty(item.Value.ToString()))
                        {
                            // Priority counts as supplied only when it parses as an integer from 0
                            // to 99. For example "150" leaves the flag false and the old priority
                            // is kept. A non-numeric value makes int.Parse throw, which ends in
                            // the outer catch.
                            if (int.Parse(item.Value.ToString()) <= 99 && int.Parse(item.Value.ToString()) >= 0)
                            {
                                priority = true;
                            }
                        }
                    }
                }
                var article = new Article();
                article = JsonConvert.DeserializeObject<Article>(articleitems.ToString());

                #endregion 实例化要导入的数据

                error = string.Empty;
                seterror = string.Empty;

                try
                {
                    // A non-link article, meaning one with an empty LinkUrl, must carry Content.
                    if (string.IsNullOrEmpty(article.LinkUrl) && string.IsNullOrEmpty(article.Content))
                    {
                        seterror = seterror + "非链接类型文章 " + article.Title + " 内容字段 Content 不可为空！\r\n";
                    }

                    // Both the MoldId and ContentId checks assign seterror instead of appending to
                    // it. The Title check appends.
                    if (article.MoldId == null)
                    {
                        seterror = "文章没有MoldId！无法更新该条数据！\r\n";
                    }

                    if (article.ContentId == 0)
                    {
                        seterror = "文章没有ContentId！无法更新该条数据！\r\n";
                    }

                    if (string.IsNullOrEmpty(article.Title))
                    {
                        seterror += "文章没有Title！无法更新该条数据！\r\n";
                    }
                }
                catch (Exception ex)
                {
                    // The title is read from a string dictionary of the raw content, because the
                    // typed article may not be usable when conversion failed.
                    var dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(articleitems.ToString());
                    var title = dictionary["Title"];

                    if (ex.Message.Contains("Error converting value {null}") || ex.Message.Contains("Could not convert"))
                    {
                        //以Title作为文章标识，抛出没有值的字段
                        var regex = new Regex(@"(?<=(Path '))[.\s\S]*?(?=(\'))", RegexOptions.IgnoreCase);
                        seterror = "文章 " + title + " 的字段 " + regex.Match(ex.Message).Value + " 没有值！\r\n" + seterror;
                    }
                    else
                    {
                        seterror = "文章 " + title + " 出现未知的错误\r\n";
                    }
                }

                #endregion 实例化要导入的数据列表

                #region 逐条导入数据

                // Pre-check failures return Status 0 at once, without writing an import-history
                // row.
                if (!string.IsNullOrEmpty(seterror))
                {
                    error = "数据更新操作执行有误！ \r\n 执行过程中有以下错误：\r\n" + seterror;
                    resultMessage.Status = 0;
                    resultMessage.ResultMessage = error.Replace("\\", "/");
                    message = JsonConvert.SerializeObject(resultMessage);
                    return Ok(message);
                }

                try
                {
                    var importHistory = new ArticleImportHistory();

                    // Super-admin status is computed once here and used both for ownership and for
                    // skipping the site-role lookup.
                    var isSuperAdmin = administratorLogic.IsSupperAdmin(admin.AdministratorId);

                    //防止获取栏目为null
                    var oldArticle = Logic.GetEntity(article.ContentId);
                    var status = oldArticle?.Status;
                    // Only a super admin or the administrator whose name matches the stored
                    // Inputter may update. A missing article takes the same refusal branch.
                    if (oldArticle != null && (isSuperAdmin || oldArticle.Inputter == admin.AdministratorName))
                    {
                        importHistory.Title = oldArticle.Title;
                        importHistory.OperationTime = DateTime.Now;

                        // The ambient site context is filled with this administrator's info,
                        // roles, site permission sets and super-admin flag, so the logic calls
                        // below act as this administrator.
                        SiteContext.Current.Admin.AdministratorInfo = admin;
                        SiteContext.Current.Admin.Roles = managerProvider.GetCurrentAdminRoleIds(administratorId);
                        SiteContext.Current.Admin.SitePermissionSets = managerProvider.GetCurrentAdminSitePermissionSetIds(administratorId, false);
                        SiteContext.Current.Admin.IsSuperAdmin = isSuperAdmin;

                        //修复设置子级分类后，转移至下级，无法更新问题。
                        var articleNode = nodeLogic.GetEntity(oldArticle.NodeId.Value);
                        var SiteId = articleNode.SiteId;//获取节点所属站点的ID
                        article.NodeId = articleNode.NodeId;
                        articleLogic.SetRootNodeIdAndMasterNodeId(article, articleNode);

                        importHistory.SiteId = SiteId;
                        importHistory.OperationType = OperationType.Update;
                        importHistory.OperationTime = DateTime.Now;
                        // Super admins keep the 未登录 default. Only other administrators have their
                        // role looked up for the node's site.
                        var siteMangerRole = SiteUserIdentity.未登录;
                        if (!isSuperAdmin)
                        {
                            siteMangerRole = SiteManager.SiteAuthorize(admin.AdministratorName, SiteId);
                        }

                        //增加站点管理权限判断
                        if (isSuperAdmin || siteMangerRole != SiteUserIdentity.未登录 ||
                        siteMangerRole == SiteUserIdentity.栏目管理员)//非超级管理员或以上角色
                        {
                            var rightsBase = true;
                            var rightsAllow = true;
                            // A 栏目管理员 must pass three checks: the module-level Manage right, the
                            // Edit right on the article's node, and the edit-state rule below.
                            // Other roles that reach this point keep both flags true.
                            if (siteMangerRole == SiteUserIdentity.栏目管理员)
                            {
                                //管理员信息
                                //验证栏目权限
                                rightsAllow = Logic.RoleAuthorize(SiteId, "ContentManage",
                                    "BaseContent",
                                    "Manage", admin.AdministratorName);
                                rightsBase = nodeInformationPermission.AuthorizeByNodeId(oldArticle.NodeId.Value,
                                                "Edit", admin.AdministratorId, SiteId);
                                //验证数据编辑权限
                                if (rightsBase)
                                {
                                    // An article whose status value is 98 or higher can be edited
                                    // only when its node enables modification after audit.
                                    rightsBase = (int)oldArticle.Status < 98 || articleNode.EnableModifyAfterAudit;
                                }
                            }

                            if (rightsBase && rightsAllow)
                            {
                                //增加模型验证
                                var vcontext = new ValidationContext(article, null, null);
                                var vresults = new List<ValidationResult>();
                                // Data-annotation validation runs on the incoming article. The
                                // first failure records a Fail history row with the joined
                                // messages and returns Status 0 without touching the database.
                                if (!Validator.TryValidateObject(article, vcontext, vresults))
                                {
                                    importHistory.OperationResult = ImportStatus.Fail;
                                    importHistory.FailMessage = "模型验证失败";
                                    var validationErrors = string.Empty;
                                    foreach (var item in vresults)
                                    {
                                        validationErrors += item.ErrorMessage;
                                    }
                                    seterror = "文章 " + article.Title + ": 模型验证失败！" + validationErrors + seterror + "\r\n";
                                    importHistory.FailMessage += ": " + validationErrors;
                                    import.Add(importHistory);

                                    error = "数据更新操作执行完成！ \r\n 执行过程中有以下错误：\r\n" + error + seterror;
                                    resultMessage.Status = 0;
                                    resultMessage.ResultMessage = error.Replace("\\", "/");
                                    message = JsonConvert.SerializeObject(resultMessage);
                                    return Ok(message);
                                }

                                var uploadMessage = UploadContent(article, importsetting, SiteId, RegexUrl, imageExtensions, videoExtensions, fileExtensions, imageSizeLimit, videoSizeLimit, fileSizeLimit, ref error);

                                try
                                {
                                    SiteContext.Current.SiteId = articleNode.SiteId;

                                    //获取该文章的节点信息
                                    var node = nodeLogic.GetEntity(oldArticle.NodeId.Value);

                                    var virtualArticle = Logic.GetVirtualContent(article.ContentId);

                                    // The in-memory old article is marked pending audit before the
                                    // notify and reminder calls, so those calls see the new state.
                                    oldArticle.Status = Status.PendingAudit;

                                    Logic.ContentManageNotify(oldArticle, true, Url, false);

                                    Logic.SendNoticeRemindActualAndVirtual(oldArticle, administratorId, false, "", "");

                                    if (article.ContentId > 0)
                                    {
                                        indexInstructionProvider.AddDeleteInstruction("ArticleIndexContentProvider", oldArticle.ContentId);
                                    }

                                    article.StatusUpdateTime = null;
                                    // An unset UpdateTime that deserialized to the DateTime
                                    // default is replaced with the current time.
                                    if (article.UpdateTime == DateTime.Parse("0001/1/1 0:00:00"))
                                    {
                                        article.UpdateTime = DateTime.Now;
                                    }

                                    // Hits and Priority fall back to the stored values when the
                                    // payload did not supply them. This matters because the column
                                    // update below writes both.
                                    if (!priority)
                                    {
                                        article.Priority = oldArticle.Priority;
                                    }

                                    if (!hits)
                                    {
                                        article.Hits = oldArticle.Hits;
                                    }

                                    // Fills the word, photo, multimedia and audio counts that the
                                    // update writes.
                                    Logic.ComputeElementQuantity(article);

                                    // A LinkUrl made only of whitespace is saved as null, so the
                                    // article is not treated as a link article.
                                    if (article.LinkUrl != null && article.LinkUrl.Trim() == String.Empty)
                                    { article.LinkUrl = null; }

                                    //填充模板字段时判断字段权限
                                    if (siteMangerRole == SiteUserIdentity.栏目管理员)
                                    {
                                        Logic.FilterModelByFieldPermission(oldArticle, SiteId, admin.AdministratorId);
                                    }

                                    // Content that came from a push or a member submission keeps
                                    // AutoSync only if it was on and the new content matches the
                                    // old. Every other source type turns AutoSync off.
                                    if (oldArticle.SourceType == SourceType.Push || oldArticle.SourceType == SourceType.Submit)
                                    {
                                        article.AutoSync = oldArticle.AutoSync && Logic.IsSameContent(article, oldArticle);//如果开启会员推送的话更新同时关闭自动推送，这样会造成推送脏数据
                                    }
                                    else
                                    {
                                        article.AutoSync = false;
                                    }

                                    //自动同步会员贡献内容
                                    baseContentLogicHelper.AutoSyncPushContent(article, oldArticle);

                                    // Adds the stored article to the static-regeneration list if
                                    // it was approved before this update, without duplicating the
                                    // same ContentId and NodeId pair.
                                    if (status == Status.Approve && !nodes.Exists(x => x.ContentId == oldArticle.ContentId && x.NodeId == oldArticle.NodeId))
                                    {
                                        nodes.Add(oldArticle);
                                    }

                                    // Updates the stored row in place, writing only the properties
                                    // in the initializer. Status is forced to PendingAudit and
                                    // SourceType to APIImport, and PublishTime is left unchanged.
                                    Logic.Repository.DbSet
                                        .Where(x => x.ContentId == article.ContentId)
                                        .Update(x => new Article()
                                        {
                                            Title = article.Title,
                                            TitleIntact = article.TitleIntact,
                                            Subheading = article.Subheading,
                                            Content = article.Content,
                                            LinkUrl = article.LinkUrl,
                                            Intro = article.Intro,
                                            Keyword = article.Keyword,
                                            Author = article.Author,
                                            CopyFrom = article.CopyFrom,
                                            FeaturedImage = article.FeaturedImage,
                                            Hits = article.Hits,
                                            Priority = article.Priority,
                                            UpdateTime = article.UpdateTime,
                                            Status = Status.PendingAudit,
                                            WordQuantity = article.WordQuantity,
                                            PhotoQuantity = article.PhotoQuantity,
                                            MultimediaQuantity = article.MultimediaQuantity,
                                            AudioQuantity = article.AudioQuantity,
                                            SourceType = SourceType.APIImport
                                        });

                                    // The in-memory article is given the pending state and the
                                    // stored BelongSiteId so that SetNodeExistsPendingAudit sees
                                    // the saved values.
                                    article.Status = Status.PendingAudit;
                                    article.BelongSiteId = oldArticle.BelongSiteId;
                                    articleLogic.SetNodeExistsPendingAudit(article, articleNode, oldArticle);

                                    // Each virtual content receives the same text fields and
                                    // counts plus PublishTime, but not Hits, Priority, UpdateTime
                                    // or SourceType. Approved ones are queued for static
                                    // regeneration first.
                                    if (virtualArticle != null && virtualArticle.Count > 0)
                                    {
                                        foreach (var item in virtualArticle)
                                        {
                                            if (item.Status == Status.Approve && !nodes.Exists(x => x.ContentId == item.ContentId && x.NodeId == item.NodeId))
                                            {
                                                nodes.Add(item);
                                            }
                                            Logic.Repository.DbSet
                                                .Where(x => x.ContentId == item.ContentId)
                                                .Update(x => new Article()
                                                {
                                                    Title = article.Title,
                                                    TitleIntact = article.TitleIntact,
                                                    Subheading = article.Subheading,
                                                    Content = article.Content,
                                                    LinkUrl = article.LinkUrl,
                                                    Intro = article.Intro,
                                                    Keyword = article.Keyword,
                                                    Author = article.Author,
                                                    CopyFrom = article.CopyFrom,
                                                    FeaturedImage = article.FeaturedImage,
                                                    PublishTime = article.PublishTime,
                                                    Status = Status.PendingAudit,
                                                    WordQuantity = article.WordQuantity,
                                                    PhotoQuantity = article.PhotoQuantity,
                                                    MultimediaQuantity = article.MultimediaQuantity,
                                                    AudioQuantity = article.AudioQuantity
                                                });
                                        }
                                    }

                                    // The route URL, the view caches of the node and its affected
                                    // nodes, and the full-text keywords are refreshed only after
                                    // the rows are written.
                                    Logic.UpdateContentRouteUrl(article);

                                    contentManageViewCacheManager.ClearViewCachesByNodeId(node.NodeId, nodeLogic.GetAffectedNodes);

                                    fulltextSearchProvider.AddFullTextByKeyword(article.Keyword);

                                    importHistory.ContentId = article.ContentId;
                                    importHistory.OperationResult = ImportStatus.Success;

                                    // Upload problems still leave the result as Success, but the
                                    // history row keeps the upload message.
                                    if (!string.IsNullOrEmpty(error))
                                    {
                                        importHistory.FailMessage = "数据更新操作执行完成！ \r\n 执行过程中有以下错误：\r\n" + uploadMessage + "\r\n";
                                    }

                                    import.Add(importHistory);

                                    // Regenerates static pages for the entries that were approved
                                    // before this update. Nothing is regenerated when nodes is
                                    // empty.
                                    UpdateStaticHtml(nodes, administratorName, "更新");
                                }
                                catch (Exception ee)
                                {
                                    importHistory.OperationResult = ImportStatus.Fail;
                                    importHistory.FailMessage = "更新 " + article.Title + " 文章时出现错误：\r\n" + ee.Message + "\r\n";
                                    import.Add(importHistory);

                                    error = error + "更新 " + article.Title + " 文章时出现错误：\r\n" + ee.Message + "\r\n";

                                    Logger.AddFileLog(ee, importHistory.FailMessage);
                                }
                            }
                            else
                            {
                                if (!rightsAllow)
                                {
                                    error = "没有内容管理模块权限，管理员无权限导入！\r\n" + error;
                                }
                                else
                                {
                                    error = "该节点：" + articleNode.NodeName + " 管理员无权限导入！\r\n" + error;
                                }
                            }
                        }
                        else
                        {
                            error = "该站点：" + articleNode.Site.SiteName + " 管理员无权限导入！\r\n" + error;
                        }
                    }
                    else
                    {
                        error = "该文章管理员无权限更新！\r\n" + error;
                    }
                }
                catch (Exception ee)
                {
                    // Failures from the permission lookups or from history writes outside the
                    // inner try are logged here. The article title is placed in front of error.
                    error = article.Title + " 更新时发生错误！\r\n" + error;
                    Logger.AddFileLog(ee, article.Title + " 更新时发生错误！\r\n" + ee.Message + "\r\n");
                }

                #endregion 逐条导入数据

                // Any collected error or field problem produces Status 0 with the combined text.
                // Backslashes are changed to forward slashes.
                if (!string.IsNullOrEmpty(error) || !string.IsNullOrEmpty(seterror))
                {
                    error = "数据更新操作执行完成！ \r\n 执行过程中有以下错误：\r\n" + error + seterror;
                    resultMessage.Status = 0;
                    resultMessage.ResultMessage = error.Replace("\\", "/");
                    message = JsonConvert.SerializeObject(resultMessage);
                    return Ok(message);
                }
            }
            catch (Exception ex)
            {
                // Parsing failures, a missing administrator and any other exception not caught
                // earlier are logged and answered with Status -1 and a generic message.
                Logger.AddFileLog(ex, "更新数据发生错误！\r\n" + ex.Message);
                resultMessage.Status = -1;
                resultMessage.ResultMessage = "更新数据发生错误";
                message = JsonConvert.SerializeObject(resultMessage);
                return Ok(message);
            }

            // Status 1 is reached only when both error and seterror stayed empty.
            resultMessage.Status = 1;
            resultMessage.ResultMessage = "更新数据成功！";
            message = JsonConvert.SerializeObject(resultMessage);
            return Ok(message);
        }
    }
}
