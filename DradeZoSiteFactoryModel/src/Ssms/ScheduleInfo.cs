/*
 * Represents one timetable entry: a class's lesson slot on a weekday within a term, with its
 * subject, teacher and remark. One boolean marks whether the entry is a temporary change rather
 * than a regular lesson. Everything is plain storage with no validation.
 */
namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 课表
    /// </summary>
    public class ScheduleInfo
    {
        #region 属性

        private int m_ScheduleId;
        /// <summary>
        /// 课表ID
        /// </summary>
        public int ScheduleId
        {
            get { return m_ScheduleId; }
            set { m_ScheduleId = value; }
        }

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
        /// A string, unlike the int IDs around it, so its values are not range-checked here.
        /// </summary>
        private string m_Weekday;
        /// <summary>
        /// 星期
        /// </summary>
        public string Weekday
        {
            get { return m_Weekday; }
            set { m_Weekday = value; }
        }

        /// <summary>
        /// PartID, SubjectID and TeacherID are IDs of other records and default to 0 when unset.
        /// </summary>
        private int m_PartID;
        /// <summary>
        /// 课次ID
        /// </summary>
        public int PartID
        {
            get { return m_PartID; }
            set { m_PartID = value; }
        }

        private int m_SubjectID;
        /// <summary>
        /// 科目ID
        /// </summary>
        public int SubjectID
        {
            get { return m_SubjectID; }
            set { m_SubjectID = value; }
        }

        private int m_TeacherID;
        /// <summary>
        /// 教师ID
        /// </summary>
        public int TeacherID
        {
            get { return m_TeacherID; }
            set { m_TeacherID = value; }
        }

        /// <summary>
        /// Scopes the entry to one term; nothing here stops the same class, weekday and part from
        /// appearing in several terms.
        /// </summary>
        private int m_TermId;
        /// <summary>
        /// 学期ID
        /// </summary>
        public int TermId
        {
            get { return m_TermId; }
            set { m_TermId = value; }
        }

        private string m_Remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }

        /// <summary>
        /// Defaults to false, so an entry counts as a regular lesson unless this is set.
        /// </summary>
        private bool m_IsShowTemporary;
        /// <summary>
        /// 是否为临时调课（Bll.Ssms.Schedule.GetScheduleList 合并临时课表时置为 true）
        /// </summary>
        public bool IsShowTemporary
        {
            get { return m_IsShowTemporary; }
            set { m_IsShowTemporary = value; }
        }

        #endregion
    }
}
