/*
 * Describes a module's part in the data center: a name and display name, its content model choices
 * as dropdown items, and the data its nodes subscribe to.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 数据中心分类的提供者：各模块提供可共享的内容模型与订阅节点
    /// </summary>
    public interface IDataCenterCategoryProvider
    {
        string DataCenterCategoryProviderName { get; }

        string DataCenterCategoryProviderDisplayName { get; }

        /// <summary>
        /// 内容模型的下拉项
        /// </summary>
        IEnumerable<SelectListItem> GetMoldName();

        /// <summary>
        /// 节点所订阅的数据（模型类型名 → 节点）
        /// </summary>
        Dictionary<string, List<string>> GetSubscriptionNode(List<int> nodeIds);
    }
}
