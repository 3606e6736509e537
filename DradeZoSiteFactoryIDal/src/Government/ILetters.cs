using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 信件数据访问接口
    /// </summary>
    public interface ILetters
    {
        /// <summary>
        /// 添加政务
        /// </summary>
        bool Add(LettersInfo lettersInfo);

        /// <summary>
        /// 更新政务
        /// </summary>
        bool Update(LettersInfo lettersInfo);

        /// <summary>
        /// 更改信件是否公开状态
        /// </summary>
        bool UpdateIsPublic(int letterId, int isPublic);

        /// <summary>
        /// 批量更新信件公开状态
        /// </summary>
        bool UpdateIsPublic(string letterIds, int isPublic);

        /// <summary>
        /// 根据政务ID删除一个政务
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 根据政务ID集合删除政务
        /// </summary>
        bool Delete(string arrayId);

        /// <summary>
        /// 获取一个政务
        /// </summary>
        LettersInfo GetLettersById(int id);

        /// <summary>
        /// 统计函数
        /// </summary>
        void GetStatistics(string departmentIds, DateTime beginDate, DateTime endDate, int statisticsType, int status, DataTable dataTable);

        /// <summary>
        /// 获取政务记录集
        /// </summary>
        IList<LettersInfo> GetList(int startRowIndexId, int maxNumberRows, int status, string departmentIdList, int letterTypeId, int searchType, string searchKeyword, string inputTime);

        /// <summary>
        /// 获取政务的记录总数
        /// </summary>
        int GetTotalOfLetters(int status, int departmentId, int letterTypeId, int searchType, string searchKeyword, string inputTime);
    }
}
