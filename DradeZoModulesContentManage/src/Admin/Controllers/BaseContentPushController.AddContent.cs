/*
 * Helpers for the push controller that save pushed items and prepare push options. AddContent and
 * AddArticle follow the same sequence on a push logic resolved from a new service scope: add the
 * record, optionally regenerate and store its identifier, update its route URL, optionally notify,
 * then mark its push state. BaseModify saves an edited model, converting it to an Article or
 * Content record when its node's mold type differs from the old node's. GetNodeAllowPush sets
 * ViewBag.AllowPush, and GetSourceNode finds the node of a model's push source.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using System;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 推送管理——基础控制器
    /// </summary>
    /// <typeparam name="TModel">推送管理数据</typeparam>
    /// <typeparam name="TLogic">推送管理数据的业务逻辑</typeparam>
    /// <typeparam name="TBaseContentLogic">BaseContent的业务逻辑</typeparam>
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel>
    where TModel : class, IContent, new()
    where TLogic : BaseContentPushLogic<TModel>
    where TBaseContentLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 添加内容
        /// </summary>
        /// <param name="content"></param>
        /// <param name="isSendNotify">不传就用系统推送设置，传true给强制发送推送消息</param>
        /// <param name="contentDetailUrl">详情URL</param>
        /// <param name="dataMenuUrl">行为菜单URL</param>
        /// <param name="siteId">站点Id</param>
        /// <param name="administratorId">管理员Id</param>
        private void AddContent(Content content,bool? isSendNotify, string contentDetailUrl = null, string dataMenuUrl = null, int siteId = 0, int administratorId = 0)
        {
            // The scope is disposed when the method returns, so the push logic resolved from it is
            // only used within this call.
            using var serviceScope = serviceScopeFactory.CreateScope();
            var serviceProvider = serviceScope.ServiceProvider;
            var contentPushLogic = serviceProvider.GetService<ContentPushLogic>();
            // The BatchUpdate filter below matches on content.ContentId, so the record is added
            // before the identifier is formatted and written back.
            contentPushLogic.Add(content);
            // The identifier is regenerated only when the dynamic setting is on, an identifier
            // rule is configured, and both NodeId and BelongSiteId have values, so the
            // Convert.ToInt32 calls below never see null.
            if (DynamicSettingModelProperty.IdentifierRuleValue() && !string.IsNullOrEmpty(ContentManageConfig.Instance.IdentifierRule) && content.NodeId.HasValue && content.BelongSiteId.HasValue)
            {
                // FormatIdentifier uses the controller's contentLogic field rather than the scoped
                // push logic; the next line reads content.Identifier after this call.
                contentLogic.FormatIdentifier(content, contentNodeLogic.GetEntityAsNoTracking(Convert.ToInt32(content.NodeId)), siteLogic.GetEntity(Convert.ToInt32(content.BelongSiteId)));
                // Only the Identifier column is written, for rows whose ContentId matches the
                // added content.
                contentPushLogic.BatchUpdate(m => m.ContentId.Equals(content.ContentId), m => new Content() { Identifier = content.Identifier });
            }
            contentPushLogic.UpdateContentRouteUrl(content);
            // A null or true value sends the notification and false skips it; for example,
            // AddContent(c, false) still updates the route URL and push state.
            if(!isSendNotify.HasValue || isSendNotify.Value)
            {
                contentPushLogic.ContentManageNotify(content, true, contentDetailUrl, dataMenuUrl, siteId, administratorId);
            }
            // The push state is set last, after the route URL update and any notification.
            contentPushLogic.UpdatePushState(content, true);
        }

        /// <summary>
        /// 添加文章
        /// </summary>
        /// <param name="article"></param>
        /// <param name="isSendNotify">不传就用系统推送设置，传true给强制发送推送消息</param>
        /// <param name="contentDetailUrl">详情URL</param>
        /// <param name="dataMenuUrl">行为菜单URL</param>
        /// <param name="siteId">站点Id</param>
        /// <param name="administratorId">管理员Id</param>
        private void AddArticle(Article article, bool? isSendNotify, string contentDetailUrl = null, string dataMenuUrl = null, int siteId = 0, int administratorId = 0)
        {
            // Same sequence as AddContent, using the Article push logic and articleLogic for
            // identifier formatting.
            using var serviceScope = serviceScopeFactory.CreateScope();
            var serviceProvider = serviceScope.ServiceProvider;
            var articlePushLogic = serviceProvider.GetService<ArticlePushLogic>();
            articlePushLogic.Add(article);
            if (DynamicSettingModelProperty.IdentifierRuleValue() && !string.IsNullOrEmpty(ContentManageConfig.Instance.IdentifierRule) && article.NodeId.HasValue && article.BelongSiteId.HasValue)
            {
                articleLogic.FormatIdentifier(article, contentNodeLogic.GetEntityAsNoTracking(Convert.ToInt32(article.NodeId)), siteLogic.GetEntity(Convert.ToInt32(article.BelongSiteId)));
                articlePushLogic.BatchUpdate(m => m.ContentId.Equals(article.ContentId), m => new Article() { Identifier = article.Identifier });
            }
            articlePushLogic.UpdateContentRouteUrl(article);
            if (!isSendNotify.HasValue || isSendNotify.Value)
            {
                articlePushLogic.ContentManageNotify(article, true, contentDetailUrl, dataMenuUrl, siteId, administratorId);
            }
            articlePushLogic.UpdatePushState(article, true);
        }

        private void BaseModify(TModel model, TModel oldModel = null)
        {
            using var serviceScope = serviceScopeFactory.CreateScope();
            var serviceProvider = serviceScope.ServiceProvider;
            var nodeLogic = serviceProvider.GetService<NodeLogic>();
            var contentMoldLogic = serviceProvider.GetService<ContentMoldLogic>();
            // A null oldModel or a null NodeId looks up id 0; if no node or mold is found, the
            // mold type is null.
            var oldMoldId = nodeLogic.GetEntity(oldModel?.NodeId ?? 0)?.MoldId;
            var moldType = contentMoldLogic.GetEntity(oldMoldId ?? 0)?.MoldType;
            var moldId = nodeLogic.GetEntity(model?.NodeId ?? 0)?.MoldId;
            var newMoldType = contentMoldLogic.GetEntity(moldId ?? 0)?.MoldType;
            //先判断是否可以切换模型
            if (moldType != newMoldType)
            {
                var articlePushLogic = serviceProvider.GetService<ArticlePushLogic>();
                var contentPushLogic = serviceProvider.GetService<ContentPushLogic>();
                // An old PublicInformation record is mapped to Article or Content according to the
                // new node's mold type; any other mold type leaves the switch without saving.
                if (oldModel is PublicInformation)
                {
                    var information = model as PublicInformation;
                    switch (newMoldType)
                    {
                        case MoldType.Article:
                            var article = information.AutoMapTo<PublicInformation, Article>();
                            articlePushLogic.Modify(article);
                            break;
                        case MoldType.Content:
                            var content = information.AutoMapTo<PublicInformation, Content>();
                            contentPushLogic.Modify(content);
                            break;
                    }
                }
                else if (oldModel is Article && newMoldType == MoldType.Content)
                {
                    var article = model as Article;
                    var content = article.AutoMapTo<Article, Content>();
                    contentPushLogic.Modify(content);
                }
            }
            else
            {
                // With matching mold types, the model is saved unchanged through the push logic
                // for TModel.
                var logic = serviceProvider.GetService<BaseContentPushLogic<TModel>>();
                logic.Modify(model);
            }
        }

        /// <summary>
        /// 获取显示到前台节点的推送选项
        /// </summary>
        /// <param name="model">推送源数据</param>
        private void GetNodeAllowPush(TModel model)
        {
            // If sourcenodeid is absent or not an integer, TryParse leaves sourceNodeId at 0 and
            // the else branch runs.
            var sourcenodeid = Request.Get("sourcenodeid");
            int sourceNodeId = 0;
            _ = int.TryParse(sourcenodeid, out sourceNodeId);
            bool allowPush = false;
            // With a positive source node id, the result is that node's AllowPush flag, or false
            // if no such node exists.
            if (sourceNodeId > 0)
            {
                allowPush = contentNodeLogic.GetEntity(x => x.NodeId == sourceNodeId)?.AllowPush ?? false;
            }
            else
            {
                // Without a source node, the stored record for model.ContentId decides, and it
                // stays false if no record or node is found.
                var currentModel = Logic.GetEntity(model.ContentId);
                if (currentModel != null)
                {
                    int nodeId = currentModel?.NodeId ?? 0;
                    var node = contentNodeLogic.GetEntity(x => x.NodeId == nodeId);

                    if (node != null)
                    {
                        // Looks for a designated relation whose IsSiteOrNode is false and whose
                        // DesignatedSiteId equals the node id.
                        var designatedAllow = interfaceAllowDesignatedSiteRelationLogic.Exists(x => !x.IsSiteOrNode && x.DesignatedSiteId == node.NodeId);
                        var site = siteLogic.GetEntity(n => n.SiteId == node.SiteId);

                        // Push is allowed if the node's site allows sending to other sites or a
                        // designated relation exists; either one is enough.
                        allowPush = (site?.AllowSendToOtherSite ?? false) || designatedAllow;
                    }
                }
            }
            ViewBag.AllowPush = allowPush;
        }

        /// <summary>
        /// 获取推送源节点
        /// </summary>
        private Node GetSourceNode(TModel model, NodeLogic nodeLogic = null, BaseContentPushLogic<TModel> logic = null)
        {
            var nodeId = 0;
            // A passed logic replaces the controller's Logic, and a missing source model gives
            // node id 0.
            if (logic != null)
            {
                nodeId = logic.GetSourceModel(model)?.NodeId ?? 0;
            }
            else
            {
                nodeId = Logic.GetSourceModel(model)?.NodeId ?? 0;
            }
            // A passed nodeLogic is used for the lookup; otherwise the contentNodeLogic field is
            // used.
            return nodeLogic != null ? nodeLogic.GetEntity(x => x.NodeId == nodeId) : contentNodeLogic.GetEntity(x => x.NodeId == nodeId);
        }
    }
}
