/*
 * Records one change to a user's Q&A points: who it was for, what kind of change, how many points,
 * a remark, who entered it, when, and from which IP. The kind of change uses the QAPointLog enum
 * from the Enumerations namespace; every other value is a plain field behind a get/set pair. Only
 * the bool constructor sets the read-only IsNull flag, which is used for a record that does not
 * exist.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.QA
{
    /// <summary>
    /// 问答积分记录（PE_QA_PointLog）
    /// </summary>
    public class PointLogInfo
    {
        /// <summary>
        /// 初始化 PointLogInfo 类的新实例。
        /// </summary>
        public PointLogInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public PointLogInfo(bool isNull)
        {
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

        private int m_PointLogID;
        /// <summary>
        /// ID
        /// </summary>
        public int PointLogID
        {
            get { return m_PointLogID; }
            set { m_PointLogID = value; }
        }

        private string m_UserName;
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        /// <summary>
        /// As an enum field it starts at the enum's zero value, and its setter accepts any value
        /// cast to QAPointLog, not only the named members.
        /// </summary>
        private QAPointLog m_Type;
        /// <summary>
        /// 类型
        /// </summary>
        public QAPointLog Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        /// <summary>
        /// Point is a signed int, so negative amounts are allowed. The class does not tie the sign
        /// to Type.
        /// </summary>
        private int m_Point;
        /// <summary>
        /// 分值
        /// </summary>
        public int Point
        {
            get { return m_Point; }
            set { m_Point = value; }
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

        private string m_Inputer;
        /// <summary>
        /// 录入者
        /// </summary>
        public string Inputer
        {
            get { return m_Inputer; }
            set { m_Inputer = value; }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue until assigned; no timestamp is filled in automatically.
        /// </summary>
        private DateTime m_LogTime;
        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime LogTime
        {
            get { return m_LogTime; }
            set { m_LogTime = value; }
        }

        private string m_IP;
        /// <summary>
        /// IP地址
        /// </summary>
        public string IP
        {
            get { return m_IP; }
            set { m_IP = value; }
        }

        #endregion
    }
}
