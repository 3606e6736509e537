using System.Collections.Generic;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 内容管理模块向其他模块提供的节点信息
    /// </summary>
    public interface INodeProvider
    {
        /// <summary>
        /// 删除会员组的节点权限
        /// </summary>
        void DeleteNodeUserGroupPurview(List<int> userGroupIds);

        /// <summary>
        /// 没有会员组权限限制的节点Id
        /// </summary>
        List<int> GetNotPurviewNodesIds();

        /// <summary>
        /// 视图路径对应的节点Id
        /// </summary>
        int GetNodeId(string viewPath);

        /// <summary>
        /// 路由地址对应的节点Id
        /// </summary>
        int GetNodeIdByRouteUrl(string routeUrl, int siteId);

        /// <summary>
        /// 视图路径对应的节点路由地址
        /// </summary>
        string GetNodeRoutUrl(string viewPath);

        /// <summary>
        /// 会员订阅默认订阅的节点
        /// </summary>
        void AddUserNodeSubscribe(int userId);

        void AddUserNodeSubscribe(int userId, int siteId);
    }
}
