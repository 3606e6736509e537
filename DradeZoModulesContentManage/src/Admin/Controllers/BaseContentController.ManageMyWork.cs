/*
 * Builds the admin grid page that lists content the current user added, for one content mold,
 * every mold of one mold type, or the first mold found under a given column node. The action
 * settles on a ContentMold from its arguments and the "superordinateid" query value. It then fills
 * ViewBag and injects grid metadata and data sources (node tree, status options, departments,
 * audit steps, remuneration columns). Those values are based on that mold's type and the current
 * site. It renders the view with an empty TModel, so the page gets only settings and metadata from
 * here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        #region 内容管理员工作台
        /// <summary>
        /// 内容管理员工作台（全局共用页面）
        /// </summary>
        /// <param name="moldId">模型ID（如果传递了noodid参数就不需要传递此参数）</param>
        /// <param name="moldType">模型类型（如果传递了moldId参数就不需要传递此参数）</param>
        /// <returns></returns>
        [NotSiteConstraintDataPurview]
        [HttpGet]
        public virtual ActionResult ManageMyWork(int? moldId = null, int? moldType = null)
        {
            var site = siteLogic.GetEntity(s => s.SiteId == SiteContext.Current.SiteId);
            var moldLogic = ContentMoldLogic;
            ContentMold contentMold = null;
            List<int> moldIds = null;
            //栏目ID
            var superordinateId = Request.Query("superordinateid");
            var nodeId = 0;
            if (!String.IsNullOrEmpty(superordinateId))
            {
                // int.Parse throws on a non-numeric value; an empty or missing parameter leaves
                // nodeId at 0, meaning no column was chosen.
                nodeId = int.Parse(superordinateId);
            }

            //2015年2月11日 增加【全部】按钮
            if (moldId == null && moldType != null)
            {
                // Collects every mold of the requested type for the view. The first mold drives
                // the rest of the page; with no matches FirstOrDefault yields 0 and the lookup
                // searches for MoldId 0.
                moldIds = moldLogic.GetAll().Where(c => c.MoldType == (MoldType)moldType.Value).Select(c => c.MoldId).ToList();
                var firstMoldId = moldIds.FirstOrDefault();
                contentMold = moldLogic.GetEntity(c => c.MoldId == firstMoldId);
            }
            else if (moldId != null && moldType == null)
            {
                contentMold = moldLogic.GetEntity(c => c.MoldId == moldId);
            }
            //全部管理（没用）
            else if (moldId == null && moldType == null)
            {
                if (!String.IsNullOrEmpty(superordinateId)) //2015年10月8日 增加是否栏目ID的验证
                {
                    //取第一个模型ID
                    var firstMoldId = contentNodeLogic.GetChildNodeList(nodeId).Where(n => n.MoldId != null).Select(c => c.MoldId.Value).FirstOrDefault();
                    // Uses the mold of the first child node of the column that has one; if no
                    // child has a mold, the lookup searches for MoldId 0.
                    contentMold = moldLogic.GetEntity(c => c.MoldId == firstMoldId);
                }
            }

            ViewBag.PageSourceType = Request.Get("pagesourcetype");//页面来源类型
            ViewBag.MoldIds = moldIds;
            ViewBag.SiteName = site.SiteName;
            ViewBag.MoldId = contentMold.MoldId;
            ViewBag.NodeId = nodeId;

            // The view's mold type is the controller name from the route, not the numeric MoldType
            // of the chosen mold.
            ViewBag.MoldType = ControllerContext.RouteData.Values["controller"];
            // Only non-archived nodes that carry a mold count. The query stays deferred, so it is
            // evaluated inside the GetMany filter on the next line.
            var allMoldIds = contentNodeLogic.GetAllNodeList().Where(n => n.MoldId != null && !n.Archived).Select(x => x.MoldId);
            var moldList = moldLogic.GetMany(x => allMoldIds.Contains(x.MoldId)).ToList();
            // Gives the view one entry per mold type that some active node uses.
            ViewBag.MoldList = moldList.Select(c => c.MoldType).Distinct();
            ViewBag.CurrentMoldType = contentMold.MoldType;

            // Node choices for the NodeId column come from the current site's nodes of the same
            // mold type, with nodeId passed as well.
            var siteNodes = contentNodeLogic.GetTreeListItemsBySiteIdAndMoldType(SiteContext.Current.SiteId, contentMold.MoldType, nodeId);

            //站点内容管理配置
            var siteContentManageConfig = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            // A site without a config row counts as remuneration disabled.
            var enabledRemuneration = siteContentManageConfig != null && siteContentManageConfig.EnabledRemuneration;
            ViewBag.EnabledRemuneration = enabledRemuneration;
            if (enabledRemuneration)
            {
                // Remuneration columns are shown only when the site enables remuneration.
                InjectPropertyDynamicMetadata(s => s.Remuneration, new DynamicPropertySetting().AdditionalValue("GridColumn.Hidden", false));
                InjectPropertyDynamicMetadata(s => s.RemunerationStatus, new DynamicPropertySetting().AdditionalValue("GridColumn.Hidden", false));
            }

            InjectDataSource(s => s.NodeId, siteNodes);
            ViewBag.PageTitle = ViewBag.StatusName = "我添加的内容";

            if (nodeId > 0)
            {
                // Node permissions are injected only when a column was given.
                InjectNodePermission(nodeId);
            }
            InjectDataSource(s => s.Status, new List<SelectListItem> {
                new SelectListItem{ Text="已发布",Value="99"  },
                new SelectListItem{ Text="审核通过待发布",Value="98"  },
                new SelectListItem{ Text="审核中",Value="1"  },
                new SelectListItem{ Text="待审核",Value="0"  }});

            Dictionary<string, string> optionDict = new Dictionary<string, string>();
            optionDict.Add("baseLinkUrl", "Details");
            optionDict.Add("visited", "true");
            optionDict.Add("function", "titleTagFormatter");
            // Serialized to JSON so the grid's Title column gets the link base, visited flag and
            // formatter name as one option string.
            var formatOptions = JsonConvert.SerializeObject(optionDict);
            InjectPropertyDynamicMetadata(n => n.Title, new DynamicPropertySetting().AdditionalValue("GridColumn.FormatOptions", formatOptions));
            InjectAuditProcessStepDataToManage();//2015年12月25日增加注入 审核进度 到 管理页面

            ViewBag.ModelDisplayName = contentMold.MoldName;
            InjectDataSource(s => s.DepartmentId, dispatchDepartmentLogic.GetCurrentSiteGlobalDepartment(null).BuildList(pi => pi.DepartmentName, v => v.DepartmentId, null));
            var additionalValues = new Dictionary<string, object>() { { "GridSearch.IsGridSearch", false } };
            // Turns off grid search for the Inputter column.
            InjectPropertyDynamicMetadata(n => n.Inputter, new DynamicPropertySetting() { AdditionalValues = additionalValues });
            return View(new TModel());
        }
        #endregion

    }
}
