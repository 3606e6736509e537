/*
 * Handles a batch push of admin content. It loads the selected items and rejects the batch unless
 * they share one node, none is archived or unapproved, and a numeric sourceType is posted. It then
 * reuses the posted model as a template for each item, copying that item's id and title fields
 * into it before calling BaseCreate. Review reminders are sent only when the resulting model is
 * not a draft.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {
        #region 内容批量推送

        [ValidateAntiForgeryToken]
        [HttpPost]
        public virtual ActionResult BatchPush(ICollection<int> ids, TModel model, PushViewModel pushViewViewModel)
        {
            // Missing or empty ids stop here before any query runs.
            if (ids == null || !ids.Any())
                return ErrorMessage("请选择需要操作的信息。");

            //检测所需数据是否选择了同一节点
            List<TModel> list = Logic.GetMany(c => ids.Contains(c.ContentId)).ToList();
            if (!list.Any())
                return ErrorMessage("请选择需要操作的信息。");

            // A null NodeId counts as one distinct value, so a batch where every item has no node
            // passes, while mixing null with node 5 gives two values and fails.
            List<int?> nodeIds = list.Select(t => t.NodeId).Distinct().ToList();
            if (!nodeIds.Any() || nodeIds.Count > 1)
                return Error("选择了不同节点的信息，请重试！");

            //归档信息或未审核的信息不能推送
            if (Logic.Exists(c => (c.Archived || (int)c.Status != (int)Status.Approve) && ids.Contains(c.ContentId)))
                return Error("选择的信息中有归档或未" + TypeExtensions.GetDisplayName(typeof(Status), Status.Approve.ToString()) + "的信息！");

            int type;
            // A missing sourceType becomes an empty string, which fails TryParse and returns the
            // error.
            if (!int.TryParse(Request.Get("sourceType") ?? string.Empty, out type))
                return Error("类型选择错误，请重试！");

            int administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            int siteId = SiteContext.Current.SiteId;

            foreach (TModel item in list)
            {
                // The same model instance is overwritten on each pass, so fields not copied here
                // carry the posted values into every created push.
                model.ContentId = item.ContentId;
                model.Title = item.Title;
                model.TitleIntact = item.TitleIntact;
                model.Subheading = item.Subheading;
                BaseCreate(model, true);
                //这里判断一下。如果是草稿推送，那么都执行了“推送之前如何如何”
                //但是在添加成功之后，不发送审核通知了。
                //因为信息才刚推送。没必要这么早通知终审的人
                var newmodel = Logic.GetActualModel(model);
                if (newmodel.Status != Status.Draft)
                {
                    //发送提醒，当虚拟节点对应的实际信息发送审核提示
                    Logic.SendNoticeRemindActualAndVirtual(newmodel, administratorId, siteId);
                }
            }

            // The success message is built from the first loaded item only, even when several
            // items were pushed.
            return CreateSuccessMessage(list[0]);
        }

        #endregion
    }
}
