/*
 * Builds the content queries and outbound calls used by the admin content screens: a hit-count
 * ranking, a trimmed paged field list, search-rule translators, identifier assignment and pushes
 * to an external site API. GetTopList filters contents by site and node subtree, takes a page
 * sorted by Hits, then looks up each row's node and site to build a ranked title. SetInputterRule
 * and SetStatusBarTypeRule each pull one named rule out of the page search parameters and return
 * an expression for it, or null when it does not apply. The send methods call the external API
 * over HTTPS with a 15-second timeout and write any failure to the file log instead of throwing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Html;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using Node = DradeZo.Modules.ContentManage.Models.Node;
using Administrator = DradeZo.Modules.Common.Models.Administrator;
using DradeZo.Foundation.Logging;
using Newtonsoft.Json;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    ///     基础内容辑
    /// </summary>
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic
        where T : class, IContent, new()
    {
        /// <summary>
        /// Id 以逗号连接（查询字符串用）
        /// </summary>
        private static string IntArrayToString(int[] ids)
        {
            // Produces the comma-separated id list for the query string; for example [3, 7] gives
            // "3,7", and an empty array gives an empty string.
            return string.Join(",", ids);
        }

        /// <summary>
        ///     获得访问量前n的内容
        /// </summary>
        /// <param name="nodeId">内容节点Id</param>
        /// <param name="count">查询数目</param>
        /// <param name="allSite">是否查询其它站点(默认false)</param>
        public List<NodeInfoTrafficViewModel> GetTopList(int nodeId, int count = 30, bool allSite = false)
        {
            // The base predicate drops contents with no owning site, so the site lookup in the
            // loop below always has a site id to use.
            Expression<Func<T, bool>> predicate = n => n.BelongSiteId != null;

            if (!allSite)
            {
                // Unless allSite is set, results are limited to the site of the current request.
                predicate = predicate.And(n => n.BelongSiteId == SiteContext.Current.SiteId);
            }

            if (nodeId > 0)
            {
                // The child node ids are loaded once and captured by the lambda below, so the
                // query checks membership in this fixed set for the node and its whole subtree.
                int[] childNodeIds =
                    contentNodeLogic.GetChildNodeList(nodeId).Select(n => n.NodeId).ToArray();


                // A nodeId of zero or less skips this filter and ranks contents from every node
                // allowed by the site filter.
                predicate = predicate.And(n => n.NodeId == nodeId || childNodeIds.Contains(n.NodeId.Value));
            }


            // The first page of size count, sorted by Hits descending, is the top-count list; with
            // the default 30, at most 30 rows come back.
            var pageInfo = new PageSearchParameters
                {
                    PageSize = count,
                    PageIndex = 1,
                    SortColumn = "Hits",
                    SortOrder = "Desc"
                };

            // Order is the 1-based rank, so it follows the Hits-descending order of the page.
            var order = 1;

            var data = GetPagedList(pageInfo, predicate);
            var list = new List<NodeInfoTrafficViewModel>();

            foreach (var content in data)
            {
                // Each row needs two extra lookups, one for its node and one for that node's site.
                var node = contentNodeLogic.GetEntity(content.NodeId.Value);
                var site = siteLogic.GetEntity(node.SiteId);
                // For a site named "A", a node "News" and a content "X", the title reads
                // 【A】News>>X.
                var title = $"【{site.SiteName}】{node.NodeName}>>{content.Title}";
                list.Add(new NodeInfoTrafficViewModel { ContentId = content.ContentId, Hits = content.Hits, Title = title, Order = order });
                order++;
            }
            return list;
        }


        /// <summary>
        /// 分页内容字段列表
        /// </summary>
        /// <param name="where"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual List<T> GetContentFieldsPageList(Expression<Func<T, bool>> where, int pageIndex, int pageSize)
        {
            // Sorting is by Priority, then by newest PublishTime, and paging happens before
            // ToList, so only one page is read.
            return Repository.GetMany(where)
                .OrderByDescending(a => a.Priority)
                .ThenByDescending(a => a.PublishTime)
                .Select(x => new
                {
                    x.ContentId,
                    x.Title,
                    x.LinkUrl,
                    x.ContentRouteUrl,
                    x.DepartmentId,
                    x.NodeId
                })
                .ToPagedList(pageIndex, pageSize)
                .ToList()
                .Select(x => new T
                {
                    ContentId = x.ContentId,
                    Title = x.Title,
                    LinkUrl = x.LinkUrl,
                    ContentRouteUrl = x.ContentRouteUrl,
                    DepartmentId = x.DepartmentId,
                    NodeId = x.NodeId
                }).ToList();
        }



        /// <summary>
        /// 更新虚拟模型
        /// </summary>
        /// <param name="virtualModel"></param>
        /// <param name="model">继承的表的实体</param>
        public virtual T UpdateViturlModel(T virtualModel, T model)
        {
            // The base version ignores model and returns virtualModel unchanged; it is virtual, so
            // a subclass can override it to merge fields from the inherited-table entity.
            return virtualModel;
        }


        /// <summary>
        /// 设置内容识别码
        /// </summary>
        /// <param name="model">内容</param>
        /// <param name="node">节点</param>
        /// <param name="site">站点</param>
        public virtual void SetContentIdentifierLogic(T model, Node node, Site site)
        {
            //公共信息和档案一定自动生成识别码,并确保唯一性
            if (model is PublicInformation || model is Archive)
            {
                // For these two content types the method returns before the scoped helper is
                // created, so no identifier is set here.
                return;
            }
            // The helper is resolved from a new DI scope that is disposed once the identifier is
            // set.
            using (var scope = serviceScopeFactory.CreateScope())
            {
                var helper = scope.ServiceProvider.GetService<BaseContentLogicHelper>();
                helper.SetContentIdentifier(model, node, site);
            }

        }


        /// <summary>
        /// 设置信息公开识别码
        /// </summary>
        /// <param name="model"></param>
        /// <param name="node"></param>
        /// <param name="site"></param>
        public virtual void SetPublicInformationIdentifier(IContent model, Node node, Site site)
        {
            // Nothing happens unless an identifier rule is configured and the content asks for a
            // system-generated identifier.
            if (!string.IsNullOrEmpty(ContentManageConfig.Instance.PublicInformationIdentifierRule) && model.IdentifierType == IdentifierType.SystemGeneration)
            {
                // A missing DepartmentId is looked up as 0.
                var dispatchDepartment = dispatchDepartmentLogic.GetEntity(x => x.DepartmentId == model.DepartmentId.GetValueOrDefault(0));

                // The next serial number is read before anything is saved; it is stored only after
                // the identifier is built from it.
                string newSerialNumber = dispatchDepartmentLogic.GenerateNewMaxSerialNumber(model.DepartmentId.GetValueOrDefault(0));
                // If the department has no dispatch record or no serial number comes back, the
                // model's Identifier is left unchanged.
                if (!String.IsNullOrWhiteSpace(newSerialNumber) && dispatchDepartment != null)
                {
                    //生成识别码
                    model.Identifier = GeneratePublicInformationIdentifier(node, dispatchDepartment, newSerialNumber, site, model);
                    //记录日志，如果流水号超过最大值则记录到日志中
                    string[] serialNumberArray = newSerialNumber.Split('-');
                    // The serial number is expected in the form prefix-number; a value such as
                    // X-100000 passes the five-digit limit and is logged, but it is still used and
                    // saved.
                    if (Convert.ToInt32(serialNumberArray[1]) >= 100000)
                    {
                        Logger.AddFileLog($"部门Id为{model.DepartmentId}最大流水号已超过最大值【99999】");
                    }
                    //保存流水号
                    dispatchDepartmentLogic.UpdateDepartmentMaxSerialNumber(dispatchDepartment.DepartmentId, newSerialNumber);
                }
            }

        }
        /// <summary>
        /// 设置信息录用人
        /// </summary>
        /// <param name="searchParameters"></param>
        public Expression<Func<T, bool>> SetInputterRule(ref PageSearchParameters searchParameters)
        {
            // Null is returned when no inputter text is given, so the caller must check before
            // combining it with other predicates.
            Expression<Func<T, bool>> newExpression = null;
            var rule = searchParameters.ShiftWhereRule("Inputter");
            var inputterName = rule?.Data?.ToString();
            if (!string.IsNullOrEmpty(inputterName))
            {
                // The rule is removed from Where.Rules so that the generic rule handling does not
                // also apply it to the Inputter column.
                searchParameters.Where.Rules.Remove(rule);
                // Looks up administrators whose nickname contains the search text, so a nickname
                // search also matches content saved under their account names.
                List<string> inputterAdminNames = administratorLogic.GetMany(x => x.NickName.Contains(inputterName)).Select(x=>x.AdministratorName).ToList();
                if (inputterAdminNames != null&&inputterAdminNames.Any())
                {
                    // For the text "Li", this matches an Inputter containing "Li", or one equal to
                    // the account name of any administrator whose nickname contains "Li".
                    newExpression = x => x.Inputter.Contains(inputterName) || inputterAdminNames.Contains(x.Inputter);
                }
                else
                {
                    newExpression = x => x.Inputter.Contains(inputterName);
                }

            }
            return newExpression;
        }

        /// <summary>
        /// 设置状态栏检索
        /// </summary>
        /// <param name="searchParameters"></param>
        public Expression<Func<T, bool>> SetStatusBarTypeRule(PageSearchParameters searchParameters)
        {
            Expression<Func<T, bool>> newExpression = null;
            var rule = searchParameters.ShiftWhereRule("StatusBarType");
            if (rule != null)
            {

                // Text that does not parse as an int becomes -99, which takes the plain-status
                // branch below unless it equals All or TimedPublish.
                StatusBarType boxStatusBarType = int.TryParse(rule.Data, out var retStatus) ? (StatusBarType)retStatus : (StatusBarType)(-99);
                if (boxStatusBarType != StatusBarType.All)
                {
                    if (boxStatusBarType == StatusBarType.TimedPublish)
                    {
                        // Timed publish means a scheduled time is set and the status is not
                        // Approve (published). The integer comparison assumes both enums share
                        // that value.
                        newExpression = x => x.TimedPublishTime != null && (int)x.Status != (int)StatusBarType.Approve;
                    }
                    else
                    {
                        // Other bar types are cast to Status by their integer value and matched on
                        // the same integer.
                        var status = (Status)boxStatusBarType;
                        newExpression = x => (int)x.Status == (int)status;
                    }
                }
            }
            return newExpression;
        }

        /// <summary>
        /// 异步发送内容到第三方网站系
        /// </summary>
        /// <param name="models">内容列表</param>
        /// <returns></returns>
        public async Task SendToExternalSiteContentsByMoldType(List<T> models, MoldType moldType)
        {
            // A model is sent only if it has a target site (ExternalSiteId or SiteInterfaceId
            // above zero) and a target node; a null id counts as not above zero.
            var filterModels = models.Where(n => (n.ExternalSiteId > 0 || n.SiteInterfaceId > 0) && (n.ExternalSourceNodeId > 0 || n.SiteInterfaceTargetNodeId > 0)).ToList();
            if (filterModels.Any())
            {
                try
                {
                    var httpClient = new HttpClient
                    {
                        Timeout = TimeSpan.FromSeconds(15)
                    };

                    // Only the ids are sent; the external API gets the contents from these ids and
                    // the mold type.
                    var contentIds = IntArrayToString(filterModels.Select(n => n.ContentId).ToArray());
                    var destUrl = $"https://{SiteConfig.Instance.ExternalSiteApi}/EasyAdmin/API/SendMoldTypeContent?contentIds={contentIds}&moldType={(int)moldType}";
                    var response = await httpClient.GetAsync(destUrl);
                    using (var stream = await response.Content.ReadAsStreamAsync())
                    {
                        using (var reader = new System.IO.StreamReader(stream))
                        {
                            var result = reader.ReadToEnd();
                            // The response body is read as a JSON OperationResult, and only an
                            // unsuccessful result is logged.
                            var operResult = Newtonsoft.Json.JsonConvert.DeserializeObject<DradeZo.Foundation.OperationResult>(result);
                            if (!operResult.Succeeded)
                            {
                                Logger.AddFileLog(operResult.Message);
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Timeouts, HTTP errors and bad JSON all end here and are logged, so the
                    // caller's await finishes normally.
                    Logger.AddFileLog(ex.Message);
                }
            }
        }



        /// <summary>
        /// 异步发送到外部站点类型
        /// </summary>
        /// <param name="models"></param>
        /// <param name="moldType"></param>
        /// <returns></returns>
        public async Task SendToExternalSiteNodeDataByMoldType(List<T> models, MoldType moldType)
        {
            // The filtered list only decides whether to call the API; the request carries just the
            // mold type, not the content ids.
            var filterModels = models.Where(n => (n.ContentId != 0 && n.NodeId != 0)).ToList();
            //判断内容中是否有值
            if (filterModels.Any())
            {
                try
                {
                    var httpClient = new HttpClient
                    {
                        Timeout = TimeSpan.FromSeconds(15)
                    };
                    // Unlike the content send, this URL has no contentIds parameter.
                    var destUrl = $"https://{SiteConfig.Instance.ExternalSiteApi}/EasyAdmin/API/SendMoldTypeNodeData?moldType={(int)moldType}";
                    var response = await httpClient.GetAsync(destUrl);
                    using (var stream = await response.Content.ReadAsStreamAsync())
                    {
                        using (var reader = new System.IO.StreamReader(stream))
                        {
                            var result = reader.ReadToEnd();
                            var operResult = JsonConvert.DeserializeObject<DradeZo.Foundation.OperationResult>(result);
                            if (!operResult.Succeeded)
                            {
                                Logger.AddFileLog(operResult.Message);
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // As in the content send, exceptions are logged and not rethrown.
                    Logger.AddFileLog(ex.Message);
                }
            }
        }


        public string GetMoldTypeByContentId(T model)
        {
            // The passed model is changed in place: the SiteInterface fields are filled from the
            // External fields when null, so the lookup has a site and a target node.
            model.SiteInterfaceTargetNodeId = model.SiteInterfaceTargetNodeId ?? model.ExternalSourceNodeId;
            model.SiteInterfaceId = model.SiteInterfaceId ?? model.ExternalSiteId;
            var task = GetExternalSiteContentsMoldType(new List<T>() { model });
            // Waits synchronously for the async lookup, so this method blocks the calling thread
            // until the result arrives.
            task.Wait();
            var result = task.Result;
            if (!string.IsNullOrEmpty(result))
            {
                // The result is read as a JSON map from int keys to MoldType, for example {"5":
                // value}.
                var dic = JsonConvert.DeserializeObject<Dictionary<int, MoldType>>(result);
                if (dic != null && dic.Any())
                {
                    var firstEntry = dic.FirstOrDefault();
                    // Only the first entry is used, and its MoldType name is returned; an empty or
                    // missing result returns null.
                    return firstEntry.Value.ToString();
                }

            }
            return null;
        }
    }
}
