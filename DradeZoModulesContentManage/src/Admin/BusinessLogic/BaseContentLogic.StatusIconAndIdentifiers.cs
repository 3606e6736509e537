/*
 * Helpers for content records in the admin area. It builds an HTML status badge from the audit
 * step a record is at, resets push fields, converts objects through JSON, builds identifiers from
 * a configured rule and fills serial-number placeholders, sets priorities in batch, and clears a
 * site's cached content pages. GetStatusIconElement uses GetAuditProcessStepData for the current
 * site's steps and looks up the record's node and audit process. FormatIdentifier goes through
 * GenerateIdentifier and ReplaceIdentifierRule, which read the rule from the ContentManageConfig
 * instance. Site-scoped queries rely on SiteContext.Current being set.
 */
namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading;
    using AutoMapper;
    using Microsoft.AspNetCore.Html;
    using Newtonsoft.Json;
    using DradeZo.Foundation.Config;
    using DradeZo.Foundation.Data;
    using DradeZo.Foundation.RabbitMQ;
    using DradeZo.Foundation.Provider;
    using DradeZo.Foundation.Web;
    using DradeZo.Modules.Common.Models;
    using DradeZo.Modules.ContentManage.Admin.ViewModels;
    using DradeZo.Modules.ContentManage.Data;
    using DradeZo.Modules.ContentManage.Models;
    using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
    using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
    using DradeZo.Modules.Common.Admin.BusinessLogic;

    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        #region 判断是否审核人

        /// <summary>
        /// 获取图标
        /// </summary>
        public IHtmlContent GetStatusIconElement(int contentId)
        {
            // When no record has this id, an empty HtmlString is returned, so callers can render
            // the result without a check.
            var entity = GetEntity(contentId);

            if (entity == null)
            {
                return HtmlString.Empty;
            }

            // Every step of every audit process of the current site is loaded; the loop below
            // keeps only steps of the node's own process.
            var auditProcessStepDatas = GetAuditProcessStepData();
            // Each icon string ends with a non-breaking space, so icons stay spaced when
            // concatenated in the loops below.
            var noAuditIcoElement = "<i class='fa fa-power-newDaiShen' style='color:#E6E6E6'></i>&nbsp;";
            var passIcoElement = "<i class='fa fa-power-newTongGuo' style='color:#73C44B'></i>&nbsp;";
            var notPassIcoElement = "<i class='fa fa-power-rejection1'></i>&nbsp;";
            var draftIcoElement = "<i class='fa fa-power-draft3'></i>&nbsp;";

            //是否发布
            var isPushedIcoElement = string.Empty;
            // Drafts get no publish marker. Any other status shows the "unpublished" icon, and
            // only Approve swaps it for the "published" icon.
            if (entity.Status != Status.Draft)
            {
                isPushedIcoElement = "&nbsp;<i class=\"fa fa-file-text-o\" title=\"未发布\"></i>";
                if (entity.Status == Status.Approve)
                {
                    isPushedIcoElement = "&nbsp;<i class=\"fa fa-power-shenhetongguo status-type4\" title=\"已发布\"></i>";
                }
            }

            // The node's AuditProcessId decides the path: a null or zero id skips the step-based
            // badges and falls through to the single-icon switch at the end.
            var node = contentNodeLogic.GetEntity(x => x.NodeId == entity.NodeId.Value);

            if (node.AuditProcessId != null && node.AuditProcessId > 0)
            {
                // waitAudit holds the tooltip text and also acts as a flag: only a non-empty value
                // reaches the step-based return further down.
                var waitAudit = string.Empty;
                var status = "wait";
                var showAuditIcoElement = string.Empty;
                // totalStep stays 0 if no step of the site belongs to the node's process, and then
                // the first-audit and final-audit loops emit no icons.
                var totalStep = 0;
                foreach (var auditProcessStepData in auditProcessStepDatas)
                {
                    //获取当前流程级别
                    if (auditProcessStepData.AuditProcessId == node.AuditProcessId)
                    {
                        // The process is fetched again for each matching step, so totalStep takes
                        // that process's AuditProcessLevel.
                        var auditProcess = auditProcessLogic.GetEntity(auditProcessStepData.AuditProcessId);
                        totalStep = auditProcess.AuditProcessLevel;

                        // Only the step whose AuditProcessStepStatus equals the record's current
                        // step is used, and the break ends the scan there.
                        if (entity.AuditProcessStepStatus == auditProcessStepData.AuditProcessStepStatus)
                        {
                            //未通过
                            if (entity.IsNotApprove)
                            {
                                waitAudit = auditProcessStepData.AuditProcessStepName + "不通过";
                                status = "notpass";
                                break;
                            }
                            else
                            {
                                waitAudit = "等待" + auditProcessStepData.AuditProcessStepName;

                                //已通过
                                for (var i = 0; i < auditProcessStepData.AuditProcessStepStatus; i++)
                                {
                                    showAuditIcoElement += passIcoElement;
                                }

                                //待审核
                                for (var i = auditProcessStepData.AuditProcessStepStatus; i < auditProcess.AuditProcessLevel; i++)
                                {
                                    showAuditIcoElement += noAuditIcoElement;
                                }

                                // The tooltip is placed in the span before waitAudit may be
                                // cleared below, so the span keeps the step text.
                                showAuditIcoElement = "<span title='" + waitAudit + "'>" + showAuditIcoElement + "</span>";
                                if (!string.IsNullOrEmpty(waitAudit))
                                {
                                    // Clearing waitAudit for Draft or NotApprove keeps the
                                    // pending-only branch from returning, so these statuses fall
                                    // through to the switch at the end.
                                    if (entity.Status == Status.Draft || entity.Status == Status.NotApprove)
                                    {
                                        waitAudit = string.Empty;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }

                //一审判断
                var startAudit = string.Empty;
                // Status Audit at step 0 and not rejected means no level has passed yet. One
                // pending icon is drawn per level, with the tooltip for the first audit.
                if (entity.Status == Status.Audit && entity.AuditProcessStepStatus == 0 && !entity.IsNotApprove)
                {
                    for (var i = 1; i <= totalStep; i++)
                    {
                        startAudit += noAuditIcoElement;
                    }

                    return new HtmlString("<span title ='等待一审'>" + startAudit + "</span> " + isPushedIcoElement);
                }

                //判断是否终审通过
                var isEndAudit = string.Empty;
                // Approve and ApproveWait show every level as passed, whatever step the record is
                // at.
                if (entity.Status == Status.Approve || entity.Status == Status.ApproveWait)
                {
                    for (var i = 1; i <= totalStep; i++)
                    {
                        isEndAudit += passIcoElement;
                    }

                    return new HtmlString("<span title ='终审通过'>" + isEndAudit + "</span> " + isPushedIcoElement);
                }

                //只有存在待审状态
                if (!string.IsNullOrEmpty(waitAudit))
                {
                    // For a rejected record at step status s, positions below s show pass,
                    // position s shows the restart icon, s+1 shows the rejection icon, and the
                    // rest show pending. Example with s=2 and 4 levels: pass, restart, reject,
                    // pending.
                    if (status == "notpass")
                    {
                        for (var i = 1; i <= totalStep; i++)
                        {
                            //已通过
                            if (i < entity.AuditProcessStepStatus)
                            {
                                isEndAudit += passIcoElement;
                            }
                            else if (i == entity.AuditProcessStepStatus)
                            {
                                //重初始
                                isEndAudit += "<i class='fa fa-power-newChongXin' style='color:#A5A5A5'></i>&nbsp;";
                            }
                            else if (i == entity.AuditProcessStepStatus + 1)
                            {
                                //不通过
                                isEndAudit += "<i class='fa fa-power-newBuTongGuo' style='color:#FC4B39'></i>&nbsp;";
                            }
                            else if (i > entity.AuditProcessStepStatus + 1)
                            {
                                //待审
                                isEndAudit += noAuditIcoElement;
                            }
                        }

                        return new HtmlString("<span title =" + waitAudit + ">" + isEndAudit + "</span> " + isPushedIcoElement);
                    }

                    // A non-rejected pending record uses the span built inside the loop, followed
                    // by the publish marker.
                    return new HtmlString(showAuditIcoElement + isPushedIcoElement);
                }
            }

            //返回自定义信息
            string werbSite;
            // Reached when the node has no audit process, or when the step-based branch did not
            // return.
            switch (entity.Status)
            {
                case Status.NotApprove: //退稿
                    werbSite = "<span title='退稿'>" + notPassIcoElement + "</span> " + isPushedIcoElement;
                    break;
                case Status.Draft: //草稿
                    werbSite = "<span title='草稿'>" + draftIcoElement + "</span> " + isPushedIcoElement;
                    break;
                default:
                    // In the default case Approve and ApproveWait show one pass icon; every other
                    // status shows one pending icon.
                    if (entity.Status == Status.Approve || entity.Status == Status.ApproveWait)
                    {
                        werbSite = "<span title='审核通过'>" + passIcoElement + "</span> " + isPushedIcoElement;
                    }
                    else
                    {
                        //待审核
                        werbSite = "<span title='待审核'>" + noAuditIcoElement + "</span> " + isPushedIcoElement;
                    }

                    break;
            }

            return new HtmlString(werbSite);
        }
        
        /// <summary>
        /// 获取正在审核步骤
        /// </summary>
        public List<AuditProcessStep> GetAuditProcessStepData()
        {
            // Two queries: first the ids of the current site's audit processes, then every step
            // whose process id is in that array.
            var auditProcessIds = auditProcessLogic.GetMany(o => o.SiteId == SiteContext.Current.SiteId).Select(o => o.AuditProcessId).ToArray();
            return auditProcessStepLogic.GetMany(x => auditProcessIds.Contains(x.AuditProcessId)).ToList();
        }
        
        #endregion
        
        /// <summary>
        /// 判断是否存在数据交换接口
        /// </summary>
        /// <returns></returns>
        public bool IsHaveDataExchangeInterfaceList()
        {
            // True when at least one data-exchange interface record exists.
            return dataExchangeInterfaceLogic.Count() > 0;
        }

        public IEnumerable<MenuNodeViewModel> GetNodeTreeList(List<int> moldIds)
        {
            var siteId = SiteContext.Current.SiteId;
            // Only the first mold in moldIds supplies the MoldType passed to the filter, while the
            // full id list is passed along with it.
            var mold = contentMoldLogicHelper.GetEntity(moldIds.FirstOrDefault());
            // Limits the tree to open, unarchived nodes of the content type.
            Expression<Func<Node, bool>> predicate = n =>
                n.NodeType == NodeType.Content &&
                n.NodeStatus == NodeStatus.Open &&
                n.Archived == false;

            // 拥有节点权限的节点列表
            return contentNodeLogic.GetFilterTreeListItems(string.Empty, siteId, mold.MoldType.ToString(), moldIds, predicate, false, true);
        }

        /// <summary>
        /// 清空推送属性
        /// </summary>
        public T CleanPushAttribute(T model)
        {
            // The same instance is changed and returned. It is marked as a home-station record
            // with no push or submit flags and no source, target, interface or external ids.
            model.SourceType = SourceType.HomeStation;
            model.IsPushed = false;
            model.IsSubmited = false;
            model.SentToTargetNodeDirectory = null;
            model.SourceNodeDirectory = null;
            model.SiteInterfaceTargetSiteId = null;
            model.SiteInterfaceTargetSiteName = null;
            model.SiteInterfaceTargetNodeId = null;
            model.SiteInterfaceTargetNodeName = null;
            model.SiteInterfaceTargetContentId = null;
            model.SiteInterfaceId = null;
            model.ExternalSiteId = null;
            model.ExternalSourceSiteId = null;
            model.ExternalSourceNodeId = null;
            model.ExternalSourceContentId = null;
            return model;
        }

        /// <summary>
        /// 根据模块获取驳回意见
        /// </summary>
        public virtual void SaveNotApproveOpinion(int contentId, string notApproveOpinion, DateTime notApproveTime)
        {
        }

        /// <summary>
        /// 对象模型转换
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <param name="asObject"></param>
        /// <param name="isDirectAsStringDeserialize">是否直接将asobject作为string字符串进行反序列化</param>
        /// <returns></returns>
        public TModel ConvertObject<TModel>(object asObject, bool isDirectAsStringDeserialize = false) where TModel : new()
        {
            // The object takes a round trip through JSON. It is serialized with reference loops
            // ignored, or its ToString result is used directly when isDirectAsStringDeserialize is
            // true, and is then read back as TModel, so properties match by name.
            var serializerSettings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            };
            var jsonSerializeObject = isDirectAsStringDeserialize ? asObject.ToString() : JsonConvert.SerializeObject(asObject, serializerSettings);
            // With TypeNameHandling.None no type metadata is honoured. With
            // NullValueHandling.Ignore, JSON nulls leave TModel's defaults in place.
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.None,
                NullValueHandling = NullValueHandling.Ignore
            };
            var jsonToObject = JsonConvert.DeserializeObject<TModel>(jsonSerializeObject, settings);

            return jsonToObject;
        }

        /// <summary>
        /// 获取稿件的原始状态
        /// </summary>
        /// <param name="model">稿件数据</param>
        /// <returns>原始状态</returns>
        public Status GetOldStatusByCurrentAdmin(T model)
        {
            // A null model yields Audit.
            var oldStatus = Status.Audit;
            if (model != null)
            {
                oldStatus = model.Status;

                // A pending-audit check takes precedence over the approve check. When neither
                // applies, the model's own Status is returned unchanged.
                if (IsPendingAudit(model))
                {
                    oldStatus = Status.PendingAudit;
                }
                else if (IsApprove(model, false))
                {
                    oldStatus = Status.ApproveWait;
                }
            }
            return oldStatus;
        }

        /// <summary>
        /// 获取稿件的原始状态
        /// </summary>
        /// <param name="model">稿件数据</param>
        /// <returns>原始状态</returns>
        public Status GetOldStatus(T model)
        {
            // Uses the same logic as GetOldStatusByCurrentAdmin: Audit for null, otherwise
            // PendingAudit, ApproveWait or the stored Status.
            var oldStatus = Status.Audit;
            if (model != null)
            {
                oldStatus = model.Status;

                if (IsPendingAudit(model))
                {
                    oldStatus = Status.PendingAudit;
                }
                else if (IsApprove(model, false))
                {
                    oldStatus = Status.ApproveWait;
                }
            }
            return oldStatus;
        }

        /// <summary>
        /// 根据稿件库配置的规则生成唯一标识
        /// </summary>
        public string GenerateIdentifier(IContent model, Node node, Site site)
        {
            // Passes straight to ReplaceIdentifierRule; the {SerialNumber_n} tokens stay in the
            // result until FormatIdentifier fills them.
            return ReplaceIdentifierRule(model, node, site);
        }

        #region 初始稿件唯一编号

        /// <summary>
        /// 获取创建时间名称
        /// </summary>
        public string GetCreateTimeName(IContent model)
        {
            // CustomProject leaves the label empty, and any source type not listed gets the
            // generic creation-time label.
            var createTimeName = string.Empty;
            switch (model.SourceType)
            {
                case SourceType.HomeStation:
                    createTimeName = "录入时间";
                    break;
                case SourceType.Submit:
                    createTimeName = "报送时间";
                    break;
                case SourceType.Push:
                    createTimeName = "推送时间";
                    break;
                case SourceType.DataCollection:
                    createTimeName = "采集时间";
                    break;
                case SourceType.UserSubmit:
                    createTimeName = "投稿时间";
                    break;
                case SourceType.APIImport:
                    createTimeName = "导入时间";
                    break;
                case SourceType.CustomProject:
                    break;
                default:
                    createTimeName = "创建时间";
                    break;
            }

            return createTimeName;
        }

        /// <summary>
        /// 替换稿件唯一标识的规则
        /// </summary>
        public string ReplaceIdentifierRule(IContent model, Node node, Site site)
        {
            // The current time is overwritten at once by PublishTime, so the date and time parts
            // always come from the record's publish time.
            var date = DateTime.Now;

            date = model.PublishTime;

            // When the site has no code its SiteId is used. PadLeft brings short codes to three
            // characters (id 7 becomes "007") and leaves longer codes untouched.
            var siteCode = !string.IsNullOrWhiteSpace(site.SiteCode) ? site.SiteCode : site.SiteId.ToString();
            siteCode = siteCode.PadLeft(3, '0');//必须为3位
            // A node without a code contributes "000".
            var nodeCode = !string.IsNullOrWhiteSpace(node.NodeCode) ? node.NodeCode : "000";
            var department = GetDeparent(model, node);

            // Replaces the five known placeholders in the configured rule, with an empty
            // organization code when no department is found. Example: rule "{SiteCode}-{NodeCode}"
            // with site id 7 and no node code gives "007-000". Any other tokens are left as they
            // are.
            return BaseConfig<ContentManageConfig>.Instance.IdentifierRule.Replace("{SiteCode}", siteCode).Replace
                 ("{OrganizationCode}", department?.OrganizationCode ?? string.Empty)
                .Replace("{NodeCode}", nodeCode)
                .Replace("{Date}", date.ToString("yyyyMMdd"))
                .Replace("{Time}", date.ToString("HHmmss"));
        }
        #endregion

        #region 初始公开信息唯一编号

        /// <summary>
        /// 根据稿件库配置的规则生成唯一标识
        /// </summary>
        public string GeneratePublicInformationIdentifier(Node node, GlobalDepartment department, string currentMaxSerialNumber, Site site, IContent model)
        {
            // Passes straight to ReplaceIndentifierRuleForPublicInformation with the same
            // arguments.
            return ReplaceIndentifierRuleForPublicInformation(node, department, currentMaxSerialNumber, site, model);
        }
        #endregion

        /// <summary>
        /// 批量设置优先级
        /// </summary>
        /// <param name="priorityDic"></param>
        public void BatchlotSetPriority(Dictionary<int, int> priorityDic)
        {
            var ids = priorityDic.Keys;
            // All targeted records are loaded in one query; the dictionary is then walked entry by
            // entry against that list.
            var list = Repository.GetMany(x => ids.Contains(x.ContentId)).ToList();
            foreach (var model in priorityDic)
            {
                var priority = model.Value;
                var contentId = model.Key;
                // 设置优先级的范围是0至99
                if (priority < 0 || priority > 99)
                {
                    continue;
                }
                var content = list.FirstOrDefault(u => u.ContentId == contentId);
                if (content == null)
                {
                    continue;
                }

                // Records outside the current user's permitted content range are skipped.
                if (!IsPermissionContentRange(content))
                {
                    continue;
                }

                content.Priority = priority;
                Modify(content);
            }
            // One save commits every modified record; if all entries are skipped, nothing is
            // changed.
            Repository.Save();
        }
        #region 唯一性标识

        /// <summary>
        /// 格式化稿件唯一性标识
        /// </summary>
        /// <param name="model">稿件数据</param>
        /// <param name="node">稿件栏目数据</param>
        /// <param name="site">站点数据，非必填</param>
        /// <param name="isCreateIdentifier">是否创建合法的稿件唯一性标识</param>
        /// <param name="isPreview">是否预览：预览时不填流水号，流水号在保存时填入</param>
        public void FormatIdentifier(T model, Node node, Site site = null, bool isCreateIdentifier = true, bool isPreview = false)
        {
            // The cast selects the IContent overload, which does the work.
            FormatIdentifier((IContent)model, node, site, isCreateIdentifier, isPreview);
        }

        public void FormatIdentifier(IContent model, Node node, Site site = null, bool isCreateIdentifier = true, bool isPreview = false)
        {
            // Only records whose runtime type is exactly PublicInformation are skipped; their
            // identifiers come from GeneratePublicInformationIdentifier.
            if (model.GetType() == typeof(PublicInformation))
            {
                return;
            }

            // When isCreateIdentifier is false, the stored Identifier is kept and only its serial
            // tokens are filled.
            if (isCreateIdentifier)
            {
                if (site == null) site = siteLogic.CurrentSite();

                model.Identifier = GenerateIdentifier(model, node, site);
            }

            // Each pass fills one {SerialNumber_n} token, where n is the single digit after the
            // underscore. ContentId is left-padded with zeros or cut to its first n digits: id
            // 1234 gives "001234" for n=6 and "123" for n=3. Previews leave the tokens in place.
            while (!isPreview && model.Identifier.Contains("{SerialNumber_"))
            {
                var serialNumber = model.ContentId.ToString();
                var length = model.Identifier.Substring(model.Identifier.IndexOf("{SerialNumber_") + "{SerialNumber_".Length, 1);
                serialNumber = serialNumber.Length > Convert.ToInt32(length) ? serialNumber.Substring(0, Convert.ToInt32(length))
                    : serialNumber.PadLeft(Convert.ToInt32(length), '0');
                model.Identifier = model.Identifier.Replace("{SerialNumber_" + length + "}", serialNumber);
            }
        }
        #endregion

        #region 删除内容模块缓存

        public void DeleteModelContentCache(int siteId)
        {
            // Route URLs are gathered for every record whose BelongSiteId matches the given site.
            var urls = Repository.GetMany(c => c.BelongSiteId == (siteId)).Select(x => x.ContentRouteUrl);

            if (urls.Any())
            {
                foreach (var item in urls)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        // The file cache is cleared for each non-empty URL.
                        urlCacheKeyProvider.ClearFileCache(item, siteId);
                    }
                }

                // A message made of the content type name and the site id is sent on
                // "AllContentViewCache". This happens only when the site has records.
                rabbitMqHelper.Send("AllContentViewCache", typeof(T)?.ToString() + "_" + siteId.ToString());
            }
            // The condition is always false, so this waits out the full 10 ms timeout before
            // returning.
            SpinWait.SpinUntil(() => false, 10);
        }

        #endregion

    }
}
