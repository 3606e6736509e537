using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Web;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 部门树
    /// </summary>
    public class DepartmentProvider : IInjectedService
    {
        private readonly GlobalDepartmentLogic globalDepartmentLogic;

        public DepartmentProvider(GlobalDepartmentLogic globalDepartmentLogic)
        {
            this.globalDepartmentLogic = globalDepartmentLogic;
        }

        /// <summary>
        /// 全部部门，按树的顺序
        /// </summary>
        public IEnumerable<TreeParentNode> GetAllTreeListItems()
        {
            return globalDepartmentLogic.GetTreeList().Select(d => new TreeParentNode
            {
                TreeParentNodeId = d.DepartmentId,
                ParentId = d.ParentId,
                Name = d.DepartmentName
            }).ToList();
        }
    }
}
