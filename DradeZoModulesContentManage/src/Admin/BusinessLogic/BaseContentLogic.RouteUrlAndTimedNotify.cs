/*
 * Keeps each content item's stored route URL in step with its node's route rule, sends
 * review-result notices to the author, and clears cached pages for a node's contents. Both
 * route-URL methods take the node's page route, blank its rule variables, and decide per item
 * whether the "{id}.html" ending stays or becomes bare "{id}". Then they put in the content ID,
 * lowercase the result and write only ContentRouteUrl back through the repository. The notice
 * method picks a type label from the node's mold and a status text, then sends on each channel
 * enabled in ContentNoticeConfig.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.EntityFrameworkCore;
using DradeZo.Foundation.Mail;
using DradeZo.Foundation.PhoneMessage;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System.Threading.Tasks;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using System.Data;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 表示内容类的业务逻辑类。
    /// </summary>
    /// <typeparam name="T">指定的内容类型。</typeparam>
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic
        where T : class, IContent, new()
    {
        /// <summary>
        /// 更新指定内容的路由地址。
        /// </summary>
        /// <param name="content">内容。</param>
        public void UpdateContentRouteUrl(T content)
        {
            // NodeId.Value throws if the content has no node, so callers must pass content that
            // already belongs to a node.
            var contentNode = contentNodeLogic.GetEntity(content.NodeId.Value);
            //检测站点是否开启伪静态,并且节点开启浏览限制,并内容也开启浏览限制则启用伪静态
            var contentRouteUrl =
                ContentRouteUrlHelper.ReplaceRouteRuleVariableToEmpty(contentRouteUrlHelperExtend.AnalyzeContentPageRoute(contentNode, false));
            // The ".html" ending is dropped when any of these hold: the site front end is
            // disabled, the node's purview or status is not Open, or the node or the content has
            // an IP limit whose JSON does not start with IPLimitType 0.
            if (!(contentNode.Site.FrontEnable && contentNode.PurviewType == PurviewType.Open && contentNode.NodeStatus == NodeStatus.Open) ||
                (!string.IsNullOrEmpty(contentNode.IPLimit) &&
                 !contentNode.IPLimit.StartsWith("{\"IPLimitType\":0,")) ||
                (!string.IsNullOrEmpty(content.IPLimit) && !content.IPLimit.StartsWith("{\"IPLimitType\":0,")))
            {
                // For example, "/news/{id}.html" becomes "/news/{id}" here, and content 42 then
                // gets "/news/42" instead of "/news/42.html".
                contentRouteUrl = contentRouteUrl.Replace("{id}.html", "{id}");
            }
            // ToLower applies to the whole URL, not just the ID, so any uppercase letters in the
            // route rule are lowered too.
            contentRouteUrl = contentRouteUrl.Replace("{id}", content.ContentId.ToString()).ToLower();

            // Only ContentRouteUrl is assigned in the update expression, so the row's other
            // columns are not changed by this call.
            Repository.DbSet.Where(x => x.ContentId == content.ContentId).Update(n => new T
            {
                ContentRouteUrl = contentRouteUrl
            });
        }

        /// <summary>
        /// 发送审核通知
        /// </summary>
        /// <param name="model">内容</param>
        public void TimedContentManageNotify(T model)
        {
            var contentType = string.Empty; //内容类型
            var contentStatus = string.Empty; //判断状态
            // With no NodeId, or no node found, the method does nothing and sends no notice.
            var node = model.NodeId.HasValue ? contentNodeLogic.GetEntity(model.NodeId.Value) : null;

            //判断信息模型是文章模型还是图片模型
            if (model.NodeId.HasValue && node != null)
            {
                // When the node has no mold, contentType stays empty, and the submission link gets
                // an empty mold segment.
                var contentMold = node.MoldId == null ? null : contentMoldLogic.GetEntity(node.MoldId.Value);
                if (contentMold != null) //首先查询出这条内容属于哪个节点，之后查询出节点属于哪个模型
                {
                    //根据内容模型确定标题，判断信息模型是文章模型还是图片模型
                    switch (contentMold.MoldType) 
                    {
                        case MoldType.Content:
                            contentType = "内容";
                            break;
                        case MoldType.Article:
                            contentType = "文章";
                            break;
                        case MoldType.Photo:
                            contentType = "图片";
                            break;
                        case MoldType.Video:
                            contentType = "视频";
                            break;
                        case MoldType.PublicInformation:
                            contentType = "公开信息";
                            break;
                        case MoldType.Archive:
                            contentType = "档案";
                            break;
                    }
                }

                // Statuses not listed here leave contentStatus empty.
                switch (model.Status)
                {
                    case Status.NotApprove:
                        contentStatus = "被退稿";
                        break;
                    case Status.Approve:
                        contentStatus = "终审通过";
                        break;
                    case Status.ApproveWait: //待终审
                        contentStatus = "终审通过";
                        break;
                }

                var notifyTitle = "您有一篇" + contentType + contentStatus;
                if (model.Status == Status.NotApprove || model.Status == Status.Approve)
                {
                    var siteUrl = SiteHelper.GetSiteUrl(model.Node.Site, true, siteLogic.GetSiteByDefaultSiteId, true); 
                    // For example, an Article mold and content 42 give siteUrl +
                    // "/user/Article/mysubmission/42". With no mold it becomes
                    // "/user//mysubmission/42".
                    var notifyContents = NotificationManager.NotifyUserContentLink(model.Title, siteUrl + $"/user/{contentMold?.MoldType}/mysubmission/{model.ContentId}").ToHtmlString();

                    List<int> userList = new List<int>();
                    userList.Add(model.UserId);
                    // The lookup is by the author's single user ID. A null result, an empty
                    // result, or no matching user all skip every channel.
                    var users = userProvider.GetUsersByUserIds(userList.ToArray())?.ToList();
                    var user = users?.FirstOrDefault(n => n.UserId == model.UserId);
                    if (users != null && users.Any()  && user != null)
                    {
                        // NotificationType is tested as bit flags, so any mix of site message,
                        // phone message and email can go out for one notice.
                        if ((BaseConfig<ContentNoticeConfig>.Instance.NotificationType & NotificationType.ShortMessage) > 0)
                        {
                            messageManagerProvider.SystemSendMessage(user?.UserName, notifyTitle, notifyContents);
                        }

                        // Phone and email are each also skipped when the user has no number or
                        // address on file.
                        if ((BaseConfig<ContentNoticeConfig>.Instance.NotificationType & NotificationType.PhoneMessage) > 0 && !string.IsNullOrEmpty(user.PhoneNumber))
                        {
                            phoneMessageHandleProvider.Add(user.PhoneNumber,
                                notifyTitle + "，标题：" + model.Title, ModuleName, SiteContext.Current.SiteId,
                                PhoneMessageModule.IndividualAudit);
                        }

                        if ((BaseConfig<ContentNoticeConfig>.Instance.NotificationType & NotificationType.EmailNotification) > 0 && !string.IsNullOrEmpty(user.Email))
                        {
                            // The send is started on the thread pool and not awaited, so the
                            // method returns before the mail is sent, and send errors do not reach
                            // the caller.
                            Task.Run(async () => await mailer.AsyncSend(user.Email, notifyTitle, notifyContents));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 更新指定节点下内容集合的路由地址。
        /// </summary>
        /// <param name="nodeId">节点ID。</param>
        /// <param name="contents">内容集合。</param>
        public void UpdateContentRouteUrl(int nodeId, List<T> contents)
        {
            var node = contentNodeLogic.GetEntity(x => x.NodeId == nodeId);
            var contentRouteUrl = ContentRouteUrlHelper.ReplaceRouteRuleVariableToEmpty(contentRouteUrlHelperExtend.AnalyzeContentPageRoute(node, false));
            // The site is loaded by the node's SiteId instead of through a navigation property,
            // and the node-level conditions are checked once for the whole list.
            var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
            bool disableOrNoOpen = !(site.FrontEnable && node.PurviewType == PurviewType.Open && node.NodeStatus == NodeStatus.Open) ||
                (!string.IsNullOrEmpty(node.IPLimit) && !node.IPLimit.StartsWith("{\"IPLimitType\":0,"));

            foreach (var content in contents)
            {
                // Each item starts from a fresh copy of the template. Writing into contentRouteUrl
                // itself would leave the first item's ID in it and give every later item the same
                // URL.
                var contentUrl = contentRouteUrl;
                //检测站点是否开启伪静态,并且节点开启浏览限制,并内容也开启浏览限制则启用伪静态
                if (disableOrNoOpen ||
                    (!string.IsNullOrEmpty(content.IPLimit) && !content.IPLimit.StartsWith("{\"IPLimitType\":0,")))
                {
                    contentUrl = contentUrl.Replace("{id}.html", "{id}");
                }
                contentUrl = contentUrl.Replace("{id}", content.ContentId.ToString()).ToLower();

                // One update is issued per item, so a list of N contents causes N separate
                // updates.
                Repository.DbSet.Where(x => x.ContentId == content.ContentId).Update(n => new T
                {
                    ContentRouteUrl = contentUrl
                });
            }
        }
        /// <summary>
        /// 清除指定节点所有内容的缓存。
        /// </summary>
        /// <param name="node">节点。</param>
        public void ClearContentCache(Node node)
        {
            // All contents of the node are read without change tracking, only to get their route
            // URLs. A node with no contents clears nothing.
            var contents = Repository.GetMany(x => x.NodeId == node.NodeId).AsNoTracking().ToArray();
            foreach (var content in  contents)
            {
                // Cached files are keyed by the stored route URL together with the node's site, so
                // each item's entry is cleared under the URL that is saved now.
                urlCacheKeyProvider.ClearFileCache(content.ContentRouteUrl, node.SiteId);
            }
        }
    }
}
