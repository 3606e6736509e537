/*
 * Defines how a content model saves collected data and answers lookups about its models and nodes.
 * Create reports failure through a zero id plus errorMessage instead of an exception.
 */
using System.Collections.Generic;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 数据采集的模型提供者：把采集到的一条数据保存为该模型的内容
    /// </summary>
    public interface IDataCollectionModelProvider
    {
        string DataCollectionModelProviderName { get; }

        string DataCollectionModelProviderDisplayName { get; }

        /// <summary>
        /// 保存采集到的数据，返回内容Id；失败时返回 0 并给出 errorMessage
        /// </summary>
        int Create(Dictionary<string, string> dictionary, string nodeName, int nodeId, string currentAdministratorName, string url, int? contentId, bool isApproved, bool isFirstImageUsed, bool isDownLoadImage, bool isDownLoadFile, int imageIntervalTime, out string errorMessage, bool isUpdateAll = false);

        string GetModelName(int nodeId);

        int GetModelId(int modelId);

        bool IsAvailableCategory(int modelId);

        bool IsAvailableNodeId(int modelId);

        /// <summary>
        /// Refreshes the route addresses of the given content ids, such as the ids that Create
        /// returns.
        /// </summary>
        void UpdateRouteUrl(List<int> contentIds);
    }
}
