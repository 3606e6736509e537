using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.IDal.Contents
{
    /// <summary>
    /// 栏目数据访问接口
    /// </summary>
    public interface INodes
    {
        /// <summary>
        /// 取得栏目；没有时 IsNull 为 true
        /// </summary>
        NodeInfo GetNodeById(int nodeId);

        /// <summary>
        /// 所有栏目，按根栏目、同级排序
        /// </summary>
        IList<NodeInfo> GetNodesList();

        /// <summary>
        /// 父栏目下的子栏目，按同级排序
        /// </summary>
        IList<NodeInfo> GetNodesListByParentId(int parentId);

        /// <summary>
        /// 名称含有关键字的栏目
        /// </summary>
        IList<NodeInfo> GetNodesListBySearchNodeName(string nodeName);
    }
}
