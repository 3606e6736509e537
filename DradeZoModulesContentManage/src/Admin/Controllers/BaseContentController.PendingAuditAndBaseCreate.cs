using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System.Data.SqlClient;
using HtmlAgilityPack;
using DradeZo.Foundation.Security;
using Microsoft.AspNetCore.SignalR;

namespace DradeZo.Modules.ContentManage.Admin.Controllers;

public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic>
    : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
    where TModel : class, IContent, new()
    where TLogic : BaseContentLogic<TModel>
    where THistory : BaseHistory, new()
    where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
{
    #region 审核
    /// <summary>
    /// 操作节点权限
    /// </summary>
    [NodePermissionSetPermission("id", Purview = "Audit")]
    [HttpPost, ValidateAntiForgeryToken]
    public ActionResult PendingAuditWait(int id, PageSourceType? pageSourceType, bool redirectToDetails = false)
    {
        var model = Logic.GetEntity(id);
        if (!Logic.IsPermissionContentRange(model, null))
        {
            return ErrorMessage(NodePermissionErrorMessage);
        }

        #region 收集数据
        // Read before any status change. Virtual content sync and the notification both compare
        // against this value.
        var oldStatus = Logic.GetOldStatusByCurrentAdmin(model);
        model.VirtualNodeIds = Logic.GetVirtualNodeId(model.ContentId);
        model.AutoSync = Logic.SetAutoSync(model);
        #endregion

        #region 更新发布状态
        // Non-super admins on nodes with an audit process save the model as loaded, and this
        // branch leaves Status untouched. Super admins always take the direct reset.
        if (model.Node.AuditProcessId.HasValue && !SiteContext.Current.Admin.IsSuperAdmin)
        {
            Logic.Modify(model);
            AuditProcessCancelPermission(id);
        }
        else
        {
            model.StatusUpdateTime = null;
            model.IsNotApprove = false;
            model.Status = Status.PendingAudit;
            model.AuditProcessStepStatus = 0; //发布、修改时做取消审核处理
            model.TimedPublishTime = null;   //清除定时发布时间
            // The cached schedule is removed along with TimedPublishTime so the two stay
            // consistent.
            timedPublishCacheLogic.DeleteCache(model);
            Logic.Modify(model);
        }
        #endregion

        #region 收尾操作
        var virtualModels = Logic.GetVirtualContent(model.ContentId);
        virtualModels.ForEach(x => baseContentLogicHelper.BatchSetApproveWait(x));

        staticHtmlContentHelper.Delete(model, "修改{MoldName}状态");

        Logic.UpdateLinkContentPendingAudit(model);
        baseContentLogicHelper.SendVirtualContent(model, oldStatus);

        // The item is no longer published, so it is queued for removal from the search index.
        indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), id);

        // Throws if NodeId is null.
        contentManageViewCacheManager.ClearViewCachesByNodeId(model.NodeId.Value, contentNodeLogic.GetAffectedNodes);

        ContentManageNotify(model, oldStatus, false);

        baseContentLogicHelper.DeleteContentCache(model);
        Logic.UpdateContentRouteUrl(model);
        Logic.SyncExternalSiteGroupPendingAuditStatus(model);


        // Defaults to "false" and is carried into the Details redirect.
        var showPageSide = Request.Query("showPageSide") ?? "false";

        return this.SuccessMessage("已将发布状态设置成待发布！",
            redirectToDetails
                ? Url.AdminAction("Details", new { id, pageSourceType, showPageSide }, true)
                : string.Empty, true);
        #endregion
    }
    #endregion

    #region 待办事项

    /// <summary>
    /// 获取各个状态下的统计数
    /// </summary>
    /// <returns></returns>
    [ValidateAntiForgeryToken, HttpPost]
    [NotSiteConstraintDataPurview]
    public virtual ActionResult AjaxGetStatusList(int nodeId, int moldId)
    {
        Expression<Func<TModel, bool>> whereLambda = PredicateBuilder.True<TModel>();

        List<int> permissionNodeIds = null;
        if (nodeId > 0 || moldId > 0)
        {
            // A positive nodeId takes precedence. moldId is zeroed so only the node filter
            // applies.
            if (nodeId > 0)
                moldId = 0;

            permissionNodeIds = contentNodeLogic.GetOpenNodeIds(nodeId, moldId).ToList();
        }
        else
        {
            //排除单页、公共信息
            var moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
            permissionNodeIds = contentNodeLogic.GetOpenNodeIds(nodeId, null, moldType).ToList();
        }


        // With no open node ids, no node or range filter is added, so the counts then cover every
        // node of the current site.
        if (permissionNodeIds != null && permissionNodeIds.Count > 0)
        {
            whereLambda = whereLambda.And(x => x.NodeId != null && permissionNodeIds.Contains(x.NodeId.Value));

            // A single node uses the single-id overload of the range expression.
            whereLambda = whereLambda.And(permissionNodeIds.Count == 1
                ? Logic.ContentRangeExpression(permissionNodeIds.First())
                : Logic.ContentRangeExpression(permissionNodeIds.ToArray()));
        }


        whereLambda = whereLambda.And(x => x.BelongSiteId == SiteContext.Current.SiteId);
        // Statuses stored as -3 and -2 are left out of every count.
        whereLambda = whereLambda.And(x => (int)x.Status != -3 && (int)x.Status != -2);

        var list = Logic.GetStatusStatisticsData(whereLambda);

        var result = list.Select(x => new { StatusBarType = x.Item1, Name = $"{x.Item2}({x.Item3})", Title = x.Item2, Number = x.Item3, Url = x.Item4 })
            .ToList();
        return JsonNet(result);
    }
    #endregion

    #region 表单提交后验证
    /// <summary>
    /// 设置模型对象相应字段
    /// </summary>
    /// <param name="model"></param>
    protected virtual void SetModelFields(TModel model)
    {
        // Navigation and helper data are stripped so only the item's own fields go to Entity
        // Framework on save.
        model.ActualContent = null;
        model.Node = null;
        model.VirtualNodeIds = null;
        model.Specials = null;
        model.TopPriorityDate = null;
        model.GlobalDepartment = null;
        model.ContentCollectionTrackList = null;
        model.ContentAuditProcessNotApproveOpinionList = null;
        model.ContentNotApproveOpinionList = null;
        model.VirtualNodeIds = null;
        model.ExtendContent = null;
    }
    #endregion

    #region 新增、修改、删除消息提示
    protected override ActionResult ModifySuccessMessage(TModel model)
    {
        var pageSourceTypeName = "Manage";
        var sourceType = Request.Get("pageSourceType");
        var moldid = Request.Get("moldid");
        //这里需要对工作管理分开跳转
        if (sourceType == PageSourceType.MyWorkbench.ToString())
            pageSourceTypeName = "ManageMywork";

        return ModifySuccessMessage(GetModelDisplayName(typeof(TModel)),
            Url.AdminAction(pageSourceTypeName, new { pageSourceType = sourceType, moldid, nodeId = ModelTypeData.GetSuperordinateIdValue(model) }, true), false);
    }
    #endregion
    #region 基础异步提交
    /// <summary>
    /// 创建新数据(异步提交)
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    [NotSiteConstraintDataPurview]
    protected ActionResult BaseCreate(TModel model)
    {
        if (!ModelState.IsValid)
        {
            return ValidationErrorResult();
        }
        // Captured before BeforeModelSave so the notification below gets the status as submitted,
        // whatever the save hooks do to the model.
        var status = model.Status;
        BeforeModelSave(model);

        var config = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
        // Returns before Add, so nothing is saved when image download errors must be handled.
        if (config != null && config.DownloadImageExceptionHandle && !string.IsNullOrEmpty(DownloadImageExceptionMessage))
        {
            return WarningMessage("外链图片下载失败！", DownloadImageExceptionMessage);
        }
        Logic.Add(model);

        // PublicInformation items never get a system identifier. All four conditions must hold
        // before numbering runs.
        if (model.GetType() != typeof(PublicInformation)
            && DynamicSettingModelProperty.IdentifierRuleValue()
            && !string.IsNullOrEmpty(BaseConfig<ContentManageConfig>.Instance.IdentifierRule)
            && model.IdentifierType == IdentifierType.SystemGeneration)
        {
            // Numbering runs only after Add, so the row already exists. The identifier is written
            // back with a single-column update keyed on ContentId.
            Logic.FormatIdentifier(model, contentNodeLogic.GetEntity(c => c.NodeId == model.NodeId), null);
            Logic.BatchUpdate(m => m.ContentId.Equals(model.ContentId), m => new TModel { Identifier = model.Identifier });
        }

        AfterModelSaved(model);

        // Drafts never raise a notification.
        if (model.Status != Status.Draft)
            ContentManageNotify(model, status, true);

        //审批新增虚拟信息数据
        baseContentLogicHelper.SendVirtualContent(model, Status.Audit);
        // The route URL is built from a fresh untracked read, so it uses the stored row, including
        // the identifier update above.
        Logic.UpdateContentRouteUrl(Logic.GetEntityAsNoTracking(model.ContentId));

        if (Logic.IsKeepApprove(model))
        {
            //应对审核流程：当发布状态设置为待发布或发布时，删除缓存；该逻辑在暂存、作废情况下无需处理，因为 Logic.SendVirtualContent(model, originStatusType) 已处理作废情况；草稿无需处理。;
            baseContentLogicHelper.DeleteContentCache(model);
            if (Logic.IsContentAddStaticHtml(model))
                staticHtmlContentHelper.Add(model, "创建{MoldName}");
        }

        return CreateSuccessMessage(model);
    }
    #endregion
}
