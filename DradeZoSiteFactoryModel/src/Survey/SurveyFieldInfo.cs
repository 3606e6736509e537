using System;
using System.Collections.Generic;

namespace DradeZo.SiteFactory.Model.Survey
{
    /// <summary>
    /// 问卷调查的一个问题（PE_SurveyField）。页面把问题列表保存在视图状态中，故可序列化
    /// </summary>
    [Serializable]
    public class SurveyFieldInfo
    {
        /// <summary>
        /// 问题ID；答卷中此问题的答案在列“Q”加问题ID中
        /// </summary>
        public int QuestionId { get; set; }

        /// <summary>
        /// 问题
        /// </summary>
        public string QuestionContent { get; set; }

        /// <summary>
        /// 问题类型：0 单行文本框，1 多行文本框，2 单选按钮，3 多选按钮，4 下拉菜单，5 列表框，6 日期时间，7 布尔（真/假）
        /// </summary>
        public int QuestionType { get; set; }

        /// <summary>
        /// 选项；选择类问题的答案为选项的序号（从 0 起），多个时以逗号分隔
        /// </summary>
        public IList<string> Settings { get; set; }
    }
}
