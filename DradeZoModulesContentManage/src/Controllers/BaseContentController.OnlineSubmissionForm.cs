/*
 * Renders the front-end online submission form for one content model type. The GET action first
 * checks contribute permission. With a node id, it validates that node (current site, open, not
 * archived, not IsParentAndContentChangeless, allowed for the user's group) and loads its extend
 * fields. Without one, it only confirms that some contributable node exists for this model's mold
 * type. When isChangeNode is set, form data stored in session replaces the fresh model before the
 * template view renders. The POST action returns the extend-fields partial for a node picked on
 * the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;

namespace DradeZo.Modules.ContentManage.Controllers
{
    /// <summary>
    /// 基础内容控制器
    /// </summary>
    /// <typeparam name="TModel">模型类型</typeparam>
    /// <typeparam name="TService">服务类型</typeparam>
    /// <typeparam name="TLogic">业务逻辑类型</typeparam>
    public partial class BaseContentController<TModel, TService, TLogic> : FrontController
       where TModel : class, IContent, new()
       where TService : ContentBaseService<TModel>
       where TLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 网络投稿
        /// </summary>
        /// <param name="id">id值</param>
        /// <returns>视图结果</returns>
        [HttpGet]
        [UserLoginAuthentication]
        public virtual ActionResult OnlineSubmission(int id = 0)
        {
            // Users without contribute permission get NotFound rather than an error message.
            if (!contentBaseService.CheckUserContributePermission())
            {
                return NotFound();
            }
            //含有参数时表示投稿页面换节点操作，投稿换节点发生在同一ID再次投稿中，需要取得session数据
            //为视图标识'isChangeNode'赋值
            bool.TryParse(Request.Get("isChangeNode"), out bool isChangeNode);

            var siteId = SiteContext.Current.SiteId;
            TModel contentModel = InitModel();
            // The model's class name is matched case-insensitively against MoldType in the no-id
            // branch, and it is reused in ViewBag values and the template path.
            var moldType = typeof(TModel).Name;
            if (id > 0)
            {
                //只取可用节点
                var node = nodeService.GetEntity(n => n.SiteId == siteId && n.NodeId == id && n.NodeStatus == NodeStatus.Open && n.Archived == false && !n.IsParentAndContentChangeless);
                // The node is null when the id does not match a usable node in the current site,
                // so both unknown and closed nodes look the same to the caller.
                if (node == null)
                {
                    return NotFound();
                }
                ViewBag.NodeId = id;

                //关联站点
                var nodeTree = nodeService.GetParentNodes(node, 0).Select(x => x.NodeName);
                // For example, if GetParentNodes yields nodes named "News" then "Local", and the
                // site is named "Main", NodePath becomes "Main >> News >> Local".
                var nodePath = string.Join(" >> ", nodeTree);
                var siteName = siteService.GetEntity(node.SiteId).SiteName;
                ViewBag.NodePath = siteName + " >> " + nodePath;

                if (!CheckUserGroupSubmission(node))
                {
                    return NotFound();
                }

                contentModel.Node = node;
                ViewBag.EditState = EditState.Create;
                if (node != null)
                {
                    // A node without a MoldId passes 0 here.
                    var extendFields = contentManageExtendFieldService.GetContentExtendFields(node.MoldId.GetValueOrDefault()).ToList();
                    ViewBag.extendFields = extendFields;
                    // Extend fields are injected into the list and into ViewData attributes only
                    // when at least one exists.
                    if (extendFields.Any())
                    {
                        contentManageExtendFieldService.InjectExtendFieldList(extendFields);
                        contentManageExtendFieldService.InjectExtendFieldAttributeList(ViewData, extendFields);
                    }
                }
            }
            else
            {
                //没有栏目可投稿时直接返回
                List<int> nodeIds = nodeLogic.GetContributePurviewNodeIds(siteId);
                // This collects every mold id whose MoldType text equals the model's class name.
                int[] moldIds = contentMoldService.GetMany(n => n.MoldType.ToString().Equals(moldType, StringComparison.InvariantCultureIgnoreCase)).Select(n => n.MoldId).ToArray();
                // A node counts only if it is in the user's contribute purview list, has a mold of
                // this model type, and passes the same status filters as above.
                var nodeExists = nodeService.Exists(n => n.SiteId == siteId && nodeIds.Contains(n.NodeId) && n.MoldId > 0 && moldIds.Contains(n.MoldId.Value) && n.NodeStatus == NodeStatus.Open && n.Archived == false && !n.IsParentAndContentChangeless);
                if (!nodeExists)
                {
                    //没有可以投稿的栏目时，直接返回错误页
                    return new ErrorResult("没有可以投稿的节点！");
                }
            }

            //投稿换节点逻辑
            if (isChangeNode)
            {
                var state = Request.Get("state");
                // The key combines the type name, type GUID and the request's state value, so
                // different state values keep separate session entries.
                var sessionString = $"Power::{typeof(TModel).Name}::{typeof(TModel).GUID}::{state}";
                var strValue = HttpContext.Session.GetString(sessionString);
                if (strValue != null)
                {
                    // If the stored string cannot be turned into a model, the fresh model is kept.
                    TModel cachedData = ContentBaseLogic.ConvertObject<TModel>(strValue, true);
                    if (cachedData != null)
                    {
                        // The node is loaded from the cached NodeId, not from id, so the cached
                        // model must carry a NodeId.
                        var node = nodeLogic.GetEntity(cachedData.NodeId.Value);
                        cachedData.NodeId = 0;
                        cachedData.NodeId = node.NodeId;
                        cachedData.Node = node;
                        contentModel = cachedData;
                        ViewBag.IsChangeNode = true;
                    }
                }
            }

            // The hook sees the final model, whether it is fresh or restored from session.
            OnEditExecuting(contentModel);
            ViewBag.ActionNameAndType = "OnlineSubmission" + moldType; //ActionName和Type
            ViewBag.ModelName = moldType;                  //模型名称
            ViewBag.ManagePath = SecurityConfig.Instance.ManagePath;//后台管理路径
            var pos = Request.Get("pos");//加载方式
            // This falls back to "MySubmissionList" when no pos value is sent.
            ViewBag.NodeIdentifier = Request.Get("pos") ?? "MySubmissionList";
            // For a model class Article, the path starts with "_Common/ContentManage/Article/",
            // followed by the display name and "投稿内容页.cshtml".
            return TemplateView("_Common/ContentManage/" + typeof(TModel).Name + "/" + GetModelDisplayName(typeof(TModel)) + "投稿内容页.cshtml", contentModel, true, true);
        }

        /// <summary>
        /// 根据节点Id获取内容模型拓展字段视图
        /// </summary>
        /// <param name="nodeId">节点id</param>
        /// <returns>指定页面指定视图结果</returns>
        [HttpPost]
        [UserLoginAuthentication]
        public virtual ActionResult GetContentExtendFieldsView(int nodeId)
        {
            TModel contentModel = InitModel();
            var node = nodeService.GetEntity(n => n.SiteId == SiteContext.Current.SiteId && n.NodeId == nodeId && n.NodeStatus == NodeStatus.Open && n.Archived == false && !n.IsParentAndContentChangeless);
            // When the node is not found, the partial renders with an empty model and no extend
            // fields.
            if (node != null)
            {
                contentModel.Node = node;
                ViewBag.EditState = EditState.Create;
                var extendFields = contentManageExtendFieldService.GetContentExtendFields(node.MoldId.GetValueOrDefault()).ToList();
                if (extendFields.Any())
                {
                    contentManageExtendFieldService.InjectExtendFieldList(extendFields);
                    contentManageExtendFieldService.InjectExtendFieldAttributeList(ViewData, extendFields);
                }
            }
            return PartialView("~/Views/_Common/ContentManage/Shared/ContentExtendFieldsPartialView.cshtml", contentModel);
        }
    }
}
