/*
 * Builds the dropdown of content molds that a given source mold may cross-push to, and saves
 * batches of allowed-target relation rows. The list is read through the injected ContentMoldLogic,
 * filtered by the source mold's type, and ordered by type and then id. BatchCreate writes through
 * the cached repository that the base logic holds.
 */
namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using DradeZo.Foundation.Data;
    using DradeZo.Foundation.Web;
    using DradeZo.Modules.ContentManage.Data;
    using DradeZo.Modules.ContentManage.Models;
    /// <summary>
    /// 信息允许交叉推送目标模型服务逻辑
    /// </summary>
    public class AllowCrossMoldPushTargetContentMoldLogic : CachedBaseLogic<AllowCrossMoldPushTargetContentMold, GenericCachedRepository<AllowCrossMoldPushTargetContentMold, ContentManageDbContext>>
    {
        /// <summary>
        /// Read-only source of candidate target molds; the relation repository holds no mold names,
        /// so names for the list come from here.
        /// </summary>
        private readonly ContentMoldLogic contentMoldLogic;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="contentMoldLogic"></param>
        public AllowCrossMoldPushTargetContentMoldLogic(GenericCachedRepository<AllowCrossMoldPushTargetContentMold, ContentManageDbContext> repository,
                    ContentMoldLogic contentMoldLogic)
            : base(repository)
        {
            this.contentMoldLogic = contentMoldLogic;
        }

        /// <summary>
        /// 获取可交叉推送目标内容模型的选择列表数据
        /// </summary>
        /// <param name="contentMold">源模型</param>
        /// <returns></returns>
        public IEnumerable<SelectListItem> GetContentMoldsSelectListItems(ContentMold contentMold)
        {
            // Returned even when no mold matches, so callers get an empty list rather than null.
            ICollection<SelectListItem> selectListItems = new List<SelectListItem>();
            List<ContentMold> moldList = new List<ContentMold>();
            // A MoldId of zero or less is treated as an unsaved source, so every mold is offered
            // in the else branch; a saved mold leaves itself out of the list.
            if (contentMold.MoldId > 0)
            {
                Expression<Func<ContentMold, bool>> where = x => x.MoldId != contentMold.MoldId;
                // The allowed targets grow with the source type: PublicInformation may go to
                // PublicInformation, Article or Content; Article may go to Article or Content; any
                // other type only to its own type. Example: a source Article with id 5 lists every
                // Article and Content mold except id 5.
                if (contentMold.MoldType == MoldType.PublicInformation)
                {
                    where = where.And(x => x.MoldType == MoldType.PublicInformation || x.MoldType == MoldType.Article || x.MoldType == MoldType.Content);
                }
                else if (contentMold.MoldType == MoldType.Article)
                {
                    where = where.And(x => x.MoldType == MoldType.Article || x.MoldType == MoldType.Content);
                }
                else
                {
                    where = where.And(x => x.MoldType == contentMold.MoldType);
                }
                // Ordering by MoldType and then MoldId groups the options by type and keeps a
                // fixed order inside each group.
                moldList = this.contentMoldLogic.GetMany(where).OrderBy(x => x.MoldType)?.ThenBy(x => x.MoldId)?.ToList();
            }
            else
            {
                moldList = this.contentMoldLogic.GetAll().OrderBy(x => x.MoldType)?.ThenBy(x => x.MoldId)?.ToList();
            }

            if (moldList != null && moldList.Any())
            {
                foreach (var item in moldList)
                {
                    // Value carries the id as text so the posted choice can be read back as a mold
                    // id; Text is the shown name.
                    selectListItems.Add(new SelectListItem() { Value = item.MoldId.ToString(), Text = item.MoldName });
                }
            }
            return selectListItems;
        }

        /// <summary>
        /// 批量添加
        /// </summary>
        /// <param name="relations"></param>
        public void BatchCreate(IList<AllowCrossMoldPushTargetContentMold> relations)
        {
            // All rows are added first and then saved with one Save call; an empty list still
            // reaches Save.
            Repository.AddRange(relations);
            Repository.Save();
        }
    }
}
