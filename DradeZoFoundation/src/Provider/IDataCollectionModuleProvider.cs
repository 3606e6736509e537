/*
 * Lets a module offer targets for collected data: its model names, a node tree for a model,
 * dropdown data, and special parameters for a node.
 */
using System.Collections.Generic;
using DradeZo.Foundation.Web;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 数据采集的模块提供者：采集到的数据可以放入哪些模型与节点
    /// </summary>
    public interface IDataCollectionModuleProvider
    {
        string DataCollectionModuleProviderName { get; }

        string DataCollectionModuleProviderDisplayName { get; }

        IEnumerable<SelectListItem> GetModelsName();

        /// <summary>
        /// specialParameter is optional and untyped, so each implementation decides what it
        /// accepts.
        /// </summary>
        IEnumerable<TreeParentNode> GetNodeTree(int moldId, object specialParameter = null);

        Dictionary<int, string> GetDropDownDataSource();

        Dictionary<string, string> GetSpecialParam(int nodeId);
    }
}
