using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Abstractions.Helpers;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Modules.DataCenter.Services;
using DradeZo.Modules.Weibo.Services.Weibo;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        /// <summary>
        /// Queues, updates or removes this content's pending forward on the social channel. Only
        /// acts when the category relation has IsSendWeibo set. Records are matched by ContentId
        /// within the current site.
        /// </summary>
        public async Task SendToExternalSite(T model, ExternalCategoryRelation externalCategoryRelation)
        {
            if (externalCategoryRelation.IsSendWeibo)
            {
                if (model.Status == Status.Approved)
                {
                    //当前时间
                    var time = DateTime.Now;
                    //应该发布的时间
                    var sendDateTime = model.AddedTime;
                    // A past AddedTime is pushed to one minute from now, while a future one is
                    // kept. For example, added at 09:00 and run at 10:30 gives 10:31.
                    if (model.AddedTime < time)
                    {
                        sendDateTime = time.AddMinutes(1);
                    }

                    // With IsAudit set, a new record is always added, even if one already exists
                    // for this content.
                    if (externalCategoryRelation.IsAudit)
                    {
                        var weiboRecord = new WeiboRecord
                        {
                            BoardType = externalCategoryRelation.BoardType,
                            CategoryId = externalCategoryRelation.SelectedCategoryIdsToDbString,
                            ContentId = model.ContentId,
                            FormContentId = model.ContentId,
                            ModelType = WeiboRecord.Model_Type.CommonPosts,
                            UserId = SiteContext.Current.UserId,
                            SiteId = SiteContext.Current.SiteId,
                            Title = model.Title,
                            Text = HtmlRegex.HttpUrlNoProtocolRegex.Replace(SiteContext.Current.PublicResourcePath + model.Body.Replace("{$PublicResourcePath}", ""), "").Substring(2).ToLowerInvariant(),
                            KeyValues = string.Format("{{\"类型\":\"{0}\",\"官网作者\":\"{1}\",\"官网发布时间\":\"{2}\",\"官网审核时间\":\"{3}\",\"文章副标题\":\"{4}\",\"文章来源\":\"{5}\",\"作者署名\":\"{6}\",\"转发等级\":{7}}}",
                                externalCategoryRelation.BoardType,
                                model.AddedUserName,
                                model.AddedTime,
                                DateTime.Now,
                                model.SubTitle,
                                model.Comefrom,
                                model.Author,
                                (int)externalCategoryRelation.TransferPriority),
                            ModificationTime = sendDateTime,
                            Status = externalCategoryRelation.IsApprove ? WeiboRecord.Record_Status.ToBeAudited : WeiboRecord.Record_Status.Approved,
                            IsAutoSend = true
                        };
                        await weiboRecordLogic.Add(weiboRecord);
                    }
                    else
                    {
                        // Without IsAudit, this call toggles: an existing record is deleted and
                        // nothing is added, and a new one is added only when none exists.
                        var weiboRecord = await weiboRecordLogic.GetFirstAsync(o => o.ContentId == model.ContentId && o.SiteId == SiteContext.Current.SiteId);
                        if (weiboRecord != null)
                        {
                            await weiboRecordLogic.DeleteByKey(weiboRecord.RecordId).ConfigureAwait(false);
                        }
                        else
                        {
                            var weiboRecord2 = new WeiboRecord
                            {
                                BoardType = externalCategoryRelation.BoardType,
                                CategoryId = externalCategoryRelation.SelectedCategoryIdsToDbString,
                                ContentId = model.ContentId,
                                FormContentId = model.ContentId,
                                ModelType = WeiboRecord.Model_Type.CommonPosts,
                                UserId = SiteContext.Current.UserId,
                                SiteId = SiteContext.Current.SiteId,
                                Title = model.Title,
                                Text = HtmlRegex.HttpUrlNoProtocolRegex.Replace(SiteContext.Current.PublicResourcePath + model.Body.Replace("{$PublicResourcePath}", ""), "").Substring(2).ToLowerInvariant(),
                                KeyValues = string.Format("{{\"类型\":\"{0}\",\"官网作者\":\"{1}\",\"官网发布时间\":\"{2}\",\"官网审核时间\":\"{3}\",\"文章副标题\":\"{4}\",\"文章来源\":\"{5}\",\"作者署名\":\"{6}\",\"转发等级\":{7}}}",
                                    externalCategoryRelation.BoardType,
                                    model.AddedUserName,
                                    model.AddedTime,
                                    DateTime.Now,
                                    model.SubTitle,
                                    model.Comefrom,
                                    model.Author,
                                    (int)externalCategoryRelation.TransferPriority),
                                ModificationTime = sendDateTime,
                                Status = externalCategoryRelation.IsApprove ? WeiboRecord.Record_Status.ToBeAudited : WeiboRecord.Record_Status.Approved,
                                IsAutoSend = true
                            };
                            await weiboRecordLogic.Add(weiboRecord2);
                        }
                    }
                }
                else
                {
                    // Content that is not Approved only refreshes an existing record and never
                    // creates one.
                    var weiboRecord = await weiboRecordLogic.GetFirstAsync(o => o.ContentId == model.ContentId && o.SiteId == SiteContext.Current.SiteId).ConfigureAwait(false);
                    if (weiboRecord != null)
                    {
                        weiboRecord.BoardType = externalCategoryRelation.BoardType;
                        weiboRecord.CategoryId = externalCategoryRelation.SelectedCategoryIdsToDbString;
                        weiboRecord.Title = model.Title;
                        // Unlike the add paths, the text here gets no PublicResourcePath prefix,
                        // no Substring(2) and no lower-casing.
                        weiboRecord.Text = HtmlRegex.HttpUrlNoProtocolRegex.Replace(model.Body.Replace("{$PublicResourcePath}", ""), "");
                        weiboRecord.ModificationTime = DateTime.Now;
                        // The record is reset to ToBeSend with the current time, whatever its
                        // previous state.
                        weiboRecord.Status = WeiboRecord.Record_Status.ToBeSend;
                        await weiboRecordLogic.Update(weiboRecord);
                    }
                }
            }
        }
    }
}
