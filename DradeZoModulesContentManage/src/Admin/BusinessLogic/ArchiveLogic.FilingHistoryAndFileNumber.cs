/*
 * Records audit history for batch archiving and approval-status changes, counts text and media
 * elements in HTML content, copies edits onto linked copies of an archive, and builds archive file
 * numbers from a configured template. Each batch history method builds one ArchiveHistory per
 * item, with a hand-written JSON before/after detail and the current administrator's name, client
 * IP and time, then saves the whole list in a single ArchiveHistoryLogic.BatchAdd call. The
 * protected overrides let the base content logic call these history builders during batch filing.
 * SetArchiveFileNumber reads the newest file number under a static lock, increments its trailing
 * serial and passes it to ReplaceArchiveFileNumberRule. ModifyAsync stores history first and then
 * runs ModifyModel, which either updates selected fields of a stored linked record or pushes
 * shared fields to each record from GetVirtualContent before saving the source.
 */
using System;
using DradeZo.Foundation.Power;
using DradeZo.Modules.ContentManage.Models;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Config;
using Microsoft.Extensions.DependencyInjection;
using NSoup;
using Microsoft.AspNetCore.Mvc.Rendering;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class ArchiveLogic : BaseContentLogic<Archive>
    {
        /// <summary>
        /// Static, so one lock object is shared by every ArchiveLogic instance in the process;
        /// SetArchiveFileNumber holds it while the last number is read and the next one is
        /// composed, so two calls in this process cannot both read the same last number at once.
        /// </summary>
        private static readonly object Locker = new object();

        #region   重写方法

        /// <summary>
        ///更新所有记录的正文的字节数
        /// </summary>
        public void AsyncUpdateArchiveWordQuantity()
        {
            // Loads every archive row into memory at once, ordered from the highest ContentId
            // down.
            var archiveList =
                Repository.DbSet.OrderByDescending(m => m.ContentId).ToList();
            foreach (var item in archiveList)
            {
                // The count is the length of NSoup's extracted text with tags removed, so
                // "<p>ab</p>" gives 2, not 9.
                item.WordQuantity = NSoupClient.Parse(item.Content).Text().Length;
                // Each record is saved with its own Modify call rather than as one batch.
                Modify(item);
            }
        }

        /// <summary>
        /// 批量归档处理业务
        /// </summary>
        /// <param name="ids">编号</param>
        public void BatchAddFilingHistory(IEnumerable<int> ids)
        {
            // Every id gets the same fixed detail, Archived false to true; the IP and time are
            // read again for each id, so times within one batch can differ slightly.
            var historyList = new List<ArchiveHistory>();
            foreach (var id in ids)
            {
                var history = new ArchiveHistory
                    {
                        SourceId = id,   //修改记录编号
                        Details = "{\"NewData\":{\"Archived\":true},\"OldData\":{\"Archived\":false}}",   //修改详细内容 json格式
                        UserName = SiteContext.Current.Admin.AdministratorName, //当前用户名
                        IpAddress = IPHelper.GetClientIP(), //客户端Ip
                        SubmitTime = DateTime.Now    //提交时间
                    };
                historyList.Add(history);
            }

            //保存历史记录
            ArchiveHistoryLogic.BatchAdd(historyList);
        }

        /// <summary>
        /// 批量未审核处理业务
        /// </summary>
        /// <param name="ids">编号</param>
        public void BatchAddApproveWaitHistory(IEnumerable<int> ids)
        {
            var historyList = new List<ArchiveHistory>();
            foreach (var id in ids)
            {
                // The numeric values of Status.ApproveWait and Status.Approve are cast to int and
                // concatenated into the JSON, recording a change from Approve to ApproveWait.
                var history =
                    new ArchiveHistory
                        {
                            SourceId = id, //修改记录编号
                            Details = "{\"NewData\":{\"Status\":" + (int)Status.ApproveWait + "},\"OldData\":{\"Status\":" + (int)Status.Approve + "}}", //修改详细内容 json格式
                            UserName = SiteContext.Current.Admin.AdministratorName, //当前用户名
                            IpAddress = IPHelper.GetClientIP(), //客户端Ip
                            SubmitTime = DateTime.Now //提交时间
                        };
                historyList.Add(history);
            }
            //保存历史记录
            ArchiveHistoryLogic.BatchAdd(historyList);
        }

        /// <summary>
        /// 批量重新审核处理业务
        /// </summary>
        /// <param name="ids">编号</param>
        public void BatchAddReApproveHistory(IEnumerable<int> ids)
        {
            // IP and time are read once before the loop, so every record in this batch shares the
            // same IP and timestamp.
            var clientIp = IPHelper.GetClientIP();
            var submitTime = DateTime.Now;
            var historyList = new List<ArchiveHistory>();
            foreach (var id in ids)
            {
                // The detail runs in the opposite direction to BatchAddApproveWaitHistory:
                // ApproveWait back to Approve.
                var history = new ArchiveHistory
                    {
                        SourceId = id,  //修改记录编号
                        Details = "{\"NewData\":{\"Status\":" + (int)Status.Approve + "},\"OldData\":{\"Status\":" + (int)Status.ApproveWait + "}}",   //修改详细内容 json格式
                        UserName = SiteContext.Current.Admin.AdministratorName, //当前用户名
                        IpAddress = clientIp, //客户端Ip
                        SubmitTime = submitTime  //提交时间
                    };
                historyList.Add(history);
            }

            //保存历史记录
            ArchiveHistoryLogic.BatchAdd(historyList);
        }
        /// <summary>
        /// 批量归档未审核处理业务
        /// </summary>
        /// <param name="ids">编号</param>
        public void BatchAddApproveWaitFilingHistory(IEnumerable<int> ids)
        {
            var historyList = new List<ArchiveHistory>();
            foreach (var id in ids)
            {
                // Combines both changes in one detail: Archived false to true and Status from
                // Approve to ApproveWait.
                var history =
                    new ArchiveHistory
                    {
                        SourceId = id, //修改记录编号
                        Details = "{\"NewData\":{\"Archived\":true,\"Status\":" + (int)Status.ApproveWait + "},\"OldData\":{\"Archived\":false,\"Status\":" + (int)Status.Approve + "}}", //修改详细内容 json格式
                        UserName = SiteContext.Current.Admin.AdministratorName, //当前用户名
                        IpAddress = IPHelper.GetClientIP(), //客户端Ip
                        SubmitTime = DateTime.Now //提交时间
                    };
                historyList.Add(history);
            }
            //保存历史记录
            ArchiveHistoryLogic.BatchAdd(historyList);
        }


        /// <summary>
        /// 批量归档处理业务
        /// </summary>
        /// <param name="contents"></param>
        /// <param name="isRelease">是否是专题归档</param>
        /// <returns></returns>
        public void BatchAddFilingHistory(IEnumerable<Archive> contents, bool isRelease = false)
        {
            var historyList = new List<ArchiveHistory>();
            foreach (var content in contents)
            {
                // Default detail records only the archive flag change.
                string detailJson = "{\"NewData\":{\"Archived\":true},\"OldData\":{\"Archived\":false}}";
                // Only items that are currently Approve, and only when isRelease is true, also
                // record a status drop to ApproveWait; every other item keeps the archive-only
                // detail.
                if (isRelease&&content.Status==Status.Approve)
                {
                    detailJson =
                        "{\"NewData\":{\"Archived\":true,\"Status\":" + (int)Status.ApproveWait + "},\"OldData\":{\"Archived\":false,\"Status\":" + (int)Status.Approve + "}}";
                }
                //添加历史记录
                var history = new ArchiveHistory
                    {
                        SourceId = content.ContentId,   //修改记录编号
                        Details = detailJson,   //修改详细内容 json格式
                        UserName = SiteContext.Current.Admin.AdministratorName, //当前用户名
                        IpAddress = IPHelper.GetClientIP(), //客户端Ip
                        SubmitTime = DateTime.Now    //提交时间
                    };
                historyList.Add(history);
            }

            //保存历史记录
            ArchiveHistoryLogic.BatchAdd(historyList);
        }

        /// <summary> 计算字节数、图片数量、视频数量、音频数量 </summary>
        public void ComputeElementQuantity(Archive model)
        {
            // Null or empty content leaves all four counts at whatever values the model already
            // had.
            if (!string.IsNullOrEmpty(model.Content))
            {
                // The content is parsed again for each count, so a single call parses the same
                // HTML five times.
                model.WordQuantity = NSoupClient.Parse(model.Content).Text().Length;
                model.PhotoQuantity = NSoupClient.Parse(model.Content).Select("img").Count;
                // MultimediaQuantity is the sum of video and embed tags; for example, two video
                // tags and one embed give 3.
                model.MultimediaQuantity = NSoupClient.Parse(model.Content).Select("video").Count;
                model.MultimediaQuantity += NSoupClient.Parse(model.Content).Select("embed").Count;
                model.AudioQuantity = NSoupClient.Parse(model.Content).Select("audio").Count;
            }
        }

        /// <summary>
        /// 保存不审核原因
        /// </summary>
        /// <param name="contentId">信息编号</param>
        /// <param name="notApproveOpinion">不审核原因</param>
        /// <param name="notApproveTime">不审核时间</param>
        public override void SaveNotApproveOpinion(int contentId, string notApproveOpinion, DateTime notApproveTime)
        {
            // The administrator id is written as the constant 1, while the content id, opinion and
            // time come from the caller.
            var model = new ArchiveNotApproveOpinion
            {
                ContentId = contentId,
                AdministratorId = 1,
                NotApproveOpinion = notApproveOpinion,
                NotApproveTime = notApproveTime
            };

            archiveNotApproveOpinionLogic.Add(model);
        }

        /// <summary>
        /// 判断当前内容对至少一个所在的栏目是否可编辑
        /// </summary>
        /// <param name="id">模型编号</param>
        /// <returns>是否可编辑</returns>
        public bool Editable(int id)
        {
            // The helper is resolved from a new DI scope, and the using declaration disposes that
            // scope when the method returns.
            using var scope = serviceScopeFactory.CreateScope();
            var serviceProvider = scope.ServiceProvider;
            var baseContentLogicHelper = serviceProvider.GetService<BaseContentLogicHelper>();
            return baseContentLogicHelper.Editable<Archive>(id);
        }

        /// <summary>批量更新编辑复制</summary>
        public override void BatchModifyContent(List<Archive> pushModels, Archive newModel)
        {
            // Content is copied only when the list is non-null, has items and newModel is
            // non-null; the base method below runs in every case, even with a null or empty list.
            if (pushModels != null && pushModels.Any() && newModel != null)
            {
                // Every pushed model gets the new body before the base call, so the base sees the
                // updated Content.
                pushModels.ForEach(x => x.Content = newModel.Content);
            }
            base.BatchModifyContent(pushModels, newModel);
        }

        public override bool IsSameContent(Archive newModel, Archive sourceModel)
        {
            // Null content on either model is replaced with an empty string. This changes the
            // caller's objects, not just local copies.
            newModel.Content = newModel.Content ?? string.Empty;
            sourceModel.Content = sourceModel.Content ?? string.Empty;
            // When the source has a positive UserId, markup is stripped before comparing, so
            // "<p>a</p>" and "a" count as the same; otherwise the raw HTML must match exactly.
            if (sourceModel.UserId > 0)
            {
                return base.IsSameContent(newModel, sourceModel)
                       && string.Equals(newModel.Content.RemoveHtml(), sourceModel.Content.RemoveHtml());
            }

            return base.IsSameContent(newModel, sourceModel) && string.Equals(newModel.Content, sourceModel.Content);
        }
        /// <summary>
        /// 根据最新栏目更新内容信息，主要用于栏目迁移
        /// </summary>
        /// <param name="oldNode">移动前栏目</param>
        /// <param name="newNode">移动后栏目</param>
        public override void UpdateDataByNewNode(Node oldNode, Node newNode)
        {
            // Only records in the old node whose ActualContentId is null or 0 are included. Their
            // ids are read before the base move because the query filters on the old node id.
            var contentIdlist = GetMany(x => x.NodeId == oldNode.NodeId && (!x.ActualContentId.HasValue || x.ActualContentId == 0)).Select(x => x.ContentId).ToList();
            base.UpdateDataByNewNode(oldNode, newNode);
            // History entries are built from the old and new site ids and saved together in one
            // batch.
            var histories = GetBatchMoveNodeHistory<ArchiveHistory>(contentIdlist, oldNode.SiteId, newNode.SiteId);
            ArchiveHistoryLogic.BatchAdd(histories);
        }
        /// <summary>
        /// 信息管理的修改方法（各个字段可能进行了修改）
        /// </summary>
        public void InfoManageUpdate(Archive model, string currentAdministratorName)
        {
            // Element counts are recalculated first, so the model passed to the helper carries
            // current word, photo, media and audio counts.
            ComputeElementQuantity(model);
            var scope = serviceScopeFactory.CreateScope();
            var serviceProvider = scope.ServiceProvider;
            var baseContentLogicHelper = serviceProvider.GetService<BaseContentLogicHelper>();
            baseContentLogicHelper.InfoManageUpdate(model, currentAdministratorName);
        }

        /// <summary>
        /// 批量互动操作的修改方法
        /// </summary>
        public override void ModifyAsync(Archive model, string currentAdministratorName)
        {
            // History is stored before ModifyModel runs, so a failure while modifying happens
            // after the history row already exists.
            ArchiveHistoryLogic.CreateByAsync(model, currentAdministratorName); //先保存记录史
            ModifyModel(model);
        }
        /// <summary>
        /// 更新备份信息
        /// </summary>
        /// <param name="virtualModel"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public override Archive UpdateViturlModel(Archive virtualModel, Archive model)
        {
            // Only title, full title, subheading, content, featured image, publish time, link,
            // intro, keyword and department are copied; status, node and all other fields of the
            // copy stay as they were. The same instance is returned.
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
        /// 设置档案标号
        /// </summary>
        /// <param name="model"></param>
        public void SetArchiveFileNumber(Archive model)
        {
            // Numbering happens only when a rule is configured and the model asks for system
            // generation; otherwise FileNumber is left unchanged.
            if (!string.IsNullOrEmpty(BaseConfig<ContentManageConfig>.Instance.ArchiveFileNumberRule)&&model.FileNumberType== IdentifierType.SystemGeneration)
            {
                lock (Locker)
                {
                    // The previous number comes from the record with the highest ContentId that
                    // has a file number, not from the numerically largest serial.
                    var lastFileNumber = FirstOrDefault(m => !string.IsNullOrEmpty(m.FileNumber), "ContentId Desc")?.FileNumber;
                    // With no numbered record yet, numbering starts at "1".
                    var currentSerialNumber = "1";
                    if (!string.IsNullOrEmpty(lastFileNumber))
                    {
                        //**取出最大流水号
                        var serialNumberLength = BaseConfig<ContentManageConfig>.Instance.ArchiveFileNumberSerialNumberLength;
                        // If the configured serial length is zero or negative, the serial stays
                        // "1" whatever the last number was.
                        if (serialNumberLength > 0)
                        {
                            // Takes the trailing serial-length characters. With length 4 and
                            // "ABC0042" this gives "0042", which becomes 42, then 43, then "43",
                            // padded later to "0043". A number shorter than the length is used
                            // whole.
                            var lastFileNumberSerialNumber = lastFileNumber.Length >= serialNumberLength
                                ? lastFileNumber.Substring(lastFileNumber.Length - serialNumberLength)
                                : lastFileNumber;
                            int intSerialNumberC = 0;
                            // A serial that is not numeric leaves the value at 0, so the next
                            // serial becomes 1.
                            int.TryParse(lastFileNumberSerialNumber, out intSerialNumberC);
                            intSerialNumberC++;
                            currentSerialNumber = intSerialNumberC.ToString();
                        }
                    }
                    // A missing DepartmentId is looked up as 0.
                    var department = dispatchDepartmentLogic.GetEntity(x => x.DepartmentId == model.DepartmentId.GetValueOrDefault(0));
                    //判断流水号是否有效
                    if (!string.IsNullOrWhiteSpace(currentSerialNumber))
                    {
                        // A missing NodeId is looked up as 0. The same model is passed both as the
                        // archive and as the content argument below.
                        var node = contentNodeLogic.GetEntity(model.NodeId.GetValueOrDefault());
                        var site = siteLogic.CurrentSite();
                        model.FileNumber = ReplaceArchiveFileNumberRule(node, model, department, currentSerialNumber, site, model);
                    }
                }
            }
        }
        /// <summary>
        /// 归档字段选项集合
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<SelectListItem> GetWritingDepartmentSelectListItems()
        {
            // Options come only from records with a non-empty WritingDepartment, and each option
            // uses that text for both Text and Value. The method is virtual, so a subclass can
            // change the source.
            return Repository.GetMany(x => !string.IsNullOrEmpty(x.WritingDepartment)).Select(
                        s => new SelectListItem() { Text = s.WritingDepartment, Value = s.WritingDepartment }
                        ).Distinct();
        }
        /// <summary>
        /// Same pattern as above, built from the ArchivesRoom values.
        /// </summary>
        public IEnumerable<SelectListItem> GetArchivesRoomSelectListItems()
        {
            return Repository.GetMany(x => !string.IsNullOrEmpty(x.ArchivesRoom)).Select(
                        s => new SelectListItem() { Text = s.ArchivesRoom, Value = s.ArchivesRoom }
                        ).Distinct();
        }
        /// <summary>
        /// Lists cabinets only within the given room, for a cascading room-then-cabinet choice.
        /// </summary>
        public IEnumerable<SelectListItem> GetFileCabinetSelectListItems(string archiveRoom)
        {
            return Repository.GetMany(x => x.ArchivesRoom == archiveRoom && !string.IsNullOrEmpty(x.FileCabinet)).Select(
                        s => new SelectListItem() { Text = s.FileCabinet, Value = s.FileCabinet }
                        ).Distinct();
        }
        /// <summary>
        /// Lists boxes only within the given room and cabinet pair.
        /// </summary>
        public IEnumerable<SelectListItem> GetFileBoxSelectListItems(string archiveRoom, string fileCabinet)
        {
            return Repository.GetMany(x => x.ArchivesRoom == archiveRoom && x.FileCabinet == fileCabinet && !string.IsNullOrEmpty(x.FileBox)).Select(
                        s => new SelectListItem() { Text = s.FileBox, Value = s.FileBox }
                        ).Distinct();
        }

        /// <summary>
        /// Plain-string version of the cabinet options; Distinct on strings removes duplicate
        /// names.
        /// </summary>
        public IEnumerable<string> GetFileCabinetList(string archiveRoom)
        {
            return Repository.GetMany(x => x.ArchivesRoom == archiveRoom && !string.IsNullOrEmpty(x.FileCabinet)).Select( 
                        s =>  s.FileCabinet
                        ).Distinct();
        }
        /// <summary>
        /// Plain-string version of the box options for one room and cabinet.
        /// </summary>
        public IEnumerable<string> GetFileBoxList(string archiveRoom, string fileCabinet)
        {
            return Repository.GetMany(x => x.ArchivesRoom == archiveRoom && x.FileCabinet == fileCabinet && !string.IsNullOrEmpty(x.FileBox)).Select(
                        s => s.FileBox
                        ).Distinct();
        }
        #endregion

        #region 仅限本类使用
        /// <summary>
        /// 通过 id 获取所有历史记录
        /// </summary>
        /// <param name="contentId">信息编号</param>
        /// <returns>所有历史记录集合</returns>
        protected override IEnumerable<BaseHistory> GetHistoriesById(int contentId)
        {
            // History rows are matched by SourceId, the same field the batch methods fill with the
            // content id.
            return ArchiveHistoryLogic.GetMany(h => h.SourceId == contentId);
        }

        /// <summary>
        /// Tells the base logic which deleted-record category archive deletions belong to.
        /// </summary>
        protected override DeletedRecordType GetDeletedRecordType()
        {
            return DeletedRecordType.Archive;
        }
        /// <summary>
        /// 批量归档处理
        /// </summary>
        /// <param name="ids"></param>
        protected override void OnBatchFilingExecuting(ICollection<int> ids)
        {
            //添加历史记录
            BatchAddFilingHistory(ids);
        }

        /// <summary>
        /// 批量归档未审核处理
        /// </summary>
        /// <param name="ids"></param>
        protected override void OnBatchFilingExecutingApproveWait(ICollection<int> ids)
        {
            //添加历史记录
            BatchAddApproveWaitFilingHistory(ids);
        }
        /// <summary>
        /// 修改方法提取
        /// </summary>
        /// <param name="content"></param>
        private void ModifyModel(Archive content)
        {
            // A positive ActualContentId marks this record as linked to another. The stored entity
            // is reloaded, and only the fields listed below are overwritten; everything else keeps
            // its stored value.
            if (content.ActualContentId.GetValueOrDefault() > 0)
            {
                var model = GetEntity(content.ContentId);
                model.Title = content.Title;
                model.TitleIntact = content.TitleIntact;
                model.Subheading = content.Subheading;
                model.ContentViewPath = content.ContentViewPath;
                model.ExtendContent = content.ExtendContent;
                model.Hits = content.Hits;
                model.Priority = content.Priority;
                model.Status = content.Status;
                model.AuditProcessStepStatus = content.AuditProcessStepStatus;
                model.PublishTime = content.PublishTime;
                model.IsNotApprove = content.IsNotApprove;
                model.Archived = content.Archived;
                model.AutoSync = content.AutoSync;
                model.ArchivedTime = content.ArchivedTime;
                // TimedPublishTime is kept only when the new status is ApproveWait; any other
                // status clears it to null.
                model.TimedPublishTime = model.Status == Status.ApproveWait ? content.TimedPublishTime : null;
                base.Modify(model);
            }
            else
            {
                // Source-record path: each record returned by GetVirtualContent gets the shared
                // fields before the source itself is saved.
                var scope = serviceScopeFactory.CreateScope();
                var serviceProvider = scope.ServiceProvider;
                var baseContentLogicHelper = serviceProvider.GetService<BaseContentLogicHelper>(); 
                var contentIdList = GetVirtualContent(content.ContentId).Select(c => c.ContentId);
                if (contentIdList.Any())
                {
                    foreach (var contentId in contentIdList)
                    {
                        var item = GetEntity(contentId);
                        // The snapshot is taken before UpdateViturlModel changes the item, so
                        // AutoSyncPushContent receives both the old and new state.
                        var sourceModel = AutoMapperHelper.AutoMapTo<Archive, Archive>(item);
                        // Ids whose entity cannot be loaded are skipped.
                        if (item != null)
                        {
                            item = UpdateViturlModel(item, content);
                            base.Modify(item);
                            baseContentLogicHelper.AutoSyncPushContent<Archive>(item, sourceModel);
                        }
                    }
                }

                // The source is saved last, with all of its fields as passed in.
                base.Modify(content);
            }
        }

        /// <summary>
        /// 替换栏目文件编号规则
        /// </summary>
        /// <param name="node">内容所属的具体栏目</param>
        /// <param name="archive">档案信息，外部条件</param>
        /// <param name="department">当前所使用的部门对象，外部条件</param>
        /// <param name="currentMaxSerialNumber">当前正在使用的最大序列号</param>
        /// <param name="site">当前站点</param>
        /// <param name="model">文章</param>
        /// <returns></returns>
        private string ReplaceArchiveFileNumberRule(Node node, Archive archive, GlobalDepartment department,
           string currentMaxSerialNumber, Site site, IContent model)
        {
            // The time is read once, so Year, Month and Day always come from the same moment.
            DateTime currentDateTime = DateTime.Now;
            if (node != null)
            {
                // The department fallback is used only when a node exists; with no node and no
                // department, the department placeholders become "0".
                department = department ?? GetDeparent(model, node);
            }
            //{SiteCode}替换
            string codeSite = !string.IsNullOrWhiteSpace(site.SiteCode)
                                  ? site.SiteCode
                                  : site.SiteId.ToString();
            //补足编码
            codeSite = codeSite.PadLeft(3, '0');

            //**** 为空的情况设定
            const string isEmpty = "0";
            //*****补足序列号为0的数量
            currentMaxSerialNumber =
                currentMaxSerialNumber.PadLeft(BaseConfig<ContentManageConfig>.Instance.ArchiveFileNumberSerialNumberLength, '0');
            // Placeholders are filled in order, and any missing archive or department value
            // becomes "0". A blank NodeCode becomes "000", and the site code is padded to three
            // characters, so site id 7 gives "007".
            string strFileNumber = BaseConfig<ContentManageConfig>.Instance.ArchiveFileNumberRule.Replace("{SiteCode}", codeSite)
                                       .Replace("{ConfidentialityPeriodId}", (archive?.ConfidentialityPeriodId.HasValue == true )? archive.ConfidentialityPeriodId.ToString() : isEmpty)   //密级
                                       .Replace("{ArchivesRoom}", archive?.ArchivesRoom ?? isEmpty)    //档案室
                                       .Replace("{FileCabinet}", archive?.FileCabinet ?? isEmpty)    //文件柜
                                       .Replace("{FileBox}", archive?.FileBox ?? isEmpty)      //文件盒
                                       .Replace("{OrganizationCode}", department?.OrganizationCode ?? isEmpty)      //机构代码
                                       .Replace("{DepartmentIdentifier}", department?.Identifier ?? isEmpty)//部门标识
                                       .Replace("{DepartmentId}", department?.DepartmentId.ToString() ?? isEmpty)
                                       .Replace("{Year}", currentDateTime.ToString("yyyy"))
                                       .Replace("{Month}", currentDateTime.ToString("MM"))
                                       .Replace("{Day}", currentDateTime.ToString("dd"))
                                       .Replace("{NodeCode}", !string.IsNullOrWhiteSpace(node?.NodeCode??string.Empty) ? node?.NodeCode ?? string.Empty : "000");
            // The serial is always appended after the template rather than through a placeholder.
            // For example, "{SiteCode}-{Year}-" with site 7, serial "43" and length 4 gives
            // "007-", then the four-digit current year, then "-0043".
            strFileNumber += currentMaxSerialNumber;
            return strFileNumber;
        }
 

 
        #endregion
    }
}
