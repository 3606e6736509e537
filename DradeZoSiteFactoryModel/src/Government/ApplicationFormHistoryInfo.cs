/*
 * Records one processing step of an application form: which form and department, the status
 * reached, who handled it, when the step started and ended, and a remark. It holds plain fields
 * like the Crm entities but carries no Serializable attribute, so .NET binary serialization
 * rejects it.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 申请表处理记录（PE_GV_ApplicationFormHistory）
    /// </summary>
    public class ApplicationFormHistoryInfo
    {
        /// <summary>
        /// 初始化 ApplicationFormHistoryInfo 类的新实例。
        /// </summary>
        public ApplicationFormHistoryInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ApplicationFormHistoryInfo(bool isNull)
        {
            // IsNull is read-only, so this is its only setter.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_Id;
        /// <summary>
        /// Id
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        /// <summary>
        /// Points to a form only by integer id; nothing here ties it to an ApplicationFormInfo
        /// instance.
        /// </summary>
        private int m_ApplyId;
        /// <summary>
        /// ApplyID
        /// </summary>
        public int ApplyId
        {
            get { return m_ApplyId; }
            set { m_ApplyId = value; }
        }

        private int m_DepartmentId;
        /// <summary>
        /// 部门ID
        /// </summary>
        public int DepartmentId
        {
            get { return m_DepartmentId; }
            set { m_DepartmentId = value; }
        }

        /// <summary>
        /// Same enum type as ApplicationFormInfo.Status, but the two are separate fields and
        /// nothing keeps them equal; a fresh instance holds the enum's zero value.
        /// </summary>
        private GVApplicationFormStatus m_Status;
        /// <summary>
        /// 状态
        /// </summary>
        public GVApplicationFormStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        private string m_AdminName;
        /// <summary>
        /// AdminName
        /// </summary>
        public string AdminName
        {
            get { return m_AdminName; }
            set { m_AdminName = value; }
        }

        private DateTime m_StartTime;
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }

        /// <summary>
        /// Nullable while StartTime is not, so an open step can leave EndTime null; the class does
        /// not check that EndTime falls after StartTime.
        /// </summary>
        private DateTime? m_EndTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndTime
        {
            get { return m_EndTime; }
            set { m_EndTime = value; }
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

        #endregion
    }
}
