/*
 * Holds one row of an exam joined with one of its subjects. An exam with several subjects
 * therefore appears once per SubjectId, with its name and lock state repeated on each row.
 */
namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 统一考试与其科目的联合视图
    /// </summary>
    public class ExaminationviewInfo
    {
        #region 属性

        private int m_ExaminationId;
        /// <summary>
        /// 考试ID
        /// </summary>
        public int ExaminationId
        {
            get { return m_ExaminationId; }
            set { m_ExaminationId = value; }
        }

        private string m_ExaminationName;
        /// <summary>
        /// 考试名称
        /// </summary>
        public string ExaminationName
        {
            get { return m_ExaminationName; }
            set { m_ExaminationName = value; }
        }

        /// <summary>
        /// A copy of the exam's lock state carried on each row; changing it here alters only this
        /// object.
        /// </summary>
        private bool m_Locked;
        /// <summary>
        /// 锁定状态
        /// </summary>
        public bool Locked
        {
            get { return m_Locked; }
            set { m_Locked = value; }
        }

        private int m_SubjectId;
        /// <summary>
        /// 科目ID
        /// </summary>
        public int SubjectId
        {
            get { return m_SubjectId; }
            set { m_SubjectId = value; }
        }

        #endregion
    }
}
