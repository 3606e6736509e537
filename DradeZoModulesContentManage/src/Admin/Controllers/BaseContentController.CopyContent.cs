/*
 * Copies one content item into one or more other nodes and also shows the form for setting a
 * content item's archive time. CopyContent first rejects the whole request when the item is
 * virtual, archived, sits in an archived or closed node, or the editor lacks rights. It then walks
 * the comma-separated target ids, skipping any target that fails a check and appending the reason
 * to one shared error string. For each remaining target it clones the item, validates it and
 * either creates it in the same model or converts it across models, writing a history record.
 * Finally it builds a return URL, and the text collected in error decides between a success and a
 * warning result.
 */
using HtmlAgilityPack;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using DradeZo.Foundation.IPLimit;
using Microsoft.AspNetCore.Http.Features;
using DradeZo.Foundation.Compatible;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    ///     内容管理控制器基类
    /// </summary>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic>
        : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
        where TLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        ///     内容复制到其它节点（可以跨类型复制）
        /// </summary>
        /// <param name="id">复制的内容编号</param>
        /// <param name="targetNodeIds">目标节点编号，多个用逗号分隔</param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("id", Purview = "Edit")]
        public ActionResult CopyContent(int id, string targetNodeIds)
        {
            // The no-tracking read means the later AutoMapper clone is not attached to the
            // context; NodeId.Value and MoldId.Value assume the item and its node always have
            // these set.
            var content = Logic.GetEntityAsNoTracking(id);
            var currentNode = contentNodeLogic.GetEntity(content.NodeId.Value);
            var currentMoldId = currentNode.MoldId;
            var error = VerifyModifyAuthorization(content, "Edit");
            // superordinateid is the node whose management list the user came from; it is reused
            // both to block copying into that node and to build the return URL.
            var superiorId = Request.Query("superordinateid");
            Node currentManageNode = contentNodeLogic.GetEntity(int.Parse(string.IsNullOrEmpty(superiorId) ? "0" : superiorId));//复制到其它节点后返回时需使用此节点
            // Both checks share one exit, so an out-of-range item with an empty error string still
            // returns ErrorMessage with that empty text.
            if (!string.IsNullOrEmpty(error) || !Logic.IsPermissionContentRange(content))
            {
                return ErrorMessage(error);
            }
            // The pattern `is > 0` on the nullable id is false for null, so only items that point
            // at a real content id are treated as virtual and refused.
            if (content.ActualContentId is > 0)
            {
                return WarningMessage("复制失败", $"虚内容不允许复制到其他节点，已忽略此操作；");
            }
            else if (content.Archived)
            {
                return WarningMessage("复制失败", $"已归档的内容，不允许复制到其他节点，已忽略此操作；");
            }
            else if (currentNode.Archived || currentNode.NodeStatus != NodeStatus.Open)
            {
                return WarningMessage("复制失败", $"所在节点是已归档、已关闭的节点，不允许复制到其他节点，已忽略此操作；");
            }
            else
            {
                var pageSourceType = Request.Query("pageSourceType");
                // Every id is parsed with int.Parse and no duplicates are removed: "12,15" gives
                // two passes, and "12,12" runs the same target twice.
                var targetNodeIdss = targetNodeIds.Split(',').Select(x => int.Parse(x));
                // The source mold is resolved once outside the loop; each target's mold is
                // compared against it to choose between a same-model create and a cross-model
                // conversion.
                var sourceContentMoldInfo = ContentMoldLogic.GetEntity(currentNode.MoldId.Value);
                var sourceMoldId = sourceContentMoldInfo.MoldId;
                var sourceMoldType = sourceContentMoldInfo.MoldType;
                foreach (var item in targetNodeIdss)
                {
                    // A fresh mapped clone is made for every target so changes for one node do not
                    // leak into the next; ContentId is reset so the clone does not carry the
                    // source key.
                    var newcontent = AutoMapperHelper.AutoMapTo<TModel, TModel>(content);
                    newcontent.ContentId = 0;
                    var targetNode = contentNodeLogic.GetEntity(item);
                    var targetContentMoldInfo = ContentMoldLogic.GetEntity(targetNode.MoldId.Value);
                    var targetMoldId = targetContentMoldInfo.MoldId;
                    var targetMoldType = targetContentMoldInfo.MoldType;
                    if (!nodeInformationPermissionHelper.AuthorizeByNodeId(item, "Edit"))
                    {
                        // "&#10;" is the HTML line-feed entity, so each skipped target shows on
                        // its own line. The order of the else-if chain decides the single reason
                        // reported per target: permission, then own node, current list node,
                        // locked parent, archived, closed.
                        error += $"&#10;目标节点 {targetNode.NodeName}没有相关操作权限，已忽略此操作；";
                        // Only this branch uses continue; the other rejection branches fall to the
                        // loop end because nothing follows the else-if chain.
                        continue;
                    }
                    else if (content.NodeId.Value == item)
                    {
                        error += $"&#10;不允许复制到其所在的节点，已忽略此操作；";
                    }
                    else if (currentManageNode != null && targetNode.NodeId == currentManageNode.NodeId)
                    {
                        error += $"&#10;不允许复制到当前管理列表所在的节点，当前管理列表所在的节点: {currentManageNode.NodeName}" +
                            $", 已忽略此操作；";
                    }
                    else if (targetNode.IsParentAndContentChangeless)
                    {
                        error += $"&#10;不允许复制到已开启内容不可新增且为父节点的节点，目标节点：{targetNode.NodeName}" +
                            $", 已忽略此操作；";
                    }
                    else if (targetNode.Archived)
                    {
                        error += $"&#10;不允许复制到已归档的节点，目标节点：{targetNode.NodeName}" +
                            $", 已忽略此操作；";
                    }
                    else if (targetNode.NodeStatus != NodeStatus.Open)
                    {
                        error += $"&#10;不允许复制到已关闭的节点，目标节点：{targetNode.NodeName}" +
                            $", 已忽略此操作；";
                    }
                    else
                    {
                        // These run before NodeId is switched, so BeforeChangeNode still sees the
                        // clone's old node together with the target node it is moving to.
                        ResetModifyParameter(newcontent, false);
                        //复制发的定时操作
                        BeforeChangeNode(newcontent, targetNode, false);

                        newcontent.NodeId = targetNode.NodeId;
                        #region 模型验证
                        //模型验证
                        var results = new List<ValidationResult>();
                        var validateContext = new ValidationContext(newcontent, null, null);
                        // Without validateAllProperties set, Validator checks only [Required]
                        // among property attributes; a failing target is skipped with a message
                        // naming both nodes.
                        if (!Validator.TryValidateObject(newcontent, validateContext, results))
                        {
                            error +=
                                $"&#10;复制失败：模型验证失败，当前节点：{currentNode.NodeName}，目标节点：{targetNode.NodeName}，已跳过此内容；";
                            continue;
                        }
                        // Clears any binding errors of this request; the clone's own validity was
                        // already decided above.
                        if (!ModelState.IsValid)
                        {
                            ModelState.Clear();
                        }
                        #endregion
                        FormatModel(newcontent);
                        // Approved or waiting items keep the original StatusUpdateTime instead of
                        // whatever the reset above left on the clone.
                        if (newcontent.IsApprove() || newcontent.Status == Status.ApproveWait)
                        {
                            #region 只有自己可以审核的节点，才处理 状态更新时间:

                            newcontent.StatusUpdateTime = content.StatusUpdateTime;

                            #endregion
                        }
                        //复制，处理GlobalDepartment
                        newcontent.GlobalDepartment = null;
                        // TModel is generic, so Tags is looked up by reflection and cleared only
                        // on content types that declare it.
                        if (newcontent.GetType().GetProperty("Tags") != null)
                        {
                            newcontent.GetType().GetProperty("Tags").SetValue(newcontent, null);
                        }

                        // The copy takes the department of its new node, not of the source, and is
                        // marked as a home-station source.
                        newcontent.DepartmentId = targetNode.DepartmentId;
                        newcontent.SourceType = SourceType.HomeStation;
                        // Mold ids differ: cross-model rules apply. Equal ids fall to the plain
                        // create in the last else.
                        if (sourceMoldId != targetMoldId)
                        {
                            newcontent.SourceMoldType = sourceMoldType;
                            newcontent.TargetMoldType = targetMoldType;
                            var pro = string.Empty;
                            // Allowed molds are the source's configured push targets plus the
                            // source mold itself. Example: source mold 5 with targets 7 and 9
                            // gives {7, 9, 5}; target mold 9 passes, mold 8 gets the not-allowed
                            // message. A mold flag that is off, or an empty target list, goes to
                            // the same message below.
                            if (sourceContentMoldInfo.AllowCrossMoldPush && allowCrossMoldPushTargetContentMoldLogic.GetMany(x => x.CurrentMoldId == sourceContentMoldInfo.MoldId)?.ToList() is { } mold && mold.Any())
                            {
                                if (mold.Select(x => x.MoldId).ToList() is { } moldIds)
                                {
                                    moldIds.Add(sourceContentMoldInfo.MoldId);
                                    if (moldIds.Contains(targetMoldId))
                                    {
                                        // Different mold ids with the same mold type need no
                                        // entity conversion, so the else branch creates the clone
                                        // as TModel directly.
                                        if (sourceMoldType != targetMoldType)
                                        {

                                            // Only PublicInformation to Article or Content, and
                                            // Article to Content, are converted; any other type
                                            // pairing creates nothing and adds no message here.
                                            if (newcontent is PublicInformation pubModel)
                                            {
                                                switch (targetMoldType)
                                                {
                                                    case MoldType.Article:
                                                        var targetArticle = AutoMapperHelper.AutoMapTo<PublicInformation, Article>(pubModel);
                                                        // The cross-copy helper receives the mapped entity
                                                        // and returns text through pro, which is appended to
                                                        // error after the branch and so turns the final
                                                        // result into a warning when non-empty.
                                                        baseContentLogicHelper.MoldCopyContentByCrossCopy<PublicInformation>(targetArticle, out pro);
                                                        CrossMoldCopyDownUEditorImageAsync(targetArticle);
                                                        // The history record reads ContentId after the
                                                        // cross-copy call, so it carries whatever id that
                                                        // call leaves on the mapped entity; the details JSON
                                                        // records only the creation time at minute
                                                        // precision.
                                                        var articleHistory = new ArticleHistory
                                                        {
                                                            SourceId = targetArticle.ContentId,
                                                            Details =
                       "{\"NewData\":{\"CreateTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") +
                       "\"},\"OldData\":{\"CreateTime\":\"null\"}}",
                                                            UserName = SiteContext.Current.Admin.AdministratorName,
                                                            IpAddress = IPHelper.GetClientIP(),
                                                            SubmitTime = DateTime.Now

                                                        };
                                                        ArticleHistoryLogic.Add(articleHistory);
                                                        break;
                                                    case MoldType.Content:
                                                        var targetContent = AutoMapperHelper.AutoMapTo<PublicInformation, Content>(pubModel);
                                                        // The returned entity replaces the mapped one before
                                                        // the cross copy, so any change SetContentQuantity
                                                        // makes is what gets saved.
                                                        targetContent = SetContentQuantity(targetContent);
                                                        baseContentLogicHelper.MoldCopyContentByCrossCopy<PublicInformation>(targetContent, out pro);
                                                        CrossMoldCopyDownUEditorImageAsync(targetContent);
                                                        var contentHistory = new ContentHistory
                                                        {
                                                            SourceId = targetContent.ContentId,
                                                            Details =
                       "{\"NewData\":{\"CreateTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") +
                       "\"},\"OldData\":{\"CreateTime\":\"null\"}}",
                                                            UserName = SiteContext.Current.Admin.AdministratorName,
                                                            IpAddress = IPHelper.GetClientIP(),
                                                            SubmitTime = DateTime.Now

                                                        };
                                                        ContentHistoryLogic.Add(contentHistory);
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                            else if (newcontent is Article article)
                                            {
                                                //内容模型转换
                                                if (targetMoldType == MoldType.Content)
                                                {
                                                    // Article converts only into Content; an Article
                                                    // aimed at any other mold type passes through
                                                    // without creating anything.
                                                    var targetContent = AutoMapperHelper.AutoMapTo<Article, Content>(article);
                                                    targetContent = SetContentQuantity(targetContent);
                                                    baseContentLogicHelper.MoldCopyContentByCrossCopy<Article>(targetContent, out pro);
                                                    CrossMoldCopyDownUEditorImageAsync(targetContent);
                                                    var contentHistory = new ContentHistory
                                                    {
                                                        SourceId = targetContent.ContentId,
                                                        Details =
                               "{\"NewData\":{\"CreateTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") +
                               "\"},\"OldData\":{\"CreateTime\":\"null\"}}",
                                                        UserName = SiteContext.Current.Admin.AdministratorName,
                                                        IpAddress = IPHelper.GetClientIP(),
                                                        SubmitTime = DateTime.Now

                                                    };
                                                    ContentHistoryLogic.Add(contentHistory);
                                                }
                                            }

                                        }
                                        else
                                        {
                                            // Create runs before the history is built so SourceId
                                            // reads the id that Create leaves on newcontent, and
                                            // the route URL is updated last on the created item.
                                            Create(newcontent);
                                            var newHistory = new THistory
                                            {
                                                SourceId = newcontent.ContentId,
                                                Details =
                   "{\"NewData\":{\"CreateTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") +
                   "\"},\"OldData\":{\"CreateTime\":\"null\"}}",
                                                UserName = SiteContext.Current.Admin.AdministratorName,
                                                IpAddress = IPHelper.GetClientIP(),
                                                SubmitTime = DateTime.Now

                                            };
                                            HistoryLogic.Add(newHistory);
                                            Logic.UpdateContentRouteUrl(newcontent);
                                        }
                                        // pro stays empty on the same-type path, so this append
                                        // only adds text from a cross-model helper call.
                                        error += pro;
                                    }
                                    else
                                    {
                                        error += $"&#10;目标节点 {targetNode.NodeName}的内容模型不允许跨模型复制，已忽略此操作；";
                                    }
                                }
                            }
                            else
                            {
                                // Reached when the source mold does not allow cross-model pushes
                                // or lists no targets.
                                error += $"&#10;目标节点 {targetNode.NodeName}的内容模型不允许跨模型复制，已忽略此操作；";
                            }
                        }
                        else
                        {
                            // Same-mold copy: created as TModel with a history entry of THistory,
                            // followed by the route URL update, matching the same-type cross-mold
                            // branch.
                            Create(newcontent);
                            var newHistory = new THistory
                            {
                                SourceId = newcontent.ContentId,
                                Details =
                   "{\"NewData\":{\"CreateTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") +
                   "\"},\"OldData\":{\"CreateTime\":\"null\"}}",
                                UserName = SiteContext.Current.Admin.AdministratorName,
                                IpAddress = IPHelper.GetClientIP(),
                                SubmitTime = DateTime.Now

                            };
                            HistoryLogic.Add(newHistory);
                            Logic.UpdateContentRouteUrl(newcontent);
                        }
                    }

                    
                }
                var targerNodeUrl = string.Empty;
                // A missing showPageSide defaults to "false"; the comparison ignores case, so
                // "True" also opens the details page of the source item.
                var showPageSide = Request.Query("showPageSide") ?? "false";
                if (showPageSide?.ToLower() == "true")
                {
                    targerNodeUrl = Url.AdminAction(action: "Details", new
                    {
                        id = id,
                        pageSourceType = pageSourceType,
                        showPageSide = showPageSide
                    });
                }
                else
                {
                    // Default return target is the management list of the node the user came from,
                    // using the source node's mold.
                    targerNodeUrl = Url.AdminAction("managecontent", "contenthome", new
                    {
                        superordinateId = superiorId,
                        moldId = currentMoldId,
                        pageSourceType = pageSourceType,
                        id = superiorId
                    });
                    // Without a superordinate node, the return page depends on the status and
                    // pageSourceType query values instead.
                    if (string.IsNullOrEmpty(superiorId))
                    {
                        var encodedStatus = Request.Query("status");
                        if (!string.IsNullOrEmpty(encodedStatus))
                        {
                            Status statusChecker;
                            if (Enum.TryParse(encodedStatus, out statusChecker))
                            {
                                // Parsing again yields the same value TryParse already validated;
                                // its integer form goes into the status list URL.
                                var status = (Status)Enum.Parse(typeof(Status), encodedStatus);
                                // A pageSourceType present sends the user to the general content
                                // list even when a valid status was given; only without it is the
                                // status list used.
                                if (!string.IsNullOrEmpty(pageSourceType))
                                {
                                    targerNodeUrl = Url.AdminAction("managecontentlist", "contenthome", new
                                    {
                                        moldId = currentMoldId,
                                        pageSourceType = pageSourceType
                                    });
                                }
                                else
                                {
                                    targerNodeUrl = Url.AdminAction("managestatuslist", new
                                    {
                                        moldId = currentMoldId,
                                        status = (int)status,
                                        pageSourceType = pageSourceType
                                    });
                                }
                            }
                            else
                            {
                                targerNodeUrl = Url.AdminAction("managecontentlist", "contenthome", new
                                {
                                    moldId = currentMoldId,
                                    pageSourceType = pageSourceType
                                });
                            }

                        }
                        else
                        {
                            targerNodeUrl = Url.AdminAction("managecontentlist", "contenthome", new
                            {
                                moldId = currentMoldId,
                                pageSourceType = pageSourceType
                            });
                        }
                    }
                }
                // Any skipped target or helper message leaves error non-empty, so a partly
                // successful copy still reports as a warning listing each reason.
                if (string.IsNullOrEmpty(error))
                {
                    return SuccessMessage("复制成功", targerNodeUrl);
                }
                else
                {
                    return WarningMessage("复制失败，存在非允许操作！", "存在非允许操作，详情：" + error, targerNodeUrl);
                }
            }
        }

        /// <summary>
        ///     设置归档时间
        /// </summary>
        [HttpGet]
        [NodePermissionSetPermission("id", Purview = "Manage")]
        public ActionResult ModifyArchivedTime(int id,bool redirectToDetails = false)
        {
            // Tracking read, unlike CopyContent; a missing item ends with a warning before any
            // permission check.
            var content = Logic.GetEntity(id);
            string pageSourceType = Request.Get("pageSourceType");
            if (content == null)
            {
                return WarningMessage("该内容不存在！");
            }

            // Returns the shared node-permission message when the item lies outside the
            // administrator's content range.
            if (!Logic.IsPermissionContentRange(content))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            // A missing superordinateid defaults to "0"; these ViewBag values let the view return
            // to the list or details page it came from.
            ViewBag.Superordinateid = Request.Query("superordinateid", "0");
            ViewBag.PageSourceType = pageSourceType;
            ViewBag.redirectToDetails = redirectToDetails;
            return View(content);
        }
    }
}
