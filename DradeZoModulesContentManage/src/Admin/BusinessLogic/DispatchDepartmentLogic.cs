/*
 * Runs department queries scoped to a site and keeps a yearly serial number for each department.
 * The member queries first collect the site's department ids from this tree, then find the given
 * administrator's relations in those departments, then every administrator related to those
 * departments. GetCurrentDepartments returns all enabled site departments to a site administrator,
 * and to anyone else only the departments they are related to. Serial numbers are "year-n"
 * strings: GenerateNewMaxSerialNumber derives the next one from the stored MaxSerialNumber, and
 * UpdateDepartmentMaxSerialNumber writes a value back and clears the cache, but only when the
 * configured identifier rule contains {SerialNumber}.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class DispatchDepartmentLogic : CachedTreeLogic<GlobalDepartment, GenericCachedTreeRepository<GlobalDepartment, CommonDbContext>>
    {
        /// <summary>
        /// Links administrators to departments. The member lookups and the department lookups both
        /// go through it.
        /// </summary>
        private readonly DispatchDepartmentAdministratorLogic dispatchDepartmentAdministratorLogic;
        private readonly ISiteProvider siteProvider;
        private readonly IManagerProvider managerProvider;

        public DispatchDepartmentLogic(GenericCachedTreeRepository<GlobalDepartment, CommonDbContext> repository
            , DispatchDepartmentAdministratorLogic dispatchDepartmentAdministratorLogic
            , ISiteProvider siteProvider
            , IManagerProvider managerProvider
            )
            : base(repository)
        {
            this.dispatchDepartmentAdministratorLogic = dispatchDepartmentAdministratorLogic;
            this.siteProvider = siteProvider;
            this.managerProvider = managerProvider;
        }

        /// <summary>
        /// 当前部门成员
        /// 返回当前管理员所在部门的成员用户名
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> GetCurrentDepartmentMembers()
        {
            // Takes both the administrator and the site from the ambient SiteContext, whereas
            // GetDepartmentMemberIds receives them as arguments.
            var currentAdmin = SiteContext.Current.Admin.AdministratorInfo;

            // This is a deferred query of the site's department ids, and it is used through
            // Contains inside the relation predicate below.
            var currentSiteDepartmentIds = GetMany(d => d.SiteId == SiteContext.Current.SiteId)
                    .Select(d => d.DepartmentId);

            //当前站点部门关系
            var departmentRelations = dispatchDepartmentAdministratorLogic.GetMany(d => d.AdministratorId == currentAdmin.AdministratorId && currentSiteDepartmentIds.Contains(d.DepartmentId));

            // If the administrator has no relation in this site, the method returns an empty list
            // rather than null.
            if (departmentRelations == null || !departmentRelations.Any())
            {
                return new List<string>();
            }
            var departmentIds = departmentRelations.Select(d => d.DepartmentId);
            // This second pass finds every relation to any of those departments, including the
            // current administrator's own relations. Rows with a null AdministratorId are dropped,
            // so the .Value below cannot throw. An administrator who shares two departments
            // appears twice.
            var relations = dispatchDepartmentAdministratorLogic.GetMany(d => departmentIds.Contains(d.DepartmentId) && d.AdministratorId != null).ToList();
            int?[] relationAdminIds = relations.Select(d => d.AdministratorId).ToArray();

            var adminIds = relationAdminIds.Select(p => p.Value).ToArray();

            // The names come back in whatever order the manager provider returns them.
            return managerProvider.GetAdministratorByAdminIds(adminIds).Select(pi => pi.AdministratorName);
        }

        /// <summary>
        /// 获取与指定管理员同部门的成员编号
        /// </summary>
        /// <param name="administratorId">管理员编号</param>
        /// <param name="currentSiteId">站点编号</param>
        /// <returns></returns>
        public IEnumerable<int> GetDepartmentMemberIds(int administratorId, int? currentSiteId = null)
        {
            // A null site falls back to the context site, so GetDepartmentMemberIds(5) looks in
            // the current site.
            currentSiteId = currentSiteId ?? SiteContext.Current.SiteId;
            var currentSiteDepartmentIds = GetMany(d => d.SiteId == currentSiteId.Value)
                   .Select(d => d.DepartmentId);

            //当前站点部门关系
            var departmentRelations = dispatchDepartmentAdministratorLogic.GetMany(d => d.AdministratorId == administratorId && currentSiteDepartmentIds.Contains(d.DepartmentId));

            // An empty result still flows on safely, because an empty departmentIds matches
            // nothing and yields an empty sequence.
            if (departmentRelations == null)
            {
                return new List<int>();
            }
            var departmentIds = departmentRelations.Select(d => d.DepartmentId);
            // The result includes administratorId itself, and an id repeats once for each
            // department it shares.
            return dispatchDepartmentAdministratorLogic.GetMany(d => departmentIds.Contains(d.DepartmentId) && d.AdministratorId != null).ToList().Select(t => t.AdministratorId.Value);

        }

        /// <summary>
        /// 获取用户当前允许的部门列表
        /// </summary>
        /// <returns></returns>
        public IEnumerable<GlobalDepartment> GetCurrentDepartments()
        {
            // A site administrator sees every enabled department of the site without any relation
            // lookup.
            if (siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员)
            {
                return GetMany(d => d.SiteId == SiteContext.Current.SiteId && d.Enabled);
            }

            // For anyone else, the department ids come from their relations across all sites. The
            // site and Enabled filters in the next query narrow them.
            var departmentIds = dispatchDepartmentAdministratorLogic.GetMany(d => d.AdministratorId == SiteContext.Current.Admin.AdministratorInfo.AdministratorId)
                .Select(d => d.DepartmentId).ToList();
            return GetMany(d => departmentIds.Contains(d.DepartmentId) && d.SiteId == SiteContext.Current.SiteId && d.Enabled);
        }

        /// <summary>
        /// 获取当前站点配置的主管部门
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public IEnumerable<GlobalDepartment> GetCurrentSiteGlobalDepartment(Expression<Func<GlobalDepartment, bool>> where = null)
        {
            var currentSiteId = SiteContext.Current.SiteId;
            // A null filter becomes an always-true predicate so that And has something to combine
            // with. The site and Depth > 0 conditions are always appended, which excludes
            // departments at depth 0.
            if (where == null)
            {
                where = PredicateBuilder.True<GlobalDepartment>();
            }
            where = where.And(pi => pi.SiteId == SiteContext.Current.SiteId && pi.Depth > 0);
            return GetMany(where);
        }

        /// <summary>
        /// 获取生成部门的最新可用的流水号
        /// </summary>
        /// <param name="departmentId"></param>
        /// <returns>返回的格式为：2020-1</returns>
        public string GenerateNewMaxSerialNumber(int departmentId)
        {
            // A missing department gives a null MaxSerialNumber. That is handled like an empty one
            // and produces "<current year>-1".
            var dataEntity = GetEntity(d => d.DepartmentId == departmentId);

            var departmentMaxSerialNumber = dataEntity?.MaxSerialNumber;

            // For example, with the server year at 2020, a stored "2019-7" gives "1" and "2020",
            // so the result is "2020-1". A stored "2020-7" gives "2020-8".
            var newSerialNumber = GetNextSerialNumber(departmentMaxSerialNumber);
            var year = GetSerialNumberYear(departmentMaxSerialNumber);
            return year + "-" + newSerialNumber;
        }

        /// <summary>
        /// 更新信息编号最大流水号
        /// </summary>
        /// <param name="departmentId"></param>
        /// <param name="currentMaxSerialNumber">当前服务器解析的流水号，服务器解析的流水号只会比数据库的大一个</param>
        public void UpdateDepartmentMaxSerialNumber(int departmentId, string currentMaxSerialNumber)
        {
            // When the identifier rule lacks {SerialNumber}, nothing is written.
            var isGenerateBySerialNumber = Foundation.Config.BaseConfig<ContentManage.Models.ContentManageConfig>.Instance.PublicInformationIdentifierRule.Contains("{SerialNumber}");

            if (isGenerateBySerialNumber)
            {
                //未启动按部门生成流水号则不需要更新
                var dataEntity = GetEntity(d => d.DepartmentId == departmentId);
                // An unknown department id is ignored without an error.
                if (dataEntity != null)
                {
                    dataEntity.MaxSerialNumber = currentMaxSerialNumber;

                    Update(dataEntity);

                    // The cache is cleared after the update so that later reads through this
                    // cached logic, including GetEntity in GenerateNewMaxSerialNumber, see the new
                    // value.
                    ClearCache();
                }

            }

        }

        /// <summary>
        /// 得到下一个流水号
        /// </summary>
        /// <param name="departmentMaxSerialNumber"></param>
        /// <returns></returns>
        private string GetNextSerialNumber(string departmentMaxSerialNumber)
        {
            // A non-empty value must have the form "year-number". Without a '-', indexing [1]
            // throws, and non-numeric parts make int.Parse throw.
            if (string.IsNullOrEmpty(departmentMaxSerialNumber))
            {
                return "1";
            }
            var serialNumbers = departmentMaxSerialNumber.Split('-');
            var year = int.Parse(serialNumbers[0]);
            var serialNumber = serialNumbers[1];
            //如果允许的年份比服务器的年份小，则从1开始计算流水号
            if (year < DateTime.Now.Year)
            {
                // Resetting to "0" makes the +1 below start the new year at "1".
                serialNumber = "0";
            }

            // For example, "2020-7" in 2020 becomes "8". A stored year later than the server year
            // keeps counting from its own number.
            return (int.Parse(serialNumber) + 1).ToString();
        }

        /// <summary>
        /// 得到流水号的年份
        /// </summary>
        /// <param name="departmentMaxSerialNumber"></param>
        /// <returns></returns>
        private string GetSerialNumberYear(string departmentMaxSerialNumber)
        {
            // The year returned is the later of the stored year and the server year. For example,
            // a stored "2021-3" while the server year is 2020 keeps "2021", which matches
            // GetNextSerialNumber continuing that year's count.
            var serverYear = DateTime.Now.Year;
            if (string.IsNullOrEmpty(departmentMaxSerialNumber))
            {
                return serverYear.ToString();
            }
            var year = int.Parse(departmentMaxSerialNumber.Split('-')[0]);
            if (year > serverYear)
            {
                return year.ToString();
            }

            return serverYear.ToString();
        }
    }
}
