/*
 * Turns the site-targeting rules of a page search into a LINQ predicate, parks a batch of selected
 * ids in session for a big-data push, and returns content counts for each push status.
 * FormatsearchParameters reads the SiteInterfaceTargetSiteId rules and removes their groups from
 * the passed searchParameters, so anything that uses that object afterwards no longer sees those
 * groups. The other two actions do not depend on it or on each other. They share only the
 * controller's Logic and the session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using System.Linq.Expressions;
namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel> where TModel : class, IContent, new() where TLogic : BaseContentPushLogic<TModel> where TBaseContentLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        ///     格式化 自定义 采集站点 过滤条件的查询参数
        /// </summary>
        [HttpGet]
        public Expression<Func<TModel, bool>> FormatsearchParameters(PageSearchParameters searchParameters, Expression<Func<TModel, bool>> rules)
        {
            // Seed of the OR chain. Each accepted rule is ORed onto it, and a seed left untouched
            // means no site rule produced a condition.
            Expression<Func<TModel, bool>> numRules = c => false;
            if (searchParameters.Where != null && searchParameters.Where.Groups.Any())
            {
                // Iterates over a copy because each matching group is removed from Where.Groups at
                // the end of its pass.
                foreach (SearchConstraint constraint in searchParameters.Where.Groups.ToArray())
                {
                    // The field name is matched ignoring case under the current culture. Groups
                    // without such a rule are left in place.
                    List<ConstraintRule> soureSiteRules = constraint.Rules.FindAll(c => c.Field.Equals("SiteInterfaceTargetSiteId", StringComparison.CurrentCultureIgnoreCase));
                    if (!soureSiteRules.Any())
                    {
                        continue;
                    }
                    // These flags look across every rule of the group, so the most specific level
                    // present wins: a |1 rule suppresses |0 rules, a |3 rule suppresses |2 rules,
                    // and a |4 rule suppresses |2 and |3 rules.
                    var localS = soureSiteRules.Exists(e => e.Data.Contains("|" + 1));
                    var siteInterfaceS = soureSiteRules.Exists(e => e.Data.Contains("|" + 4));
                    var siteS = soureSiteRules.Exists(e => e.Data.Contains("|" + 3));
                    foreach (ConstraintRule item in soureSiteRules.ToArray())
                    {
                        // Data without a pipe carries no level marker and adds nothing, though its
                        // group is still removed below.
                        if (!item.Data.Contains("|"))
                        {
                            continue;
                        }
                        // The first segment is the id of the selected level. Higher levels, where
                        // a branch needs them, come as prefixed segments, 2_ for the interface and
                        // 3_ for the target site.
                        string[] strArray = item.Data.Split('|');
                        var guids = strArray?.ToList();
                        if (item.Data.Contains("|" + 1))
                        {
                            //本站查询
                            var nodeIdStr = item.Data.Replace("|" + 1, string.Empty);
                            // For example, Data 5|1 leaves nodeIdStr 5 and adds NodeId == 5.
                            // Non-numeric text makes Convert.ToInt32 throw a FormatException, and
                            // zero or negative ids are skipped.
                            if (!string.IsNullOrEmpty(nodeIdStr))
                            {
                                int nodeId = Convert.ToInt32(nodeIdStr);
                                if (nodeId > 0)
                                {
                                    numRules = numRules.Or(x => x.NodeId == nodeId);
                                }
                            }
                        }
                        else if (item.Data.Contains("|" + 0) && !localS)
                        {
                            // Site level. For 8|0 the first segment 8 is matched against
                            // BelongSiteId.
                            var siteIdStr = guids.FirstOrDefault();
                            if (!string.IsNullOrEmpty(siteIdStr))
                            {
                                int siteId = Convert.ToInt32(siteIdStr);
                                if (siteId > 0)
                                {
                                    numRules = numRules.Or(x => x.BelongSiteId == siteId);
                                }
                            }
                        }
                        else if (item.Data.Contains("|" + 2) && !siteS && !siteInterfaceS)
                        {
                            // Interface level, taken only when the group has no target-site or
                            // target-node rule. 7|2 gives SiteInterfaceId == 7.
                            var siteInterfaceIdStr = guids.FirstOrDefault();
                            if (!string.IsNullOrEmpty(siteInterfaceIdStr))
                            {
                                int siteInterfaceId = Convert.ToInt32(siteInterfaceIdStr);
                                if (siteInterfaceId > 0)
                                {
                                    numRules = numRules.Or(x => x.SiteInterfaceId == siteInterfaceId);
                                }
                            }
                        }
                        else if (item.Data.Contains("|" + 3) & siteS && !siteInterfaceS)
                        {
                            // Target-site level. For 12|2_7|3, the 2_ segment yields interface 7
                            // and the first segment yields target site 12. This Data also contains
                            // |2, which is why the |2 branch requires !siteS.
                            var siteInterfaceIdStr = guids?.Where(x => x.StartsWith(2 + "_"))?.FirstOrDefault()?.Replace(2 + "_", string.Empty);
                            var siteIdStr = guids.FirstOrDefault();
                            if (!string.IsNullOrEmpty(siteInterfaceIdStr) && !string.IsNullOrEmpty(siteIdStr))
                            {
                                int siteInterfaceId = Convert.ToInt32(siteInterfaceIdStr);
                                int targetSiteIdId = Convert.ToInt32(siteIdStr);
                                if (siteInterfaceId > 0 && targetSiteIdId > 0)
                                {
                                    numRules = numRules.Or(x => x.SiteInterfaceId == siteInterfaceId && x.SiteInterfaceTargetSiteId == targetSiteIdId);
                                }
                            }
                        }
                        else if (item.Data.Contains("|" + 4) & siteInterfaceS)
                        {
                            // Target-node level. For 9|2_7|3_12|4 the condition is interface 7,
                            // target site 12 and target node 9, and all three must be positive.
                            var siteInterfaceIdStr = guids?.Where(x => x.StartsWith(2 + "_"))?.FirstOrDefault()?.Replace(2 + "_", string.Empty);
                            var siteIdStr = guids?.Where(x => x.StartsWith(3 + "_"))?.FirstOrDefault()?.Replace(3 + "_", string.Empty);
                            var siteInterfaceTargetNodeIdStr = guids.FirstOrDefault();
                            if (!string.IsNullOrEmpty(siteInterfaceIdStr) && !string.IsNullOrEmpty(siteIdStr) && !string.IsNullOrEmpty(siteInterfaceTargetNodeIdStr))
                            {
                                int siteInterfaceId = Convert.ToInt32(siteInterfaceIdStr);
                                int targetSiteIdId = Convert.ToInt32(siteIdStr);
                                int siteInterfaceTargetNodeId = Convert.ToInt32(siteInterfaceTargetNodeIdStr);
                                if (siteInterfaceId > 0 && targetSiteIdId > 0 && siteInterfaceTargetNodeId > 0)
                                {
                                    numRules = numRules.Or(x => x.SiteInterfaceId == siteInterfaceId && x.SiteInterfaceTargetSiteId == targetSiteIdId && x.SiteInterfaceTargetNodeId == siteInterfaceTargetNodeId);
                                }
                            }
                        }
                    }
                    // The whole group is dropped, including any other rules it held, so its site
                    // rules now live only in the predicate built here.
                    searchParameters.Where.Groups.Remove(constraint);
                }
                Expression<Func<TModel, bool>> defalutNumRules = c => false;
                // Comparing expression text detects whether anything was ORed onto the seed. If
                // nothing was, rules is returned unchanged rather than ANDed with false, which
                // would match nothing.
                if (numRules.ToString() != defalutNumRules.ToString())
                {
                    //拼上站点编号条件
                    rules = rules.And(numRules);
                }
            }
            // With no Where, or no groups, rules comes back untouched.
            return rules;
        }

        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        [HttpPost]
        [ExcludeActionLog]
        public ActionResult BatchPushBigData(List<int> ids, string targetUrl)
        {
            // The key combines the model's type name, its type GUID and the current time in
            // DateTime's default format, so pushes of different content types get different keys.
            string cacheKey = string.Format("Power::{0}::{1}::BatchPushBigData::{2}", typeof(TModel).Name, typeof(TModel).GUID, DateTime.Now);
            // Appends cacheKey with & when targetUrl already has a query string and with ?
            // otherwise. The key is inserted as is.
            string goUrl = $"{targetUrl}{(targetUrl.IndexOf('?') > -1 ? '&' : '?')}cacheKey={cacheKey}";
            // The ids go to session as a JSON array such as [3,5,9], which keeps a long selection
            // out of the URL.
            HttpContext.Session.SetString(cacheKey, JsonConvert.SerializeObject(ids));
            return SuccessMessage(string.Empty, goUrl, false);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public virtual ActionResult AjaxGetStatusList(string moldType)
        {
            // Enum.Parse is case-sensitive and throws for a moldType that is neither a MoldType
            // name nor a number.
            List<ContentCountViewModel> dataList = Logic.GetContentCountGroupList((MoldType)Enum.Parse(typeof(MoldType), moldType));

            var returnData = new List<(PushStatus pushStatus, string cText, string text, int pushNumber, string colorClass)>();
            int allContentCountNumber = 0;
            int pendingAdoptContentCountNumber = 0;
            int auditedContentCountNumber = 0;
            int draftContentCountNumber = 0;
            int backspacingNumber = 0;
            // Totals each count over all groups returned by the logic, skipping zero or negative
            // values.
            foreach (var item in dataList)
            {
                if (item.AllContentCount > 0)
                {
                    allContentCountNumber += item.AllContentCount;
                }
                if (item.PendingAdoptContentCount > 0)
                {
                    pendingAdoptContentCountNumber += item.PendingAdoptContentCount;
                }
                if (item.AuditedContentCount > 0)
                {
                    auditedContentCountNumber += item.AuditedContentCount;
                }
                if (item.DraftContentCount > 0)
                {
                    draftContentCountNumber += item.DraftContentCount;
                }
                if (item.BackspacingCount > 0)
                {
                    backspacingNumber += item.BackspacingCount;
                }
            }

            // Fixed order of the five status tabs. cText shows the label with its total, such as
            // 全部(12), while text is the bare label. BackspacingCount feeds NotApprove and
            // DraftContentCount feeds Draft.
            returnData.Add((PushStatus.All, string.Format("全部({0})", allContentCountNumber), "全部", allContentCountNumber, "badge-lightgray"));
            returnData.Add((PushStatus.PendingAudit, string.Format("待采用({0})", pendingAdoptContentCountNumber), "待采用", pendingAdoptContentCountNumber, "badge-show"));
            returnData.Add((PushStatus.NotApprove, string.Format("被退回({0})", backspacingNumber), "被退回", backspacingNumber, "badge-red"));
            returnData.Add((PushStatus.Draft, string.Format("被撤回({0})", draftContentCountNumber), "被撤回", draftContentCountNumber, "badge-lightgray"));
            returnData.Add((PushStatus.Approve, string.Format("已采用({0})", auditedContentCountNumber), "已采用", auditedContentCountNumber, "badge-green"));

            // Tuples are projected to anonymous objects so the JSON gets named properties value,
            // cText, text, pushNumber and colorClass.
            return JsonNet(returnData.Select(x => new { value = x.pushStatus, cText = x.cText, text = x.text, pushNumber = x.pushNumber, colorClass = x.colorClass }));
        }
    }
}
