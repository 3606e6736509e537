/*
 * Picks the data collection model provider for a model type name.
 */
namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 按模型类型取数据采集的模型提供者
    /// </summary>
    public interface IDataCollectionModelProviderFactory
    {
        IDataCollectionModelProvider GetDataCollectionModelProvider(string moldType);
    }
}
