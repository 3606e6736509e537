/*
 * Lets entities expose a shared sync flag: Normal or NotSync.
 */
namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 与外部站点同步的数据
    /// </summary>
    public interface IExternalSyncStatus
    {
        ExternalSyncStatus ExternalSyncStatus { get; set; }
    }
}
