using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 申请表处理记录数据访问接口
    /// </summary>
    public interface IApplicationFormHistory
    {
        /// <summary>
        /// 增加一个审核记录
        /// </summary>
        bool Add(ApplicationFormHistoryInfo applicationFormHistoryInfo);

        /// <summary>
        /// 更新一个审核记录
        /// </summary>
        bool Update(ApplicationFormHistoryInfo applicationFormHistoryInfo);

        /// <summary>
        /// 删除审核记录
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 批量删除审核记录
        /// </summary>
        bool Delete(string ids);

        /// <summary>
        /// 根据时间批量删除审核记录
        /// </summary>
        bool TimeDelete(DateTime tempDate);

        /// <summary>
        /// 根据ID获取审核记录实体
        /// </summary>
        ApplicationFormHistoryInfo GetApplicationFormHistoryById(int id);

        /// <summary>
        /// 根据申请单ID获取最后一条审核记录实体
        /// </summary>
        ApplicationFormHistoryInfo GetLateApplyHistoryById(int applyId);

        /// <summary>
        /// filter is passed untouched to the procedure as WHERE text, so callers must build it themselves.
        /// </summary>
        IList<ApplicationFormHistoryInfo> GetList(int startRowIndexId, int maxNumberRows, string filter);

        /// <summary>
        /// 分页获取列表ByDepartment
        /// </summary>
        IList<ApplicationFormHistoryInfo> GetListByDepartment(int startRowIndexId, int maxNumberRows, string departmentIdList);

        /// <summary>
        /// 分页获取列表
        /// </summary>
        IList<ApplicationFormHistoryInfo> GetList(int startRowIndexId, int maxNumberRows, int departmentId);

        /// <summary>
        /// 分页获取列表ByApplyId
        /// </summary>
        IList<ApplicationFormHistoryInfo> GetListByApplyId(int startRowIndexId, int maxNumberRows, int applyId);

        /// <summary>
        /// 获取历史记录总数
        /// </summary>
        int GetTotalOfApplicationFormHistory();

        /// <summary>
        /// 根据申请单ID获取历史记录总数
        /// </summary>
        int GetTotalOfApplicationFormHistoryByApplyId(int applyId);
    }
}
