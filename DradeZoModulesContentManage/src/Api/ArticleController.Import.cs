/*
 * Takes a JSON body that holds one setting object and one array of articles. Each article is
 * checked against its target node, the node's content mold and the named administrator's rights on
 * the site and node. Articles that pass are saved as pending-audit content, with an import history
 * row for each one that reaches that stage. A failure in one item never stops the loop: it goes
 * into running message strings that are joined into one error text, and each handled item adds a
 * result entry that pairs its OriginalId with the new ContentId (0 on failure) and a mold id.
 * Every answer is HTTP 200 carrying a serialized view model. Its Status is -1 for a rejected
 * request or an escaped exception, 0 when the import finished with errors, and 1 when no item
 * produced any message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Config;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using Microsoft.EntityFrameworkCore;
using System.Web;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Hosting;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Logging;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.Common.Models;
using Microsoft.Extensions.Logging;
using DradeZo.Modules.ContentManage.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DradeZo.Modules.ContentManage.Api
{
    public partial class ArticleController : BaseContentController<Article,ArticleLogic, ArticleHistory, ArticleHistoryLogic>
    {
        /// <summary>
        /// Every exit, failures included, returns Ok with the view model serialized by Json.NET, so
        /// callers must read Status rather than the HTTP status code.
        /// </summary>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public ActionResult Import([FromBody] object json)
        {
            var result = new ArticleImportJsonViewModel();
            // The list is created outside the try so that the outer catch can still return the
            // entries gathered before a failure.
            var listResultContent = new List<object>();
            // A null body is rejected with Status -1 before any parsing happens.
            if(json == null)
            {
                result.Status = -1;
                result.ResultMessage = "服务器获取不到数据！请确认 setting.config 配置正确！";
                var returnString = JsonConvert.SerializeObject(result);
                return Ok(returnString);
            }
            try
            {           
                // The configured extension lists are split on commas only, so each entry is kept
                // exactly as written, with no trimming; these lists and the size limits below are
                // used only by UploadContent.
                var imgExtensList = ContentManageConfig.Instance.ArticleContentImageUploadConfig.Extensions.Split(',');
              
                var videoExtensList = ContentManageConfig.Instance.ArticleContentVideoUploadConfig.Extensions.Split(',');
                var fileExtensList = ContentManageConfig.Instance.ArticleContentFileUploadConfig.Extensions.Split(',');
                var imgSingleSizeLimit = ContentManageConfig.Instance.ArticleContentImageUploadConfig.FileSingleSizeLimit;
                var videoSingleSizeLimit = ContentManageConfig.Instance.ArticleContentVideoUploadConfig.FileSingleSizeLimit;
                var fileSingleSizeLimit = ContentManageConfig.Instance.ArticleContentFileUploadConfig.FileSingleSizeLimit;

               
                // history is an alias of the injected import-history logic; rows are added through
                // it only for items that get past the permission checks.
                var history = articleImportHistoryLogic;
                string msg = string.Empty;
                string lastError = string.Empty;
                // msg collects upload, save and permission messages, and is also passed by ref to
                // UploadContent; lastError collects per-item check and validation messages;
                // allErrors gathers both across all items.
                string allErrors = string.Empty;

                // The body is turned back into text and parsed again as a JObject; if the setting
                // key is missing, ToString on the null token throws, and the request ends in the
                // outer catch with Status -1.
                var obj = (JObject)JsonConvert.DeserializeObject(json.ToString());
                var objSetting =  JsonConvert.DeserializeObject<ImportSettingViewModel>(obj[ImportSetting].ToString());
                // FileType must be "web" or "local", compared case-insensitively; any other value,
                // including empty, rejects the whole request before any item is read.
                if (string.IsNullOrEmpty(objSetting.FileType) || (!objSetting.FileType.Equals("web", StringComparison.CurrentCultureIgnoreCase) && !objSetting.FileType.Equals("local", StringComparison.CurrentCultureIgnoreCase)))
                {
                    result.Status = -1;
                    result.ResultMessage = "setting.config中FileType（数据中包含的文件的类型）配置有误！";
                    var returnString = JsonConvert.SerializeObject(result);
                    return Ok(returnString);
                }
                // The administrator is taken from the setting object, and every article is
                // imported and permission-checked as that administrator.
                var administratorId = objSetting.AdministratorId;
                var administrator = administratorLogic.GetEntity(administratorId);
                // If the content key is missing, the cast yields null and the foreach throws into
                // the outer catch.
                var jarry = (JArray)obj[ImportContent];
                foreach (var item in jarry)
                {
                    // originalId starts at 0, so an item whose deserialization fails reports
                    // OriginalId 0.
                    var originalId = 0;
                    var resultContent = new ImportResultContentViewModel();
                    var article = new Article();
                    // Before resetting, the previous item's msg and lastError are flushed into
                    // allErrors; the last item is flushed after the loop. Example: if item 1 names
                    // an unknown node, its message is set in lastError and moved into allErrors
                    // when item 2 starts.
                    allErrors += msg + lastError;
                    msg = string.Empty;
                    lastError = string.Empty;

                    try
                    {
                       
                        // OriginalId is the caller's own key; it is echoed back in every result
                        // entry so the caller can match results to its records.
                        article =  JsonConvert.DeserializeObject<Article>(item.ToString());
                        originalId = article.OriginalId;
                        // Checks run in order: node id present, node exists, node accepts new
                        // content, node's mold is Article, then link or content present. Each
                        // failure adds a result with ContentId 0 and skips the item; MoldId stays
                        // 0 until the node is known, then it is node.MoldId.
                        if (article.NodeId == null)
                        {
                            lastError = lastError + "文章 " + article.Title + " 没有所属节点！无法导入该条数据！\r\n";
                            resultContent.ContentId = 0;
                            resultContent.MoldId = 0;
                            resultContent.OriginalId = originalId;
                            listResultContent.Add(resultContent);
                            continue;
                        }

                        var node = nodeLogic.GetEntity((int)article.NodeId);
                        if (node == null)
                        {
                            lastError = lastError + "文章 " + article.Title + " 节点Id为：" + article.NodeId + "  的所属节点不存在！\r\n";
                            resultContent.ContentId = 0;
                            resultContent.MoldId = 0;
                            resultContent.OriginalId = originalId;
                            listResultContent.Add(resultContent);
                            continue;
                        }

                        if (node.IsParentAndContentChangeless)
                        {
                            lastError = lastError + "文章 " + article.Title + " 节点Id为：" + article.NodeId + "  的所属节点不可新增内容！\r\n";
                            resultContent.ContentId = 0;
                            resultContent.MoldId = node.MoldId;
                            resultContent.OriginalId = originalId;
                            listResultContent.Add(resultContent);
                            continue;
                        }
                        var contentMold = contentMoldService.GetEntity((int)node.MoldId);
                        if (contentMold == null || contentMold.MoldType != MoldType.Article)
                        {
                            lastError = lastError + "文章 " + article.Title + " 所属节点类型不是文章节点！\r\n";
                            resultContent.ContentId = 0;
                            resultContent.MoldId = node.MoldId;
                            resultContent.OriginalId = originalId;
                            listResultContent.Add(resultContent);
                            continue;
                        }
                        // Content may be empty only when LinkUrl is set.
                        if (string.IsNullOrEmpty(article.LinkUrl) && string.IsNullOrEmpty(article.Content))
                        {
                            lastError = lastError + "非链接类型文章 " + article.Title + " 内容字段 Content 不可为空！\r\n";
                            resultContent.ContentId = 0;
                            resultContent.MoldId = node.MoldId;
                            resultContent.OriginalId = originalId;
                            listResultContent.Add(resultContent);
                            continue;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The raw item is parsed again as a string dictionary only to get its
                        // Title; if that parse throws or there is no Title key, the exception
                        // leaves the loop and the request ends with Status -1.
                        var dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(item.ToString());
                        var articleTitle = dic["Title"];
                        if (ex.Message.Contains("Error converting value {null}") || ex.Message.Contains("Could not convert"))
                        {
                            var r = new Regex(@"(?<=(Path '))[.\s\S]*?(?=('))", RegexOptions.IgnoreCase);
                            lastError = "文章 " + articleTitle + " 的字段 " + r.Match(ex.Message).Value + " 没有值！\r\n" + lastError;
                        }
                        else
                        {
                            // Any other exception replaces lastError with a generic line for this
                            // title.
                            lastError = "文章 " + articleTitle + " 出现未知的错误\r\n";
                        }
                        resultContent.ContentId = 0;
                        resultContent.MoldId = 0;
                        resultContent.OriginalId = originalId;
                        listResultContent.Add(resultContent);
                        continue;
                    }

                    try
                    {
                        var articleHistory = new ArticleImportHistory();
                        articleHistory.Title = article.Title;
                        articleHistory.OperationTime = DateTime.Now;
                       
                        // The node is read again here because this try block is separate from the
                        // checks above.
                        var isSupperAdmin = administratorLogic.IsSupperAdmin(administrator.AdministratorId);
                        var articleNode = nodeLogic.GetEntity((int)article.NodeId);
                        var siteId = articleNode.SiteId;   //当前站点
                        articleHistory.SiteId = siteId;
                        articleHistory.OperationType = OperationType.Import;
                        articleHistory.OperationTime = DateTime.Now;
                       
                        // Super admins skip SiteAuthorize, so for them authorize keeps the value
                        // cast from -1.
                        var authorize = unchecked((SiteUserIdentity)(-1));
                        if (!isSupperAdmin)
                        {
                            authorize = siteProvider.SiteAuthorize(administrator.AdministratorName, siteId);
                        }
                        // Only super admins and the two SiteUserIdentity values named here may
                        // import; anyone else falls into the site-denied branch below.
                        if ((isSupperAdmin || authorize == SiteUserIdentity.网站管理员 || authorize == SiteUserIdentity.栏目管理员))     //站点管理员， 超级管理员
                        {
                            var hasNodeRoleAuthorize = true;
                            var hasContentRoleAuthorize = true;
                            // For 栏目管理员, both the content module Manage right and the Edit right
                            // on this node must hold; for every other identity that reaches here,
                            // both flags stay true.
                            if (authorize == SiteUserIdentity.栏目管理员)
                            {
                                hasContentRoleAuthorize = Logic.RoleAuthorize(siteId, "ContentManage", "BaseContent", "Manage", administrator.AdministratorName);
                                hasNodeRoleAuthorize = nodeInformationPermission.AuthorizeByNodeId((int)article.NodeId, "Edit", administrator.AdministratorId, siteId);
                            }
                            //判断权限.
                            if (hasNodeRoleAuthorize && hasContentRoleAuthorize)
                            {
                                // Called without validateAllProperties, TryValidateObject checks
                                // only [Required] among the property attributes; on failure a Fail
                                // history row is saved with the messages joined without
                                // separators.
                                var resultList = new List<ValidationResult>();
                                var tsvc = new ValidationContext(article);
                                if (!Validator.TryValidateObject(article, tsvc, resultList))
                                {
                                    articleHistory.OperationResult = ImportStatus.Fail;
                                    articleHistory.FailMessage = "模型验证失败";
                                    var vstring = string.Empty;
                                    foreach (var v in resultList)
                                    {
                                        vstring += v.ErrorMessage;
                                    }
                                    lastError = "文章 " + article.Title + ": 模型验证失败！" + vstring + lastError + "\r\n";
                                    articleHistory.FailMessage += ": " + vstring;
                                    history.Add(articleHistory);
                                    resultContent.ContentId = 0;
                                    resultContent.MoldId = articleNode.MoldId;
                                    resultContent.OriginalId = originalId;
                                    listResultContent.Add(resultContent);
                                    continue;
                                }
                                // UploadContent appends its problems to msg through the ref
                                // argument and returns text that goes into the history row; it
                                // sits outside the inner try, so its exceptions reach the per-item
                                // catch at the end, which reports MoldId 0.
                                var lastStr = UploadContent(article, objSetting, siteId, RegexUrl, imgExtensList, videoExtensList, fileExtensList, imgSingleSizeLimit, videoSingleSizeLimit, fileSingleSizeLimit, ref msg);
                                try
                                {

                                    article.Inputter = administrator.AdministratorName;
                                    article.BelongSiteId = siteId;
                                    // An article imported into an archived node is archived at
                                    // once, with the current time.
                                    if (articleNode.Archived)
                                    {
                                        article.Archived = true;
                                        article.ArchivedTime = DateTime.Now;
                                    }
                                    // Imported articles always start PendingAudit and with no
                                    // ActualContentId, whatever the payload said.
                                    article.Status = Status.PendingAudit;
                                    article.ActualContentId = null;
                                    // A date missing from the JSON deserializes to the default
                                    // DateTime in year 1 and is replaced with now; a date sent
                                    // explicitly with that value is replaced the same way.
                                    if (article.UpdateTime == DateTime.Parse("0001/1/1 0:00:00"))
                                    {
                                        article.UpdateTime = DateTime.Now;
                                    }
                                    if (article.CreateTime == DateTime.Parse("0001/1/1 0:00:00"))
                                    {
                                        article.CreateTime = DateTime.Now;
                                    }
                                    if (article.PublishTime == DateTime.Parse("0001/1/1 0:00:00"))
                                    {
                                        article.PublishTime = DateTime.Now;
                                    }
                                    // Negative Priority and Hits are clamped, so Hits -5 is stored
                                    // as 0; zero and positive values are kept.
                                    if (article.Priority < 0)
                                    {
                                        article.Priority = 0;
                                    }
                                    if (article.Hits < 0)
                                    {
                                        article.Hits = 0;
                                    }
                                    //字段内部文章数量
                                    Logic.ComputeElementQuantity(article);

                                    //空LinkUrl处理
                                    if (article.LinkUrl != null && article.LinkUrl.Trim() == string.Empty)
                                    {
                                        // A LinkUrl made only of whitespace becomes null before
                                        // saving.
                                        article.LinkUrl = null;
                                    }

                                    // Super admins and site administrators keep every field as
                                    // sent; only column administrators go through the field
                                    // filter.
                                    if (authorize == SiteUserIdentity.栏目管理员)
                                    {
                                        //自动过滤无权限编辑的属性
                                        Logic.FilterModelByFieldPermission(article, siteId, administrator.AdministratorId);
                                    }
                                    article.SourceType = SourceType.APIImport;
                                    //保存
                                    Logic.Add(article);
                                    // The route URL is updated after Add, once the article has its
                                    // ContentId, which is also read below for the history row and
                                    // the result.
                                    Logic.UpdateContentRouteUrl(article);
                                    //文章导入历史
                                    articleHistory.ContentId = article.ContentId;
                                    articleHistory.OperationResult = ImportStatus.Success;
                                    // msg was cleared at the start of this item, so text here came
                                    // from UploadContent; the article still counts as Success, and
                                    // the upload notes are kept in FailMessage.
                                    if (!string.IsNullOrEmpty(msg))
                                    {
                                        articleHistory.FailMessage = "数据导入操作执行完成！ \r\n 执行过程中有以下错误：\r\n" + lastStr + "\r\n";
                                    }
                                    history.Add(articleHistory);
                                    resultContent.ContentId = article.ContentId;
                                    resultContent.MoldId = articleNode.MoldId;
                                    resultContent.OriginalId = originalId;
                                    listResultContent.Add(resultContent);
                                }
                                catch (Exception ex)
                                {
                                    // A failure while saving writes a Fail history row, adds the
                                    // error to msg, logs it to file and reports ContentId 0 with
                                    // the node's mold.
                                    articleHistory.OperationResult = ImportStatus.Fail;
                                    articleHistory.FailMessage = "创建 " + article.Title + " 文章时出现错误：\r\n" + ex.Message + "\r\n";
                                    history.Add(articleHistory);
                                    msg = msg + "创建 " + article.Title + " 文章时出现错误：\r\n" + ex.Message + "\r\n";
                                    logger.AddFileLog(ex, articleHistory.FailMessage, null, HttpContext);
                                    resultContent.ContentId = 0;
                                    resultContent.MoldId = articleNode.MoldId;
                                    resultContent.OriginalId = originalId;
                                    listResultContent.Add(resultContent);
                                }
                            }
                            else
                            {
                                // Denied items get no history row; the denial is put in front of
                                // msg, so it comes before any upload notes from this item.
                                if (!hasContentRoleAuthorize)
                                {
                                    msg = "没有内容管理模块权限，管理员无权限导入！\r\n" + msg;
                                }
                                else
                                {
                                    msg = "该节点：" + articleNode.NodeName + " 管理员无权限导入！\r\n" + msg;
                                }
                                resultContent.ContentId = 0;
                                resultContent.MoldId = articleNode.MoldId;
                                resultContent.OriginalId = originalId;
                                listResultContent.Add(resultContent);
                            }
                        }
                        else
                        {                         
                            // The site name comes from the node's Site navigation property; an
                            // exception here is caught by the per-item catch below.
                            msg = "该站点：" + articleNode.Site.SiteName + " 管理员无权限导入！\r\n" + msg;
                            resultContent.ContentId = 0;
                            resultContent.MoldId = articleNode.MoldId;
                            resultContent.OriginalId = originalId;
                            listResultContent.Add(resultContent);
                        }
                    }
                    catch (Exception ex)
                    {
                        // This catch takes exceptions from the admin check, UploadContent,
                        // validation and the history saves in the branches above, and reports
                        // MoldId 0.
                        msg = article.Title + " 导入时发生错误！\r\n" + msg;
                        logger.AddFileLog(ex, article.Title + " 导入时发生错误！\r\n" + ex.Message + "\r\n", null, HttpContext);
                        resultContent.ContentId = 0;
                        resultContent.MoldId = 0;
                        resultContent.OriginalId = originalId;
                        listResultContent.Add(resultContent);
                    }
                }

                // Flushes the last item's messages, which the loop only flushes when the next item
                // starts.
                allErrors += msg + lastError;
                if (!string.IsNullOrEmpty(allErrors))
                {
                    msg = "数据导入操作执行完成！ \r\n 执行过程中有以下错误：\r\n" + allErrors;
                    result.Status = 0;
                    // Backslashes in the message become forward slashes; ResultContent still
                    // carries the entries for all items handled in the loop.
                    result.ResultMessage = msg.Replace("\\", "/");
                    result.ResultContent = listResultContent;
                    var returnString = JsonConvert.SerializeObject(result);                  
                    return Ok(returnString);
                }
            }
            catch (Exception ex)
            {
                // Reached when an exception escapes the loop, such as a malformed body, a missing
                // setting or array, or a throw inside the first per-item catch; the partial
                // results are still returned.
                logger.AddFileLog(ex, "导入数据发生错误！\r\n" + ex.Message, null, HttpContext);
                result.Status = -1;
                result.ResultMessage = "导入数据发生错误";
                result.ResultContent = listResultContent;
                var returnString = JsonConvert.SerializeObject(result);
                return Ok(returnString);
            }
            // Status 1 is reached only when no item added to msg or lastError.
            result.Status = 1;
            result.ResultMessage = "导入数据成功！";
            result.ResultContent = listResultContent;
            var resultJson = JsonConvert.SerializeObject(result);
            return Ok(resultJson);
        }
    }
}
