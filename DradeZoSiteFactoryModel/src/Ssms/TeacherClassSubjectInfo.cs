/*
 * Records that a teacher teaches a subject in a class, as one row of three IDs plus its own ID.
 * Each property is a plain read and write over a private field.
 */
namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 教师带班科目
    /// </summary>
    public class TeacherClassSubjectInfo
    {
        /// <summary>
        /// 初始化 TeacherClassSubjectInfo 类的新实例。
        /// </summary>
        public TeacherClassSubjectInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例；没有调用方读取这一标志，各属性保持默认值。
        /// </summary>
        public TeacherClassSubjectInfo(bool isNull)
        {
        }

        #region 属性

        /// <summary>
        /// This is the row ID of the assignment, and it stays 0 until a value is assigned, like
        /// every int property here.
        /// </summary>
        private int m_TeacherClassSubjectId;
        /// <summary>
        /// 带班ID
        /// </summary>
        public int TeacherClassSubjectId
        {
            get { return m_TeacherClassSubjectId; }
            set { m_TeacherClassSubjectId = value; }
        }

        /// <summary>
        /// Class, teacher and subject are stored only as IDs, and this class does not prevent the
        /// same triple from being held twice.
        /// </summary>
        private int m_ClassId;
        /// <summary>
        /// 班级ID
        /// </summary>
        public int ClassId
        {
            get { return m_ClassId; }
            set { m_ClassId = value; }
        }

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
