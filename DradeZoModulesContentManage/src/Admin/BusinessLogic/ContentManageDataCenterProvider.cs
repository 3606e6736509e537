/*
 * Serves the content management module's entries to the data center category configuration. It
 * lists content types as select options and groups requested nodes by the site they belong to.
 * Both methods read through the injected NodeLogic, ContentMoldLogic and SiteLogic, and the class
 * keeps no other state.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 内容管理模块 - 数据中心栏目配置提供程序。
    /// </summary>
    public class ContentManageDataCenterProvider : IDataCenterCategoryProvider, IInjectedService
    {
        private readonly NodeLogic nodeLogic;
        private readonly ContentMoldLogic contentMoldLogic;
        private readonly SiteLogic siteLogic;


        public ContentManageDataCenterProvider(NodeLogic nodeLogic, ContentMoldLogic contentMoldLogic, SiteLogic siteLogic)
        {
            this.nodeLogic = nodeLogic;
            this.contentMoldLogic = contentMoldLogic;
            this.siteLogic = siteLogic;

        }

        /// <summary>
        /// 数据中心栏目配置提供程序名称。
        /// </summary>
        public string DataCenterCategoryProviderName => "ContentManage";

        /// <summary>
        /// 数据中心服务提供程序名称。
        /// </summary>
        public string DataCenterCategoryProviderDisplayName => "内容管理";


        /// <summary>
        /// 从原始内容类型获取可选的内容类型列表。
        /// </summary>
        /// <returns>可选的内容类型列表。</returns>
        public IEnumerable<SelectListItem> GetMoldName()
        {
            // Results are produced lazily through yield, so GetAll runs only when the caller
            // enumerates them. Each Value joins the provider name and the mold id; for example,
            // mold 5 becomes "ContentManage,5".
            ContentMoldLogic cml = contentMoldLogic;
            foreach (var item in cml.GetAll())
            {
                yield return new SelectListItem
                {
                    Text = item.MoldName,
                    Value = $"{DataCenterCategoryProviderName},{item.MoldId}"
                };
            }

        }

        /// <summary>
        /// 按站点获取订阅栏目的名称
        /// </summary>
        /// <param name="nodeIds">栏目Id</param>
        /// <returns></returns>
        public Dictionary<string, List<string>> GetSubscriptionNode(List<int> nodeIds)
        {
            NodeLogic nl = nodeLogic;
            Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();
            // Nodes listed in nodeIds are grouped by SiteId, and only the group keys are used
            // below, to select which sites to report.
            var siteList = nl.GetMany(node => nodeIds.Contains(node.NodeId)).GroupBy(node => node.SiteId);
            var nameList = siteLogic.GetMany(x => siteList.ToList().ToDictionary(s => s.Key).Keys.Contains(x.SiteId));
            foreach (var item in nameList)
            {
                var derpartmentName = nl.GetMany(node => node.SiteId == item.SiteId && nodeIds.Contains(node.NodeId)).Select(node => node.NodeName).ToList();
                // Keys are site names, so two sites with the same name would make Add throw. An
                // empty nodeIds yields an empty dictionary. Each value lists the names of the
                // requested nodes in that site.
                dic.Add(item.SiteName, derpartmentName);
            }
            return dic;
        }
    }
}
