/*
 * Supplies the save hook, return-URL building, success results and push checks shared by content
 * push admin controllers. Before a save, the model's external sync status is reset. After a push
 * or an edit, CreateSuccessMessage and ModifySuccess build a success result whose redirect URL
 * mostly comes from GenerateUrlToManage. GenerateUrlToManage reads query values and the current
 * SuperordinateId to choose a management page. CheckPush checks push permission and the current
 * site's send configuration.
 */
#nullable disable
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {

        protected override void BeforeModelSave(TModel model, string enableImageDown = null)
        {
            base.BeforeModelSave(model, enableImageDown);
            // Runs after the base pre-save step, so the sync status change is applied to the model
            // as the base class left it.
            new ExternalSyncStatusLogic<TModel>().ModifyExternalSyncStatusToNot(model);
        }

        /// <summary>
        /// 生成URL
        /// </summary>
        /// <param name="moldId"></param>
        /// <returns></returns>
        protected string GenerateUrlToManage(int moldId)
        {
            CheckPush();
            string pageSourceType = Request.Get("pagesourcetype");
            string Pushstatus = Request.Get("pushstatus");

            //获取站点信息
            int siteId = SiteContext.Current.SiteId;

            // The mold's MoldType supplies the controller segment for every URL built below,
            // except the first branch.
            var mold = Logic.ContentMoldLogic.GetEntity(x => x.MoldId == moldId);

            string manageUrl = string.Empty;
            string status = Request.Get("status");

            //报送稿件管理页面
            if (!string.IsNullOrEmpty(Pushstatus))
            {
                // A non-empty pushstatus takes priority over all the page-source rules in the else
                // branch.
                manageUrl = Url.AdminAction("managemoldcontent", null, new { moldId = moldId, siteId = siteId, pageSourceType = pageSourceType, pushStatus = Pushstatus }, true);
            }
            else
            {
                //我的工作台
                if (pageSourceType == PageSourceType.MyWorkbench.ToString())
                {
                    // The following checks are separate ifs, not else-ifs, so the last one that
                    // matches decides the URL. For example, pageSourceType MyWorkbench with
                    // SuperordinateId 5 first yields ManageMywork and is then replaced by Manage
                    // with superiorId 5. If nothing matches, the empty string is returned, and
                    // CreateSuccessMessage treats that as a signal to fall back to Details.
                    manageUrl = Url.AdminAction("ManageMywork", mold.MoldType.ToString(), new { moldId = moldId, pageSourceType = pageSourceType }, true);
                }
                //表单管理
                if (SuperordinateId != 0)
                {
                    manageUrl = Url.AdminAction("Manage", mold.MoldType.ToString(), new { superiorId = SuperordinateId, moldId = moldId, pageSourceType = pageSourceType }, true);
                }
                //稿件修改后的管理
                if (status?.ToLower() == "notapprove")
                {
                    // ToLower makes the match case-insensitive, and a missing status gives null,
                    // which never equals "notapprove".
                    manageUrl = Url.AdminAction("managestatuslist", mold.MoldType.ToString(), new { moldId = moldId, status = Status.NotApprove, pageSourceType = pageSourceType }, true);
                }

                if (pageSourceType == PageSourceType.ContentManageMold.ToString() || pageSourceType == PageSourceType.MyWorkbenchMold.ToString())
                {
                    manageUrl = Url.AdminAction("managemoldcontent", mold.MoldType.ToString(), new { moldId = moldId, siteId = siteId, pageSourceType = pageSourceType, pushStatus = Pushstatus }, true);
                }

                if (SuperordinateId == 0 && pageSourceType == PageSourceType.ContentManage.ToString())
                {
                    // Applies only to top-level content management; with a SuperordinateId the
                    // earlier Manage URL stands.
                    manageUrl = Url.AdminAction("managemoldcontent", mold.MoldType.ToString(), new { moldId = moldId, siteId = siteId, pageSourceType = pageSourceType, pushStatus = Pushstatus }, true);
                }
            }
            return manageUrl;
        }

        /// <summary>
        /// 获取稿件管理页面节点名称作为报送通知中的稿件来源
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        protected string GetModelDisplayName(TModel model)
        {
            if (model.NodeId == null)
            {
                // Content without a node is labelled as coming from the data center in push
                // notifications.
                return "数据中心";
            }

            return contentNodeLogic.GetNodeMoldName(model.NodeId.Value);
        }

        protected override string GetModelDisplayName()
        {
            // The parameterless version treats SuperordinateId as the node id.
            return contentNodeLogic.GetNodeMoldName(SuperordinateId);
        }

        [NotSiteConstraintDataPurview]
        protected ActionResult CreateSuccessMessage(IContent model)
        {
            string message = "后台推送中，您可以在报/推送稿件管理中查看详情。";

            // Without a node there is no mold to route to, so an empty result is returned instead
            // of a message.
            if (model.NodeId != null)
            {
                var serviceScope = serviceScopeFactory.CreateScope();
                var serviceProvider = serviceScope.ServiceProvider;
                ArticlePushLogic articlePushLogic = serviceProvider.GetService<ArticlePushLogic>();
                ContentPushLogic contentPushLogic = serviceProvider.GetService<ContentPushLogic>();
                var node = contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
                // This relies on the node existing and having a MoldId, since .Value is read
                // directly.
                var mold = Logic.ContentMoldLogic.GetEntity(x => x.MoldId == node.MoldId.Value);
                // Article is tested before Content, so an Article is always judged by
                // ArticlePushLogic. In each branch, content shown on the front end redirects to
                // ManageStatusList, filtered by the model's status.
                if (model is Article)
                {
                    if (articlePushLogic.DisplayOnFront(model as Article))
                    {
                        return SuccessMessage(message ?? "", Url.AdminAction("ManageStatusList", mold.MoldType.ToString(), new { Status = model.Status, moldId = node.MoldId.Value }, true), false);
                    }
                }
                else if (model is Content)
                {
                    if (contentPushLogic.DisplayOnFront(model as Content))
                    {
                        return SuccessMessage(message ?? "", Url.AdminAction("ManageStatusList", mold.MoldType.ToString(), new { Status = model.Status, moldId = node.MoldId.Value }, true), false);
                    }
                }
                else
                {
                    if (Logic.DisplayOnFront(model as TModel))
                    {
                        return SuccessMessage(message ?? "", Url.AdminAction("ManageStatusList", mold.MoldType.ToString(), new { Status = model.Status, moldId = node.MoldId.Value }, true), false);
                    }
                }
                string detailsUrl = string.Empty;
                string pageSourceType = Request.Get("pagesourcetype");
                string showPageSide = Request.Query("showPageSide") ?? "false";
                // When showPageSide is "true" (in any case), the management URL is skipped and the
                // Details page is used.
                if (showPageSide?.ToLower() != "true")
                {
                    detailsUrl = GenerateUrlToManage(node.MoldId.Value);
                }
                if (string.IsNullOrEmpty(detailsUrl))
                {
                    // Fallback for an empty URL, either from the skip above or from
                    // GenerateUrlToManage matching no rule.
                    detailsUrl = Url.AdminAction(nameof(Details), mold.MoldType.ToString(), new { contentId = model.ContentId, pageSourceType = pageSourceType, showPageSide = showPageSide }, true);
                }

                return SuccessMessage(message ?? "", detailsUrl, false);
            }

            return new EmptyResult();
        }

        [NotSiteConstraintDataPurview]
        protected ActionResult ModifySuccess(TModel model, int nodeId = 0)
        {
            // The mold type is parsed from the model class name, and Enum.Parse throws if no
            // MoldType member matches. Its numeric value is then passed on as the mold id.
            var moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
            string detailsUrl = GenerateUrlToManage((int)moldType);

            int siteId = SiteContext.Current.SiteId;
            var isPhoneRequest = Request.Get("isPhoneRequest");
            //跳转回入口页手机端时，回传手机端的request参数，保证能返回到原手机端页面
            if (!string.IsNullOrEmpty(isPhoneRequest))
            {
                // The parameter is appended with "&", which relies on the generated URL already
                // carrying a query string.
                detailsUrl = detailsUrl + "&isPhoneRequest=" + isPhoneRequest;
            }

            string moldName = typeof(MoldType).GetDisplayName(moldType.ToString());

            var ispushpage = Request.Get("ispushpage");
            // A push-page request replaces the whole URL, so the isPhoneRequest suffix added above
            // does not survive in that case.
            if (!string.IsNullOrEmpty(ispushpage) && ispushpage == "push")
            {
                // The controller comes from the model's SourceMoldType when set, otherwise from
                // the parsed mold type.
                detailsUrl = Url.AdminAction("Manage", (model.SourceMoldType ?? moldType).ToString(), new { model.NodeId, superiorId = (int)moldType, moduleName = ModuleName }, true);
            }

            return SuccessMessage(moldName + "修改并重新报送成功！", detailsUrl, false);
        }

        /// <summary>
        /// 是否有统计权限查看权限或者报送统计查看权限
        /// </summary>
        /// <returns></returns>
        protected bool CheckStatisticsPermission()
        {
            // Any one of the three permissions is enough, and evaluation stops at the first one
            // granted.
            return purviewHelper.SiteAuthorize("Performance", "ArticleScore", "SubmitStatistics")
                  || purviewHelper.SiteAuthorize("Performance", "ArticleScore", "PushStatistics")
                  || purviewHelper.SiteAuthorize(ModuleName, "BaseContentPush", "Manage");
        }

        /// <summary>
        /// 获取视图结果
        /// </summary>
        private ViewResult GetViewResult(string customViewName, string defaultViewName, TModel model, int nodeId)
        {
            if (!string.IsNullOrEmpty(customViewName))
            {
                int siteId = SiteContext.Current.SiteId;
                // Placeholders make per-site and per-node views possible. For example,
                // "Custom/{SiteId}/Edit" with site 3 and node 12 becomes "Custom/3/Edit".
                customViewName = customViewName
                    .Replace("{SiteId}", siteId.ToString())
                    .Replace("{NodeId}", nodeId.ToString());
                ViewResult customResult = View(customViewName, model);
                // FindView checks that the custom view actually exists, so a missing one falls
                // back to the default view rather than failing at render time.
                var customView = customResult.FindView(ControllerContext, customViewName);
                if (customView.View != null)
                {
                    return customResult;
                }
            }

            return View(defaultViewName, model);
        }

        private void ContentManageNotify(TModel model, bool isPendingAuditNotify, string contentDetailUrl, string dataMenuUrl, int siteId, int administratorId)
        {
            // Thin wrapper that forwards all arguments unchanged to the logic layer.
            Logic.ContentManageNotify(model, isPendingAuditNotify, contentDetailUrl, dataMenuUrl, siteId, administratorId);
        }

        /// <summary>
        /// 检测本地标识是否存在
        /// </summary>
        /// <param name="model"></param>
        private bool CheckSiteExist(TModel model)
        {
            string protocolStr = "{SiteUrl:";
            string linkUrl = model.LinkUrl;
            // Links without the "{SiteUrl:" marker are accepted as they are.
            if (linkUrl?.IndexOf(protocolStr, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                int startIndex = linkUrl.IndexOf(protocolStr, StringComparison.OrdinalIgnoreCase) + protocolStr.Length;
                int endIdex = linkUrl.IndexOf("}", StringComparison.OrdinalIgnoreCase);
                // Takes the text between the marker and the first "}". For example,
                // "{SiteUrl:main}/a.html" gives the identifier "main", which must match a site's
                // Identifier.
                string identifier = linkUrl.Substring(startIndex, endIdex - startIndex);
                var site = siteLogic.GetEntity(c => c.Identifier == identifier);
                if (site == null)
                {
                    return false;
                }
            }
            return true;
        }

        private ActionResult CheckPush()
        {
            //判断报送权限
            bool isPusher = purviewHelper.SiteAuthorize(ModuleName, "BaseContentPush", "*");
            // Without push permission an error result is returned, and the site configuration is
            // never read.
            if (!isPusher)
            {
                return Error("无报送权限！");
            }

            //判断是否开启本站点报送或异站报送
            var site = siteLogic.GetEntity(x => x.SiteId == SiteContext.Current.SiteId);
            // A Close setting blocks pushing for the current site; any other value allows it and
            // returns the default view.
            bool result = site.OtherSiteSendPermissionType == OtherSiteSendPermissionType.Close;
            if (result)
                return Error("站点报送配置已经关闭，不允许报送！");
            return View();
        }
    }
}
