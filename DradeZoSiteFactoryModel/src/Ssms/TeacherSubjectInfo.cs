/*
 * Pairs a teacher with a subject at one school by ID, along with its own row ID. Every property is
 * a plain get/set over a private field.
 */
namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 教师-科目
    /// </summary>
    public class TeacherSubjectInfo
    {
        #region 属性

        private int m_TeacherSubjectId;
        /// <summary>
        /// 教师-科目ID
        /// </summary>
        public int TeacherSubjectId
        {
            get { return m_TeacherSubjectId; }
            set { m_TeacherSubjectId = value; }
        }

        /// <summary>
        /// Unlike TeacherClassSubjectInfo, this record carries a SchoolId and no ClassId.
        /// </summary>
        private int m_SchoolId;
        /// <summary>
        /// 学校ID
        /// </summary>
        public int SchoolId
        {
            get { return m_SchoolId; }
            set { m_SchoolId = value; }
        }

        /// <summary>
        /// Teacher and subject are bare IDs, and nothing here checks that the subject is enabled.
        /// </summary>
        private int m_TeacherId;
        /// <summary>
        /// 教师ID
        /// </summary>
        public int TeacherId
        {
            get { return m_TeacherId; }
            set { m_TeacherId = value; }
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
