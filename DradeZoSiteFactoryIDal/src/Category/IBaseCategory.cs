using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Category;

namespace DradeZo.SiteFactory.IDal.Category
{
    /// <summary>
    /// 树形分类表的数据访问接口
    /// </summary>
    public interface IBaseCategory
    {
        /// <summary>
        /// 添加节点，新的节点ID和排序写回 baseInfo
        /// </summary>
        bool Add(BaseCategoryInfo baseInfo);

        /// <summary>
        /// 更新节点
        /// </summary>
        bool Update(BaseCategoryInfo baseInfo);

        /// <summary>
        /// 删除节点及其所有子节点
        /// </summary>
        bool Delete(int Id);

        /// <summary>
        /// 按各节点的排序逐个更新
        /// </summary>
        bool Order(IList<BaseCategoryInfo> list);

        /// <summary>
        /// 节点及其所有子节点的ID（以逗号分隔）
        /// </summary>
        string GetArrChildIds(int NodeId);

        /// <summary>
        /// 父节点为 ParentId 的节点ID
        /// </summary>
        IList<int> GetNodeIdListByParentId(int ParentId);

        /// <summary>
        /// 按树的先序排列节点，并在名称前加上表示深度的前缀
        /// </summary>
        IList<BaseCategoryInfo> GetPublicCatalogNameForContainerItems(IList<BaseCategoryInfo> baseInfoList);
    }
}
