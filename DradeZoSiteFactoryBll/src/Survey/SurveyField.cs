/*
 * Reads the questions of a survey by passing the survey ID to a data-access object created once
 * when the class is first used.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Survey;
using DradeZo.SiteFactory.Model.Survey;

namespace DradeZo.SiteFactory.Bll.Survey
{
    /// <summary>
    /// 问卷调查的问题
    /// </summary>
    public sealed class SurveyField
    {
        private SurveyField() { }

        private static readonly ISurveyField dal = DataAccess.CreateSurveyField();

        /// <summary>
        /// 问卷的问题，按排序号
        /// </summary>
        public static IList<SurveyFieldInfo> GetFieldList(int surveyId)
        {
            return dal.GetFieldList(surveyId);
        }
    }
}
