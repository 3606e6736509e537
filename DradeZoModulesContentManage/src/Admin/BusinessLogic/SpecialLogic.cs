/*
 * Serves the admin side's topic ("special") data, always read through a cached repository and
 * usually filtered to one site. It builds select-list items, a five-per-page list of topics that
 * have sections of a given mold, and a two-level tree of topics and their sections for one mold.
 * It also supplies a tag filter for automatic matching. Every route-update entry point, whether
 * for one topic, one site or all topics, ends in UpdateSpecialRouteUrl(Special). That method
 * recomputes the lowercased route from a fresh database read and writes only that column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Foundation;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.EntityFrameworkCore;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class SpecialLogic : CachedBaseLogic<Special, GenericCachedRepository<Special, ContentManageDbContext>>, IAutomaticMatchingFilterConstraint<Special>
    {
        public SpecialLogic(GenericCachedRepository<Special, ContentManageDbContext> repository, NodeLogic nodeLogic, ILogger<SpecialLogic> logger) : base(repository)
        {
            this.nodeLogic = nodeLogic;
            this.logger = logger;
        }

        private readonly ILogger<SpecialLogic> logger;
        private readonly NodeLogic nodeLogic;


        /// <summary>
        /// 获得某个网站的专题数据列表,绑定到下拉列表。
        /// </summary>
        /// <param name="specialIdList"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public IEnumerable<SelectListItem> GetListItemsBySpecialIds(IEnumerable<int> specialIdList, int siteId)
        {
            // Takes all topics of the site, not just the given ids; the third selector marks the
            // items whose id appears in specialIdList, so a topic absent from the list still
            // appears, unmarked.
            return GetMany(s => s.SiteId == siteId).BuildList(m => m.SpecialName, m => m.SpecialId,
                m => specialIdList.Contains(m.SpecialId));
        }


        /// <summary>
        /// 获得某个网站的专题数据列表,绑定到下拉列表。
        /// </summary>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public IEnumerable<SelectListItem> GetSpecialListItems(int siteId)
        {
            return GetMany(s => s.SiteId == siteId).BuildList(m => m.SpecialName, m => m.SpecialId);
        }


        public IPagedList<Special> GetSpecialSectionList(int nodeId, int moldId, int pageIndex)
        {
            // A positive moldId wins; with 0 or less the mold comes from the node, so
            // GetSpecialSectionList(7, 0, 1) uses node 7's MoldId.
            var moldTypeId = moldId > 0 ? moldId : nodeLogic.GetEntity(nodeId).MoldId;
            var specialModels = GetMany(c => c.SiteId == SiteContext.Current.SiteId).OrderByDescending(c => c.SpecialId)
                .ToList();
            // Replaces each loaded topic's section collection in place with only the sections of
            // the resolved mold, so later code on these instances sees the filtered list.
            foreach (var c in specialModels)
            {
                c.SpecialSections = c.SpecialSections.Where(c => c.MoldId == moldTypeId).ToList();
            }

            // Topics left with no section of that mold are dropped before paging; the page size is
            // fixed at 5, newest SpecialId first.
            return specialModels.Where(c => c.SpecialSections.Count != 0).ToPagedList(pageIndex, 5);
        }


        /// <summary>
        /// 自动匹配：自定义过滤规则
        /// 标签
        /// </summary>
        /// <param name="rule"></param>
        /// <returns></returns>
        public System.Linq.Expressions.Expression<Func<Special, bool>> CustomFilterExpression(
            ConstraintRule rule)
        {
            System.Linq.Expressions.Expression<Func<Special, bool>> exp = null;
            // Only the "Tags" field is handled; for any other field the method returns null.
            switch (rule.Field)
            {
                case "Tags":
                    // Throws FormatException when rule.Data is not an integer.
                    var tagId = int.Parse(rule.Data);
                    exp = s => s.Tags.Any(t => t.TagId == tagId);
                    break;
            }

            return exp;
        }

        public IEnumerable<TreeIdentifierNode> GetTreeIdentifierNodes(int siteId, int moldId)
        {
            var treeIdentifierNodeList = new List<TreeIdentifierNode>();
            // Running counter that gives every node its own id, starting at 1, shared by topic and
            // section nodes.
            var newcount = 0;
            //找到当前管理员所属站点下所有专题
            var specialList = GetMany(s => s.SiteId == siteId && s.SpecialType == SpecialType.Content).ToList();
            foreach (var special in specialList)
            {
                //专题下是否有当前栏目的专题栏目
                var sectionList = special.SpecialSections.Where(s => s.MoldId == moldId).ToList();
                // A topic without sections of this mold adds no node and uses no id.
                if (sectionList.Any())
                {
                    newcount++;
                    // Topic nodes are non-clickable, disabled branches; only the section leaves
                    // under them can be selected.
                    var specialtreenode = new TreeIdentifierNode
                    {
                        TreeParentNodeId = newcount,
                        ParentId = 0,
                        Name = special.SpecialName,
                        DisabledClick = true,
                        Checked = false,
                        IsLeaf = false,
                        Enable = false,
                        Visible = true,
                        Identifier = special.Identifier
                    };
                    treeIdentifierNodeList.Add(specialtreenode);
                    // Remembers the topic's id as the ParentId of its sections. Example: a first
                    // topic with two matching sections gets id 1, its sections get ids 2 and 3
                    // with ParentId 1, and the next topic gets id 4.
                    var currentUserType = newcount;
                    foreach (var sectionModel in sectionList)
                    {
                        newcount++;
                        var sectiontreenode = new TreeIdentifierNode
                        {
                            TreeParentNodeId = newcount,
                            ParentId = currentUserType,
                            Name = sectionModel.SpecialSectionName,
                            DisabledClick = false,
                            Checked = false,
                            IsLeaf = true,
                            Enable = true,
                            Visible = true,
                            Identifier = sectionModel.Identifier
                        };
                        treeIdentifierNodeList.Add(sectiontreenode);
                    }
                }
            }

            return treeIdentifierNodeList;
        }

        /// <summary>
        /// 更新全部专题的路由规则
        /// （由于全局路由规则修改所引发）
        /// </summary>
        public void UpdateAllSpecialRouteUrl()
        {
            // Covers content topics of every site, one update each; a failure on one is logged
            // inside UpdateSpecialRouteUrl and the loop goes on.
            var specialList = GetMany(x => x.SpecialType == SpecialType.Content).ToList();
            foreach (var special in specialList)
            {
                UpdateSpecialRouteUrl(special);
            }
        }

        /// <summary>
        /// 异步更新某个专题的路由规则
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task AsyncUpdateSpecialRouteUrl(int id)
        {
            // The update runs synchronously on the caller's thread; the returned task is already
            // complete.
            UpdateSpecialRouteUrl(GetEntity(id));
            await Task.CompletedTask;
        }

        /// <summary>
        /// 更新某个专题的路由规则
        /// </summary>
        /// <param name="id"></param>
        public void UpdateSpecialRouteUrl(int id)
        {
            UpdateSpecialRouteUrl(GetEntity(id));
        }

        /// <summary>
        /// 更新某个网站下所有专题路由规则(异步)
        /// </summary>
        public async Task AsyncUpdateSiteSpecialRouteUrl(int siteId)
        {
            UpdateSiteSpecialRouteUrl(siteId);
            await Task.CompletedTask;
        }

        /// <summary>
        /// 更新某个网站下所有专题路由规则（视图文件）
        /// </summary>
        public void UpdateSiteSpecialRouteUrl(int siteId)
        {
            // Same as UpdateAllSpecialRouteUrl, limited to one site's content topics.
            var specialList = GetMany(x => x.SiteId == siteId && x.SpecialType == SpecialType.Content).ToList();
            foreach (var special in specialList)
            {
                UpdateSpecialRouteUrl(special);
            }
        }


        /// <summary>
        /// 异步更新某个专题路由规则
        /// 【在点击生成之前】
        /// </summary>
        /// <param name="special">专题</param>
        public async Task AsyncUpdateSpecialRouteUrl(Special special)
        {
            UpdateSpecialRouteUrl(special);
            await Task.CompletedTask;
        }


        /// <summary>
        /// 更新专题链接地址
        /// </summary>
        /// <param name="special">专题</param>
        public void UpdateSpecialRouteUrl(Special special)
        {
            //只有内容专题才可以根据路由规则设定生成文件地址
            if (special.SpecialType != SpecialType.Content) return;

            // Only the passed topic's type and id are used; the route is built from the row as it
            // is now stored, read untracked so the context keeps no instance of it. If the row no
            // longer exists nothing happens.
            special = Repository.DbContext.Set<Special>().AsNoTracking().FirstOrDefault(x => x.SpecialId == special.SpecialId);
            if (special == null) return;

            // Builds the route from the topic's rule, empties any unresolved rule variables and
            // lowercases the result.
            var specialRouteUrl =
                ContentRouteUrlHelper.ReplaceRouteRuleVariableToEmpty(ContentRouteUrlHelper.AnalyzeSpecialRoute(special))
                    .ToLower();

            try
            {
                // Writes SpecialRouteUrl for this one row through a query-level update, without
                // loading a tracked entity or calling Save.
                Repository.DbSet.Where(x => x.SpecialId == special.SpecialId)
                    .Update(n => new Special { SpecialRouteUrl = specialRouteUrl });
            }
            catch (Exception exception)
            {
                // The error is logged and not rethrown, so callers cannot tell whether the update
                // succeeded.
                logger.AddFileLogByAsync(exception, $"更新专题路由失败！专题Id：{special.SpecialId}。异常信息：{exception}");
            }
        }


        /// <summary>
        /// 取得专题样式
        /// </summary>
        /// <param name="node"></param>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        private static string GetIconSkin(Node node, IServiceProvider serviceProvider)
        {
            // Defaults to the node type's name; content nodes with a mold use the mold type's name
            // instead.
            var skin = node.NodeType.ToString();
            if (node.NodeType == NodeType.Content)
            {
                if (node.MoldId != null)
                {
                    var mold = serviceProvider.GetService<ContentMoldLogic>().GetEntity(x => x.MoldId == node.MoldId.Value);
                    skin = mold.MoldType.ToString();
                }
            }

            return skin;
        }

    }
}
