/*
 * Saves a pushed content item as a new record. If the model state is invalid it reports validation
 * errors and stops. It then looks up the content mold type of the old and the new node. When those
 * two types differ, the item is converted into an Article or Content and added through AddArticle
 * or AddContent. Otherwise the model is added directly, then gets its identifier, route URL,
 * optional notification and push state in that order.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 基推送控制器
    /// </summary>
    /// <typeparam name="TModel">模型类型</typeparam>
    /// <typeparam name="TLogic">推送逻辑类型</typeparam>
    /// <typeparam name="TBaseContentLogic">基础文章逻辑类型</typeparam>
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel> where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel> where TBaseContentLogic : BaseContentLogic<TModel>
    {
        #region 基控制器方法

        /// <summary>
        /// 基创建
        /// </summary>
        /// <param name="model">待创建模型</param>
        /// <param name="isSendNotify">是否发送通知</param>
        /// <param name="oldModel">原始模型</param>
        /// <param name="contentDetailUrl">内容模型详情页链接</param>
        /// <param name="dataMenuUrl">内容模型列表菜单页链接</param>
        /// <param name="siteId">前台站点</param>
        /// <param name="administratorId">管理员Id</param>
        /// <param name="enableImageDown">是否启用图片下载</param>
        /// <param name="serviceProvider">服务提供者</param>
        [NotSiteConstraintDataPurview]
        protected void BaseCreate(TModel model, bool? isSendNotify, TModel oldModel = null, string contentDetailUrl = null,
            string dataMenuUrl = null, int siteId = 0, int administratorId = 0, string enableImageDown = null, IServiceProvider serviceProvider = null)
        {
            #region 加载数据

            // Processing stops here when the model state is invalid.
            if (!ModelState.IsValid)
            {
                // Nothing is resolved or saved on this path.
                ValidationErrorResult();
                return;
            }
            // With a service provider, each logic is fetched from it using the runtime type of the
            // matching injected field, so the work runs on instances from that provider's scope.
            // Without one, the injected fields themselves are used.
            var baseContentLogic = serviceProvider != null ? serviceProvider.GetService(Logic.GetType()) as BaseContentPushLogic<TModel> : (BaseContentPushLogic<TModel>)Logic;
            var nodeLogic = serviceProvider != null ? serviceProvider.GetService(contentNodeLogic.GetType()) as NodeLogic : contentNodeLogic;
            var contentMoldLogic = serviceProvider != null ? serviceProvider.GetService(this.contentMoldLogic.GetType()) as ContentMoldLogic : this.contentMoldLogic;
            var baseContent = serviceProvider != null ? serviceProvider.GetService(baseContentLogicTModel.GetType()) as BaseContentLogic<TModel> : baseContentLogicTModel;
            var siteLogic = serviceProvider != null ? serviceProvider.GetService(this.siteLogic.GetType()) as SiteLogic : this.siteLogic;

            // A null oldModel, a missing node or a missing mold falls back to id 0, and the mold
            // type then comes out as null; a null here sends control to the direct-add branch.
            var oldNodeMoldType = contentMoldLogic.GetEntity(nodeLogic.GetEntity(oldModel?.NodeId ?? 0)?.MoldId ?? 0)?.MoldType;
            var newNodeMoldType = contentMoldLogic.GetEntity(nodeLogic.GetEntity(model?.NodeId ?? 0)?.MoldId ?? 0)?.MoldType;

            #endregion

            // Pre-save processing, which receives the image-download flag, runs only in the call
            // that has no service provider.
            if(serviceProvider == null)
                BeforeModelSave(model, enableImageDown);
            // Conversion needs both mold types known and different; for example, old Article and
            // new Content take this branch, while Article to Article does not.
            if (oldNodeMoldType != null && newNodeMoldType != null && oldNodeMoldType != newNodeMoldType)//如果推送文章中间改变模型(公共信息 和 静态文章特殊处理  新增动态文章)
            {
                // The converted record keeps the original mold type as its source, such as Article
                // in the example above.
                model.SourceMoldType = oldNodeMoldType;
                // A PublicInformation source can become an Article or a Content. Any other target
                // type adds nothing.
                if (oldModel is PublicInformation)
                {
                    var publicInformation = model as PublicInformation;
                    switch (newNodeMoldType)
                    {
                        case MoldType.Article:
                            var article = publicInformation.AutoMapTo<PublicInformation, Article>();
                            // The new record's ContentId is copied back so the caller's model
                            // points at what was actually created.
                            AddArticle(article, isSendNotify, contentDetailUrl, dataMenuUrl, siteId, administratorId);
                            model.ContentId = article.ContentId;
                            break;
                        case MoldType.Content:
                            var content = publicInformation.AutoMapTo<PublicInformation, Content>();
                            AddContent(content, isSendNotify, contentDetailUrl, dataMenuUrl, siteId, administratorId);
                            model.ContentId = content.ContentId;
                            break;
                    }
                }
                else if (oldModel is Article && newNodeMoldType == MoldType.Content)
                {
                    // Only Article to Content is handled for articles; other changes inside this
                    // branch add nothing.
                    var article = model as Article;
                    var content = article.AutoMapTo<Article, Content>();
                    AddContent(content, isSendNotify, contentDetailUrl, dataMenuUrl, siteId, administratorId);
                    model.ContentId = content.ContentId;
                }
            }
            else
            {
                // The source mold type comes from the generic type's class name, so TModel's name
                // must match a MoldType member or Enum.Parse throws.
                model.SourceMoldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
                baseContentLogic.Add(model);
                // The identifier is generated only after Add, when the dynamic setting and a
                // non-empty IdentifierRule are set and the model has both a node and a site.
                if (DynamicSettingModelProperty.IdentifierRuleValue() && !String.IsNullOrEmpty(BaseConfig<ContentManageConfig>.Instance.IdentifierRule)&&model.NodeId.HasValue && model.BelongSiteId.HasValue)
                {
                    baseContent.FormatIdentifier(model,
                    nodeLogic.GetEntityAsNoTracking(Convert.ToInt32(model.NodeId)),
                    siteLogic.GetEntity(Convert.ToInt32(model.BelongSiteId)), true);
                    // Only the Identifier column is written, and only for the row whose ContentId
                    // matches the just-added model.
                    baseContentLogic.BatchUpdate(m => m.ContentId.Equals(model.ContentId), m => new TModel { Identifier = model.Identifier });
                }
                // The route URL is computed once the record and its identifier exist.
                baseContentLogic.UpdateContentRouteUrl(model);
                //判断是否发送通知
                if (isSendNotify == null || isSendNotify.Value)
                {
                    // A null isSendNotify counts as true, so a notification is sent unless false
                    // is passed explicitly.
                    baseContentLogic.ContentManageNotify(model, true, contentDetailUrl, dataMenuUrl, siteId, administratorId);
                }
                // Marking the push state comes last, after add, identifier, route and
                // notification.
                baseContentLogic.UpdatePushState(model, true);
            }
        }

        #endregion
    }
}
