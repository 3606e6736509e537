using System.Linq;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> :
        AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
            where TModel : class, IContent, new()
            where TLogic : BaseContentLogic<TModel>
            where THistory : BaseHistory, new()
            where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 详情页的报（推）送记录：由此内容送到其他站点栏目或外站群接口的稿件（ViewBag.IsPushed、ViewBag.PushedContents）。
        /// 被采用后能否撤回：送到接口的按接口的设置，送到站点的按内容管理配置
        /// </summary>
        private void SetPushedContents(TModel model, MoldType moldType)
        {
            var copies = Logic.GetMany(c => c.SourceId == model.ContentId && c.ContentId != model.ContentId
                    && ((c.NodeId > 0 && c.BelongSiteId > 0 && c.BelongSiteId != c.SourceSiteId) || (c.NodeId == null && c.SiteInterfaceId > 0)))
                .OrderByDescending(c => c.CreateTime).ToList();
            var interfaces = dataExchangeInterfaceLogic.GetMany(x => true).ToList();
            ViewBag.IsPushed = copies.Any();
            ViewBag.PushedContents = copies.Select(c => new PushedContentsViewModel
            {
                ContentId = c.ContentId,
                Title = c.Title,
                SentToTargetNodeDirectory = c.SentToTargetNodeDirectory,
                SourceNodeId = model.NodeId ?? 0,
                MoldType = moldType,
                SourceType = c.SourceType,
                PushStatus = c.PushStatus,
                CreateTime = c.CreateTime,
                StatusUpdateTime = c.StatusUpdateTime ?? c.CreateTime,
                SiteInterfaceId = c.SiteInterfaceId,
                IsApproveAllowCancel = c.SiteInterfaceId > 0
                    ? interfaces.Any(x => x.DataExchangeInterfaceId == c.SiteInterfaceId && x.PushToOutSiteApproveAllowModify)
                    : BaseConfig<ContentManageConfig>.Instance.PushToMainSiteApproveAllowCancel
            }).ToList();
        }
    }
}
