/*
 * Implemented per module and looked up through DeletedRecordProviders. Returns MVC model metadata
 * for one record type.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace DradeZo.Foundation.Logging
{
    /// <summary>
    /// 模块为删除记录的恢复界面提供模型的元数据
    /// </summary>
    public interface IDeletedRecordProvider
    {
        ModelMetadata GetModelMetaData(DeletedRecordType deletedRecordType);
    }
}
