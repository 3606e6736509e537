/*
 * Publishes one content item from the admin backend, or republishes it. The item must be inside
 * the current admin's node content range and have a status at or above ApproveWait, but not
 * Approve. It loads the item and records two earlier statuses, then sets Status to Approve and
 * saves. After saving it queues an index update, clears view and content caches, pushes virtual
 * and collection content, and refreshes the route URL and static HTML. A status below ApproveWait
 * makes no change and returns the same success message.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Compatible;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic>
    {

        /// <summary>
        /// 发布（已通过审核的内容，重新发布；如果内容只是待审核或者草稿状态时后台管理员点击“发布”按钮，则调用此方法进行内容发布操作）
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult ApproveRelease(int id, PageSourceType? pageSourceType, bool redirectToDetails = false)
        {
            var model = Logic.GetEntity(id);
            // Captured before Status is overwritten, so the notification check below still sees
            // the status the item had before publishing.
            var originStatus = model.Status;
            if (!Logic.IsPermissionContentRange(model))
                return ErrorMessage(NodePermissionErrorMessage);
            // Worked out before any change, and later handed to SendVirtualContent as the previous
            // status.
            var oldStatus = Logic.GetOldStatusByCurrentAdmin(model);
            if (((int)(model.Status)) >= (int)(Status.ApproveWait))
            {
                if (model.Status == Status.Approve)
                    return ErrorMessage("当前审核状态为已发布，无法进行发布操作！");
                // The item is published now, so its scheduled publish time and the cached schedule
                // entry are both removed.
                model.TimedPublishTime = null;
                timedPublishCacheLogic.DeleteCache<TModel>(model);
                model.Status = Status.Approve;
                //发布时清空发送到“自动生成虚拟节点”记录
                model.VirtualNodeIds = Logic.GetVirtualNodeId(model.ContentId);
                model.AutoSync = Logic.SetAutoSync(model);
                // NodeId.Value throws InvalidOperationException if the item has no node.
                nodeUpdateCycleStatisticsLogic.UpdateNodeStatus(model.PublishTime, model.NodeId.Value);
                // Saves the new status before the index, cache and push steps below run.
                Logic.Modify(model);
                indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), id);
                contentManageViewCacheManager.ClearViewCachesByNodeId(model.NodeId.Value, contentNodeLogic.GetAffectedNodes);
                baseContentLogicHelper.DeleteContentCache<TModel>(model);
                baseContentLogicHelper.SendVirtualContent(model, oldStatus);
                //如果模型配置了自动推送配置，则推送内容到目的集合
                nodeCollectRelationLogic.AutoPushContentOnContentReleased<TModel>(model, Url, SiteContext.Current.Admin.AdministratorInfo.AdministratorId, SiteContext.Current.Admin.AdministratorInfo.AdministratorName);
                Logic.UpdateContentRouteUrl(model);
                if (Logic.IsContentAddStaticHtml(model))
                {
                    staticHtmlContentHelper.Add(model, "发布{MoldName}");
                }
                // Items that came from ApproveWait are published without a notification.
                if (originStatus != Status.ApproveWait)
                {
                    ContentManageNotify(model, originStatus, false);
                }
            }
            // showPageSide defaults to "false" and is carried into the Details redirect. Without
            // redirectToDetails the redirect URL is empty.
            var showPageSide = Request.Query("showPageSide") ?? "false";
            return SuccessMessage("已将发布状态设置成已发布！", redirectToDetails ? Url.AdminAction("Details", new { id, pageSourceType, showPageSide }) : string.Empty);
        }
    }
}
