/*
 * Prepares a content entity of type T to be pushed to another node or site by overwriting fields
 * on the model passed in and returning that same instance. InitModelValue resets counters,
 * workflow flags and extended metadata. It also clears three category properties by reflection on
 * types that declare them. GetOnSitePushModel fills the model from three sources: request values
 * in paramModel, the stored source record in dbModel, and the push target in targetInfo and
 * targetNode. The isRePush flag switches most placement and lineage fields from target values to
 * the values already stored in dbModel. Both methods clear the Node and GlobalDepartment
 * references and stamp CreateTime and UpdateTime with DateTime.Now.
 */
using System;
using System.Linq;
using System.Reflection;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 内容推送逻辑层基类
    /// </summary>
    public partial class BaseContentPushLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic
        where T : class, IContent, new()
    {
        #region 初始化模型

        /// <summary>
        /// 初始化模型
        /// </summary>
        public virtual T InitModelValue(T model, string administratorName, bool isRePush = false)
        {
            // A re-push keeps the model's current priority; any other call resets it to 0.
            model.Priority = isRePush ? model.Priority : 0;
            model.Hits = 0;
            model.DepartmentId = null;
            model.Department = string.Empty;
            model.ContentViewPath = string.Empty;

            model.Node = null;

            // Each DateTime.Now call reads the clock separately, so CreateTime and UpdateTime can
            // differ by a few ticks.
            model.CreateTime = DateTime.Now;
            model.UpdateTime = DateTime.Now;

            // 扩展信息
            model.GlobalDepartment = null;
            model.SecretMatters = string.Empty;
            model.PublicationForm = string.Empty;
            model.Inputter = administratorName;
            model.StatusUpdateTime = null;
            model.IsPushed = false;

            model.IsSubmited = false;
            model.RelationCount = 0;

            model.Keyword = null;
            model.TitleColor = null;
            model.TitleFontStyle = Foundation.Html.FontStyle.Normal;

            model.UserId = 0;
            model.CommentCount = 0;

            // The properties are looked up by exact, case-sensitive name, so this works whatever T
            // is: FirstOrDefault returns null when T lacks the property and that step is skipped.
            // SetValue(model, null) needs the property to be writable and to accept null.
            var pro = model.GetType().GetProperties();
            var themeNameProperty = pro.FirstOrDefault(p => p.Name == "ThemeCategory");
            if (themeNameProperty != null)
            {
                themeNameProperty.SetValue(model, null);
            }

            var customerNameProperty = pro.FirstOrDefault(p => p.Name == "CustomerCategory");
            if (customerNameProperty != null)
            {
                customerNameProperty.SetValue(model, null);
            }

            var groupNameProperty = pro.FirstOrDefault(p => p.Name == "GroupCategory");
            if (groupNameProperty != null)
            {
                groupNameProperty.SetValue(model, null);
            }

            model.ExtendContent = null;
            model.AutoSync = false;
            model.ActualContentId = null;

            return model;
        }

        #endregion

        /// <summary>
        /// 获取站内推送模型
        /// </summary>
        /// <param name="model"></param>
        /// <param name="dbModel"></param>
        /// <param name="paramModel"></param>
        /// <param name="targetInfo"></param>
        /// <param name="targetNode"></param>
        /// <param name="sourceNode"></param>
        /// <param name="administratorName"></param>
        /// <param name="sentToTargetNodeDirectory">推送到目标节点的目录</param>
        /// <param name="sourceNodeDirectory">源节点的目录</param>
        /// <param name="isRePush"></param>
        /// <param name="isAutoPush"></param>
        /// <returns></returns>
        public virtual T GetOnSitePushModel(T model, T dbModel, T paramModel, PushTargetInfoModel.PushTargetInfoItemModel targetInfo, Node targetNode, Node sourceNode, string administratorName, string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false, bool isAutoPush = false)
        {
            // Title always comes from paramModel after filtering. The next three fields fall back
            // to dbModel only when the request value is null, so an empty string from paramModel
            // still overrides the stored text.
            model.Title = FilterTitleSpecialCharacters(paramModel.Title);
            model.Subheading = paramModel.Subheading ?? dbModel.Subheading;
            model.TitleIntact = paramModel.TitleIntact ?? dbModel.TitleIntact;
            model.Intro = paramModel.Intro ?? dbModel.Intro;

            // SourceId links the pushed copy back to the stored content it came from.
            model.SourceId = dbModel.ContentId;
            // For placement fields, isRePush true copies the values already stored on dbModel;
            // otherwise they come from the target node and targetInfo.
            model.NodeId = isRePush ? dbModel.NodeId : targetInfo.NodeId;
            model.DepartmentId = isRePush ? dbModel.DepartmentId : targetNode.DepartmentId;
            model.Department = isRePush ? dbModel.Department : string.Empty;  // 继承推送内容时选取的机构
            model.BelongSiteId = isRePush ? dbModel.BelongSiteId : targetInfo.SiteId;
            // On a first push sourceNode is dereferenced here, so it must be non-null.
            model.SourceSiteId = isRePush ? dbModel.SourceSiteId : sourceNode.SiteId;
            model.ActualContentId = null;

            model.TitleColor = null;
            model.TitleFontStyle = Foundation.Html.FontStyle.Normal;

            // The request LinkUrl is used only when the stored record also has one. For example,
            // stored "" with request "x" gives empty, and stored "a" with request "" gives "a".
            if (!string.IsNullOrEmpty(dbModel.LinkUrl) && !string.IsNullOrEmpty(paramModel.LinkUrl))
            {
                model.LinkUrl = paramModel.LinkUrl;
            }
            else if (!string.IsNullOrEmpty(dbModel.LinkUrl))
            {
                model.LinkUrl = dbModel.LinkUrl;
            }
            else
            {
                model.LinkUrl = string.Empty;
            }

            model.Keyword = null;
            model.PublicationForm = string.Empty;

            model.SecretMatters = string.Empty;

            model.Hits = 0;

            model.TopPriorityDate = isRePush ? dbModel.TopPriorityDate : paramModel.TopPriorityDate;

            // A re-push always returns to PendingAudit. A first push copies the request status
            // only when the request's SourceType is Push; any other source type starts at
            // PendingAudit.
            if (isRePush)
            {
                model.Status = Status.PendingAudit;
            }
            else
            {
                if (paramModel.SourceType == SourceType.Push)
                {
                    model.Status = paramModel.Status;
                }
                else
                {
                    model.Status = Status.PendingAudit;
                }
            }

            model.Archived = false;
            model.ArchivedTime = null;

            // The non-short-circuit `|` on two bools gives the same result as `||`. A re-push or
            // auto push keeps the stored priority, and a manual first push takes the request
            // priority only for Push sources.
            if (isRePush | isAutoPush)
            {
                model.Priority = dbModel.Priority; // 重新推送不传递排序号
            }
            else
            {
                if (paramModel.SourceType == SourceType.Push)
                {
                    model.Priority = paramModel.Priority;
                }
                else
                {
                    model.Priority = 0;
                }
            }

            model.TimedPublishTime = null;

            model.TimedApproveWaitTime = null;

            model.CreateTime = DateTime.Now;
            model.UpdateTime = DateTime.Now;

            // The comparison uses the enum's declared order. Because a re-push sets PendingAudit
            // above, a re-push always gets a fresh StatusUpdateTime.
            if (model.Status >= Status.PendingAudit)
            {
                model.StatusUpdateTime = DateTime.Now;
            }
            else
            {
                model.StatusUpdateTime = null;
            }

            model.SourceType = isRePush ? dbModel.SourceType : paramModel.SourceType;

            model.PushToWeibo = false;

            model.IsPushed = false;

            model.IsSubmited = false;

            // On a first push the target directory is read from targetInfo.NodeDirectory.
            model.SentToTargetNodeDirectory = isRePush ? dbModel.SentToTargetNodeDirectory : targetInfo.NodeDirectory;
            model.SourceNodeDirectory = isRePush ? dbModel.SourceNodeDirectory : sourceNodeDirectory;

            // A first push records the target site and node names and ids from targetInfo and
            // clears the interface and external identifiers. A re-push carries all of them over
            // unchanged from dbModel.
            model.SiteInterfaceTargetSiteId = isRePush ? dbModel.SiteInterfaceTargetSiteId : targetInfo.SiteId;
            model.SiteInterfaceTargetSiteName = isRePush ? dbModel.SiteInterfaceTargetSiteName : targetInfo.SiteName;
            model.SiteInterfaceTargetNodeId = isRePush ? dbModel.SiteInterfaceTargetNodeId : targetInfo.NodeId;
            model.SiteInterfaceTargetNodeName = isRePush ? dbModel.SiteInterfaceTargetNodeName : targetInfo.NodeName;
            model.SiteInterfaceTargetContentId = isRePush ? dbModel.SiteInterfaceTargetContentId : null;
            model.SiteInterfaceId = isRePush ? dbModel.SiteInterfaceId : null;
            model.ExternalSiteId = isRePush ? dbModel.ExternalSiteId : null; // 持久化消息中的外部数据来源站点 id
            model.ExternalSourceSiteId = isRePush ? dbModel.ExternalSourceSiteId : null;// 持久化消息中的外部数据来源站点 id
            model.ExternalSourceNodeId = isRePush ? dbModel.ExternalSourceNodeId : null;//持久化消息中的外部数据来源节点 id
            model.ExternalSourceContentId = isRePush ? dbModel.ExternalSourceContentId : null;//持久化消息中的外部数据来源节点数据 id 

            model.Inputter = administratorName;
            model.UserId = 0;
            model.SubmissionTime = null;
            model.ContentViewPath = string.Empty;

            // Push copies are marked AutoSync true, whereas InitModelValue sets it false.
            model.AutoSync = true;
            model.IPLimit = string.Empty;
            model.AuditProcessStepStatus = 0;
            model.IsNotApprove = false;
            model.RelationCount = 0;
            model.Likes = 0;
            model.Favorites = 0;
            model.CommentCount = 0;
            model.ExternalSyncStatus = default; // 持久化消息中的外部数据来源的同步状态
            model.IsCloseSensitiveInformationFiltering = false;
            // On a first push sourceNode.Mold must be non-null, because its MoldType is read here
            // before the null checks further down.
            model.SourceMoldType = isRePush ? dbModel.SourceMoldType : sourceNode.Mold.MoldType;
            model.TargetMoldType = isRePush ? dbModel.TargetMoldType : null;
            // ExtendContent becomes an empty "<ExtendContent />" element only on a first push
            // where paramModel.NodeId is positive, both nodes have a MoldId, and those MoldIds
            // differ. For example, source mold 3 and target mold 5 give the empty element; every
            // other path copies dbModel.ExtendContent.
            if (!isRePush)
            {
                if (paramModel.NodeId != null && paramModel.NodeId > 0)
                {
                    if (sourceNode != null && sourceNode.MoldId != null && targetNode != null &&
                        targetNode.MoldId != null)
                    {
                        // 如果不同模型
                        if (sourceNode.MoldId != targetNode.MoldId)
                        {
                            model.ExtendContent = "<ExtendContent />";
                        }
                        else
                        {
                            model.ExtendContent = dbModel.ExtendContent;
                        }
                    }
                    else
                    {
                        model.ExtendContent = dbModel.ExtendContent;
                    }
                }
                else
                {
                    model.ExtendContent = dbModel.ExtendContent;
                }
            }
            else
            {
                model.ExtendContent = dbModel.ExtendContent;
            }

            // The Node and GlobalDepartment references are cleared, leaving NodeId and
            // DepartmentId, set above, to describe where the content is placed.
            model.Node = null;

            model.GlobalDepartment = null;

            return model;
        }
    }
}
