/*
 * Starts manual and repeat pushes of content to external sites as background work, and checks for
 * content still linked to a push target before that target is deleted. The push actions read the
 * administrator, site, URLs and the Ueditor_DownImage request value on the request thread. They
 * then pass these values and each model to AsynManualPush or AsynAgainPush inside
 * asyncHelper.RunAsync, so the HTTP response returns before any push finishes. The two delete
 * checks count matching rows across the article, content, photo, video, public information and
 * archive logic objects, and go on only when the total is zero. FormatsearchParameters rewrites
 * push-list sort and filter parameters in place, so that view field names and status codes match
 * the stored Status, CreateTime and StatusUpdateTime fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 基础内容推送管理控制器
    /// </summary>
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>,
        ICustomSiteConstraint<TModel>,
        ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {
        #region 手动报送
        /// <summary>
        /// 手动报送通用方法
        /// </summary>
        /// <param name="model"></param>
        /// <param name="pushViewModel"></param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult PushCommonMethod(TModel model, PushViewModel pushViewModel)
        {
            // All request-bound values from SiteContext, Url and HttpContext are read here, before
            // RunAsync. The background delegate only gets these copied values plus the provider
            // that RunAsync hands it.
            string adminName = SiteContext.Current.Admin.AdministratorName;
            int siteId = SiteContext.Current.SiteId;
            int administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            // The details link points at this model's ContentId in the current module area. It and
            // the navigation link reach AsynManualPush as finished strings.
            string contentDetailUrl = Url.AdminAction(nameof(Details), typeof(TModel).Name, new { id = model.ContentId, area = ModuleName });
            string dataMenuUrl = Url.AdminAction("navigation", "contenthome", "contentmanage");
            // The raw request value is passed on unchanged; AsynManualPush decides what it means.
            var enableImageDown = HttpContext.Request.Get("Ueditor_DownImage");
            // RunAsync is not awaited, so a failure inside AsynManualPush does not reach this
            // action's response.
            asyncHelper.RunAsync((provider) =>
            {
                AsynManualPush(model, pushViewModel, adminName,
                    contentDetailUrl, dataMenuUrl, siteId, administratorId, enableImageDown, provider);
            });

            // The success message is built right after the push is queued, so it reports that the
            // push was started, not that it succeeded.
            return CreateSuccessMessage(model);
        }
        /// <summary>
        /// 手动批量报送通用方法
        /// </summary>
        /// <param name="modelList"></param>
        /// <param name="pushViewModel"></param>
        /// <returns></returns>
        [HttpGet]
        public void AnsyBatchPushCommonMethod(List<TModel> modelList, PushViewModel pushViewModel)
        {
            string adminName = SiteContext.Current.Admin.AdministratorName;
            int siteId = SiteContext.Current.SiteId;
            int administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            // On an empty list, modelList[0] throws ArgumentOutOfRangeException here, before
            // anything is queued. Every model in the batch gets this same details link, built from
            // the first model's ContentId.
            string contentDetailUrl = Url.AdminAction(nameof(Details), typeof(TModel).Name, new { id = modelList[0].ContentId, area = ModuleName });
            string dataMenuUrl = Url.AdminAction("navigation", "contenthome", "contentmanage");
            var enableImageDown = HttpContext.Request.Get("Ueditor_DownImage");
            // A single background job pushes the models one after another in list order, and all
            // of them share the same provider.
            asyncHelper.RunAsync((provider) =>
            {
                foreach (TModel model in modelList)
                {
                    AsynManualPush(model, pushViewModel, adminName,
                        contentDetailUrl, dataMenuUrl, siteId, administratorId, enableImageDown, provider);
                }
            });
        }
        #endregion

        #region 重新报送

        /// <summary>
        /// 重新报送
        /// </summary>
        /// <param name="modelList"></param>
        /// <returns></returns>
        [HttpGet]
        public void AnsyAgainBatchPush(List<TModel> modelList)
        {
            string adminName = SiteContext.Current.Admin.AdministratorName;
            int siteId = SiteContext.Current.SiteId;
            int administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            // A repeat push captures only administrator and site data; it passes no URLs and no
            // image option.
            asyncHelper.RunAsync((provider) =>
            {
                foreach (TModel model in modelList)
                {
                    // CreateTime is reset to the moment of the repeat push before AsynAgainPush
                    // gets the model. FormatsearchParameters maps PushTime sorting and filtering
                    // to CreateTime, so a re-pushed item shows and sorts by its new push time.
                    model.CreateTime = DateTime.Now;
                    AsynAgainPush(model, adminName, siteId, administratorId, provider);
                }
            });
        }

        #endregion

        /// <summary>
        /// 报送列表是否能够删除，存在数据：删除提示；不存在：删除接口；
        /// </summary>
        /// <param name="id">数据源ID</param>
        /// <returns></returns>
        [DataChanged]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult CheckExistExternalSitePushList(int id)
        {
            // The as cast gives null when baseContentLogicTModel is not an ArticleLogic, so the
            // article count below needs this controller's content logic to be article logic.
            var articles = baseContentLogicTModel as ArticleLogic;
            var contents = contentLogic;
            var photos = photoLogic;
            var archives = archiveLogic;
            // Each of the six counts uses the same filter: rows that sit in a node and belong to a
            // site, are linked to external site id, have no interface link, have a nonzero
            // SourceId and have no SourceSiteId. These rows are treated as content pushed to that
            // external site.
            int article = articles.Count(x => x.NodeId != null && x.ExternalSiteId == id && x.SiteInterfaceId == null && x.SourceId != 0 && x.BelongSiteId != null && x.SourceSiteId == null);
            int content = contents.Count(x => x.NodeId != null && x.ExternalSiteId == id && x.SiteInterfaceId == null && x.SourceId != 0 && x.BelongSiteId != null && x.SourceSiteId == null);
            int photo = photos.Count(x => x.NodeId != null && x.ExternalSiteId == id && x.SiteInterfaceId == null && x.SourceId != 0 && x.BelongSiteId != null && x.SourceSiteId == null);
            int video = videoLogic.Count(x => x.NodeId != null && x.ExternalSiteId == id && x.SiteInterfaceId == null && x.SourceId != 0 && x.BelongSiteId != null && x.SourceSiteId == null);
            int publicInfo = publicInformationLogic.Count(x => x.NodeId != null && x.ExternalSiteId == id && x.SiteInterfaceId == null && x.SourceId != 0 && x.BelongSiteId != null && x.SourceSiteId == null);
            int archive = archives.Count(x => x.NodeId != null && x.ExternalSiteId == id && x.SiteInterfaceId == null && x.SourceId != 0 && x.BelongSiteId != null && x.SourceSiteId == null);
            // Example: 2 articles and 1 photo still linked give count 3, so the warning is
            // returned and the external site is kept.
            int count = article + content + photo + video + publicInfo + archive;
            if (count == 0)
            {
                // The external site record is deleted here, and only when no content type has a
                // matching row.
                externalSiteLogic.Delete(id);
                return DeleteSuccessMessage(GetModelDisplayName(typeof(ExternalSite)));
            }
            return WarningMessage("存在已报送的文章，删除关系前请删除报送文章！");
        }

        /// <summary>
        /// 报送列表是否能够删除，存在数据：删除提示；不存在：删除接口；
        /// </summary>
        /// <param name="id">接口Id</param>
        /// <returns></returns>
        [DataChanged]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult CheckExistSiteInterFacePushList(int id)
        {
            // Unlike the external-site check, this uses articleLogic directly instead of casting
            // baseContentLogicTModel.
            var articles = articleLogic;
            var contents = contentLogic;
            var photos = photoLogic;
            var archives = archiveLogic;
            // The first group of counts finds rows pushed through the data exchange interface.
            // They have a matching SiteInterfaceId and no node, no external site, no owning site
            // and no SourceSiteId.
            int externalSiteExistCount = articles.Count(x => x.NodeId == null && x.SiteInterfaceId == id && x.ExternalSiteId == null && x.SourceId != 0 && x.BelongSiteId == null && x.SourceSiteId == null);
            int externalSiteContentExistCount = contents.Count(x => x.NodeId == null && x.SiteInterfaceId == id && x.ExternalSiteId == null && x.SourceId != 0 && x.BelongSiteId == null && x.SourceSiteId == null);
            int externalSitePhotoExistCount = photos.Count(x => x.NodeId == null && x.SiteInterfaceId == id && x.ExternalSiteId == null && x.SourceId != 0 && x.BelongSiteId == null && x.SourceSiteId == null);
            int externalSiteVideoExistCount = videoLogic.Count(x => x.NodeId == null && x.SiteInterfaceId == id && x.ExternalSiteId == null && x.SourceId != 0 && x.BelongSiteId == null && x.SourceSiteId == null);
            int externalSitePublicInfoExistCount = publicInformationLogic.Count(x => x.NodeId == null && x.SiteInterfaceId == id && x.ExternalSiteId == null && x.SourceId != 0 && x.BelongSiteId == null && x.SourceSiteId == null);
            int externalSiteArchiveExistCount = archives.Count(x => x.NodeId == null && x.SiteInterfaceId == id && x.ExternalSiteId == null && x.SourceId != 0 && x.BelongSiteId == null && x.SourceSiteId == null);
            int exitPushCount = (externalSiteExistCount + externalSiteContentExistCount + externalSitePhotoExistCount + externalSiteVideoExistCount + externalSitePublicInfoExistCount + externalSiteArchiveExistCount);
            // The second group reuses the external-site filter with the same id. So content linked
            // to an external site whose id equals this interface id also blocks the delete.
            int normalSiteExistCount = articles.Count(x => x.NodeId != null && x.ExternalSiteId == id && x.SiteInterfaceId == null && x.SourceId != 0 && x.BelongSiteId != null && x.SourceSiteId == null);
            int normalSiteContentExistCount = contents.Count(x => x.NodeId != null && x.ExternalSiteId == id && x.SiteInterfaceId == null && x.SourceId != 0 && x.BelongSiteId != null && x.SourceSiteId == null);
            int normalSitePhotoExistCount = photos.Count(x => x.NodeId != null && x.ExternalSiteId == id && x.SiteInterfaceId == null && x.SourceId != 0 && x.BelongSiteId != null && x.SourceSiteId == null);
            int normalSiteVideoExistCount = videoLogic.Count(x => x.NodeId != null && x.ExternalSiteId == id && x.SiteInterfaceId == null && x.SourceId != 0 && x.BelongSiteId != null && x.SourceSiteId == null);
            int normalSitePublicInfoExistCount = publicInformationLogic.Count(x => x.NodeId != null && x.ExternalSiteId == id && x.SiteInterfaceId == null && x.SourceId != 0 && x.BelongSiteId != null && x.SourceSiteId == null);
            int normalSiteArchiveExistCount = archives.Count(x => x.NodeId != null && x.ExternalSiteId == id && x.SiteInterfaceId == null && x.SourceId != 0 && x.BelongSiteId != null && x.SourceSiteId == null);
            int count = exitPushCount + normalSiteExistCount + normalSiteContentExistCount +
                        normalSitePhotoExistCount + normalSiteVideoExistCount + normalSitePublicInfoExistCount + normalSiteArchiveExistCount;
            if (count == 0)
            {
                // This action deletes nothing itself. When nothing is linked, it redirects to the
                // Delete action of DataExchangeInterface in the DataCenter area with the same id.
                return RedirectToAdminAction("Delete", "DataExchangeInterface", "DataCenter",
                    new { id });
            }
            else
            {
                return WarningMessage("存在已报送的文章，删除关系前请删除报送文章！");
            }
        }


        /// <summary>
        /// Rewrites searchParameters in place and returns nothing, so callers must run it before
        /// they hand the parameters to a query. Names used by the push list view become the stored
        /// Status, CreateTime and StatusUpdateTime fields.
        /// </summary>
        [HttpGet]
        public void FormatsearchParameters(PageSearchParameters searchParameters)
        {
            if (!string.IsNullOrEmpty(searchParameters.SortColumn))
            {
                // Sort column names are compared case-sensitively, while the filter rules below
                // are matched ignoring case.
                if (searchParameters.SortColumn.Equals("PushStatus"))
                {
                    searchParameters.SortColumn = "Status";
                }
                if (searchParameters.SortColumn.Equals("PushTime"))
                {
                    searchParameters.SortColumn = "CreateTime";
                }
            }
            #region 报送状态，因为易站报送状态存储字段与当前不一致，共用字段较多,所以新增更多状态时，先查询数据库数据所代表的含义，调整本方法
            //易站报送状态与老版本信息内容管理报送状态对比，易站：-2  未审核 ；-1  审核未通过；0   未报送；1 报送失败   ；  例如前台查询易站 未审核  更改查询条件为后台报送状态：等待报送。
            // ExternalSitePushContent_Admin                                       InformationMedia_GatherList_Admin                                              InformationMedia_ByNodeId
            // 1 已报送并更新                                                        99 已报送并更新                                                                99
            // 98                                                                   98 等待报送                                                                    98
            // 4 等待重新报送（已被报送过但被编辑改动过）                                -5 报送失败已等待重新报送（已被报送过但被编辑改动过）                            -5
            // -1  审核未通过                                                          -2 审核未通过（ExternalSiteApproveType = "CancelPush"）                       -2
            // -2 未审核                                                              -1 未审核(ExternalSiteApproveType == "Approve" || ExternalSiteApproveType == "Push")   -1
            // 0 未报送                                                                0  待设置报送                                                                  0
            // 1 报送失败                                                              1  报送失败                                                                   1
            if (searchParameters.Where != null && searchParameters.Where.Groups.Any())
            {
                //如果是更改查询条件
                foreach (SearchConstraint group in searchParameters.Where.Groups.ToArray())
                {
                    // Groups are looped over through a ToArray snapshot, so the OR groups appended
                    // below for AuditTime are not visited again. FindAll returns a separate list,
                    // which lets rules be added to group.Rules during these loops.
                    var pushStatus = group.Rules.FindAll(c => c.Field.Equals("PushStatus", StringComparison.CurrentCultureIgnoreCase));
                    if (pushStatus.Any())
                    {
                        foreach (var statusRule in pushStatus)
                        {
                            // Front-end -1 and -2 swap values when moved to Status: -1 becomes
                            // Status -2 and -2 becomes Status -1, as in the mapping table above.
                            if (statusRule.Data == "-1")
                            {
                                statusRule.Field = "Status";
                                statusRule.Data = "-2";
                            }
                            else if (statusRule.Data == "-2")
                            {
                                statusRule.Field = "Status";
                                statusRule.Data = "-1";
                            }
                            else if (statusRule.Data == "0")
                            {
                                // For 0 the value stays 0, and a second Status rule with 1 is
                                // added to the same group. Whether a row must match one rule or
                                // both depends on that group's GroupOperator.
                                statusRule.Field = "Status";
                                var status = new ConstraintRule() { Field = "Status", Data = "1", Operator = ConditionalOperator.SurpportString };
                                group.Rules.Add(status);
                            }
                            else if (statusRule.Data == "1")
                            {
                                statusRule.Field = "Status";
                                // For 1 the rule becomes Status 98, and another Status rule
                                // carrying AllPushed is added to the group. Values other than -1,
                                // -2, 0 and 1 keep the PushStatus field name unchanged.
                                statusRule.Data = "98";
                                var all = new ConstraintRule() { Field = "Status", Data = AllPushed, Operator = ConditionalOperator.SurpportString };
                                group.Rules.Add(all);
                            }

                        }
                    }

                    var pushTime = group.Rules.FindAll(c => c.Field.Equals("PushTime", StringComparison.CurrentCultureIgnoreCase));
                    if (pushTime.Any())
                    {
                        foreach (var pushRule in pushTime)
                        {
                            // PushTime filters become CreateTime filters, matching the sort column
                            // mapping above.
                            pushRule.Field = "CreateTime";
                        }
                    }
                    var auditTime = group.Rules.FindAll(c => c.Field.Equals("AuditTime", StringComparison.CurrentCultureIgnoreCase));
                    if (auditTime.Any())
                    {
                        // Example: one AuditTime rule becomes a StatusUpdateTime rule in its
                        // group, and a new OR group {Status = 98, Status = 99} is appended to
                        // Where.Groups. Two AuditTime rules append one group holding that pair
                        // twice, which selects the same rows.
                        var rules = new List<ConstraintRule>();
                        foreach (var auditRule in auditTime)
                        {
                            auditRule.Field = "StatusUpdateTime";
                            //只查询已报送和报送状态
                            var pushRule = new ConstraintRule() { Field = "Status", Data = (98).ToString(), Operator = ConditionalOperator.SurpportString };
                            rules.Add(pushRule);
                            var allRule = new ConstraintRule() { Field = "Status", Data = (99).ToString(), Operator = ConditionalOperator.SurpportString };
                            rules.Add(allRule);
                        }
                        if (rules.Count > 0)
                        {
                            // The two status values go in their own OR group so that either one
                            // matches, separate from the operator of the group holding the time
                            // rule.
                            var sc = new SearchConstraint() { GroupOperator = "OR", Rules = rules };
                            searchParameters.Where.Groups.Add(sc);
                        }
                    }
                    var notApproveTime = group.Rules.FindAll(c => c.Field.Equals("NotApproveTime", StringComparison.CurrentCultureIgnoreCase));
                    if (notApproveTime.Any())
                    {
                        foreach (var notpushRule in notApproveTime)
                        {
                            // Each NotApproveTime rule becomes a StatusUpdateTime rule, and a
                            // Status -2 rule is added to the same group for each one. The group's
                            // own operator then decides how the status rule combines with the time
                            // rule.
                            notpushRule.Field = "StatusUpdateTime";
                            //只查询取消报送的数据
                            var notRule = new ConstraintRule() { Field = "Status", Data = (-2).ToString(), Operator = ConditionalOperator.SurpportString };
                            group.Rules.Add(notRule);
                        }
                    }
                }
            }

            #endregion
        }
    }
}
