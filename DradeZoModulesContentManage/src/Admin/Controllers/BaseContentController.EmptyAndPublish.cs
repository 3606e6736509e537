using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using System.Linq.Expressions;


namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 具体的内容管理模块的新闻、产品、下载、图片的核心公共逻辑操作
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    /// <typeparam name="TLogic"></typeparam>
    /// <typeparam name="THistory"></typeparam>
    /// <typeparam name="THistoryLogic"></typeparam>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 清空当前节点下内容
        /// </summary>
        /// <returns></returns>
        [AdminAuthorize(ModuleName, "BaseContent", "DeletedList")]
        [NotSiteConstraintDataPurview]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Empty(Status status, int nodeId)
        {
            // The site id is read once into a local, so the query expression compares against a
            // plain value.
            var currentSiteId = SiteContext.Current.SiteId;

            // The class name of TModel must match a MoldType member name exactly, or Enum.Parse
            // throws on every call.
            var mold = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
            List<int> ids;
            //删除条件表达式
            Expression<Func<TModel, bool>> expression = c => (c.Status == Status.Deleted && c.Node.SiteId == currentSiteId && c.SourceId <= 0);
            //绑定指定栏目设置
            if (nodeId == 0)//清空所有
                ids = Logic.GetMany(expression).Select(c => c.ContentId).ToList();
            else//清空指定栏目
            {
                var currentNode = contentNodeLogic.GetEntity(nodeId);
                // Nested-set range on node bounds, so the chosen node and all its descendants are
                // emptied; a node with Left 4 and Right 11 also matches one with Left 5 and Right
                // 6.
                expression = expression.And(c => c.Node.Left >= currentNode.Left && c.Node.Right <= currentNode.Right);
                ids = Logic.GetMany(expression).Select(c => c.ContentId).ToList();
            }
            if (ids.Any())
            {
                // Pending audit records for these ids are removed before the contents themselves.
                Logic.DeleteAuditRecord(ids, mold);//删除引用的待审核记录
                var contentMaster = Logic.GetEntity(ids.FirstOrDefault());
                // Whether the special-section links are deleted depends only on the node of the
                // first id; if that node has no mold, the links stay.
                var node = contentNodeLogic.GetEntity(contentMaster.NodeId.Value);
             
                var contentMold= node.MoldId == null ? null : ContentMoldLogic.GetEntity(node.MoldId.Value);
                if (contentMold != null)
                {
                    specialSectionContentLogic.BatchDelete(c => ids.Contains(c.ContentId) && c.SpecialSection.ContentMold.MoldType == contentMold.MoldType);//清空内容关联专题
                }
                Logic.BatchDelete(ids);
            }

            return this.SuccessMessage("当前节点下" + GetModelDisplayName(typeof(TModel)) + "已清空！", Url.AdminAction("ManageStatusList", new { status, nodeId, pagesourcetype = PageSourceType.ContentManage, managelisttype = Request.Query("managelisttype") }), false);
        }

        /// <summary>
        /// 投稿
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Publish(int id)
        {
            var pagesourcetype = Request.Query("pagesourcetype");
            // When pagesourcetype is absent or equals "myworkbench" in any case, the site
            // permission check is skipped and only the data range check below applies.
            if (!string.IsNullOrEmpty(pagesourcetype) && pagesourcetype.ToLower() != "myworkbench")//站点中进行的投稿，需要判断填加权限
            {
                if (!purviewHelper.SiteAuthorize(ModuleName, "BaseContent", "NotApproveList"))
                {
                    return ErrorMessage(NodePermissionErrorMessage);
                }
            }

            //增加数据权限判断
            var entity = Logic.GetEntity(id);

            // The old status is kept so the notification can tell which status the item came from.
            var currentStatus = entity.Status;
            if (!Logic.IsPermissionContentRange(entity))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }

            entity.IsNotApprove = false;
            entity.Status = Status.PendingAudit;

            ContentManageNotify(entity, currentStatus);//内容管理站内消息通知

            var administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            Logic.SendNoticeRemindActualAndVirtual(entity, administratorId, false);

            Logic.Modify(entity);

            //投稿到获取虚拟栏目的时候，根据栏目获取虚拟栏目id
            entity.VirtualNodeIds = Logic.GetVirtualNodeId(entity.ContentId);
            baseContentLogicHelper.SendVirtualContent(entity, Status.Draft);

            return this.SuccessMessage("投稿成功！", "", false);
        }

        /// <summary>
        /// 撤回
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Withdrawn(int id, PageSourceType? pageSourceType, bool redirectToManageMywork = false)
        {
            //增加数据权限判断
            var entity = Logic.GetEntity(id);
            if (!Logic.IsPermissionContentRange(entity))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }

            entity.Status = Status.Draft;
            Logic.Modify(entity);

            var currentNode = contentNodeLogic.GetEntity(entity.NodeId.Value);
            var contentMold = currentNode.MoldId == null ? null : ContentMoldLogic.GetEntity(currentNode.MoldId.Value);
            // When the node has no mold, the message shows no mold name.
            return this.SuccessMessage("撤回" + contentMold?.MoldName + "成功！", redirectToManageMywork ? Url.AdminAction("ManageMywork", new { currentNode.MoldId, pageSourceType }) : string.Empty, true);
        }

        /// <summary>
        /// 批量投稿
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult BatchPublish(ICollection<int> ids)
        {
            var items = Logic.GetMany(c => ids.Contains(c.ContentId) && c.Node.NodeStatus == NodeStatus.Open).ToList();
            // The id list is rebuilt from the loaded items, so ids that were not found, or whose
            // node status is not Normal, drop out here.
            ids = items.Select(m => m.ContentId).ToList();
            foreach (var item in items)
            {
                //是否存在数据权限
                bool hasPermission = Logic.IsPermissionContentRange(item);
                // Items with a positive SourceId are skipped here too, like in Empty.
                if (!hasPermission || item.SourceId > 0)
                {
                    ids.Remove(item.ContentId);//无权限移除指定id,
                    continue;
                }
                item.Status = Status.PendingAudit;
                item.IsNotApprove = false;
                item.VirtualNodeIds = Logic.GetVirtualNodeId(item.ContentId);
                baseContentLogicHelper.SendVirtualContent(item, Status.Draft);
            }
            ActionResult result;
            if (ids == null || !ids.Any())
            {
                result = WarningMessage("没有需要投稿的内容！", "", "", false);
            }
            else
            {
                // The status change set in the loop reaches the database through this single bulk
                // update for the ids that remain.
                Logic.BatchUpdate(c => ids.Contains(c.ContentId),
                    m => new TModel()
                    {
                        Status = Status.PendingAudit,
                        IsNotApprove = false
                    });
                result = this.SuccessMessage("批量投稿成功！", "", false);
            }
            return result;
        }
    }
}
