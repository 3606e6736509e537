/*
 * Restores an archived content item to normal from its details page. It refuses when the item is
 * outside the admin's node content range or its node is archived. Otherwise it clears the Archived
 * flag, saves, queues an index update and rebuilds virtual node links and the audit record. A
 * non-archived item gets the success message with no change.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Foundation.Compatible;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic>
    {
        /// <summary>
        /// 正常详情恢复正常
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [NodePermissionSetPermission("id", Purview = "Recycle")]
        public ActionResult CancelFilingOnDetails(int id, PageSourceType? pageSourceType, bool redirectToDetails = false)
        {
            var model = Logic.GetEntity(id);
            if (!Logic.IsPermissionContentRange(model))
                return ErrorMessage(NodePermissionErrorMessage);
            //节点已归档，无法恢复
            var contentNode = contentNodeLogic.GetEntity(model.NodeId.Value);
            if (contentNode.Archived)
                return WarningMessage("无法将内容恢复到归档节点上！");

            var moldId = GetMoldId(model);
            if (model.Archived)
            {
                model.Archived = false;
                Logic.Modify(model);
                indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(),id);
                // Content cache clearing and static HTML regeneration happen only when
                // IsKeepApprove is true for the item.
                if (Logic.IsKeepApprove(model))
                {
                    baseContentLogicHelper.DeleteContentCache<TModel>(id);
                    if (Logic.IsContentAddStaticHtml(model))
                    {
                        staticHtmlContentHelper.Add(model, "恢复正常{MoldName}");
                    }
                }
                model.VirtualNodeIds = Logic.GetVirtualNodeId(model.ContentId);
                // Status.Filing is passed as the previous status, not the item's current Status.
                baseContentLogicHelper.SendVirtualContent(model, Status.Filing);
                Logic.UpdateAuditRecord(model, model.NodeId);
            }
            // showPageSide defaults to "false" and goes into the Details redirect URL. It is empty
            // when redirectToDetails is false.
            var showPageSide = Request.Query("showPageSide") ?? "false";
            return SuccessMessage(GetModelDisplayName(model) + "恢复正常成功！", redirectToDetails ? Url.AdminAction("Details", new { id, pageSourceType, showPageSide }) : string.Empty);
        }

    }
}
