/*
 * Supplies content-management data to a data-collection feature. It lists the content molds that
 * can receive collected content, returns node trees for a chosen mold in the current site, and
 * looks up a node's department. Mold data comes from ContentMoldLogic and node data from
 * NodeLogic, both injected through the constructor.
 */
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using Microsoft.AspNetCore.Mvc.Rendering;
using DradeZo.Foundation.Provider;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class ContentManageDataCollectionProvider : IDataCollectionModuleProvider
    {
        private readonly ContentMoldLogic contentMoldLogic;
        private readonly NodeLogic contentNodeLogic;
        public ContentManageDataCollectionProvider(ContentMoldLogic contentMoldLogic, NodeLogic contentNodeLogic)
        {
            this.contentMoldLogic = contentMoldLogic;
            this.contentNodeLogic = contentNodeLogic;
        }
        public string DataCollectionModuleProviderName => "ContentManage";
        public string DataCollectionModuleProviderDisplayName => "内容管理";

        public IEnumerable<SelectListItem> GetModelsName()
        {
            var con = contentMoldLogic;
            foreach (ContentMold t in con.GetAll())
            {
                //采集的内容只存放在文章和信息类型里面
                if (t.MoldType == MoldType.Article || t.MoldType == MoldType.PublicInformation)
                    yield return new SelectListItem()
                    {
                        Text = t.MoldName,
                        Value = MoldType.GetName(typeof(MoldType), t.MoldType) + "," + t.MoldId + "," + t.MoldName + ",采集内容存放的节点"
                    };
            }
        }

        public IEnumerable<TreeParentNode> GetNodeTree(int moldId, object specialParameter = null)
        {
            // Filters by the site id of SiteContext.Current, so results depend on the current
            // site, and ToList runs the query before returning.
            return contentNodeLogic.GetTreeMoldNodesBySiteIdAndMoldId(SiteContext.Current.SiteId, moldId, specialParameter).ToList();
        }

        public Dictionary<int, string> GetDropDownDataSource()
        {
            // Always empty, so this provider offers no drop-down options.
            return new Dictionary<int, string>();
        }

        public Dictionary<string, string> GetSpecialParam(int nodeId)
        {
            // Null comes back for node id 0, a missing node or a node without a department;
            // otherwise one entry maps department id text to its name.
            if (nodeId == 0) return null;
            var node = contentNodeLogic.GetEntity(nodeId);
            var globalDepartment = node?.Department;
            if (globalDepartment != null)
                return new Dictionary<string, string> { { globalDepartment.DepartmentId.ToString(), globalDepartment.DepartmentName } };
            return null;
        }
    }
}
