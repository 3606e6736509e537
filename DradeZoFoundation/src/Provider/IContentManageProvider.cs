using System.Collections.Generic;
using DradeZo.Foundation.Search;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 内容管理模块向其他模块提供的节点、站点与内容信息
    /// </summary>
    public interface IContentManageProvider
    {
        /// <summary>
        /// 节点实体
        /// </summary>
        object GetNode(int nodeId);

        /// <summary>
        /// 站点的节点Id
        /// </summary>
        int[] GetNodeIdList(int siteId);

        /// <summary>
        /// 站点的学习资料节点Id
        /// </summary>
        int[] GetStudyNodeList(int siteId);

        /// <summary>
        /// 节点所属站点Id
        /// </summary>
        int GetNodeSiteId(int nodeId);

        string GetSiteName(int siteId);

        /// <summary>
        /// 节点中不在列表里的内容（分页）
        /// </summary>
        List<(int ContentId, int NodeId, string Title)> GetNotInListContentInfo(int nodeId, string moldType, PageSearchParameters searchParameters, out int dataLength);
    }
}
