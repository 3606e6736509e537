/*
 * Copies a received shared item into each node whose category relation subscribes to the item's
 * category, skipping the node it was reposted from and nodes that already hold it. Each copy is
 * added through Logic and given a route URL, and approved copies are queued for full-text
 * indexing. The same model instance is reused for every node, so its fields are overwritten on
 * each pass.
 */
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Data;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Foundation.Data;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 平台数据中心管理控制器基类
    /// </summary>
    /// <typeparam name="TModel">共享数据模型</typeparam>
    /// <typeparam name="TViewModel">共享数据视图模型</typeparam>
    /// <typeparam name="TLogic">共享数据处理器</typeparam>
    public partial class BasePlatformDataCenterController<TModel, TViewModel, TLogic> : BaseDataCenterController<TModel, TViewModel, TLogic>
         where TModel : class, IContent, new()
        where TViewModel : class, IViewContent, new()
        where TLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 使用订阅接收方式，接收共享数据，自动发布到相应栏目下
        /// </summary>
        /// <param name="model">共享数据实体对象</param>
        /// <param name="categoryId">共享数据实体对象的类别Id</param>
        private void AutomaticPushSubscription(TModel model, int categoryId)
        {
            //初始化查询条件：订阅了该共享类别的栏目
            var query = new FindParam<CategoryRelation>(s => s.CategoryId == categoryId && s.Subscription);

            //判断是否为转载的共享数据
            if (model.SourceId != 0 && model.ExternalSiteId == null)
            {
                // For a local repost (non-zero SourceId, no ExternalSiteId), the source's node is
                // excluded so the item is not pushed back to where it came from.
                var sourceModel = Logic.GetEntity(model.SourceId);
                if (sourceModel != null)
                {
                    //获取共享数据的原始共享栏目Id
                    var sourceNodeId = sourceModel.NodeId;
                    //除去转载共享数据的共享分类模型
                    query.And(s => s.NodeId != sourceNodeId);
                }
            }

            var list = CategoryRelationLogic.GetMany(query);

            // The loop reassigns model.SourceId, so the original ids are kept here for the
            // duplicate check and for each copy's SourceId.
            var modelContentId = model.ContentId;
            var modelSourceId = model.SourceId;

            foreach (var item in list)
            {
                // Skips a node that already holds this item's source or a copy of it; e.g.
                // ContentId 10, SourceId 5: a node holding content 5 is skipped.
                if (Logic.Exists(x => (x.ContentId == modelSourceId || x.SourceId == modelContentId)
                                      && x.NodeId == item.NodeId))
                {
                    continue;
                }

                //根据共享类别的Id获取共享数据保存的站点Id
                model.BelongSiteId = nodeLogic.GetEntity(item.NodeId).SiteId;
                //共享数据保存到订阅的栏目中
                model.NodeId = item.NodeId;
                // Every copy points back to the received item's original ContentId.
                model.SourceId = modelContentId;
                //共享数据状态如果为自动审核，直接赋予为通过，否则暂不审核
                model.Status = item.AutoAudit ? Status.Approve : Status.Draft;
                //共享数据的同步为自动同步
                model.AutoSync = true;
                // Cleared so the copy does not keep the received item's view path or external
                // site.
                model.ContentViewPath = null;
                model.ExternalSiteId = null;
                Logic.Add(model);
                //更新共享数据的URL
                Logic.UpdateContentRouteUrl(model);
                //自动审核模式的文章直接加入索引
                if (model.IsApprove())
                {
                    // Only approved copies are indexed, and drafts are not indexed here.
                    indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), model.ContentId);
                }                
            }
        }
    }
}
