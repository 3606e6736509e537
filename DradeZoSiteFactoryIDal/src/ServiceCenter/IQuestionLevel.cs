using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.ServiceCenter;

namespace DradeZo.SiteFactory.IDal.ServiceCenter
{
    /// <summary>
    /// 问题级别的数据访问接口
    /// </summary>
    public interface IQuestionLevel
    {
        /// <summary>
        /// 分页列表
        /// </summary>
        IList<QuestionLevelInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 添加
        /// </summary>
        bool Add(QuestionLevelInfo questionLevel);

        /// <summary>
        /// 修改
        /// </summary>
        bool Edit(QuestionLevelInfo questionLevel);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(string strLevelID);

        /// <summary>
        /// 根据ID获取级别，没有时以 true 构造
        /// </summary>
        QuestionLevelInfo GetQuestionLevelByID(int levelID);

        /// <summary>
        /// 上一次列表的记录总数
        /// </summary>
        int GetTotalOfQuestionLevel();
    }
}
