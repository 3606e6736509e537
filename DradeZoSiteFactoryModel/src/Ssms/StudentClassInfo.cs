/*
 * Describes one class in the school's base data: its ID, the grade it belongs to, a name, a code,
 * a prefix for student numbers, the head teacher's ID and a sort position. Each property is a
 * plain read and write over a private field.
 */
namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 班级(基础数据)
    /// </summary>
    public class StudentClassInfo
    {
        /// <summary>
        /// 初始化 StudentClassInfo 类的新实例。
        /// </summary>
        public StudentClassInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例；没有调用方读取这一标志，各属性保持默认值。
        /// </summary>
        public StudentClassInfo(bool isNull)
        {
        }

        #region 属性

        private int m_ClassId;
        /// <summary>
        /// 班级ID
        /// </summary>
        public int ClassId
        {
            get { return m_ClassId; }
            set { m_ClassId = value; }
        }

        /// <summary>
        /// GradeId links the class to its grade by ID only; no grade object is held.
        /// </summary>
        private int m_GradeId;
        /// <summary>
        /// 所属年级ID
        /// </summary>
        public int GradeId
        {
            get { return m_GradeId; }
            set { m_GradeId = value; }
        }

        private string m_ClassName;
        /// <summary>
        /// 班级名称
        /// </summary>
        public string ClassName
        {
            get { return m_ClassName; }
            set { m_ClassName = value; }
        }

        private string m_ClassCode;
        /// <summary>
        /// 班级编号
        /// </summary>
        public string ClassCode
        {
            get { return m_ClassCode; }
            set { m_ClassCode = value; }
        }

        /// <summary>
        /// The student-number prefix is stored as free text, and this class does not build or check
        /// student numbers with it.
        /// </summary>
        private string m_Classnumberprefix;
        /// <summary>
        /// 班级学号前缀
        /// </summary>
        public string Classnumberprefix
        {
            get { return m_Classnumberprefix; }
            set { m_Classnumberprefix = value; }
        }

        /// <summary>
        /// The head teacher is stored as a teacher ID, which stays 0 until set.
        /// </summary>
        private int m_MasterTeacherId;
        /// <summary>
        /// 班主任（教师ID）
        /// </summary>
        public int MasterTeacherId
        {
            get { return m_MasterTeacherId; }
            set { m_MasterTeacherId = value; }
        }

        /// <summary>
        /// OrderId is a sort position, and this class does not keep its values unique among
        /// classes.
        /// </summary>
        private int m_OrderId;
        /// <summary>
        /// 排序ID
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        #endregion
    }
}
