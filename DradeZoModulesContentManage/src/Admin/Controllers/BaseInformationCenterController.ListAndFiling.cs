/*
 * Serves the information center's admin screens: the paged content grid, the content node menu
 * tree, batch archiving, and restoring archived content. GetList builds one LINQ predicate from
 * the search parameters, narrows it by permission and inputter, then lets Logic page and
 * post-process the rows before ConvertToViewModel maps each one into the grid. GetContentMenuNodes
 * turns a mold type keyword into mold ids, then into node ids, and uses those to filter the node
 * tree. BatchFiling shows a form on GET; on POST it runs the helper's archiving and then flags
 * matching records. CancelFiling clears the archived flag on one item and refreshes its index,
 * cache and static page.
 */
using DradeZo.Foundation.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 基本信息中心控制器基类
    /// </summary>
    public partial class BaseInformationCenterController<TModel, TViewModel, TLogic> :
        AdminController<TModel, TLogic>
        where TModel : class, IContent, new()
        where TViewModel : class, IInformationCenter, new()
        where TLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 列表行：内容复制为视图模型（同名属性）
        /// </summary>
        protected virtual TViewModel ConvertToViewModel(TModel model)
        {
            // Properties with the same name are copied into a new view model; subclasses can
            // override this to shape each grid row.
            return model.MapTo<TViewModel>();
        }

        /// <summary>
        /// 获取列表数据
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult GetList(PageSearchParameters searchParameters)
        {
            // The parameters are formatted before SetListRules builds the base predicate from
            // them.
            FormatsearchParameters(searchParameters);
            Expression<Func<TModel, bool>> rule = SetListRules(searchParameters);
            // The right flag comes from the model's type name; a model type named Article gives
            // "InformationCenterArticle".
            var rightFlag = $"InformationCenter{typeof(TModel).Name}";
            var permission = this.purviewHelper.PlatformAuthorize("Information", rightFlag, "ManageContent");

            if (!permission)
            {
                // Callers without the ManageContent right see only approved items.
                rule = PredicateBuilder.And<TModel>(rule, n => n.Status == Status.Approve);
            }
            // searchParameters is passed by ref, so the logic may change it; a null rule adds no
            // restriction.
            var inputterRule = Logic.SetInputterRule(ref searchParameters);
            if (inputterRule != null)
            {
                rule = PredicateBuilder.And<TModel>(rule, inputterRule);
            }


            var grid = new GridResult();
            // The search timeout is set on the logic before the paged query runs.
            Logic.SetTimeoutForSearchContent(searchParameters);
            var pagedData = Logic.GetSimpleModePagedList(searchParameters, rule);
            // The inputter and nickname adjustments apply only to the rows of the current page.
            pagedData = Logic.ModifyInputterOfList(pagedData);
            pagedData = Logic.SetUserNickNameOfList(pagedData);

            var dataSource = pagedData.Select(ConvertToViewModel);
            grid.SetDataSource(dataSource);
            // The paging figures come from the paged list, not from the mapped rows.
            grid.PageCount = pagedData.PageCount;
            grid.PageIndex = pagedData.PageIndex;
            grid.TotalItemCount = pagedData.TotalItemCount;
            return grid;
        }

        /// <summary>
        /// 获取菜单节点
        /// </summary>
        [DisableValidateAntiForgeryToken]
        public JsonResult GetContentMenuNodes(int siteId, string keyValue, string moldType)
        {
            // A siteId below 1 (for example 0) falls back to the current site.
            if (siteId < 1)
            {
                siteId = SiteContext.Current.SiteId;
            }
            var nodeLogic = this.nodeLogic;
            Expression<Func<Node, bool>> nodeRule = n => n.SiteId == siteId;
            var molds = contentMoldLogic.GetAll();
            List<int> moldIds = new List<int>();
            // An unknown or null moldType matches no case, so moldIds stays empty, no node id is
            // collected, and filterRule matches no node.
            switch (moldType)
            {
                case "article":
                    moldIds = molds.Where(m => m.MoldType == MoldType.Article)
                                   .Select(m => m.MoldId).ToList();
                    break;
                case "content":
                    moldIds = molds.Where(m => m.MoldType == MoldType.Content)
                                   .Select(m => m.MoldId).ToList();
                    break;
                case "photo":
                    moldIds = molds.Where(m => m.MoldType == MoldType.Photo)
                                   .Select(m => m.MoldId).ToList();
                    break;
                case "video":
                    moldIds = molds.Where(m => m.MoldType == MoldType.Video)
                                   .Select(m => m.MoldId).ToList();
                    break;
                case "publicinformation":
                    moldIds = molds.Where(m => m.MoldType == MoldType.PublicInformation)
                                   .Select(m => m.MoldId).ToList();
                    break;
                case "archive":
                    moldIds = molds.Where(m => m.MoldType == MoldType.Archive)
                                   .Select(m => m.MoldId).ToList();
                    break;
            }
            // Nodes without a MoldId are excluded before the mold ids are checked.
            List<int> permissionNodeIds = nodeLogic
                .GetMany(n => n.SiteId == siteId && n.MoldId != null && moldIds.Contains(n.MoldId.Value))
                .Select(n => n.NodeId)
                .ToList();
            // Only open content nodes whose ids were collected above pass into the tree query.
            Expression<Func<Node, bool>> filterRule = n => n.NodeType == NodeType.Content && permissionNodeIds.Contains(n.NodeId) && n.NodeStatus == NodeStatus.Open;
            var nodes = nodeLogic.GetFilterTreeListItems(keyValue, siteId, null, filterRule);
            var menuNodes = nodes.ToList();

            foreach (var node in menuNodes)
            {
                if (node.IsLeaf)
                {
                    continue;
                }
                // A node not already flagged as a leaf becomes one when no node left in the list
                // has it as a parent. For example, a node with TreeParentNodeId 5 becomes a leaf
                // if no item has ParentId 5 after filtering.
                if (menuNodes.All(n => n.ParentId != node.TreeParentNodeId))
                {
                    node.IsLeaf = true;
                }
            }
            // The anonymous projection keeps only the tree fields and exposes MoldName as moldName
            // in the JSON.
            var data = menuNodes.Select(c => new
            {
                c.TreeParentNodeId,
                c.ParentId,
                c.Name,
                c.Checked,
                c.IsLeaf,
                c.IndexUrl,
                c.IconSkin,
                moldName = c.MoldName
            });

            return Json(data);
        }

        /// <summary>
        /// 按条件归档内容
        /// </summary>
        [HttpGet]
        [AdminAuthorize("TController", "ManageContent")]
        public ActionResult BatchFiling(bool isRelease = false)
        {
            // isRelease only changes the title; the same view and site list are used either way.
            var pageTitle = isRelease ? "批量取消发布并归档内容" : "按条件归档内容";
            ViewBag.PageTitle = pageTitle;
            ViewBag.TitleIcon = "fa-power-batch";
            return View("~/Admin/Views/ContentManage/InformationCenter/Article/BatchFiling.cshtml", siteLogic.GetAll().ToList());
        }

        /// <summary>
        /// 按条件归档内容
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [AdminAuthorize("TController", "ManageContent")]
        [DataChanged]
        public ActionResult BatchFiling(IFormCollection collection, bool isRelease = false)
        {
            // "ids" is a comma-separated list, so "3,7" becomes [3, 7].
            var model = new
            {
                ids = collection.Get("ids").Split(',').Select(c => Convert.ToInt32(c)).ToList()
            };
            ViewBag.EditState = EditState.Create;
            // An empty StartDate falls back to the smallest SQL datetime, which leaves the range
            // open at the start.
            DateTime startDate = !string.IsNullOrEmpty(collection.Get("StartDate"))
                ? Convert.ToDateTime(collection.Get("StartDate")) : System.Data.SqlTypes.SqlDateTime.MinValue.Value;
            // One day is added to EndDate, so the whole end day falls inside the range. An empty
            // value falls back to the largest SQL datetime.
            DateTime endDate = !string.IsNullOrEmpty(collection.Get("EndDate"))
                ? Convert.ToDateTime(collection.Get("EndDate")).AddDays(1)
                : System.Data.SqlTypes.SqlDateTime.MaxValue.Value;
            // DateType is passed unchanged to the helper, which decides which date the range
            // applies to.
            int dateType = Convert.ToInt32(collection.Get("DateType"));
            var warning = "执行批量归档失败，当前节点未开启！";
            // A false result from the helper returns the warning below and skips all other steps.
            if (baseContentLogicHelper.BatchFiling<TModel>(model.ids, dateType, startDate, endDate, isRelease, true))
            {
                // After the helper succeeds, records whose ActualContentId is among the ids, with
                // SourceId 0 and a node set, are marked archived with the current time, and
                // AutoSync is turned off.
                Logic.BatchUpdate(m => model.ids.Contains(m.ActualContentId.Value) && m.SourceId == 0 &&
                m.NodeId != null, m => new TModel() { Archived = true, ArchivedTime = DateTime.Now, AutoSync = false });

                //返回消息
                var moldType = collection.Get("HdnMoldType");
                // The redirect defaults to Index. Each known moldType keyword switches it to the
                // Manage action of the matching controller, and an unknown keyword keeps Index.
                string url = this.Url.AdminAction(nameof(Index), true);
                if (!String.IsNullOrEmpty(moldType))
                {
                    switch (moldType)
                    {
                        case "article":
                            url = this.Url.AdminAction(nameof(Manage), "InformationCenterArticle", true);
                            break;
                        case "content":
                            url = this.Url.AdminAction(nameof(Manage), "InformationCenterContent", true);
                            break;
                        case "photo":
                            url = this.Url.AdminAction(nameof(Manage), "InformationCenterPhoto", true);
                            break;
                        case "video":
                            url = this.Url.AdminAction(nameof(Manage), "InformationCenterVideo", true);
                            break;
                        case "publicinformation":
                            url = this.Url.AdminAction(nameof(Manage), "InformationCenterPublicInformation", true);
                            break;
                        case "archive":
                            url = this.Url.AdminAction(nameof(Manage), "InformationCenterArchive", true);
                            break;
                    }
                }
                var success = isRelease ? "执行批量取消发布并归档成功！" : "执行批量归档成功！";
                return SuccessMessage(success, url, false);
            }
            else
            {
                return WarningMessage(warning, "", "", false);
            }

        }
        /// <summary>
        /// 归档恢复正常
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [AdminAuthorize("TController", "ManageContent")]
        public ActionResult CancelFiling(int id)
        {
            // The content and the node it belongs to are loaded so the node's archived flag can be
            // checked first.
            TModel model = Logic.GetEntity(id);
            var node = nodeLogic.GetEntity(model.NodeId.Value);
            // Content stays archived if its node is itself archived.
            if (node.Archived)
            {
                //在归档节点上不能恢复正常
                return WarningMessage("无法将内容恢复到归档节点上！", "", "", false);
            }

            // Content that is not archived is left unchanged, but the same success message is
            // still returned.
            if (model.Archived) //已归档的恢复
            {
                model.Archived = false;
                Logic.Modify(model);
                // The restore is passed to the helper with Status.Filing right after the entity is
                // saved.
                baseContentLogicHelper.SendVirtualContent(model, Status.Filing);
                //更新索引
                indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), id);

                // Only approved content has its cache cleared and, when the logic allows it, a
                // static page added for its site.
                if (model.IsApprove()) //已审核
                {
                    baseContentLogicHelper.DeleteContentCache(model);
                    if (Logic.IsContentAddStaticHtml(model))
                    {
                        staticHtmlContentHelper.Add(model, "恢复正常{MoldName}", model.BelongSiteId);
                    }
                }
            }
            return SuccessMessage("恢复正常成功！", "", false);
        }
    }
}
