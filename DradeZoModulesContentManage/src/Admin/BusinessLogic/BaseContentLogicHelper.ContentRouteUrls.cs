/*
 * Provides content administration helpers: a check on whether the current admin may view an item's
 * details, the list of content model types that have archived items, a test of whether an item is
 * publicly reachable, and a bulk rewrite of the stored route URL for every item under a set of
 * nodes. UpdateContentRouteUrl resolves one model type and its table, then builds raw UPDATE
 * statements in a StringBuilder. Identifier quoting and the id substitution are adapted to the
 * database provider. The statements are executed in batches of 500 nodes, each batch in its own
 * transaction on that model's logic. When static HTML generation is active, items that are not
 * publicly served get their route without the .html suffix.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Logging;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogicHelper : IInjectedService
    {
        /// <summary>
        /// 当前管理员能否查看内容详情：我的工作台中自己创建的内容可以查看，否则按内容范围权限
        /// </summary>
        public bool IsPermissionDetails<T>(T model, string pageSourceType) where T : class, IContent, new()
        {
            // The workbench shortcut applies only when the page source equals "MyWorkbench" in any
            // letter case and the current admin created the item; every other case, including a
            // null page source, falls back to the content range permission.
            var logic = GetBaseContentLogic<T>();
            if (string.Equals(pageSourceType, "MyWorkbench", StringComparison.OrdinalIgnoreCase) && logic.IsCurrentAdminCreated(model))
            {
                return true;
            }
            return logic.IsPermissionContentRange(model);
        }

        /// <summary>
        /// 获取所有模型类型
        /// </summary>
        public List<MoldType> GetArchivedContentMoldTypeList()
        {
            var types = new List<MoldType>();//模型类型

            var articleCount = GetBaseContentLogic<Article>().Count(pi => pi.Archived);//获取存档文章数量
            var photoCount = GetBaseContentLogic<Photo>().Count(pi => pi.Archived);//获取存档图片数量
            var videoCount = GetBaseContentLogic<Video>().Count(pi => pi.Archived);//获取档视频数量
            var contentCount = GetBaseContentLogic<Content>().Count(pi => pi.Archived);//获取档普通内容数量
            var piCount = GetBaseContentLogic<PublicInformation>().Count(pi => pi.Archived);//获取存档数量
            var archiveCount = GetBaseContentLogic<Archive>().Count(pi => pi.Archived);//获取存档数量
            // A type is added only when its archived count is above zero, so the result keeps the
            // fixed order Article, Photo, Video, Content, PublicInformation, Archive and is empty
            // when nothing is archived.
            if (articleCount > 0)
            {
                types.Add(MoldType.Article);
            }
            if (photoCount > 0)
            {
                types.Add(MoldType.Photo);
            }
            if (videoCount > 0)
            {
                types.Add(MoldType.Video);
            }
            if (contentCount > 0)
            {
                types.Add(MoldType.Content);
            }
            if (piCount > 0)
            {
                types.Add(MoldType.PublicInformation);
            }
            if (archiveCount > 0)
            {
                types.Add(MoldType.Archive);
            }
            return types;
        }

        /// <summary>
        /// 判断模型是否已发布
        /// </summary>
        public bool IsPublic<T>(T model) where T : class, IContent, new()
        {
            // NodeId must have a value here; a node lookup that returns null makes the item count
            // as not public.
            var nodeInfo = contentNodeLogic.GetEntity(model.NodeId.Value);
            // An empty IP limit, or a serialized limit starting with IPLimitType 0, counts as
            // unrestricted; the item is public only when that holds and the node's route is public
            // as well.
            if ((String.IsNullOrEmpty(model.IPLimit) || model.IPLimit.StartsWith("{\"IPLimitType\":0,")) && nodeInfo != null && contentRouteUrlHelperExtend.IsPublicRoute(nodeInfo))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 更新内容链接
        /// </summary>
        public void UpdateContentRouteUrl(List<Node> updateNodeList, List<Node> nodeList, Site currentSite)
        {
            // An empty node list writes nothing. All statements target the table of the first node
            // that carries a MoldId, so the nodes passed in are expected to share one content
            // model.
            if (!updateNodeList.Any())
            {
                return;
            }

            var str = new StringBuilder();
            var tableName = string.Empty;
            // Static handling needs the helper enabled, its static mode on, and a non-null site
            // that generates static pages; otherwise each node gets a single plain update.
            var _isHtml = staticHtmlHelper.Enable() && staticHtmlHelper.EnableStaticHtmlMode() && currentSite != null
                && currentSite.IsStaticHtmlGeneration;
            // Index of the last node, used to flush the final, possibly partial, batch.
            var count = updateNodeList.Count - 1;
            var moldId = updateNodeList.Where(x => x.MoldId.HasValue).FirstOrDefault()?.MoldId;
            // Without any node carrying a MoldId there is no table to update, so the method
            // returns without writing.
            if (!moldId.HasValue) return;
            var mold = contentMoldLogic.GetEntity(n => n.MoldId == moldId);
            // The model type picks the table here and, at flush time, picks which logic's database
            // connection runs the batch.
            switch (mold.MoldType)
            {
                case MoldType.Article:
                    tableName = "PE_ContentManage_Article";
                    break;

                case MoldType.Photo:
                    tableName = "PE_ContentManage_Photo";
                    break;

                case MoldType.Video:
                    tableName = "PE_ContentManage_Video";
                    break;

                case MoldType.Content:
                    tableName = "PE_ContentManage_Content";
                    break;

                case MoldType.PublicInformation:
                    tableName = "PE_ContentManage_PublicInformation";
                    break;

                case MoldType.Archive:
                    tableName = "PE_ContentManage_Archive";
                    break;
            }
            // Provider detection reads articleLogic's database facade for every model type.
            var databaseFacade = articleLogic.Repository.DbContext.Database;
            // For these four providers the table name is wrapped in double quotes so its mixed
            // case is kept exactly; column names are quoted separately below, and only for Oracle,
            // Kdbndp and Npgsql.
            if (databaseFacade.IsDm() || databaseFacade.IsOracle() || databaseFacade.IsKdbndp() || databaseFacade.IsNpgsql())
            {
                tableName = $"\"{tableName}\"";
            }
            for (int i = 0; i < updateNodeList.Count; i++)
            {
                // Oracle runs several statements only inside an anonymous PL/SQL block, so each
                // batch opens with begin and gets end; appended just before execution.
                if (databaseFacade.IsOracle() && str.Length == 0)
                {
                    str.Append($"begin ");
                }

                var routeUrl = contentRouteUrlHelperExtend.AnalyzeContentPageRoute(updateNodeList[i], nodeList, currentSite);
                // The {id} placeholder becomes the token {{id}}, which the SQL REPLACE below swaps
                // for each row's ContentId, and single quotes are doubled so the route fits inside
                // a SQL string literal. For example, a route that reaches this point as
                // /news/{id}.html becomes the literal /news/{{id}}.html, so content 42 stores
                // /news/42.html.
                var suffix = ContentRouteUrlHelper.ReplaceRouteRuleVariableToEmpty(routeUrl).Replace("{id}", "{{id}}").Replace("'", "''");
                if (_isHtml)
                {
                    var nodeId = updateNodeList[i].NodeId;
                    // Collects ids of items in this node that are not publicly served: the site
                    // front end is disabled, the node's purview or status is not open, or an IP
                    // limit of a type other than 0 is set.
                    var indexContentIds = new List<int>();
                    if (mold != null)
                    {
                        switch (mold.MoldType)
                        {
                            case MoldType.Article:
                                indexContentIds = articleLogic.GetMany(x => x.NodeId == nodeId && (!x.Node.Site.FrontEnable || x.Node.PurviewType != PurviewType.Open || x.Node.NodeStatus != NodeStatus.Open || (!string.IsNullOrEmpty(x.IPLimit) && !x.IPLimit.StartsWith("{\"IPLimitType\":0,")))).Select(x => x.ContentId).ToList();
                                break;

                            case MoldType.Photo:
                                indexContentIds = photoLogic.GetMany(x => x.NodeId == nodeId && (!x.Node.Site.FrontEnable || x.Node.PurviewType != PurviewType.Open || x.Node.NodeStatus != NodeStatus.Open || (!string.IsNullOrEmpty(x.IPLimit) && !x.IPLimit.StartsWith("{\"IPLimitType\":0,")))).Select(x => x.ContentId).ToList();
                                break;

                            case MoldType.Video:
                                indexContentIds = videoLogic.GetMany(x => x.NodeId == nodeId && (!x.Node.Site.FrontEnable || x.Node.PurviewType != PurviewType.Open || x.Node.NodeStatus != NodeStatus.Open || (!string.IsNullOrEmpty(x.IPLimit) && !x.IPLimit.StartsWith("{\"IPLimitType\":0,")))).Select(x => x.ContentId).ToList();
                                break;

                            case MoldType.Content:
                                indexContentIds = contentLogic.GetMany(x => x.NodeId == nodeId && (!x.Node.Site.FrontEnable || x.Node.PurviewType != PurviewType.Open || x.Node.NodeStatus != NodeStatus.Open || (!string.IsNullOrEmpty(x.IPLimit) && !x.IPLimit.StartsWith("{\"IPLimitType\":0,")))).Select(x => x.ContentId).ToList();
                                break;

                            case MoldType.PublicInformation:
                                indexContentIds = publicInformationLogic.GetMany(x => x.NodeId == nodeId && (!x.Node.Site.FrontEnable || x.Node.PurviewType != PurviewType.Open || x.Node.NodeStatus != NodeStatus.Open || (!string.IsNullOrEmpty(x.IPLimit) && !x.IPLimit.StartsWith("{\"IPLimitType\":0,")))).Select(x => x.ContentId).ToList();
                                break;

                            case MoldType.Archive:
                                indexContentIds = archiveLogic.GetMany(x => x.NodeId == nodeId && (!x.Node.Site.FrontEnable || x.Node.PurviewType != PurviewType.Open || x.Node.NodeStatus != NodeStatus.Open || (!string.IsNullOrEmpty(x.IPLimit) && !x.IPLimit.StartsWith("{\"IPLimitType\":0,")))).Select(x => x.ContentId).ToList();
                                break;
                        }
                    }
                    // First statement: every item in the node gets the static route, except the
                    // collected ids when there are any.
                    str.Append($"Update ");
                    str.Append(tableName);
                    if (databaseFacade.IsOracle() || databaseFacade.IsKdbndp() || databaseFacade.IsNpgsql())
                    {
                        str.Append($" set \"ContentRouteUrl\" = ");
                    }
                    else
                    {
                        str.Append($" set ContentRouteUrl = ");
                    }
                    // REPLACE(literal, token, ContentId) builds the URL per row inside the
                    // database, so one statement covers every item of a node.
                    str.Append($" REPLACE('");
                    str.Append(suffix);
                    if (databaseFacade.IsOracle() || databaseFacade.IsKdbndp())
                    {
                        str.Append("','{{id}}', \"ContentId\")");
                        str.Append($" where \"NodeId\" = ");
                    }
                    else if (databaseFacade.IsNpgsql())
                    {
                        // PostgreSQL's REPLACE needs text arguments, so the integer ContentId is
                        // cast to VARCHAR; the Oracle and Kdbndp branches pass the column as it
                        // is.
                        str.Append("','{{id}}', cast(\"ContentId\" as VARCHAR))");
                        str.Append($" where \"NodeId\" = ");
                    }
                    else
                    {
                        str.Append("','{{id}}', ContentId)");
                        str.Append($" where NodeId = ");
                    }
                    str.Append(nodeId);
                    // With no collected ids the NOT IN clause is left out entirely, because an
                    // empty IN list is not valid SQL.
                    if (indexContentIds.Any())
                    {
                        if (databaseFacade.IsOracle() || databaseFacade.IsKdbndp() || databaseFacade.IsNpgsql())
                        {
                            str.Append($" and \"ContentId\" not in (");
                        }
                        else
                        {
                            str.Append($" and ContentId not in (");
                        }
                        str.Append(string.Join(",", indexContentIds));
                        str.Append($");");
                    }
                    else
                    {
                        str.Append($";");
                    }
                    // Second statement, written only when items that are not publicly served
                    // exist: those items get the same route with .html removed after the id token.
                    if (indexContentIds.Any())
                    {
                        var suffix_1 = suffix.Replace($"{{{{id}}}}.html", "{{id}}");

                        str.Append($"Update ");
                        str.Append(tableName);

                        if (databaseFacade.IsOracle() || databaseFacade.IsKdbndp() || databaseFacade.IsNpgsql())
                        {
                            str.Append($" set \"ContentRouteUrl\" = ");
                        }
                        else
                        {
                            str.Append($" set ContentRouteUrl = ");
                        }
                        str.Append($" REPLACE('");
                        str.Append(suffix_1);
                        if (databaseFacade.IsOracle() || databaseFacade.IsKdbndp())
                        {
                            str.Append("','{{id}}', \"ContentId\")");
                            str.Append($" where \"NodeId\" = ");
                        }
                        else if (databaseFacade.IsNpgsql())
                        {
                            str.Append("','{{id}}', cast(\"ContentId\" as VARCHAR))");
                            str.Append($" where \"NodeId\" = ");
                        }
                        else
                        {
                            str.Append("','{{id}}', ContentId)");
                            str.Append($" where NodeId = ");
                        }
                        str.Append(nodeId);
                        if (databaseFacade.IsOracle() || databaseFacade.IsKdbndp() || databaseFacade.IsNpgsql())
                        {
                            str.Append($" and \"ContentId\" in (");
                        }
                        else
                        {
                            str.Append($" and ContentId in (");
                        }
                        str.Append(string.Join(",", indexContentIds));
                        str.Append($");");
                    }
                }
                else
                {
                    // Without static HTML generation, one statement per node rewrites every item
                    // in that node with the route, with no exclusions.
                    str.Append($"Update ");
                    str.Append(tableName);
                    if (databaseFacade.IsOracle() || databaseFacade.IsKdbndp() || databaseFacade.IsNpgsql())
                    {
                        str.Append($" set \"ContentRouteUrl\" = ");
                    }
                    else
                    {
                        str.Append($" set ContentRouteUrl = ");
                    }
                    str.Append($" REPLACE('");
                    str.Append(suffix);
                    if (databaseFacade.IsOracle() || databaseFacade.IsKdbndp())
                    {
                        str.Append("','{{id}}', \"ContentId\")");
                        str.Append($" where \"NodeId\" = ");
                    }
                    else if (databaseFacade.IsNpgsql())
                    {
                        str.Append("','{{id}}', cast(\"ContentId\" as VARCHAR))");
                        str.Append($" where \"NodeId\" = ");
                    }
                    else
                    {
                        str.Append("','{{id}}', ContentId)");
                        str.Append($" where NodeId = ");
                    }
                    str.Append(updateNodeList[i].NodeId);
                    str.Append($";");
                }

                // A batch is flushed after every 500 nodes and after the last node. For example,
                // with 1200 nodes the flushes happen at i = 499, 999 and 1199, holding 500, 500
                // and 200 nodes.
                if (((i + 1) % 500 == 0) || (i == count))
                {
                    // A buffer holding nothing but the Oracle begin keyword is not executed.
                    if (str.Length > 0 && str.ToString().Trim() != "begin")
                    {
                        if (databaseFacade.IsOracle())
                        {
                            str.Append($" end;");
                        }
                        // Each batch runs in its own transaction on the connection of the logic
                        // that matches the model type; the Article case uses the facade taken from
                        // articleLogic above.
                        switch (mold.MoldType)
                        {
                            case MoldType.Article:
                                using (var basicTransaction = databaseFacade.BeginTransaction())
                                {
                                    try
                                    {
                                        databaseFacade.ExecuteSqlRaw(str.ToString());
                                        basicTransaction.Commit();
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failed batch is rolled back and logged, and the loop
                                        // continues with the next batch. Batches committed earlier
                                        // stay in place, and the exception does not reach the
                                        // caller.
                                        basicTransaction.Rollback();

                                        logger.AddFileLogByAsync(ex, $"更新内容路由失败！异常信息：{ex.Message}");
                                    }
                                }
                                    break;

                            case MoldType.Photo:
                                using (var basicTransaction = photoLogic.Repository.DbContext.Database.BeginTransaction())
                                {
                                    try
                                    {
                                        photoLogic.Repository.DbContext.Database.ExecuteSqlRaw(str.ToString());
                                        basicTransaction.Commit();
                                    }
                                    catch (Exception ex)
                                    {
                                        basicTransaction.Rollback();

                                        logger.AddFileLogByAsync(ex, $"更新内容路由失败！异常信息：{ex.Message}");
                                    }
                                }
                                break;

                            case MoldType.Video:
                                using (var basicTransaction = videoLogic.Repository.DbContext.Database.BeginTransaction())
                                {
                                    try
                                    {
                                        videoLogic.Repository.DbContext.Database.ExecuteSqlRaw(str.ToString());
                                        basicTransaction.Commit();
                                    }
                                    catch (Exception ex)
                                    {
                                        basicTransaction.Rollback();

                                        logger.AddFileLogByAsync(ex, $"更新内容路由失败！异常信息：{ex.Message}");
                                    }
                                }
                                break;

                            case MoldType.Content:
                                using (var basicTransaction = contentLogic.Repository.DbContext.Database.BeginTransaction())
                                {
                                    try
                                    {
                                        contentLogic.Repository.DbContext.Database.ExecuteSqlRaw(str.ToString());
                                        basicTransaction.Commit();
                                    }
                                    catch (Exception ex)
                                    {
                                        basicTransaction.Rollback();

                                        logger.AddFileLogByAsync(ex, $"更新内容路由失败！异常信息：{ex.Message}");
                                    }
                                }
                                break;

                            case MoldType.PublicInformation:
                                using (var basicTransaction = publicInformationLogic.Repository.DbContext.Database.BeginTransaction())
                                {
                                    try
                                    {
                                        publicInformationLogic.Repository.DbContext.Database.ExecuteSqlRaw(str.ToString());
                                        basicTransaction.Commit();
                                    }
                                    catch (Exception ex)
                                    {
                                        basicTransaction.Rollback();

                                        logger.AddFileLogByAsync(ex, $"更新内容路由失败！异常信息：{ex.Message}");
                                    }
                                }
                                break;

                            case MoldType.Archive:
                                using (var basicTransaction = archiveLogic.Repository.DbContext.Database.BeginTransaction())
                                {
                                    try
                                    {
                                        archiveLogic.Repository.DbContext.Database.ExecuteSqlRaw(str.ToString());
                                        basicTransaction.Commit();
                                    }
                                    catch (Exception ex)
                                    {
                                        basicTransaction.Rollback();

                                        logger.AddFileLogByAsync(ex, $"更新内容路由失败！异常信息：{ex.Message}");
                                    }
                                }
                                break;
                        }
                        // The buffer is emptied only after a flush, so the next batch starts fresh
                        // and, on Oracle, opens a new begin block.
                        str.Clear();
                    }
                }
            }
        }
    }
}
