/*
 * Clears cached data for content items and the content related to them, marks content as archived,
 * turns not-approved opinions into view models, and counts URL dictionary entries for related
 * content. Each generic helper parses the model type's name into MoldType, so T must share its
 * name with an enum member or Enum.Parse throws. Relations are split by RelateMoldId, and each
 * content type's ids go to that type's BaseContentLogic from GetBaseContentLogic.
 * DeleteRelatedContentCacheByModel loads a content item's relations once and runs the per-type
 * helper for six content types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// BaseContentLogich辅助类
    /// </summary>
    public partial class BaseContentLogicHelper:IInjectedService
    {
        /// <summary>
        /// 删除关联内容的缓存通过（存储的）关联表
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <param name="relateContentRelations"></param>
        /// <param name="update"></param>
        /// <param name="includeDataBaseOutputCache">是否刷新数据库输出缓存</param>
        /// <param name="sendUrlMessage">是否发送URL同步消息</param>
        private void DeleteRelatedContentCacheByRelation<TModel>(IEnumerable<RelatedContentRelation> relateContentRelations, bool update = false, bool includeDataBaseOutputCache = true, bool sendUrlMessage = false)
            where TModel : class, IContent, new()
        {
            MoldType moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);

            // Deferred query: it runs again for Any and for each ToList below. Value throws on a
            // null RelateContentId; the ByModel caller keeps only relations where HasValue is
            // true.
            var currentIds = relateContentRelations.Where(x => x.RelateMoldId == (int)moldType).Select(x => x.RelateContentId.Value);

            // A relation list with no rows of this mold type does nothing here, so calling this
            // once per content type with the same list only touches matching rows.
            if (currentIds.Any())
            {
                var logic = GetBaseContentLogic<TModel>();

                //删除缓存,以及更新静态化
                logic.DeleteContentCacheWithoutRelatedContent(currentIds.ToList(), includeDataBaseOutputCache, sendUrlMessage);

                // Static HTML regeneration is queued only when update is true, for the current
                // site and administrator. DeleteRelatedContentCacheByModel always passes false.
                if (update)
                    staticHtmlContentHelper.BatchAdd<TModel>(SiteContext.Current.SiteId, SiteContext.Current.Admin.AdministratorName, currentIds.ToList(), "删除关联内容-{MoldName}");
            }
        }

        /// <summary>
        /// 删除内容的（存储的）关联内容的缓存
        /// </summary>
        private void DeleteRelatedContentCacheByModel<T>(T model, bool includeDataBaseOutputCache = true, bool sendUrlMessage = false)
            where T : class, IContent, new()
        {
            // A null model returns before Enum.Parse or any query runs.
            if (model == null)
            {
                return;
            }
            MoldType moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(T).Name);
            // Keeps relations owned by this content item and this mold type that point at a
            // related item. Each call below then takes only the relations for its own type.
            var relations = relatedContentRelationLogic.GetMany(x => x.RelateContentId.HasValue && x.ContentId == model.ContentId && x.MoldId == (int)moldType).ToList();
            DeleteRelatedContentCacheByRelation<Article>(relations, false, includeDataBaseOutputCache, sendUrlMessage);
            DeleteRelatedContentCacheByRelation<Content>(relations, false, includeDataBaseOutputCache, sendUrlMessage);
            DeleteRelatedContentCacheByRelation<Photo>(relations, false, includeDataBaseOutputCache, sendUrlMessage);
            DeleteRelatedContentCacheByRelation<Video>(relations, false, includeDataBaseOutputCache, sendUrlMessage);
            DeleteRelatedContentCacheByRelation<PublicInformation>(relations, false, includeDataBaseOutputCache, sendUrlMessage);
            DeleteRelatedContentCacheByRelation<Archive>(relations, false, includeDataBaseOutputCache, sendUrlMessage);
        }

        /// <summary>
        /// 设置归档信息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <returns></returns>
        private T SetFilingModel<T>(T model)
            where T : class, IContent, new()
        {
            // A null model comes back unchanged, with no logic lookup and no cache clearing.
            if (model != null)
            {
                // The logic is fetched only to work out the AutoSync value for this type.
                var logic = GetBaseContentLogic<T>();

                //标记为已归档
                model.Archived = true;

                //更新自动同步字段的值
                model.AutoSync = logic.SetAutoSync(model);

                //设置归档时间
                model.ArchivedTime = DateTime.Now;

                //清除缓存
                DeleteContentCache(model);
            }

            return model;
        }


        /// <summary>
        /// 删除缓存路径
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <param name="sendDeleteApiContentCacheMessage"></param>
        /// <param name="includeDataBaseOutputCache">是否刷新数据库输出缓存</param>
        /// <param name="sendUrlMessage">是否发送Url同步消息</param>
        private void DeleteContentCacheByModel<T>(T model, bool sendDeleteApiContentCacheMessage = true, bool includeDataBaseOutputCache = true, bool sendUrlMessage = false)
            where T : class, IContent, new()
        {
            // The logic is fetched even for a null model, but with a null model nothing else
            // happens.
            BaseContentLogic<T> logic = GetBaseContentLogic<T>();

            if (model != null)
            {
                // The API cache key is removed before the model's own caches are cleared.
                DeleteApiContentCache<T>(model.ContentId, sendDeleteApiContentCacheMessage);
                logic.ClearContentCache(model, includeDataBaseOutputCache, sendUrlMessage);

                // Virtual copies share the source ContentId and are cleared with the same flags as
                // the model.
                List<T> allVitualContent = logic.GetVirtualContent(model.ContentId);

                foreach (var item in allVitualContent)
                {
                    logic.ClearContentCache(item, includeDataBaseOutputCache, sendUrlMessage);
                }

                List<T> dataCenterContent = logic.GetDataCenterContent(model.ContentId);
                foreach (var dataCenterItem in dataCenterContent)
                {
                    // Data-center copies are cleared with ClearContentCache's own default
                    // arguments, not the flags passed to this method.
                    logic.ClearContentCache(dataCenterItem);
                }
            }
        }

        private void DeleteApiContentCache<T>(int contentId, bool sendDeleteApiContentCacheMessage = true)
            where T : class, IContent, new()
        {
            string moldName = typeof(T).Name.ToLower();
            // For an Article with id 42, the key is "PowerCache::Api::article::42".
            string cacheKey = string.Concat("PowerCache::Api::", moldName, "::", contentId.ToString());

            // Both branches remove the local key. Only the true branch also publishes to the
            // ContentViewCache queue.
            if (sendDeleteApiContentCacheMessage)
            {
                powerCache.Remove(cacheKey);
                // The payload uses the full type name, not the lower-cased name in the key, for
                // example "DradeZo.Modules.ContentManage.Models.Article_42".
                rabbitMQHelper.Send("ContentViewCache", typeof(T)?.ToString() + "_" + contentId.ToString());
            }
            else
            {
                powerCache.Remove(cacheKey);
            }
        }

        /// <summary>
        /// 获取内容未通过审核的意见列表
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private List<ContentNotApproveOpinionViewModel> GetContentNotApproveOpinionList(IEnumerable<IContentNotApproveOpinion> list)
        {
            var result = new List<ContentNotApproveOpinionViewModel>();
            // Output order follows input order, and an empty input gives an empty list.
            foreach (IContentNotApproveOpinion item in list)
            {
                var notApproveOpinion = new ContentNotApproveOpinionViewModel();
                notApproveOpinion.NotApproveOpinion = item.NotApproveOpinion;
                // Each opinion must have a non-null Administrator, or a NullReferenceException is
                // thrown.
                notApproveOpinion.AdministratorName = item.Administrator.NickName;
                notApproveOpinion.NotApproveTime = item.NotApproveTime;
                result.Add(notApproveOpinion);
            }
            return result;
        }

        internal BaseContentLogic<TContentModel> GetBaseContentLogic<TContentModel>()
            where TContentModel : class, IContent, new()
        {
            // Calls the overload with null, so that overload's default handling applies.
            return GetBaseContentLogic<TContentModel>(null);
        }


        /// <summary>
        /// 删除关联模型的Url缓存（如在专题模型中加入Archive模型，那么就需要删除Archive的缓存）
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <param name="relateContentRelations"></param>
        /// <param name="priority"></param>
        /// <param name="type"></param>
        /// <param name="isDelete">Url是否已删除</param>
        /// <returns></returns>
        private int GetRelatedContentUrlDictionary<TModel>(List<RelatedContentRelation> relateContentRelations, int priority, int taskId, ActionType type, bool isDelete = false)
            where TModel : class, IContent, new()
        {
            var moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
            // RelateContentId stays nullable here, and the Contains call in the GetMany predicate
            // below works on those nullable ids.
            var relateIds = relateContentRelations.Where(x => x.RelateMoldId == (int)moldType).Select(x => x.RelateContentId);
            int urlDictionaryCount = 0;
            var logic = GetBaseContentLogic<TModel>();
            if (relateIds.Any())
            {
                // The related models are loaded in one query and then handled one by one.
                var relateIdsList = logic.GetMany(x => relateIds.Contains(x.ContentId)).ToList();
                foreach (var model in relateIdsList)
                {
                    // Each call adds its own entry count. The last argument is always false here,
                    // and isDelete is passed through as given.
                    urlDictionaryCount += GetModelUrlDictionary(model, priority, taskId, type, isDelete, false);
                    // Pauses after each model, so a long relation list takes a matching number of
                    // pauses.
                    staticHtmlProvider.Sleep();
                }
            }

            // Returns 0 when no relation matches this mold type.
            return urlDictionaryCount;
        }
    }
}
