/*
 * Supplies the content controller with the current user's per-status manuscript counts, a check on
 * "{SiteUrl:...}" links, and status-change notifications. It also has a field-permission filter
 * that overwrites restricted fields in an edited model with their stored values.
 * FilterModelByFieldPermission calls GetSourceModel to load the stored copy (or a blank one for
 * new items) with its extended fields initialised. It then copies restricted ordinary properties
 * and restricted extended fields back onto the incoming model. ContentManageNotify resolves the
 * node and its mold to build the message text. It sends to auditing administrators or to the
 * inputter, depending on its flag.
 */
using Newtonsoft.Json;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace DradeZo.Modules.ContentManage.Controllers {
    /// <summary>
    /// 内容页面的控制器
    /// </summary>
    public partial class BaseContentController<TModel, TService, TLogic> : FrontController where TModel : class, IContent, new() where TService : ContentBaseService<TModel> where TLogic : BaseContentLogic<TModel> {
        /// <summary>
        /// 获取稿件的状态列表
        /// </summary>
        /// <returns></returns>
        protected List<StatusViewModel> GetStatusList() {
            // Every count below is limited to this site and this user, and leaves out deleted
            // items and rows whose ActualContentId is set to a nonzero value.
            int siteId = SiteContext.Current.SiteId;
            int userId = userProvider.GetCurrentUserId();
            var list = new List<StatusViewModel>();
            //所有稿件
            int allCount = ContentBaseLogic.Count(x => x.BelongSiteId == siteId && x.UserId == userId && x.Status != Status.Deleted && (x.ActualContentId == null || x.ActualContentId == 0));
            // The "All" entry uses a separate Count with the same filter, so any status that has
            // no entry below still adds to this total.
            list.Add(new StatusViewModel {
                Status = Status.All,
                StatusName = "所有稿件",
                Count = allCount,
                StatusColor = "badge-lightgray"
            });
            // One grouped query yields a (status, count) pair for each status present. The lookups
            // below read from this in-memory list instead of querying once per status.
            var countDictionary = ContentBaseLogic.GetAll().Where(x => x.BelongSiteId == siteId && x.UserId == userId && x.Status != Status.Deleted && (x.ActualContentId == null || x.ActualContentId == 0)).GroupBy(x => x.Status).Select(x => new { x.Key, ItemCount = x.Count() }).ToList();
            // FirstOrDefault gives 0 when no group exists. For example, 3 drafts and 2 published
            // items give draft = 3, approve = 2 and pendingAudit = 0.
            var draft = countDictionary.Where(x => x.Key == Status.Draft).Select(x => x.ItemCount).FirstOrDefault();
            list.Add(new StatusViewModel {
                Status = Status.Draft,
                StatusName = "草稿",
                Count = draft,
                StatusColor = "badge-gray"
            });
            var pendingAudit = countDictionary.Where(x => x.Key == Status.PendingAudit).Select(x => x.ItemCount).FirstOrDefault();
            list.Add(new StatusViewModel {
                Status = Status.PendingAudit,
                StatusName = "待审核",
                Count = pendingAudit,
                StatusColor = "badge-show"
            });
            var audit = countDictionary.Where(x => x.Key == Status.Audit).Select(x => x.ItemCount).FirstOrDefault();
            list.Add(new StatusViewModel {
                Status = Status.Audit,
                StatusName = "审核中",
                Count = audit,
                StatusColor = "badge-yellow"
            });
            // ApproveWait is shown with the same label as the notification text for final
            // approval, while Approve below is labelled as published.
            var approveWait = countDictionary.Where(x => x.Key == Status.ApproveWait).Select(x => x.ItemCount).FirstOrDefault();
            list.Add(new StatusViewModel {
                Status = Status.ApproveWait,
                StatusName = "终审通过",
                Count = approveWait,
                StatusColor = "badge-blue"
            });
            var approve = countDictionary.Where(x => x.Key == Status.Approve).Select(x => x.ItemCount).FirstOrDefault();
            list.Add(new StatusViewModel {
                Status = Status.Approve,
                StatusName = "已发布",
                Count = approve,
                StatusColor = "badge-green"
            });
            var notApprove = countDictionary.Where(x => x.Key == Status.NotApprove).Select(x => x.ItemCount).FirstOrDefault();
            list.Add(new StatusViewModel {
                Status = Status.NotApprove,
                StatusName = "被退回",
                Count = notApprove,
                StatusColor = "badge-show"
            });
            return list;
        }
        /// <summary>
        /// 检查是否存在 站点Url 内链
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private bool CheckSiteExist(TModel model) {
            // The site identifier is the text between the end of this marker (case-insensitive)
            // and the first "}" in the URL. For example, "{SiteUrl:main}/news" yields "main".
            const string remark = "{SiteUrl:";
            var url = model.LinkUrl;
            // A null URL or one without the marker skips the lookup, and the method returns true.
            if (url?.IndexOf(remark, StringComparison.OrdinalIgnoreCase) >= 0) {
                var identifierBeginIndex = url.IndexOf(remark, StringComparison.OrdinalIgnoreCase) + remark.Length;
                var identifierEndIndex = url.IndexOf("}", StringComparison.OrdinalIgnoreCase);
                var identifier = url.Substring(identifierBeginIndex, identifierEndIndex - identifierBeginIndex);
                var site = siteService.GetEntity(c => c.Identifier == identifier);
                // Returns false only when a marker is present but no site has that identifier.
                if (site == null) {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Builds "您有一篇" + mold label + status label and sends it both as a notification and as a
        /// system message. Content without a node sends nothing.
        /// </summary>
        private void ContentManageNotify(TModel model, bool isPendingAuditNotify) {
            var moldTypeString = string.Empty;
            var statusString = string.Empty;
            if (model.NodeId.HasValue) {
                var node = nodeService.GetEntity(model.NodeId.Value);
                // The mold is fetched only when the node has one. The switch below is guarded by
                // the same check, so a null mold is never read.
                var mold = !node.MoldId.HasValue ? null : contentMoldService.GetEntity(node.MoldId.Value);
                if (node.MoldId.HasValue) {
                    // Mold types not listed here leave the label empty.
                    switch (mold.MoldType) {
                        case MoldType.Content:
                            moldTypeString = "内容";
                            break;
                        case MoldType.Article:
                            moldTypeString = "文章";
                            break;
                        case MoldType.Photo:
                            moldTypeString = "图片";
                            break;
                        case MoldType.Video:
                            moldTypeString = "视频";
                            break;
                        case MoldType.PublicInformation:
                            moldTypeString = "公开信息";
                            break;
                        case MoldType.Archive:
                            moldTypeString = "档案";
                            break;
                    }
                }
                // PendingAudit reads as "awaiting audit" or "audit cancelled" depending on the
                // flag. Approve and ApproveWait share one label, and other statuses give an empty
                // label.
                switch (model.Status) {
                    case Status.PendingAudit:
                        statusString = isPendingAuditNotify ? "待审核" : "取消审核";
                        break;
                    case Status.NotApprove:
                        statusString = "被退稿";
                        break;
                    case Status.Approve:
                        statusString = "终审通过";
                        break;
                    case Status.ApproveWait:
                        statusString = "终审通过";
                        break;
                }
                var notificationText = "您有一篇" + moldTypeString + statusString;
                // The link combines the title, the admin Details action for this content, and the
                // content-home navigation action.
                var notificationUrl = NotificationManager.NotifyContentLink(model.Title, Url.AdminAction("Details", new { id = model.ContentId, Area = "ContentManage" }), Url.AdminAction("navigation", "contenthome", "contentmanage")).ToHtmlString();
                if (isPendingAuditNotify) {
                    // Recipients start as the administrators holding "Audit" permission on this
                    // node within its site.
                    var administratorIds = nodePermissionSetLogic.GetPermissionAdministratorIds("Audit", node.SiteId, new List<int?> { model.NodeId.Value });
                    // For items in PendingAudit or Audit whose node has an audit process with
                    // IsStepAudit false, recipients are narrowed to those also assigned to the
                    // item's current AuditProcessStepStatus.
                    if ((model.Status == Status.PendingAudit || model.Status == Status.Audit) && node.AuditProcess != null && node.AuditProcess.IsStepAudit.Equals(false)) {
                        var stepAdministratorIds = nodePermissionSetLogic.GetAuditAdministratorIds(node.AuditProcess.AuditProcessId, model.AuditProcessStepStatus, node.NodeId, node.SiteId);
                        administratorIds = administratorIds.Intersect(stepAdministratorIds).ToArray();
                    }
                    // When the intersection or permission lookup yields no one, nothing is sent.
                    if (administratorIds.Any()) {
                        var receiver = managerProvider.GetAdministratorByAdminIds(administratorIds).Select(n => n.AdministratorName).ToArray();
                        notificationManager.Notify(receiver, notificationText, notificationUrl);
                        messageManagerProvider.SystemSendMessage(receiver, notificationText, notificationUrl);
                    }
                } else {
                    // Outside the pending-audit case only the inputter is told, and only when that
                    // name is non-empty.
                    if (!string.IsNullOrEmpty(model.Inputter)) {
                        notificationManager.Notify(model.Inputter, notificationText, notificationUrl);
                        messageManagerProvider.SystemSendMessage(model.Inputter, notificationText, notificationUrl);
                    }
                }
            }
        }
        /// <summary>
        /// 根据字段权限，从后台编辑模型中获取模型
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private TModel FilterModelByFieldPermission(TModel model) {
            // Assumes both the model's NodeId and the node's MoldId have values, because both are
            // read with .Value.
            var node = nodeService.GetEntity(model.NodeId.Value);
            var fieldPermissionItems = fieldPermissionLogic.GetFieldPermissions(node.MoldId.Value);
            //获取无权限的字段集合
            var permissionFieldNames = fieldPermissionItems.Where(pi => pi.FieldName != null).Select(pi => pi.FieldName);
            //获取无权限的扩展字段集合
            var extendFieldIds = fieldPermissionItems.Where(pi => pi.ExtendFieldId.HasValue).Select(pi => pi.ExtendFieldId);
            // All extended fields of the node's mold are loaded. They seed the extended-content
            // dictionary and the source model.
            var extendFieldList = contentExtendFieldLogic.GetMany(x => x.MoldId == node.MoldId).ToList();
            var modelPropertyInfos = model.GetType().GetProperties();
            //初始化扩展字段
            var extendFieldDictionary = ExtendContentBinder.GetExtendContentDictionary(extendFieldList);
            // The source is the stored item, or a fresh model when ContentId is 0 or less, so a
            // new item gets default values for restricted fields.
            var currentModel = GetSourceModel(model.ContentId, extendFieldList);
            var sourceModelPropertyInfos = currentModel.GetType().GetProperties();
            // Only public properties whose names appear in the permission list are overwritten.
            // All other submitted values are kept.
            foreach (var property in modelPropertyInfos) {
                //如果在权限列表中
                if (permissionFieldNames.Contains(property.Name)) {
                    // If the source type lacks a property of that name, null is written to the
                    // model.
                    var sourceProperty = sourceModelPropertyInfos.FirstOrDefault(pi => pi.Name == property.Name)?.GetValue(currentModel);
                    property.SetValue(model, sourceProperty);
                }
            }
            //处理扩展字段
            var extendFieldListWithoutPermission = extendFieldList.Where(pi => extendFieldIds.Contains(pi.ExtendFieldId));
            foreach (var fieldInfo in extendFieldListWithoutPermission) {
                if (fieldInfo.ExtendFieldType == ExtendFieldType.MultipleSelection) {
                    // Multiple-selection values are stored as a JSON string. Other types use
                    // ToString, and a missing value gives null.
                    extendFieldDictionary[fieldInfo.ExtendFieldName] = JsonConvert.SerializeObject(currentModel.ExtendContentObject[fieldInfo.ExtendFieldName]);
                } else {
                    extendFieldDictionary[fieldInfo.ExtendFieldName] = currentModel.ExtendContentObject[fieldInfo.ExtendFieldName]?.ToString();
                }
            }
            // ExtendContent is rebuilt from the dictionary, so restricted extended fields carry
            // the stored values set above.
            model.ExtendContent = ExtendContentBinder.FixedExtendContentBind(extendFieldDictionary);
            return model;
        }
        /// <summary>
        /// 获取一个源模型
        /// </summary>
        /// <param name="contentId"></param>
        /// <param name="extendFieldList"></param>
        /// <returns></returns>
        private TModel GetSourceModel(int contentId, List<ContentExtendField> extendFieldList) {
            TModel model;
            // A ContentId of 0 or less is treated as a new item.
            if (contentId <= 0) {
                //如果是添加页面:添加一个空的Model
                model = new TModel {
                    PublishTime = DateTime.Now
                };
            } else {
                //如果是修改页面:获取传过来的修改稿件的Model
                model = ContentBaseLogic.GetEntityAsNoTracking(c => c.ContentId == contentId);
            }
            //初始化扩展字段
            contentExtendFieldLogic.InjectExtendFieldList(extendFieldList, HttpContext);
            // Populates ExtendContentObject from the model's ExtendContent string.
            // FilterModelByFieldPermission reads stored values for restricted fields from this
            // object.
            model.ExtendContentObject.InitExtendContent(extendFieldList, model.ExtendContent);
            return model;
        }
    }
}
