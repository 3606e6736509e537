/*
 * Serves admin endpoints of the information-center controller for previewing contents and for
 * browsing content from external sites reached through a data exchange interface. The model class
 * name is parsed into a MoldType so that only nodes and molds of the same content type are
 * offered. A local preview builds the public URL and either redirects at once or stores a clone of
 * the unapproved entity under a token passed in the query string. External actions go through
 * contentApiHelper, after the interface id, external site id and node identifier are read from the
 * grid's search constraints. External previews join the interface's target domain, the site's
 * foreground path and the content's link or route into one absolute URL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 信息中心控制器基类
    /// </summary>
    /// <typeparam name="TModel">信息泛型实体</typeparam>
    /// <typeparam name="TViewModel">信息中心泛型</typeparam>
    /// <typeparam name="TLogic"></typeparam>
    public partial class BaseInformationCenterController<TModel, TViewModel, TLogic> : AdminController<TModel, TLogic>
        where TModel : class, IContent, new()
        where TViewModel : class, IInformationCenter, new()
        where TLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 获取站点树节点
        /// </summary>
        [DisableValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        [AllowAnyRole]
        public JsonResult GetSiteNodesByMoldType(int siteId, int dataExchangeInterfaceId = 0)
        {
            // Enum.Parse needs a MoldType member named exactly like the TModel class; any other
            // class name throws ArgumentException here and in GetExternalContentList.
            MoldType currMoldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);

            // A positive interface id switches to the external site's node tree; the default 0, or
            // any negative value, uses the local site's nodes.
            if (dataExchangeInterfaceId > 0)
            {
                ContentApiHelper<TModel> apiHelper = contentApiHelper;

                //外部站点模型节点树
                List<MenuNodeViewModel> nodeMenuList = apiHelper.GetExternalSiteNodeList(dataExchangeInterfaceId, siteId, (int)currMoldType);
                // Both branches project nodes into the same anonymous shape (tId, pId, name,
                // checked, iconSkin and so on), so the client tree receives one format whatever
                // the source.
                return Json(nodeMenuList.Select(c => new
                {
                    tId = c.TreeParentNodeId,
                    pId = c.ParentId,
                    name = c.Name,
                    enable = c.Enable,
                    visible = c.Visible,
                    @checked = c.Checked,
                    url = c.IndexUrl,
                    iconSkin = c.IconSkin,
                    moldName = c.MoldName,
                    contentChangeless = c.ContentChangeless,
                    identifier = c.Identifier
                }));
            }

            //过滤的节点必须为：普通节点、开启、非单页节点

            Expression<Func<Node, bool>> nodePredicate = n => n.SiteId == siteId && n.NodeType != NodeType.Link && !n.ContentChangeless &&
                                                              n.NodeType != NodeType.Single && n.Archived == false && n.NodeStatus == NodeStatus.Open;

            nodePredicate = nodePredicate.And(n => !n.ContentChangeless);

            List<int> moldIdList = new List<int>();
            ContentMoldLogic moldLogic = contentMoldLogic;
            // Collects the ids of every content mold whose MoldType equals the current model's
            // type; GetFilterTreeListItems receives them with the node predicate, and the list
            // created above is simply replaced.
            moldIdList = moldLogic.GetMany(x => x.MoldType == currMoldType).Select(x => x.MoldId).ToList();

            //获取过滤的站点节点
            List<MenuNodeViewModel> nodeList = nodeLogic.GetFilterTreeListItems(null, siteId, moldIdList, nodePredicate).ToList();

            JsonResult jsonResult = Json(nodeList.Select(c => new
            {
                tId = c.TreeParentNodeId,
                pId = c.ParentId,
                name = c.Name,
                enable = c.Enable,
                visible = c.Visible,
                @checked = c.Checked,
                url = c.IndexUrl,
                iconSkin = c.IconSkin,
                moldName = c.MoldName,
                contentChangeless = c.ContentChangeless,
                identifier = c.Identifier
            }));

            return jsonResult;
        }

        /// <summary>
        /// 关联内容数据显示（通过两个参数）
        /// </summary>
        /// <param name="moldId">模型Id</param>
        /// <param name="contentId">内容Id</param>
        /// <returns></returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public JsonNetResult GetRelatedContent()
        {
            // Values come from the posted request rather than from action parameters; a null value
            // converts to 0.
            int moldId = Convert.ToInt32(Request.Get("moldId"));
            int contentId = Convert.ToInt32(Request.Get("contentId"));
            List<RelatedContentViewModel> modelList = relatedContentRelationLogic.GetRelatedContent(moldId, contentId);
            return JsonNet(modelList);
        }

        /// <summary>
        /// 预览文章
        /// </summary>
        /// <param name="id"></param>
        [HttpGet]
        public ActionResult Preview(int id)
        {
            TModel model = base.Logic.GetEntity(id);
            string quotationUrl = contentRouteUrlHelperExtend.ContentUrl(model);

            //如果是链接到外部URL地址时，直接跳转，不用做预览
            if (!string.IsNullOrWhiteSpace(model.LinkUrl))
            {
                // Contents with a LinkUrl leave through the helper's URL before any node or site
                // lookup, and without the same-domain check used by Redirect.
                return RedirectNotCheckSameDomain(quotationUrl);
            }

            NodeLogic logic = nodeLogic;
            Node node = logic.GetEntity(model.NodeId.Value);
            Site site = siteLogic.GetEntity(node.SiteId);
            quotationUrl = siteHelperBusiness.GetSiteUrl(site.SiteId).TrimEnd('/') + quotationUrl;

            //已发布的内容直接跳转
            if (model.IsApprove())
            {
                // Approved content is already public, so the live page is shown instead of a
                // stored copy.
                return Redirect(quotationUrl);
            }

            //未发布的内容，先缓存起来，再
            int? nodeId = model.NodeId;
            // The node and department keys and their navigation objects are cleared before
            // mapping, so the mapped copy does not carry the loaded Node and GlobalDepartment
            // objects; the saved ids are then put back on the clone only, and the original entity
            // keeps the nulls.
            model.NodeId = null;
            model.Node = null;
            int? departmentId = model.DepartmentId;
            model.DepartmentId = null;
            model.GlobalDepartment = null;
            TModel cloneModel = AutoMapperHelper.AutoMapTo<TModel, TModel>(model);
            cloneModel.NodeId = nodeId;
            cloneModel.DepartmentId = departmentId;
            //把Model暂存起来，生成唯一key，传到前台
            string key = temporaryPreviewDataLogic.AddPreviewData(cloneModel);
            return Redirect(quotationUrl + "?istemporarypreviewdata=true&token=" + key);
        }

        /// <summary>
        /// 实时获取外部数据
        /// </summary>
        /// <param name="searchParameters">Api接口的url地址</param>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult GetExternalContentList(PageSearchParameters searchParameters)
        {
            //请求API接口，并组织数据再索引，以方便分页与排序
            int dataExchangeInterfaceId = 1;//默认为1,避免传入空值
            // The ids start at 1 so the interface lookup below has a value when no matching rule
            // is posted.
            int externalSiteId = 1;//默认为1,避免传入空值
            int nodeId = 0;//对应外部网站的栏目主键Id
            string IdentifierName = string.Empty;
            ContentApiHelper<TModel> apiHelper = contentApiHelper;
            // Each constraint group is searched for the three fields by name, ignoring case; a
            // later group overwrites values from an earlier one, and a failed int.TryParse sets
            // the id to 0, not back to the default 1.
            if (searchParameters.Where != null)
            {
                List<SearchConstraint> searchContraints = searchParameters.Where.Groups;
                for (int sg = 0; sg < searchContraints.Count; sg++)
                {
                    ConstraintRule constraintRule =
                        searchContraints[sg].Rules.Find(c => c.Field.Equals("DataExchangeInterfaceId", StringComparison.CurrentCultureIgnoreCase));
                    if (constraintRule != null)
                    {
                        int.TryParse(constraintRule.Data, out dataExchangeInterfaceId);
                    }

                    ConstraintRule siteRule =
                        searchContraints[sg].Rules.Find(c => c.Field.Equals("ExternalSiteId", StringComparison.CurrentCultureIgnoreCase));
                    if (siteRule != null)
                    {
                        int.TryParse(siteRule.Data, out externalSiteId);
                    }

                    ConstraintRule nodeRule = searchContraints[sg].Rules.Find(c => c.Field.Equals("NodeId", StringComparison.CurrentCultureIgnoreCase));
                    if (nodeRule != null)
                    {
                        int.TryParse(nodeRule.Data, out nodeId);
                        // Only a positive node id triggers the lookup, and it uses the interface
                        // and site ids read so far, that is from this group and earlier ones, not
                        // from later groups.
                        if (nodeId > 0)
                        {
                            MoldType currMoldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
                            List<MenuNodeViewModel> nodeMenuList = apiHelper.GetExternalSiteNodeList(dataExchangeInterfaceId, externalSiteId,
                                (int)currMoldType);
                            // The identifier of the external node whose TreeParentNodeId equals
                            // nodeId is what the content API query receives; without a node rule
                            // it stays empty.
                            IdentifierName = nodeMenuList.Find(n => n.TreeParentNodeId == nodeId).Identifier;
                        }
                    }
                }
            }
            //当前接口的名称（用于web提示）
            DataExchangeInterface viewModel = dataExchangeInterfaceLogic.GetEntity(dataExchangeInterfaceId);
            // The interface name goes into TempData so the page can tell the user which interface
            // supplied the data.
            TempData["DataExchangeInterfaceName"] = viewModel.DataExchangeInterfaceName;

            ContentApiHelper<TModel> helper = apiHelper;
            int apiDataExchangeInterfaceId = dataExchangeInterfaceId;
            int apiExternalSiteId = externalSiteId;
            int pageIndex = searchParameters.PageIndex;
            int pageSize = searchParameters.PageSize;
            // The API returns one page of rows as plain objects and reports the page count and
            // total item count through the out parameters.
            List<object> modelList = helper.GetExternalContentList(apiDataExchangeInterfaceId, apiExternalSiteId, out var pageCount,
                out var totalCount, IdentifierName, pageIndex, pageSize, false);

            GridResult result = new GridResult();
            result.SetDataSource(modelList);
            result.PageCount = pageCount;
            // PageIndex echoes the requested index, while the counts come from the API, so the
            // grid pages against the external total.
            result.PageIndex = searchParameters.PageIndex;
            result.TotalItemCount = totalCount;
            return result;
        }

        /// <summary>
        /// 查看实时外部数据（关联功能请选用 BaseExternalContentController, 查看请选用 BaseInformationCenterController）
        /// </summary>
        [HttpGet]
        public ActionResult ExternalContentDetails(int id, int dataExchangeInterfaceId, int externalSiteId)
        {
            ContentApiHelper<TModel> apiHelper = contentApiHelper;
            //重新获取实体内容
            TModel model = apiHelper.GetExternalContentById(dataExchangeInterfaceId, id);

            // The view needs both ids to build its links back to the same interface and external
            // site.
            ViewBag.DataExchangeInterfaceId = dataExchangeInterfaceId;
            ViewBag.ExternalSiteId = externalSiteId;
            return View(model);
        }

        /// <summary>
        /// 外部站点发布的内容预览
        /// </summary>
        [HttpGet]
        public ActionResult ExternalContentPreview(int id, int dataExchangeInterfaceId, int externalSiteId)
        {
            ContentApiHelper<TModel> apiHelper = contentApiHelper;
            TModel model = apiHelper.GetExternalContentById(dataExchangeInterfaceId, id);

            // siteInfo is dynamic, so the member reads and casts below are resolved at run time
            // and throw if the API result lacks a member or holds another type.
            dynamic siteInfo = apiHelper.GetExternalSiteInfo(dataExchangeInterfaceId, externalSiteId);
            DataExchangeInterface viewModel = dataExchangeInterfaceLogic.GetEntity(dataExchangeInterfaceId);

            int siteId = (int)siteInfo.SiteId;
            string foregroundAccessUrl = (string)siteInfo.ForegroundAccessUrl;
            ForegroundAccessMode foregroundAccessMode = (ForegroundAccessMode)siteInfo.ForegroundAccessMode;

            if (foregroundAccessUrl.StartsWith("/") || foregroundAccessUrl.StartsWith("\\"))
            {
                foregroundAccessUrl = viewModel.TargetInterfaceDomain + foregroundAccessUrl;
            }
            else
            {
                foregroundAccessUrl = Path.Combine(viewModel.TargetInterfaceDomain, foregroundAccessUrl);
            }

            string previewUrl;
            // An explicit LinkUrl takes precedence: an outside URL is used as it is, and a
            // relative one is joined to the foreground URL by the same slash rule.
            if (!string.IsNullOrEmpty(model.LinkUrl)) //如果内容重新定义了LinkUrl,则直接定位到该URL
            {
                //外链处理
                if (PathHelper.CheckIsOutsideUrl(model.LinkUrl))
                {
                    previewUrl = model.LinkUrl;
                }
                else
                {
                    if (model.LinkUrl.StartsWith("/") || model.LinkUrl.StartsWith("\\"))
                    {
                        previewUrl = foregroundAccessUrl + model.LinkUrl;
                    }
                    else
                    {
                        previewUrl = Path.Combine(foregroundAccessUrl, model.LinkUrl);
                    }
                }
            }
            else
            {
                if (model.ContentRouteUrl.StartsWith("/") || model.ContentRouteUrl.StartsWith("\\"))
                {
                    previewUrl = foregroundAccessUrl + model.ContentRouteUrl;
                }
                else
                {
                    previewUrl = Path.Combine(foregroundAccessUrl, model.ContentRouteUrl);
                }
            }

            // The target normally lies on the external site's domain, so the redirect skips the
            // same-domain check.
            return RedirectNotCheckSameDomain(previewUrl);
        }
    }
}
