using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 依申请公开的申请表数据访问接口
    /// </summary>
    public interface IApplicationForm
    {
        /// <summary>
        /// 检查申请单是否存在
        /// </summary>
        bool ExistsApplicationFormById(int id);

        /// <summary>
        /// 增加一个申请单
        /// </summary>
        bool Add(ApplicationFormInfo applicationFormInfo);

        /// <summary>
        /// 更新一个申请单
        /// </summary>
        bool Update(ApplicationFormInfo applicationFormInfo);

        /// <summary>
        /// 删除申请单
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 批量删除申请单
        /// </summary>
        bool Delete(string arrayId);

        /// <summary>
        /// 根据ID获取申请单实体
        /// </summary>
        ApplicationFormInfo GetApplicationFormById(int id);

        /// <summary>
        /// 分页获取列表
        /// </summary>
        IList<ApplicationFormInfo> GetList(int startRowIndexId, int maxNumberRows, int status, string departmentIdList, int searchType, string searchKeyword, string beginDate, string endDate);

        /// <summary>
        /// None of the arguments are used; the value reflects whatever filters the last GetList call applied.
        /// </summary>
        int GetTotalOfApplicationForm(int status, int departmentId, int searchType, string searchKeyword, string beginDate, string endDate);

        /// <summary>
        /// 获取Statistics
        /// </summary>
        void GetStatistics(string departmentIds, DateTime beginDate, DateTime endDate, int statisticsType, int applicationType, DataTable dataTable);
    }
}
