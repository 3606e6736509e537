/*
 * Holds a teacher's record: ID, name, school ID and an admin name, each a plain property over a
 * private field.
 */
namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 教师
    /// </summary>
    public class TeacherInfo
    {
        /// <summary>
        /// 初始化 TeacherInfo 类的新实例。
        /// </summary>
        public TeacherInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例；没有调用方读取这一标志，各属性保持默认值。
        /// </summary>
        public TeacherInfo(bool isNull)
        {
        }

        #region 属性

        private int m_TeacherId;
        /// <summary>
        /// 教师ID
        /// </summary>
        public int TeacherId
        {
            get { return m_TeacherId; }
            set { m_TeacherId = value; }
        }

        private string m_TeacherName;
        /// <summary>
        /// 教师姓名
        /// </summary>
        public string TeacherName
        {
            get { return m_TeacherName; }
            set { m_TeacherName = value; }
        }

        /// <summary>
        /// The school is kept as an ID only. TeacherSubjectInfo and TeacherClassSubjectInfo each
        /// carry a TeacherId that can refer back to this record.
        /// </summary>
        private int m_SchoolId;
        /// <summary>
        /// 所属学校ID
        /// </summary>
        public int SchoolId
        {
            get { return m_SchoolId; }
            set { m_SchoolId = value; }
        }

        /// <summary>
        /// AdminName is a string, and there is no check that such an admin exists.
        /// </summary>
        private string m_AdminName;
        /// <summary>
        /// 管理员名
        /// </summary>
        public string AdminName
        {
            get { return m_AdminName; }
            set { m_AdminName = value; }
        }

        #endregion
    }
}
