using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Survey;

namespace DradeZo.SiteFactory.IDal.Survey
{
    /// <summary>
    /// 问卷调查的问题数据访问接口
    /// </summary>
    public interface ISurveyField
    {
        /// <summary>
        /// 问卷的问题，按排序号
        /// </summary>
        IList<SurveyFieldInfo> GetFieldList(int surveyId);
    }
}
