using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.ServiceCenter;

namespace DradeZo.SiteFactory.IDal.ServiceCenter
{
    /// <summary>
    /// 满意度评分的数据访问接口
    /// </summary>
    public interface ISatisfactionDegree
    {
        /// <summary>
        /// 添加
        /// </summary>
        bool Add(SatisfactionDegreeInfo info);

        /// <summary>
        /// 问题的第一条评分，没有时以 true 构造
        /// </summary>
        SatisfactionDegreeInfo GetInfoByQuestionId(int questionId);

        /// <summary>
        /// 删除问题的全部记录
        /// </summary>
        void DeleteByQuestion(int questionId);

        /// <summary>
        /// 问题的全部记录
        /// </summary>
        IList<SatisfactionDegreeInfo> GetListByQuestionId(int questionId);

        /// <summary>
        /// 按管理员统计各分数的次数
        /// </summary>
        DataTable GetStatistic(IDictionary<int, string> items);

        /// <summary>
        /// 获取最大ID
        /// </summary>
        int GetMaxId();
    }
}
