using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 信件处理记录数据访问接口
    /// </summary>
    public interface ILetterHistory
    {
        /// <summary>
        /// 添加政务信件办理历史
        /// </summary>
        bool Add(LetterHistoryInfo letterHistoryInfo);

        /// <summary>
        /// 更新政务信件办理历史
        /// </summary>
        bool Update(LetterHistoryInfo letterHistoryInfo);

        /// <summary>
        /// 根据政务信件办理历史ID删除一个政务信件办理历史
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 根据政务信件办理历史ID集合删除政务信件办理历史
        /// </summary>
        bool Delete(string ids);

        /// <summary>
        /// 删除结束时间早于指定时间的办理历史
        /// </summary>
        bool TimeDelete(DateTime tempDate);

        /// <summary>
        /// 获取一个政务信件办理历史
        /// </summary>
        LetterHistoryInfo GetLetterHistoryById(int id);

        /// <summary>
        /// 获取政务信件办理历史记录集
        /// </summary>
        IList<LetterHistoryInfo> GetList(int startRowIndexId, int maxNumberRows, string filter);

        /// <summary>
        /// 根据部门Id集合获取政务信件办理历史记录集
        /// </summary>
        IList<LetterHistoryInfo> GetListByDepartment(int startRowIndexId, int maxNumberRows, string departmentIdList);

        /// <summary>
        /// 根据部门Id获取政务信件办理历史记录集
        /// </summary>
        IList<LetterHistoryInfo> GetList(int startRowIndexId, int maxNumberRows, int departmentId);

        /// <summary>
        /// 根据信件Id获取政务信件办理历史记录集
        /// </summary>
        IList<LetterHistoryInfo> GetListByLetterId(int startRowIndexId, int maxNumberRows, int letterId);

        /// <summary>
        /// 获取政务信件办理历史的记录总数
        /// </summary>
        int GetTotalOfLetterHistory();

        /// <summary>
        /// 根据信件Id获取政务信件办理历史记录总数
        /// </summary>
        int GetTotalOfLetterHistoryByLetterId(int letterId);
    }
}
