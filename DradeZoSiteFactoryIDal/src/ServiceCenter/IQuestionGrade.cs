using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.ServiceCenter;

namespace DradeZo.SiteFactory.IDal.ServiceCenter
{
    /// <summary>
    /// 问题评级的数据访问接口
    /// </summary>
    public interface IQuestionGrade
    {
        /// <summary>
        /// 添加
        /// </summary>
        bool Add(QuestionGradeInfo info);

        /// <summary>
        /// 删除问题的全部记录
        /// </summary>
        void DeleteByQuestion(int questionId);

        /// <summary>
        /// 问题的全部记录
        /// </summary>
        IList<QuestionGradeInfo> GetListByQuestionId(int questionId);

        /// <summary>
        /// 获取最大ID
        /// </summary>
        int GetMaxId();
    }
}
