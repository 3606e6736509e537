/*
 * Imports node rows from an uploaded spreadsheet, either into the current site or into every
 * enabled site whose identifier is not "main". It also serves the current site's node tree as
 * JSON, runs a platform-wide route URL refresh in the background, and toggles a node's
 * sensitive-information filtering. Both imports follow one pipeline: check the upload path, read
 * the sheet into a DataTable, check its columns against the allowed extend fields, map rows to
 * Node models, run model and business validation, assign order values, save, then clear the node,
 * view and permission caches. The route refresh keeps its progress in the shared noUpdateSiteCount
 * field, which the GET page and the background task both read.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Hubs;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        /// <summary>
        /// Renders the same ImportNode view as the single-site import; the IsAllSite flag lets the
        /// view tell the two modes apart.
        /// </summary>
        [HttpGet]
        public virtual ActionResult AllSiteImportNode()
        {
            // A title already placed in ViewBag is kept; only a missing one gets the default
            // import title.
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = GetImportPageTitle();
            }
            ViewBag.IsAllSite = true;
            return View("ImportNode");
        }

        /// <summary>
        /// Imports into the current site as one batch; every failure path returns a JSON result
        /// instead of throwing.
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public JsonNetResult ImportNode(string filePath)
        {
            //步骤1，验证文件格式及文件内容
            if (ValidateUploadPathFailed(filePath, pathHelper))
            {

                Exception ex = new Exception("无法获取有效数据，禁止导入！");

                return ImportHelper<Node>.GetImportFailedResult(0, ex);
            }
            //导入文件，转换成DataTable
            DataTable dt = ImportHelper<Node>.ExcelToDataTable(filePath, pathHelper);
            //取得可以选择的列名列表
            List<string> extendFieldValues = GetExtendFieldValues();
            //验证DataTable
            List<object> errorList = ImportHelper<Node>.ValidateDataTable(dt, extendFieldValues);
            // Column-level errors stop the import before any row becomes a model.
            if (errorList.Any())
            {
                return ImportHelper<Node>.GetValidFailedResult(errorList);
            }

            var nodes = ImportHelper<Node>.DataTableToModels(dt);


            //默认设置
            SetExtendFieldValues(nodes, dt);

            // Hook that can adjust the parsed nodes before model validation runs.
            OnImportExecuting(nodes);
            //验证ModelState
            errorList = ImportHelper<Node>.Validate(nodes, TryValidateModel, ModelState);
            if (errorList.Any())
            {
                return ImportHelper<Node>.GetValidFailedResult(errorList);
            }

            //步骤2，单表导入
            int saveCount = 0;
            try
            {
                //验证数据的合法性
                List<object> errormodel = ImportIsValid(nodes);
                if (!errormodel.Any())
                {

                    foreach (var entity in nodes)
                    {
                        //设置排序值
                        SetOrder(entity);
                        // saveCount rises before anything is stored, so it ends equal to the
                        // number of parsed nodes; if BatchCreate then throws, the failure result
                        // still reports that count.
                        saveCount++;
                    }

                    // All nodes are written in one batch call, after every node has its order set.
                    Logic.BatchCreate(nodes.ToList());


                }
                else
                {
                    return ImportHelper<Node>.GetValidFailedResult(errormodel);
                }
            }
            catch (Exception ex)
            {

                // The failure path still sends the site notice and clears the view and permission
                // caches, as the success path does.
                Logic.AddFromSiteAlsoNoticeMQ(nodes.FirstOrDefault().SiteId);
                contentManageViewCacheManager.ClearAllCache();
                nodePermissionSetAllRelationLogic.ClearCache();

                // The exception passes through ForeignKeyException before it is reported.
                ex = ForeignKeyException(ex);

                return ImportHelper<Node>.GetImportFailedResult(saveCount, ex);
            }
            //步骤3、单表导入后续相关处理
            OnImportExecuted();
            //发送推送信息
            if (nodes.Any())
            {
                Logic.AddFromSiteAlsoNoticeMQ(nodes.FirstOrDefault().SiteId);
            }
            //清空首页视图缓存
            contentManageViewCacheManager.ClearAllCache();
            nodePermissionSetAllRelationLogic.ClearCache();
            return ImportHelper<Node>.GetImportSuccessResult(saveCount);
        }

        /// <summary>
        /// Imports the same sheet into each target site, saving nodes one at a time with Logic.Add.
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public JsonNetResult AllSiteImportNode(string filePath)
        {
            int saveCount = 0;
            try
            {
                //步骤1，验证文件格式及文件内容
                if (ValidateUploadPathFailed(filePath, pathHelper))
                {
                    Exception ex = new Exception("无法获取有效数据，禁止导入！");
                    return ImportHelper<Node>.GetImportFailedResult(0, ex);
                }

                // Target sites are those that are enabled and whose identifier is not "main".
                var siteModels = siteLogic.GetMany(s => s.Identifier != "main" && s.Enable == true);
                //导入文件，转换成DataTable
                DataTable dt = ImportHelper<Node>.ExcelToDataTable(filePath, pathHelper);
                //取得可以选择的列名列表
                List<string> extendFieldValues = GetExtendFieldValues();
                //验证DataTable
                List<object> errorList = ImportHelper<Node>.ValidateDataTable(dt, extendFieldValues);
                if (errorList.Any())
                {
                    return ImportHelper<Node>.GetValidFailedResult(errorList);
                }


                foreach (var siteModel in siteModels)
                {
                    // The DataTable is mapped anew for each site, so every site gets its own Node
                    // instances and changes made for one site do not carry into the next.
                    List<Node> nodes = ImportHelper<Node>.DataTableToModels(dt).ToList();

                    //默认设置
                    SetExtendFieldValues(nodes, dt);

                    // Prepares the freshly mapped nodes for the given site id before they are
                    // validated.
                    AllSiteImport(nodes, siteModel.SiteId);

                    //验证ModelState
                    errorList = ImportHelper<Node>.Validate(nodes, TryValidateModel, ModelState);
                    if (errorList.Any())
                    {
                        return ImportHelper<Node>.GetValidFailedResult(errorList);
                    }

                    //步骤2，单表导入
                    //验证数据的合法性
                    var error = this.IsValid(nodes, siteModel.SiteId);
                    // Validation runs per site; a failure returns at once, and nodes already added
                    // for earlier sites stay saved.
                    if (!error.Any())
                    {

                        foreach (var entity in nodes)
                        {
                            //设置排序值
                            SetOrder(entity);
                            Logic.Add(entity);
                            saveCount++;
                        }
                    }
                    else
                    {
                        return ImportHelper<Node>.GetValidFailedResult(error);
                    }

                }
            }
            catch (Exception ex)
            {

                // Unlike the single-site import, this path clears the whole node cache instead of
                // sending a notice for one site, since the nodes may span several sites.
                Logic.ClearCache();
                contentManageViewCacheManager.ClearAllCache();
                nodePermissionSetAllRelationLogic.ClearCache();

                ex = ForeignKeyException(ex);


                return ImportHelper<Node>.GetImportFailedResult(saveCount, ex);
            }




            Logic.ClearCache();
            contentManageViewCacheManager.ClearAllCache();
            nodePermissionSetAllRelationLogic.ClearCache();
            return ImportHelper<Node>.GetImportSuccessResult(saveCount);
        }

        [AllowAnyRole]
        [DisableValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public JsonResult GetTreeListItemsBySiteId()
        {
            // The site itself is sent as a root item with ParentId 0 ahead of its nodes, so the
            // client tree has one top entry named after the current site.
            var nodes = new List<TreeMoldNode>();
            var siteNode = new TreeMoldNode
            {
                TreeParentNodeId = 0,
                ParentId = 0,
                Name = SiteManager.GetSiteName(SiteContext.Current.SiteId),
                IconSkin = "site",
                DisabledClick = false,
                Enable = true
            };
            nodes.Add(siteNode);
            var currentNodes = Logic.GetTreeListItemsBySiteId(SiteContext.Current.SiteId).ToList();
            nodes.AddRange(currentNodes);
            return Json(nodes);
        }

        [HttpGet]
        public ActionResult PlatformUpdateNodeRouteUrl()
        {
            ViewBag.PageTitle = "全平台节点前台路径更新";
            var siteCount = siteLogic.Count(x => x.Enable);
            ViewBag.AllSiteCount = siteCount;
            // noUpdateSiteCount stays null until a refresh has been started; after that the view
            // shows either progress or completion. For example, once a run over 5 sites has
            // finished it is 0, and the message reports the count of all enabled sites.
            if (noUpdateSiteCount != null)
            {
                ViewBag.NoUpdateSiteCount = noUpdateSiteCount;
                if (noUpdateSiteCount <= 0)
                {
                    ViewBag.Message = $"更新完成，共更新{siteCount}个站点。";
                }
                else
                {
                    ViewBag.Message = $"正在更新中，剩余{noUpdateSiteCount}个站点......";
                }
            }
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult PlatformUpdateNodeRouteUrlToManage()
        {
            var sites = siteLogic.GetMany(x => x.Enable)?.ToList();
            var allSiteCount = sites.Count;
            // A new run starts only when none is in progress, meaning the counter is null or has
            // reached 0. A second POST during a run just reports the remaining count.
            if (sites != null && sites.Any() && (noUpdateSiteCount == null || noUpdateSiteCount == 0))
            {
                noUpdateSiteCount = sites.Count;
                // The work runs on a background task so the request returns at once; the response
                // usually shows the count that was just set.
                Task.Run(() =>
                {
                    sites.ForEach(x =>
                    {
                        try
                        {
                            Logic.UpdateSiteNodeRouteUrl(x.SiteId);
                        }
                        catch (Exception)
                        {
                            // A site that cannot be updated is skipped, so the counter still reaches 0.
                        }
                        // Decrements the shared counter after each site, so 3 sites give 3, 2, 1,
                        // 0; the null check keeps a cleared counter null instead of turning it
                        // into a number.
                        noUpdateSiteCount = noUpdateSiteCount == null ? null : noUpdateSiteCount - 1;
                        // Pushes the remaining count, as a string, through contentManager so the
                        // progress display can refresh.
                        contentManager.RefreshPlatformUpdateNodeRouteUrl(noUpdateSiteCount.ToString());
                        // A short pause between sites spaces out the updates and the progress
                        // messages.
                        Thread.Sleep(100);
                    });
                });
            }

            // Counts at or below 0 are treated as finished.
            if (noUpdateSiteCount != null && noUpdateSiteCount <= 0)
            {
                return SuccessMessage($"更新完成，共更新{allSiteCount}个站点。");
            }
            else
            {
                return SuccessMessage($"正在更新中，剩余{noUpdateSiteCount}个站点......");
            }
        }

        /// <summary>
        /// 关闭敏感信息过滤
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public virtual ActionResult CloseSensitiveInformationFiltering(int id)
        {
            // The per-node switch only has an effect while platform-wide filtering is on, so the
            // request is refused otherwise.
            if (!SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                return WarningMessage("平台敏感信息过滤设置已关闭，此处设置无效！");
            }

            // Only negative ids are rejected here; an id of 0 goes on to GetEntity and ends as
            // not-found if no such node exists.
            if (id < 0)
            {
                return WarningMessage("参数不正确！");
            }

            var result = Logic.GetEntity(id);

            if (result == null)
            {
                return WarningMessage("该节点不存在！");
            }

            // Flips the flag, so the same action both closes and reopens filtering for the node.
            result.IsCloseSensitiveInformationFiltering = !result.IsCloseSensitiveInformationFiltering;
            Logic.Modify(result);

            //清空节点缓存
            nodeLogicHelper.DeleteNodeCache(result.NodeId);
            //清空models节点缓存
            Logic.DeleteNodeCacheAlsoAddAgain(result.SiteId);
            // Registers the node with staticHtmlNodeHelper for the current site, along with the
            // acting administrator's name.
            staticHtmlNodeHelper.Add(SiteContext.Current.SiteId, id, SiteContext.Current.Admin.AdministratorName, "平台敏感信息过滤设置", true);

            // The message reflects the state after the flip.
            var message = result.IsCloseSensitiveInformationFiltering ? "已强制关闭此节点的敏感信息过滤功能" : "已开启此节点的敏感信息过滤功能";
            return SuccessMessage(message);
        }
    }
}
