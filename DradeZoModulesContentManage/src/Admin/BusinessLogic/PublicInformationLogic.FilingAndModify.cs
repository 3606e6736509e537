/*
 * Extends the public-information content logic with behaviour specific to this module. It
 * recomputes element counts from the HTML body and writes batched change-history rows for
 * archiving and status transitions. It also compares content, moves content between nodes, and
 * pushes edits from a real record to the virtual copies placed in other nodes. Each history writer
 * builds one PublicInformationHistory per id or entity, with a JSON Details string of NewData and
 * OldData, and passes the whole list to PublicInformationHistoryLogic.BatchAdd in one call.
 * Base-class hooks route filing callbacks to these writers, and ModifyAsync records history before
 * ModifyModel saves.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.History;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Utilities;
using System;
using HtmlAgilityPack;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.Extensions.DependencyInjection;
using NSoup;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 信息公开业务逻辑
    /// </summary>
    public partial class PublicInformationLogic : BaseContentLogic<PublicInformation>
    {
        /// <summary>
        /// Static, so one lock object is shared by every instance of the class in the process.
        /// </summary>
        private static readonly object Locker = new object();

        #region 批量生成静态页

        /// <summary>
        /// 更新信息公开字数
        /// </summary>
        public void AsyncUpdatePublicInformationWordQuantity()
        {
            // Loads every record into memory, newest ContentId first, and saves each one
            // separately through Modify, so a table of N rows costs N updates. WordQuantity is the
            // length of the plain text NSoup extracts, so it counts characters, not words.
            List<PublicInformation> list = Repository.DbSet.OrderByDescending(m => m.ContentId).ToList();
            foreach (var item in list)
            {
                item.WordQuantity = NSoupClient.Parse(item.Content).Text().Length;
                Modify(item);
            }
        }

        #endregion

        #region 归档

        /// <summary>
        /// 批量保存归档历史
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddFilingHistory(IEnumerable<int> ids)
        {
            //修改历史记录表
            var historyPublicInformation = new List<PublicInformationHistory>();
            // Rows are built without checking current state, so every id gets a Details string
            // recording Archived going from false to true. Admin name, client IP and DateTime.Now
            // are read inside the loop, so timestamps within one batch can differ slightly.
            foreach (var id in ids)
            {
                var newHistory = new PublicInformationHistory
                {
                    SourceId = id,
                    Details = "{\"NewData\":{\"Archived\":true},\"OldData\":{\"Archived\":false}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                historyPublicInformation.Add(newHistory);
            }

            // Everything is saved in a single BatchAdd call after the loop. An empty ids sequence
            // passes an empty list.
            PublicInformationHistoryLogic.BatchAdd(historyPublicInformation);
        }

        /// <summary>
        /// 批量保存状态变更历史
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddApproveWaitHistory(IEnumerable<int> ids)
        {
            //修改历史记录表
            var historyPublicInformation = new List<PublicInformationHistory>();
            foreach (var id in ids)
            {
                // Status is cast to int so the JSON holds the enum's numeric value. This row
                // records a move from Approve back to ApproveWait.
                var newHistory = new PublicInformationHistory
                {
                    SourceId = id,
                    Details = "{\"NewData\":{\"Status\":" + (int)Status.ApproveWait + "},\"OldData\":{\"Status\":" + (int)Status.Approve + "}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                historyPublicInformation.Add(newHistory);
            }

            PublicInformationHistoryLogic.BatchAdd(historyPublicInformation);
        }

        /// <summary>
        /// 批量保存状态变更历史
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddReApproveHistory(IEnumerable<int> ids)
        {

            // Unlike the other writers, IP and time are captured once before the loop, so every
            // row in this batch shares identical IpAddress and SubmitTime values.
            var clientIP = IPHelper.GetClientIP();
            var submitTime = DateTime.Now;

            //修改历史记录表
            var historyPublicInformation = new List<PublicInformationHistory>();
            foreach (var id in ids)
            {
                // Records the reverse transition, from ApproveWait to Approve, for each id.
                var newHistory = new PublicInformationHistory
                {
                    SourceId = id,
                    Details = "{\"NewData\":{\"Status\":" + (int)Status.Approve + "},\"OldData\":{\"Status\":" + (int)Status.ApproveWait + "}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = clientIP,
                    SubmitTime = submitTime
                };
                historyPublicInformation.Add(newHistory);
            }

            PublicInformationHistoryLogic.BatchAdd(historyPublicInformation);
        }


        /// <summary>
        /// 批量保存归档历史
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddApproveWaitFilingHistory(IEnumerable<int> ids)
        {
            //修改历史记录表
            var historyPublicInformation = new List<PublicInformationHistory>();
            foreach (var id in ids)
            {
                // Records the archive flag and the Approve-to-ApproveWait status change together
                // in one Details object. This is the writer used by
                // OnBatchFilingExecutingApproveWait.
                var newHistory = new PublicInformationHistory
                {
                    SourceId = id,
                    Details = "{\"NewData\":{\"Archived\":true,\"Status\":" + (int)Status.ApproveWait + "},\"OldData\":{\"Archived\":false,\"Status\":" + (int)Status.Approve + "}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                historyPublicInformation.Add(newHistory);
            }

            PublicInformationHistoryLogic.BatchAdd(historyPublicInformation);
        }

        /// <summary>
        /// 批量保存归档历史
        /// </summary>
        /// <param name="contents"></param>
        public void BatchAddFilingHistory(IEnumerable<PublicInformation> contents, bool isRelease = false)
        {
            //修改历史记录表
            var historyPublicInformation = new List<PublicInformationHistory>();
            foreach (var content in contents)
            {
                string details = "{\"NewData\":{\"Archived\":true},\"OldData\":{\"Archived\":false}}";
                // The combined archive-plus-status Details is used only when isRelease is true and
                // the entity is currently Approve. Otherwise only the archive change is recorded.
                // For example, isRelease true with Status ApproveWait still gets the plain archive
                // JSON.
                if (isRelease && content.Status == Status.Approve)
                {
                    details = "{\"NewData\":{\"Archived\":true,\"Status\":" + (int)Status.ApproveWait + "},\"OldData\":{\"Archived\":false,\"Status\":" + (int)Status.Approve + "}}";
                }
                var newHistory = new PublicInformationHistory
                {
                    SourceId = content.ContentId,
                    Details = details,
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                historyPublicInformation.Add(newHistory);
            }
            PublicInformationHistoryLogic.BatchAdd(historyPublicInformation);
        }

        #endregion
        #region 信息公开 - 实现特有逻辑

        /// <summary>
        /// 计算元素数量
        /// </summary>
        /// <param name="model"></param>
        public void ComputeElementQuantity(PublicInformation model)
        {
            // Null or empty Content leaves all four counts at whatever values they already had;
            // they are not zeroed. Each count parses the HTML again from scratch.
            if (!string.IsNullOrEmpty(model.Content))
            {
                model.WordQuantity = NSoupClient.Parse(model.Content).Text().Length;
                model.PhotoQuantity = NSoupClient.Parse(model.Content).Select("img").Count;
                model.MultimediaQuantity = NSoupClient.Parse(model.Content).Select("video").Count;
                // Adds to the video count from the previous line, so MultimediaQuantity covers
                // both tags. For example, 2 video and 1 embed elements give 3.
                model.MultimediaQuantity += NSoupClient.Parse(model.Content).Select("embed").Count;
                model.AudioQuantity = NSoupClient.Parse(model.Content).Select("audio").Count;
            }
        }

        /// <summary>
        /// 保存未通过审核的原因[信息公开模块特有逻辑]
        /// </summary>
        /// <param name="contentId">内容Id</param>
        /// <param name="notApproveOpinion">未通过审核原因</param>
        /// <param name="notApproveTime">审核时间</param>
        public override void SaveNotApproveOpinion(int contentId, string notApproveOpinion, DateTime notApproveTime)
        {
            // Builds one opinion row from the arguments and saves it immediately through
            // publicInformationNotApproveOpinionLogic.
            var publicInformationNotApproveOpinion = new PublicInformationNotApproveOpinion
            {
                ContentId = contentId,
                AdministratorId = 1,
                NotApproveOpinion = notApproveOpinion,
                NotApproveTime = notApproveTime
            };
            publicInformationNotApproveOpinionLogic.Add(publicInformationNotApproveOpinion);
        }

        /// <summary>
        /// 内容是否状态变更可用
        /// </summary>
        public bool Editable(int id)
        {
            // Resolves BaseContentLogicHelper from a new service scope and delegates the
            // editability check for PublicInformation to it.
            IServiceScope scope = serviceScopeFactory.CreateScope();
            var instance = scope.ServiceProvider.GetService<BaseContentLogicHelper>();
            return instance.Editable<PublicInformation>(id);
        }

        /// <summary>
        /// 批量修改内容
        /// </summary>
        /// <param name="pushModels"></param>
        /// <param name="newModel"></param>
        public override void BatchModifyContent(List<PublicInformation> pushModels, PublicInformation newModel)
        {
            // Copies newModel's Content onto every pushed model before the base call, so the base
            // batch modify works with the new body. When the list is null or empty, or newModel is
            // null, the copy is skipped but the base method is still called with the same
            // arguments.
            if (pushModels != null && pushModels.Any() && newModel != null)
            {
                pushModels.ForEach(x => x.Content = newModel.Content);
            }
            base.BatchModifyContent(pushModels, newModel);
        }

        /// <summary>
        /// 判断是否相同[信息公开模块特有逻辑]
        /// </summary>
        /// <param name="newModel"></param>
        /// <param name="sourceModel"></param>
        public override bool IsSameContent(PublicInformation newModel, PublicInformation sourceModel)
        {
            // Replaces null Content with an empty string on both passed-in models. This mutates
            // the caller's objects so the comparisons below never see null.
            newModel.Content = newModel.Content ?? string.Empty;
            sourceModel.Content = sourceModel.Content ?? string.Empty;

            // Both branches also require the base comparison to match. When the source has a
            // positive UserId, bodies are compared after RemoveHtml is applied to each side;
            // otherwise the raw strings must match exactly.
            if (sourceModel.UserId > 0)
            {
                return base.IsSameContent(newModel, sourceModel) && string.Equals(newModel.Content.RemoveHtml(), sourceModel.Content.RemoveHtml());
            }
            return base.IsSameContent(newModel, sourceModel) && string.Equals(newModel.Content, sourceModel.Content);
        }

        /// <summary>
        /// 信息公开【将修改新栏目|筛选显示旧属性不为空,新属性不为空的值,否则继续使用旧属性】
        ///  栏目关联虚拟内容时,不允许移动
        /// </summary>
        /// <param name="oldNode">旧栏目对象</param>
        /// <param name="newNode">新栏目对象</param>
        public override void UpdateDataByNewNode(Node oldNode, Node newNode)
        {
            //虚拟内容移动不需要移动推荐位信息
            var ids = GetMany(x => x.NodeId == oldNode.NodeId && (!x.ActualContentId.HasValue || x.ActualContentId == 0)).Select(x => x.ContentId).ToList();

            // The ids are collected before the base move, because afterwards these contents no
            // longer carry oldNode's NodeId. The filter keeps only contents whose ActualContentId
            // is null or 0, so virtual copies get no move history.
            base.UpdateDataByNewNode(oldNode, newNode);

            //将【节点】下【实体】移动到新的【节点即【栏目】】之后,操作记录表中SiteID也要跟着改变,保证重复生成静态页时是操作保存在原栏目的信息
            var newHistories = GetBatchMoveNodeHistory<PublicInformationHistory>(ids, oldNode.SiteId, newNode.SiteId);
            // History rows for the move are built from the collected ids and the old and new
            // SiteId, then saved in one batch.
            PublicInformationHistoryLogic.BatchAdd(newHistories);
        }

        /// <summary>
        /// Recomputes the element counts first, so the helper receives a model whose counts match
        /// its current Content.
        /// </summary>
        public void InfoManageUpdate(PublicInformation model, string currentAdministratorName)
        {
            ComputeElementQuantity(model);
            IServiceScope scope = serviceScopeFactory.CreateScope();
            var instance = scope.ServiceProvider.GetService<BaseContentLogicHelper>();
            instance.InfoManageUpdate<PublicInformation>(model, currentAdministratorName);
        }

        /// <summary>
        /// 异步修改内容
        /// </summary>
        /// <param name="model"></param>
        /// <param name="currentAdministratorName"></param>
        public override void ModifyAsync(PublicInformation model, string currentAdministratorName)
        {
            // History is written before ModifyModel runs, while the stored row still holds the
            // pre-edit values.
            PublicInformationHistoryLogic.CreateByAsync(model, currentAdministratorName);
            ModifyModel(model);
        }


        #endregion

        #region 自动同步

        /// <summary>
        /// 更新虚拟实例时额外需要更新的字段[信息公开模块特有逻辑]
        /// </summary>
        /// <param name="virtualModel">虚拟实例</param>
        /// <param name="model">实例</param>
        public override PublicInformation UpdateViturlModel(PublicInformation virtualModel, PublicInformation model)
        {
            // Copies only the display fields. Status, archive flags, node and hit counts on the
            // virtual copy keep their own values. The same instance is returned.
            virtualModel.Title = model.Title;
            virtualModel.TitleIntact = model.TitleIntact;
            virtualModel.Subheading = model.Subheading;
            virtualModel.Content = model.Content;
            virtualModel.FeaturedImage = model.FeaturedImage;
            virtualModel.PublishTime = model.PublishTime;
            virtualModel.LinkUrl = model.LinkUrl;
            virtualModel.Intro = model.Intro;
            virtualModel.Keyword = model.Keyword;
            virtualModel.DepartmentId = model.DepartmentId;
            return virtualModel;
        }

        /// <summary>
        /// 获取历史记录数据列表
        /// </summary>
        /// <param name="contentId"></param>
        /// <returns></returns>
        protected override IEnumerable<BaseHistory> GetHistoriesById(int contentId)
        {
            // Matches on SourceId, which the batch history writers set to the content's ContentId.
            return PublicInformationHistoryLogic.GetMany(h => h.SourceId == contentId);
        }

        /// <summary>
        /// 删除的回收站类型
        /// </summary>
        protected override DeletedRecordType GetDeletedRecordType()
        {
            // Tells the base deletion logic which recycle-bin category these records belong to.
            return DeletedRecordType.PublicInformation;
        }

        /// <summary>
        /// 批量归档进行中执行的方法
        /// </summary>
        /// <param name="ids"></param>
        protected override void OnBatchFilingExecuting(ICollection<int> ids)
        {
            // Base-class hook for batch filing; it records only the archive flag change for each
            // id.
            BatchAddFilingHistory(ids);
        }

        /// <summary>
        /// Hook for the filing path that also moves status to ApproveWait, so both changes are
        /// recorded together.
        /// </summary>
        protected override void OnBatchFilingExecutingApproveWait(ICollection<int> ids)
        {
            BatchAddApproveWaitFilingHistory(ids);
        }
        #endregion

        /// <summary>
        /// 修改内容模型
        /// </summary>
        /// <param name="content"></param>
        private void ModifyModel(PublicInformation content)
        {
            // A positive ActualContentId marks this record as a virtual copy. Only the listed
            // fields are copied onto the stored entity; Content, node and the other fields keep
            // their stored values.
            if (content.ActualContentId.GetValueOrDefault() > 0)
            {
                PublicInformation oldContent = GetEntity(content.ContentId);
                //实际内容
                oldContent.Title = content.Title;
                oldContent.TitleIntact = content.TitleIntact;
                oldContent.Subheading = content.Subheading;
                oldContent.ContentViewPath = content.ContentViewPath;
                oldContent.ExtendContent = content.ExtendContent;
                oldContent.Hits = content.Hits;
                oldContent.Priority = content.Priority;
                oldContent.Status = content.Status;
                oldContent.AuditProcessStepStatus = content.AuditProcessStepStatus;
                oldContent.PublishTime = content.PublishTime;
                // TimedPublishTime survives only while the status is ApproveWait; any other status
                // clears it to null.
                oldContent.TimedPublishTime = content.Status == Status.ApproveWait ? content.TimedPublishTime : null;
                oldContent.IsNotApprove = content.IsNotApprove;
                oldContent.Archived = content.Archived;
                oldContent.AutoSync = content.AutoSync;
                oldContent.ArchivedTime = content.ArchivedTime;
                base.Modify(oldContent);
                //推送过去的虚拟内容
            }
            else
            {
                // This branch handles real content. Each virtual copy gets the display fields, is
                // saved, and is then passed to AutoSyncPushContent along with its pre-update
                // snapshot.
                IServiceScope scope = serviceScopeFactory.CreateScope();
                var instance = scope.ServiceProvider.GetService<BaseContentLogicHelper>();
                //内容推荐
                var ContentId = GetVirtualContent(content.ContentId).Select(c => c.ContentId);
                if (ContentId.Any())
                {
                    //循环每个虚拟栏目,在其它栏目中匹配推荐虚拟栏目
                    foreach (var i in ContentId)
                    {
                        //进行内容修改
                        PublicInformation oldContent = GetEntity(i);
                        // The snapshot must be taken before UpdateViturlModel mutates oldContent,
                        // so that the sync helper receives both the before and after states.
                        PublicInformation oldModel = oldContent.AutoMapTo<PublicInformation, PublicInformation>();
                        if (oldContent != null)
                        {
                            oldContent = UpdateViturlModel(oldContent, content);
                            //执行修改
                            base.Modify(oldContent);
                            //自动同步管理
                            instance.AutoSyncPushContent(oldContent, oldModel);
                        }
                    }
                }
                //实际内容没有自动同步
                base.Modify(content);
            }
        }

    }
}
