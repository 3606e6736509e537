/*
 * Maps a deleted-record type to its model class (Content, Article, Photo or Video). It then asks
 * the current model metadata provider for the metadata of that class.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Logging;
using DradeZo.Modules.ContentManage.Models;
using System;

namespace DradeZo.Modules.ContentManage.Business
{
    public class ContentManageDeletedRecordProvider : IDeletedRecordProvider
    {
        #region IDeletedRecordProvider 成员

        public ModelMetadata GetModelMetaData(DeletedRecordType deletedRecordType)
        {
            // Stays null for any enum value the switch does not list, and that null is handed to
            // GetMetadataForType as it is.
            Type type = null;
            switch (deletedRecordType)
            {
                case DeletedRecordType.Content:
                    type = typeof(Content);
                    break;
                case DeletedRecordType.Article:
                    type = typeof(Article);
                    break;
                case DeletedRecordType.Photo:
                    type = typeof(Photo);
                    break;
                case DeletedRecordType.Video:
                    type = typeof(Video);
                    break;
            }
            // No model instance is supplied, only the type, so the metadata describes the class
            // itself and not a particular deleted record.
            return ModelMetadataProviders.Current.GetMetadataForType(null, type);
        }

        #endregion
    }
}
