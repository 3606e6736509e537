/*
 * Cached logic over ContentMold records that maps a mold id to the model type storing its content.
 * GetMoldType loads the mold through the cached base logic and switches on its MoldType to choose
 * one of six entity types.
 */
using System;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class ContentMoldLogic : CachedBaseLogic<ContentMold, GenericCachedRepository<ContentMold, ContentManageDbContext>>
    {
        public ContentMoldLogic(GenericCachedRepository<ContentMold, ContentManageDbContext> repository)
            : base(repository)
        {

        }


        /// <summary>
        /// 获取模型实体类型
        /// </summary>
        /// <param name="moldId">模型编号</param>
        /// <returns></returns>
        public Type GetMoldType(int moldId)
        {
            ContentMold entity = GetEntity(moldId);
            // Stays null for any MoldType without a case below.
            Type mold = null;
            // The entity is read without a null check, so moldId must name an existing mold. For
            // example, a mold whose MoldType is Photo yields typeof(Photo).
            switch (entity.MoldType)
            {
                case MoldType.Content:
                    mold = typeof(Content);
                    break;
                case MoldType.Article:
                    mold = typeof(Article);
                    break;
                case MoldType.Photo:
                    mold = typeof(Photo);
                    break;
                case MoldType.Video:
                    mold = typeof(Video);
                    break;
                case MoldType.PublicInformation:
                    mold = typeof(PublicInformation);
                    break;
                case MoldType.Archive:
                    mold = typeof(Archive);
                    break;
            }
            return mold;
        }
    }
}
