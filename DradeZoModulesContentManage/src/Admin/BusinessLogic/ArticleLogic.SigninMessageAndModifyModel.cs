/*
 * Notifies users by mail and phone message that an article awaits their signin, and saves article
 * edits while keeping mapped copies and their source article in step. SendSigninMessage runs its
 * checks in order: notice config, its two switches, the global mail and phone message switches,
 * then article status. The first failing check returns a reason text; otherwise it queues messages
 * per user, flags those users' signin log rows as notified and returns an empty string.
 * ModifyModel branches on ActualContentId: a mapped copy has its fields copied onto the stored
 * entity, while a source article first updates and pushes each mapped copy, then saves itself,
 * updates its signin log and sends notices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.PhoneMessage;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Mail;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    ///     文章
    /// </summary>
    public partial class ArticleLogic : BaseContentLogic<Article>, IAutomaticMatchingFilterConstraint<Article>
    {

        /// <summary>
        ///     发送签收内容通知消息
        /// </summary>
        /// <param name="userIds"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        private string SendSigninMessage(List<int> userIds, Article content)
        {
            // An empty string means success; every guard below returns a non-empty reason instead.
            string message = string.Empty;
            var config = ContentNoticeConfig.Instance.SigninMessageConfig;
            if (config == null)
            {
                message = "未配置签收短信和邮件通知模板，请在运维中心配置后重新发送通知！";
                return message;
            }
            // Both notice switches off in the config stops here, before the global mail and phone
            // message settings are looked at.
            if (!config.EnabledMailNotice && !config.EnabledPhoneMessageNotice)
            {
                message = "未启用邮箱和短信功能！";
                return message;

            }
            // Even with notices enabled in config, nothing can go out when neither global mail nor
            // the phone message provider is on, so the same reason is returned.
            if (!MailConfig.Instance.EnabledMail && !phoneMessageEnabledProvider.IsEnabled())
            {
                message = "未启用邮箱和短信功能！";
                return message;
            }

            // Only approved articles qualify; a draft or ApproveWait article returns the reason
            // and touches no signin logs.
            if (content.Status != Status.Approve)
            {
                message = "只有已发布文章才能发送签收短信通知！";
                return message;
            }
            var updateSigninUserList = new List<int>();
            // An empty userIds list skips sending and the log update, and the empty success string
            // is returned.
            if (userIds.Any())
            {
                var users = userProvider.GetUsersByUserIds(userIds.ToArray());
                if (config.EnabledMailNotice)
                {
                    try
                    {
                        // The {Title} placeholder is filled once and the same text goes to every
                        // recipient.
                        var template = config.MailNoticeTemplate.Replace("{Title}", content.Title);
                        //获取需要发送邮件的用户
                        foreach (var user in users.Where(v => !string.IsNullOrEmpty(v.Email)))
                        {
                            //异步发送
                            Task.Run(async () => await mailer.AsyncSend(user.Email, "签收文章提醒", template));
                            // The user is recorded as soon as the send is queued, not when it
                            // finishes; users without an email were filtered out above.
                            updateSigninUserList.Add(user.UserId);
                        }

                    }
                    catch (Exception ex)
                    {
                        logger.AddFileLogByAsync(ex, "发送邮件失败：" + ex.GetBaseExceptionMessage());
                    }

                }
                if (config.EnabledPhoneMessageNotice)
                {
                    try
                    {
                        var template = config.PhoneMessageNoticeTemplate.Replace("{Title}", content.Title);
                        foreach (var kv in users.Where(v => !string.IsNullOrEmpty(v.PhoneNumber)))
                        {
                            //异步发送
                            phoneMessageHandleProvider
                                .Add(kv.PhoneNumber, template, ModuleName, SiteContext.Current.SiteId,
                                    PhoneMessageModule.Signin, DateTime.Now.AddMinutes(15));
                            // A user with both an email and a phone number is added here a second
                            // time.
                            updateSigninUserList.Add(kv.UserId);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.AddFileLogByAsync(ex, "发送短信失败：" + ex.GetBaseExceptionMessage());
                    }

                }

                // For example [7, 9, 7] becomes [7, 9], so user 7, who got both mail and a phone
                // message, is counted once.
                updateSigninUserList = updateSigninUserList.Distinct().ToList();
                // Only this article's log rows for the notified users get IsNotification set;
                // other fields are left as they are.
                signinLogLogic.BatchUpdate(v => updateSigninUserList.Contains(v.UserId) && v.ContentId == content.ContentId,
                   pi => new SigninLog { IsNotification = true });
            }
            return message;
        }

        /// <summary>
        ///     如果存在活化实体，就更新映射实体，并且自动同步映射关系，反之亦然。
        /// </summary>
        /// <param name="article"> </param>
        private void ModifyModel(Article article)
        {
            // ActualContentId above 0 marks the article as a mapped copy; null or 0 treats it as
            // the source article.
            if (article.ActualContentId.GetValueOrDefault() > 0)
            {
                //如果存在映射实体，先更新映射实体。 
                var entity = GetEntity(article.ContentId);

                // Only the fields listed below are copied onto the stored entity, so any other
                // stored field keeps its saved value.
                entity.Title = article.Title;
                entity.TitleIntact = article.TitleIntact;
                entity.Subheading = article.Subheading;
                entity.ContentViewPath = article.ContentViewPath;
                entity.ExtendContent = article.ExtendContent;
                entity.Hits = article.Hits;
                entity.Priority = article.Priority;
                entity.Status = article.Status;
                entity.IsNotApprove = article.IsNotApprove;
                entity.AuditProcessStepStatus = article.AuditProcessStepStatus;
                entity.FeaturedImage = article.FeaturedImage;
                entity.PublishTime = article.PublishTime;
                // A timed publish time is kept only while the status is ApproveWait; any other
                // status clears it.
                entity.TimedPublishTime = article.Status == Status.ApproveWait ? article.TimedPublishTime : null;
                entity.PublicationForm = article.PublicationForm;
                entity.SecretMatters = article.SecretMatters;
                entity.Department = article.Department;
                entity.Author = article.Author;
                entity.ArticleRelatedPhotos = article.ArticleRelatedPhotos;
                entity.RelationCount = article.RelationCount;
                entity.Archived = article.Archived;
                entity.AutoSync = article.AutoSync;
                entity.ArchivedTime = article.ArchivedTime;
                entity.TimedApproveWaitTime = article.TimedApproveWaitTime;

                entity.Content = article.Content;
                entity.Intro = article.Intro;
                entity.Keyword = article.Keyword;
                entity.CopyFrom = article.CopyFrom;

                base.Modify(entity);
            }
            else
            {
                // The scope is disposed when the method returns, so the helper resolved from it is
                // used only inside this branch.
                using var scope = serviceScopeFactory.CreateScope();
                var sp = scope.ServiceProvider;
                var bl = sp.GetService<BaseContentLogicHelper>();

                var virtualContentIds = GetVirtualContent(article.ContentId).Select(c => c.ContentId);
                if (virtualContentIds.Any())
                {
                    //如果是活化实体，不存在映射实体，更新活化实体，并且自动同步映射实体。
                    foreach (var id in virtualContentIds)
                    {
                        var entity = GetEntity(id);
                        // This snapshot of the copy's state before the update is passed to
                        // AutoSyncPushContent as the prior state.
                        var before = entity.AutoMapTo<Article, Article>();
                        if (entity != null)
                        {
                            entity = UpdateViturlModel(entity, article);
                            base.Modify(entity);

                            bl.AutoSyncPushContent(entity, before);
                        }
                    }
                }
                // The source article is saved after all of its mapped copies.
                base.Modify(article);


                // The signin log is updated after the save, and the notices are sent once that is
                // done.
                ModifSigninLog(article);

                //发送签收短信
                SendSigninMessage(article.ContentId);
            }
        }
    }
}
