/*
 * Private helpers for cross-node copy, batch copy, move and push take content typed only as
 * IContent and route it to a strongly typed call by testing its runtime type. Article and
 * Models.Content go to their own injected logic objects; any other type is cast with `as` to the T
 * the caller supplies and sent to the shared helper or to the logic returned by
 * GetBaseContentLogic<T>. So the caller must choose T as the model's concrete type. The helpers
 * keep no state of their own; they work only through the injected logic fields.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Abstractions;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 内容助手
    /// </summary>
    public partial class BaseContentLogicHelper : IInjectedService
    {
        #region 用于跨栏目复制，批量复制，内容移动，内容推送  为不明确泛型提供兼容
        /// <summary>
        /// 用于设置唯一标识符（解决交易所数据无法批量复制传参问题）
        /// </summary>
        /// <param name="model"></param>
        private void BatchUpdateIdentifier(IContent model)
        {
            // The type checks run in order and the first match wins; a model of any other type
            // updates nothing. Each branch selects rows by the model's ContentId and writes only
            // Identifier.
            if (model is Article)
            {
                // The member-init expression names only Identifier, so only that column is set on
                // the rows whose ContentId matches. model.Identifier is read from the closure when
                // BatchUpdate evaluates the expression.
                this.articleLogic.BatchUpdate(m => m.ContentId.Equals(model.ContentId), m => new Article() { Identifier = model.Identifier });
            }
            else if (model is Models.Content)
            {
                this.contentLogic.BatchUpdate(m => m.ContentId.Equals(model.ContentId), m => new Models.Content() { Identifier = model.Identifier });
            }
            else if (model is Video)
            {
                this.videoLogic.BatchUpdate(m => m.ContentId.Equals(model.ContentId), m => new Video() { Identifier = model.Identifier });
            }
            else if (model is Photo)
            {
                this.photoLogic.BatchUpdate(m => m.ContentId.Equals(model.ContentId), m => new Photo() { Identifier = model.Identifier });
            }
        }

        // 跨栏目复制专用方法
        // 跨栏目复制谁沾谁会抛异常，所以写了个中转方法，调用时设置 T 为最终类型
        /// <summary>
        /// 跨栏目复制发送至虚拟内容
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        private void SendVirtualContentByCrossCopy<T>(IContent model) where T : class, IContent, new()
        {
            // Every branch sends with Status.Audit. Only the cast type differs, and it decides
            // which generic SendVirtualContent instantiation runs.
            if (model is Article)
            {
                this.SendVirtualContent(model as Article, Status.Audit);
            }
            else if (model is Models.Content)
            {
                this.SendVirtualContent(model as Models.Content, Status.Audit);
            }
            else
            {
                // If the model is not a T, for example a Photo passed with T = Video, `as T`
                // yields null and null is what gets sent.
                this.SendVirtualContent(model as T, Status.Audit);
            }
        }

        /// <summary>
        /// 跨栏目复制删除静态内容缓存
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        private void DeleteContentCacheByCrossCopy<T>(IContent model) where T : class, IContent, new()
        {
            // Same dispatch as above. A mismatched T passes null to DeleteContentCache.
            if (model is Article)
            {
                this.DeleteContentCache(model as Article);
            }
            else if (model is Models.Content)
            {
                this.DeleteContentCache(model as Models.Content);
            }
            else
            {
                this.DeleteContentCache(model as T);
            }
        }

        /// <summary>
        /// Registers the copied content with staticHtmlContentHelper, using the same type dispatch
        /// as the helpers above.
        /// </summary>
        private void StaticHtmlContentHelperAdd<T>(IContent model) where T : class, IContent, new()
        {
            if (model is Article)
            {
                // The description text is a literal string that keeps the {MoldName} placeholder
                // as written. All three branches pass identical text.
                this.staticHtmlContentHelper.Add(model as Article, "复制{MoldName}到其他节点");
            }
            else if (model is Models.Content)
            {
                this.staticHtmlContentHelper.Add(model as Models.Content, "复制{MoldName}到其他节点");
            }
            else
            {
                this.staticHtmlContentHelper.Add(model as T, "复制{MoldName}到其他节点");
            }
        }

        /// <summary>
        /// 跨栏目复制获取实际内容实体
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <returns></returns>
        private IContent GetActualModelByCrossCopy<T>(IContent model) where T : class, IContent, new()
        {
            // baseLogic is resolved before the type test, so GetBaseContentLogic<T> is called even
            // when the Article or Content branch is taken and its result goes unused.
            var baseLogic = this.GetBaseContentLogic<T>();
            // Nested conditionals return the result of the matching logic's GetActualModel.
            // Articles use articleLogic, Content uses contentLogic, and every other model goes to
            // baseLogic with the model cast to T.
            return model is Article
                ? this.articleLogic.GetActualModel(model as Article)
                : model is Models.Content
                    ? this.contentLogic.GetActualModel(model as Models.Content)
                    : baseLogic.GetActualModel(model as T);
        }

        /// <summary>
        /// 跨栏目复制发送通知提醒实际和虚拟
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <param name="currentAdministratorId"></param>
        /// <param name="isPushNotice">是否与发布通知至其他节点状态一致，默认false</param>
        /// <returns></returns>
        private void SendNoticeRemindActualAndVirtualByCrossCopy<T>(IContent model, int currentAdministratorId, bool isPushNotice = false) where T : class, IContent, new()
        {
            // As in GetActualModelByCrossCopy, the base logic is fetched up front whichever branch
            // follows.
            var baseLogic = this.GetBaseContentLogic<T>();
            // currentAdministratorId and isPushNotice are forwarded unchanged. isPushNotice stays
            // false unless the caller sets it.
            if (model is Article)
            {
                this.articleLogic.SendNoticeRemindActualAndVirtual(model as Article, currentAdministratorId, isPushNotice);
            }
            else if (model is Models.Content)
            {
                this.contentLogic.SendNoticeRemindActualAndVirtual(model as Models.Content, currentAdministratorId, isPushNotice);
            }
            else
            {
                baseLogic.SendNoticeRemindActualAndVirtual(model as T, currentAdministratorId, isPushNotice);
            }
        }

        /// <summary>
        /// 跨栏目复制内容发布时触发自动推送至其他节点，时将内容Url输出至模版页并生成静态页（主要生成投票等内容，不生成浏览功能的内容，不会产生垃圾内容），将内容采集动作附加至queue，payload包括关连节点Id、关连内容Id、管理员Id、管理员名称
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <param name="administratorId"></param>
        /// <param name="administratorName"></param>
        private void AutoPushContentOnContentReleasedByCrossCopy<T>(IContent model, int administratorId, string administratorName) where T : class, IContent, new()
        {
            if (model is Article)
            {
                // The second argument is null in every branch. Only the model, administratorId and
                // administratorName vary.
                this.nodeCollectRelationLogic.AutoPushContentOnContentReleased(model as Article, null, administratorId, administratorName);
            }
            else if (model is Models.Content)
            {
                this.nodeCollectRelationLogic.AutoPushContentOnContentReleased(model as Models.Content, null, administratorId, administratorName);
            }
            else
            {
                this.nodeCollectRelationLogic.AutoPushContentOnContentReleased(model as T, null, administratorId, administratorName);
            }
        }

        /// <summary>
        /// 根据跳转连接生成动态地址
        /// </summary>
        /// <param name="model"></param>
        private void UpdateContentRouteUrlByCrossCopy<T>(IContent model) where T : class, IContent, new()
        {
            // Unlike the other helpers, this one does not pass model on. Each branch loads a new
            // no-tracking instance by model.ContentId and updates the route URL from that
            // instance.
            var baseLogic = this.GetBaseContentLogic<T>();
            if (model is Article)
            {
                // Values changed on model but not saved are not seen here, because the route URL
                // is built from the loaded entity.
                Article article = this.articleLogic.GetEntityAsNoTracking(model.ContentId);
                this.articleLogic.UpdateContentRouteUrl(article);
            }
            else if (model is Models.Content)
            {
                Models.Content content = this.contentLogic.GetEntityAsNoTracking(model.ContentId);
                this.contentLogic.UpdateContentRouteUrl(content);
            }
            else
            {
                // T determines the entity set queried by ContentId, so a T that does not match the
                // content's real type loads from the wrong set.
                T t = baseLogic.GetEntityAsNoTracking(model.ContentId);
                baseLogic.UpdateContentRouteUrl(t);
            }
        }

        #endregion
    }
}
