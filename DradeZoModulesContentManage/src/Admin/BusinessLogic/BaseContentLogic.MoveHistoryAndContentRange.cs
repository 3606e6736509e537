/*
 * Builds move-history records for content, asks a paired remote site to clear linked content,
 * turns a text block into dropdown options, builds query filters from node content-range
 * permissions, and checks site placeholders in link URLs. The two Clean methods share the same
 * steps. They work out the mold type from the stored entity, get an API token for the
 * data-exchange interface, post a relative path, and on a non-OK reply drop the cached token entry
 * and try once more. The ContentRangeExpression overloads return composable LINQ expressions that
 * callers apply to their own queries.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Web;
using AutoMapper;
using Microsoft.AspNetCore.Mvc.Rendering;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Foundation;
using System.Net.Http;
using DradeZo.Foundation.Power;
using DradeZo.Modules.Common.Services;
using DradeZo.Foundation.Compatible;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        #region 历史参数

        /// <summary>
        /// 获取批量移动栏目的历史参数
        /// </summary>
        /// <typeparam name="THistory"></typeparam>
        /// <param name="ids"></param>
        /// <param name="oldSiteId"></param>
        /// <param name="newSiteId"></param>
        /// <returns></returns>
        public IList<THistory> GetBatchMoveNodeHistory<THistory>(IEnumerable<int> ids, int oldSiteId, int newSiteId)
            where THistory : BaseHistory, new()
        {
            // Both site names are looked up once, before the loop, so every record in the batch
            // carries the same old and new names. An empty id sequence yields an empty list.
            var batchMoveNodeHistories = new List<THistory>();
            var oldSiteName = siteService.GetEntity(oldSiteId).SiteName;
            var newSiteName = siteService.GetEntity(newSiteId).SiteName;
            foreach (var id in ids)
            {
                // Details holds a small JSON object pairing NewData and OldData by BelongSiteName,
                // built by string concatenation. IpAddress falls back to the loopback address when
                // there is no current HTTP context.
                var batchMoveNodeHistory = new THistory
                {
                    SourceId = id,
                    Details = "{\"NewData\":{\"BelongSiteName\":\"" + newSiteName + "\"},\"OldData\":{\"BelongSiteName\":\"" + oldSiteName + "\"}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = HttpContextTemp.Current == null ? "127.0.0.1" : IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                batchMoveNodeHistories.Add(batchMoveNodeHistory);
            }
            return batchMoveNodeHistories;
        }

        /// <summary>
        /// 清空关联内容源站
        /// </summary>
        /// <param name="dataExchangeInterfaceId"></param>
        /// <param name="contentId"></param>
        /// <returns></returns>
        public async Task CleanTargetContent(int dataExchangeInterfaceId, int contentId)
        {
            var model = GetEntity(contentId);
            // The target mold type stored on the content is used first. Only when it is null is
            // the type worked out again from the entity.
            var moldType = model.TargetMoldType;
            if (moldType == null)
            {
                var moldTypeStr = GetMoldTypeByContentId(GetEntity(contentId));
                // An empty result falls back to the name of T. Enum.Parse throws ArgumentException
                // if that name is not a MoldType member.
                moldType = string.IsNullOrEmpty(moldTypeStr) ? Enum.Parse<MoldType>(typeof(T).Name) : Enum.Parse<MoldType>(moldTypeStr);
            }

            var dataExchangeInterface = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == dataExchangeInterfaceId);
            // The domain plus "/api" must form an absolute URI, or the Uri constructor throws.
            // AbsoluteUri gives the normalized form used both for the token endpoint and as the
            // base for the post.
            var url = new Uri(dataExchangeInterface.TargetInterfaceDomain + "/api").AbsoluteUri;
            // The client id is the remote side's interface id, not the local one, paired with this
            // interface's secret.
            var clientId = dataExchangeInterface.TargetDataExchangeInterfaceId.ToString();
            var clientsecret = dataExchangeInterface.SecretKey;
            var token = await webApiHelper.GetApiToken(clientId, clientsecret, url + "/token/");
            // The mold type's enum name picks the remote controller, for example a MoldType member
            // named Article gives "/ContentManage/Article/CleanTargetContent?...".
            var pushUrl = $"/ContentManage/{moldType}/CleanTargetContent?siteInterfaceId={dataExchangeInterface.TargetDataExchangeInterfaceId}&contentId={contentId}";
            var data = await webApiHelper.PostRequest(token, url ?? "", pushUrl);
            // A non-OK reply clears the cache entry keyed by client id, secret and "_AccessToken",
            // then fetches a token and posts again. Only one retry happens.
            if (data.StatusCode != System.Net.HttpStatusCode.OK)
            {
                this.powerCache.Remove(clientId + "_" + clientsecret + "_AccessToken");
                token = await webApiHelper.GetApiToken(clientId, clientsecret, url + "/token/");
                data = await webApiHelper.PostRequest(token, url ?? "", pushUrl);
            }

        }
        /// <summary>
        /// 清空关联内容来源站
        /// </summary>
        /// <param name="dataExchangeInterfaceId"></param>
        /// <param name="contentId"></param>
        /// <returns></returns>
        public async Task CleanSourceContent(int dataExchangeInterfaceId, int contentId)
        {
            var model = GetEntity(contentId);
            // Same steps as CleanTargetContent, but it starts from SourceMoldType and the query
            // passes the interface id as externalSiteId.
            var moldType = model.SourceMoldType;
            if (moldType == null)
            {
                var moldTypeStr = GetMoldTypeByContentId(GetEntity(contentId));
                moldType = string.IsNullOrEmpty(moldTypeStr) ? Enum.Parse<MoldType>(typeof(T).Name) : Enum.Parse<MoldType>(moldTypeStr);
            }

            var dataExchangeInterface = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == dataExchangeInterfaceId);
            var url = new Uri(dataExchangeInterface.TargetInterfaceDomain + "/api").AbsoluteUri;
            var clientId = dataExchangeInterface.TargetDataExchangeInterfaceId.ToString();
            var clientsecret = dataExchangeInterface.SecretKey;
            var token = await webApiHelper.GetApiToken(clientId, clientsecret, url + "/token/");
            var pushUrl = $"/ContentManage/{moldType}/CleanSourceContent?externalSiteId={dataExchangeInterface.TargetDataExchangeInterfaceId}&contentId={contentId}";
            var data = await webApiHelper.PostRequest(token, url ?? "", pushUrl);
            if (data.StatusCode != System.Net.HttpStatusCode.OK)
            {
                this.powerCache.Remove(clientId + "_" + clientsecret + "_AccessToken");
                token = await webApiHelper.GetApiToken(clientId, clientsecret, url + "/token/");
                data = await webApiHelper.PostRequest(token, url ?? "", pushUrl);
            }
        }
        #endregion

        /// <summary>
        /// 获取下拉框List
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public List<SelectListItem> GetSelectListItemByDataSource(string? dataSource, string? value)
        {
            var list = new List<SelectListItem>();
            // A null source gives an empty list.
            if (dataSource != null)
            {
                // Only "\r\n" splits entries, so text separated by bare "\n" stays one option.
                var lines = dataSource.Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList();
                foreach (var line in lines)
                {
                    // Blank or whitespace-only lines are skipped, but kept lines are not trimmed,
                    // so Text and Value keep any surrounding spaces.
                    if (line.Trim() == "")
                    {
                        continue;
                    }
                    var item = new SelectListItem
                    {
                        Text = line,
                        Value = line
                    };
                    // Selection needs an exact, case-sensitive match. For example "A\r\n\r\nB"
                    // with value "B" gives two items with B selected.
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (value == line)
                        {
                            item.Selected = true;
                        }
                    }
                    list.Add(item);
                }
            }
            return list;
        }

        public Expression<Func<T, bool>> ContentRangeExpression(int nodeId)
        {
            // Starts as match-all, so a nodeId of zero or less, or any range other than the two
            // below, adds no restriction.
            Expression<Func<T, bool>> expression = n => true;
            if (nodeId > 0)
            {
                var contentRange = nodePermissionSetLogic.GetNodeContentRange(nodeId);
                if (contentRange == ContentRange.OwnInformation)
                {
                    expression = expression.And(n => n.Inputter == SiteContext.Current.Admin.AdministratorName);
                }
                if (contentRange == ContentRange.DepartmentInfo)
                {
                    var departmentIds = dispatchDepartmentLogic.GetCurrentDepartments().Select(d => d.DepartmentId).ToList();
                    // && binds tighter than ||, so this reads as (department set and in the
                    // admin's departments) or entered by the current admin.
                    expression = expression.And(n => n.DepartmentId.HasValue && departmentIds.Contains(n.DepartmentId.Value) ||
                    n.Inputter == SiteContext.Current.Admin.AdministratorName);
                }
            }
            return expression;
        }

        public Expression<Func<T, bool>> ContentRangeExpression(int[] nodeIds)
        {
            var departmentRangeNodeIds = new List<int>();
            var ownRangeNodeIds = new List<int>();
            var allRangeNodeIds = new List<int>();
            // The node ids are split by their configured range into all-content, department and
            // own-content lists.
            nodePermissionSetLogic.GetNodesContentRange(nodeIds, out allRangeNodeIds, out departmentRangeNodeIds,
                out ownRangeNodeIds);
            // When every requested node allows all content, a match-all filter is returned at
            // once.
            if (allRangeNodeIds.Count == nodeIds.Length)
            {
                return n => true;
            }
            // Starts as match-none, and each range group ORs in its own clause. For example, with
            // node 1 all, node 2 department and node 3 own, rows in node 1 always match. Rows in
            // node 2 match by department or inputter. Rows in node 3 match only on inputter.
            Expression<Func<T, bool>> expression = n => false;
            if (allRangeNodeIds.Any())
            {
                expression = expression.Or(n => allRangeNodeIds.Contains(n.NodeId.Value));
            }
            if (departmentRangeNodeIds.Any())
            {
                var departmentIds = dispatchDepartmentLogic.GetCurrentDepartments().Select(d => d.DepartmentId).ToList();
                // With no current departments, department-range nodes narrow to content entered by
                // the current admin.
                if (departmentIds.Any())
                {
                    expression = expression.Or(n => departmentRangeNodeIds.Contains(n.NodeId.Value)
                    && (departmentIds.Contains(n.DepartmentId.Value) || n.Inputter == SiteContext.Current.Admin.AdministratorName));
                }
                else
                {
                    expression = expression.Or(n => departmentRangeNodeIds.Contains(n.NodeId.Value)
                    && n.Inputter == SiteContext.Current.Admin.AdministratorName);
                }
            }
            if (ownRangeNodeIds.Any())
            {
                expression = expression.Or(n => ownRangeNodeIds.Contains(n.NodeId.Value) &&
                n.Inputter == SiteContext.Current.Admin.AdministratorName);
            }
            return expression;
        }

        /// <summary>
        /// 更新链接文档状态为待审核
        /// </summary>
        /// <param name="model"></param>
        public void UpdateLinkContentPendingAudit(T model)
        {
            // Only approved content with a route URL passes its URL on. Other statuses and empty
            // URLs are ignored.
            if (model.Status == Status.Approve && !string.IsNullOrEmpty(model.ContentRouteUrl))
            {
                UpdateLinkContentToPendingAudit(model.ContentRouteUrl);
            }
        }

        /// <summary>
        /// 更新链接文档状态为待审核
        /// </summary>
        /// <param name="modelList"></param>
        public void UpdateLinkContentPendingAudit(List<T> modelList)
        {
            // Each item is checked the same way as the single-model overload. An empty list does
            // nothing.
            foreach (var item in modelList)
            {
                if (item.Status == Status.Approve && !string.IsNullOrEmpty(item.ContentRouteUrl))
                {
                    UpdateLinkContentToPendingAudit(item.ContentRouteUrl);
                }
            }
        }

        public void UpdateLinkContentPendingAuditByPublicInformation(string publicInformationRouteUrl)
        {
            // Unlike the overloads above, there is no status check here. The URL is passed
            // straight through.
            UpdateLinkContentToPendingAudit(publicInformationRouteUrl);
        }

        public bool CheckSiteExist(IContent model)
        {
            string pattern = @"{SiteUrl:";
            string linkUrl = model.LinkUrl;
            // A null or placeholder-free LinkUrl returns true, and so does any URL whose
            // placeholder checks out. The pattern is matched ignoring case.
            if(linkUrl?.IndexOf(pattern, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // Only the first placeholder is checked. For example "{SiteUrl:main}/a.html"
                // yields the identifier "main".
                int identifierStart = linkUrl.IndexOf(pattern, StringComparison.OrdinalIgnoreCase) + pattern.Length;
                int identifierEnd = linkUrl.IndexOf("}", identifierStart, StringComparison.OrdinalIgnoreCase);
                // A placeholder with no closing brace counts as a missing site.
                if (identifierEnd < 0)
                {
                    return false;
                }
                var identifier = linkUrl.Substring(identifierStart, identifierEnd - identifierStart);
                // The site must exist with an Identifier equal to the extracted text.
                if (siteLogic.GetEntity(c => c.Identifier == identifier) == null)
                {
                    return false;
                }
            }
            return true;
        }

    }
}
