/*
 * Reads departments and fills in their extended fields. Each department's stored ExtendContent is
 * read against the field list of the mold with id 1, which is loaded through
 * DispatchDepartmentMoldService. The service also groups all departments by category name for
 * listing.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Services
{
    public class DispatchDepartmentService : CachedBaseService<GlobalDepartment, CommonDbContext>
    {

        private readonly DispatchDepartmentMoldService dispatchDepartmentMoldService;

        public DispatchDepartmentService(GenericCachedRepository<GlobalDepartment, CommonDbContext> repository, DispatchDepartmentMoldService dispatchDepartmentMoldService, IPowerCache powerCache)
            : base(repository, powerCache)
        {
            this.dispatchDepartmentMoldService = dispatchDepartmentMoldService;
        }

        /// <summary>
        /// 加载栏目列表
        /// </summary>
        /// <param name="count">数量</param>
        /// <returns></returns>
        public IEnumerable<IGrouping<string, GlobalDepartment>> GetDispatchDepartmentList(int count)
        {
            // Departments without a category are grouped under the label "无分类". The count limits
            // the number of groups, not the number of departments.
            var list = GetAll().GroupBy(x => x.DepartmentCategory == null ? "无分类" : x.DepartmentCategory.CategoryName).Take(count);

            return list.ToList();
        }

        /// <summary>
        /// 【重写】实体列表
        /// </summary>
        /// <param name="count">数量</param>
        public IEnumerable<GlobalDepartment> GetList(int count, string orderBy = "DepartmentId")
        {
            // Only depth-1 departments of the current site are returned, up to count of them,
            // ordered by the property named in orderBy.
            var datas = GetList(count, n => n.SiteId == SiteContext.Current.SiteId && n.Depth == 1, orderBy);
            var mold = dispatchDepartmentMoldService.GetEntity(1);
            foreach (var department in datas)
            {
                // Each returned department's ExtendContentObject is filled from mold 1's field
                // definitions and its own stored ExtendContent.
                department.ExtendContentObject.InitExtendContent(mold.ExtendFields, department.ExtendContent);

            }
            return datas;
        }

        public GlobalDepartment GetDepartment(string identifier)
        {
            // The identifier lookup is limited to the current site. When nothing matches, null is
            // returned and the mold is not loaded.
            var site = this.GetEntity(n => n.Identifier == identifier && n.SiteId == SiteContext.Current.SiteId);
            if (site != null)
            {
                var mold = dispatchDepartmentMoldService.GetEntity(1);
                site.ExtendContentObject.InitExtendContent(mold.ExtendFields, site.ExtendContent);

            }
            return site;
        }
    }
}
