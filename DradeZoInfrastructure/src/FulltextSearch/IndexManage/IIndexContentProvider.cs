using System.Collections.Generic;
using DradeZo.Foundation.Web;

namespace DradeZo.Infrastructure.FulltextSearch.IndexManage
{
    /// <summary>
    /// 全文索引内容提供者：每个模块为自己的一种内容实现，索引按提供者名称取内容
    /// </summary>
    public interface IIndexContentProvider
    {
        /// <summary>
        /// 提供者名称（索引指令中使用）
        /// </summary>
        string IndexContentProviderName { get; }

        /// <summary>
        /// 提供者显示名称
        /// </summary>
        string IndexContentProviderDisplayName { get; }

        /// <summary>
        /// 提供者对应的内容模型类型名称
        /// </summary>
        string IndexContentProviderMoldName { get; }

        /// <summary>
        /// 是否是授权者模块
        /// </summary>
        bool IsLicenseModule();

        /// <summary>
        /// 是否允许绑定模型与节点
        /// </summary>
        bool IsAllowBindingModelAndNode();

        /// <summary>
        /// 根据内容Id获取索引内容；不应进入索引时返回null
        /// </summary>
        IndexContentModel GetIndexContent(int id);

        /// <summary>
        /// 分页获取全部索引内容
        /// </summary>
        List<IIndexContentModel> GetAllIndexContentList(int pageIndex, int pageSize);

        /// <summary>
        /// 索引内容总数
        /// </summary>
        int GetIndexContentCount();

        /// <summary>
        /// 精准搜索
        /// </summary>
        IndexContentModel AccurateSearch(string keyword, List<int> nodeIds, int siteId);

        /// <summary>
        /// 内容模型Id和名称
        /// </summary>
        Dictionary<int, string> GetContentMolds();

        /// <summary>
        /// 根据内容模型获取节点树
        /// </summary>
        List<TreeParentNode> GetNodeTreeListByContentMold(List<int> moldIds);

        /// <summary>
        /// 节点及其引用节点的Id
        /// </summary>
        List<int> GetReferenceNodeIds(List<int> nodeIds);

        /// <summary>
        /// 节点的所有父节点名称
        /// </summary>
        List<string> GetParentNodeNames(int nodeId);

        /// <summary>
        /// 模型名称
        /// </summary>
        List<string> GetModelNames(List<int> moldIds);

        /// <summary>
        /// 节点名称
        /// </summary>
        List<string> GetNodeNames(List<int> nodeIds);
    }
}
