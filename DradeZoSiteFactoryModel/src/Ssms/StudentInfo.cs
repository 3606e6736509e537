/*
 * Holds one student's record: placement by node, school, grade and class IDs; identity details
 * such as name, student number and sex; family and contact data; enrollment date; a remark; and a
 * user name. Each property reads and writes its own private field with no checks, so a caller
 * fills it piece by piece and anything left unset stays 0, null or DateTime.MinValue.
 */
using System;

namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 学生
    /// </summary>
    public class StudentInfo
    {
        /// <summary>
        /// 初始化 StudentInfo 类的新实例。
        /// </summary>
        public StudentInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例；没有调用方读取这一标志，各属性保持默认值。
        /// </summary>
        public StudentInfo(bool isNull)
        {
        }

        #region 属性

        private int m_StudentId;
        /// <summary>
        /// 学生ID
        /// </summary>
        public int StudentId
        {
            get { return m_StudentId; }
            set { m_StudentId = value; }
        }

        /// <summary>
        /// NodeId is an int key that this class only carries.
        /// </summary>
        private int m_NodeId;
        /// <summary>
        /// 节点ID
        /// </summary>
        public int NodeId
        {
            get { return m_NodeId; }
            set { m_NodeId = value; }
        }

        /// <summary>
        /// School, grade and class are three independent IDs. Setting ClassId does not update
        /// GradeId or SchoolId, so a caller moving a student must change every one that applies.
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

        private int m_GradeId;
        /// <summary>
        /// 所属年级ID
        /// </summary>
        public int GradeId
        {
            get { return m_GradeId; }
            set { m_GradeId = value; }
        }

        private int m_ClassId;
        /// <summary>
        /// 所属班级ID
        /// </summary>
        public int ClassId
        {
            get { return m_ClassId; }
            set { m_ClassId = value; }
        }

        private string m_StudentName;
        /// <summary>
        /// 姓名
        /// </summary>
        public string StudentName
        {
            get { return m_StudentName; }
            set { m_StudentName = value; }
        }

        /// <summary>
        /// The student number is free text; this class does not apply the class's Classnumberprefix
        /// or check that the number is unique.
        /// </summary>
        private string m_StudentNumber;
        /// <summary>
        /// 学号
        /// </summary>
        public string StudentNumber
        {
            get { return m_StudentNumber; }
            set { m_StudentNumber = value; }
        }

        /// <summary>
        /// Sex is a string here, while SignupInfo.Sex is an int.
        /// </summary>
        private string m_Sex;
        /// <summary>
        /// 性别
        /// </summary>
        public string Sex
        {
            get { return m_Sex; }
            set { m_Sex = value; }
        }

        private string m_Folk;
        /// <summary>
        /// 民族
        /// </summary>
        public string Folk
        {
            get { return m_Folk; }
            set { m_Folk = value; }
        }

        private string m_Place;
        /// <summary>
        /// 籍贯
        /// </summary>
        public string Place
        {
            get { return m_Place; }
            set { m_Place = value; }
        }

        /// <summary>
        /// Birthday and Enrollment are non-nullable DateTime values, so an unknown date reads as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime m_Birthday;
        /// <summary>
        /// 出生日期
        /// </summary>
        public DateTime Birthday
        {
            get { return m_Birthday; }
            set { m_Birthday = value; }
        }

        /// <summary>
        /// The parent name is plain text. SignupInfo has a property with the same name and type, so
        /// the value carries over directly.
        /// </summary>
        private string m_Housemaster;
        /// <summary>
        /// 家长
        /// </summary>
        public string Housemaster
        {
            get { return m_Housemaster; }
            set { m_Housemaster = value; }
        }

        private string m_HouseAddress;
        /// <summary>
        /// 家庭住址
        /// </summary>
        public string HouseAddress
        {
            get { return m_HouseAddress; }
            set { m_HouseAddress = value; }
        }

        private string m_Politics;
        /// <summary>
        /// 政治面貌
        /// </summary>
        public string Politics
        {
            get { return m_Politics; }
            set { m_Politics = value; }
        }

        private string m_TelNum;
        /// <summary>
        /// 联系电话
        /// </summary>
        public string TelNum
        {
            get { return m_TelNum; }
            set { m_TelNum = value; }
        }

        private DateTime m_Enrollment;
        /// <summary>
        /// 入学时间
        /// </summary>
        public DateTime Enrollment
        {
            get { return m_Enrollment; }
            set { m_Enrollment = value; }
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
        /// UserName links the record to a login by name, and this class does not check that the
        /// account exists.
        /// </summary>
        private string m_UserName;
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        #endregion
    }
}
