/*
 * Carries one client record: identity and parent link, classification codes, contact, service and
 * complaint counters with their last times, audit times, ownership and a money balance. Each
 * property is a getter/setter over its own private field with no checks. As a result, counters and
 * their matching last times are not kept in step here, and whoever fills the object must update
 * both. IsNull has no setter and is set only through the bool constructor. Because the class is
 * marked Serializable, all its private fields, including the nullable times, are carried when it
 * is serialized.
 */
using System;

namespace DradeZo.SiteFactory.Model.Crm
{
    /// <summary>
    /// 客户（PE_Client）
    /// </summary>
    [Serializable]
    public class ClientInfo
    {
        /// <summary>
        /// 初始化 ClientInfo 类的新实例。
        /// </summary>
        public ClientInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ClientInfo(bool isNull)
        {
            // Only the flag is set; a null-marked instance still has ClientId 0, null strings and
            // minimum times, so callers should test IsNull rather than those values.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此客户）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_ClientId;
        /// <summary>
        /// 客户ID
        /// </summary>
        public int ClientId
        {
            get { return m_ClientId; }
            set { m_ClientId = value; }
        }

        /// <summary>
        /// This class accepts any int here, including the client's own ClientId; an unset parent
        /// reads as 0.
        /// </summary>
        private int m_ParentId;
        /// <summary>
        /// 上级客户ID
        /// </summary>
        public int ParentId
        {
            get { return m_ParentId; }
            set { m_ParentId = value; }
        }

        private string m_ClientNum;
        /// <summary>
        /// 客户编号
        /// </summary>
        public string ClientNum
        {
            get { return m_ClientNum; }
            set { m_ClientNum = value; }
        }

        /// <summary>
        /// Any int is accepted; the setter does not limit the value to the two codes listed above,
        /// and the default is 0.
        /// </summary>
        private int m_ClientType;
        /// <summary>
        /// 客户类别（ClientType：0 企业客户，1 个人客户）
        /// </summary>
        public int ClientType
        {
            get { return m_ClientType; }
            set { m_ClientType = value; }
        }

        private string m_ClientName;
        /// <summary>
        /// 客户名称
        /// </summary>
        public string ClientName
        {
            get { return m_ClientName; }
            set { m_ClientName = value; }
        }

        private string m_ShortedForm;
        /// <summary>
        /// 助记名称
        /// </summary>
        public string ShortedForm
        {
            get { return m_ShortedForm; }
            set { m_ShortedForm = value; }
        }

        /// <summary>
        /// Area through PhaseType are stored as raw int option codes; the setters do not look the
        /// codes up, and each reads 0 until set.
        /// </summary>
        private int m_Area;
        /// <summary>
        /// 市场区域（选项值）
        /// </summary>
        public int Area
        {
            get { return m_Area; }
            set { m_Area = value; }
        }

        private int m_ClientField;
        /// <summary>
        /// 客户行业（选项值）
        /// </summary>
        public int ClientField
        {
            get { return m_ClientField; }
            set { m_ClientField = value; }
        }

        private int m_ValueLevel;
        /// <summary>
        /// 价值评估（选项值）
        /// </summary>
        public int ValueLevel
        {
            get { return m_ValueLevel; }
            set { m_ValueLevel = value; }
        }

        private int m_CreditLevel;
        /// <summary>
        /// 信用等级（选项值）
        /// </summary>
        public int CreditLevel
        {
            get { return m_CreditLevel; }
            set { m_CreditLevel = value; }
        }

        private int m_Importance;
        /// <summary>
        /// 重要程度（选项值）
        /// </summary>
        public int Importance
        {
            get { return m_Importance; }
            set { m_Importance = value; }
        }

        private int m_ConnectionLevel;
        /// <summary>
        /// 关系等级（选项值）
        /// </summary>
        public int ConnectionLevel
        {
            get { return m_ConnectionLevel; }
            set { m_ConnectionLevel = value; }
        }

        private int m_GroupId;
        /// <summary>
        /// 客户组别（选项值）
        /// </summary>
        public int GroupId
        {
            get { return m_GroupId; }
            set { m_GroupId = value; }
        }

        private int m_SourceType;
        /// <summary>
        /// 客户来源（选项值）
        /// </summary>
        public int SourceType
        {
            get { return m_SourceType; }
            set { m_SourceType = value; }
        }

        private int m_PhaseType;
        /// <summary>
        /// 客户阶段（选项值）
        /// </summary>
        public int PhaseType
        {
            get { return m_PhaseType; }
            set { m_PhaseType = value; }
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
        /// The three counters start at 0 and are never incremented here; callers must set them, and
        /// the setters accept negative values.
        /// </summary>
        private int m_VisitTimes;
        /// <summary>
        /// 联系次数
        /// </summary>
        public int VisitTimes
        {
            get { return m_VisitTimes; }
            set { m_VisitTimes = value; }
        }

        private int m_ServiceTimes;
        /// <summary>
        /// 服务次数
        /// </summary>
        public int ServiceTimes
        {
            get { return m_ServiceTimes; }
            set { m_ServiceTimes = value; }
        }

        private int m_ComplainTimes;
        /// <summary>
        /// 投诉次数
        /// </summary>
        public int ComplainTimes
        {
            get { return m_ComplainTimes; }
            set { m_ComplainTimes = value; }
        }

        /// <summary>
        /// Nullable, so null can mean no time recorded, as distinct from any real time; the same
        /// holds for the last service and complaint times.
        /// </summary>
        private DateTime? m_LastVisitTime;
        /// <summary>
        /// 最后联系时间
        /// </summary>
        public DateTime? LastVisitTime
        {
            get { return m_LastVisitTime; }
            set { m_LastVisitTime = value; }
        }

        private DateTime? m_LastServiceTime;
        /// <summary>
        /// 最后服务时间
        /// </summary>
        public DateTime? LastServiceTime
        {
            get { return m_LastServiceTime; }
            set { m_LastServiceTime = value; }
        }

        private DateTime? m_LastComplainTime;
        /// <summary>
        /// 最后投诉时间
        /// </summary>
        public DateTime? LastComplainTime
        {
            get { return m_LastComplainTime; }
            set { m_LastComplainTime = value; }
        }

        /// <summary>
        /// Non-nullable, so when unset it reads DateTime.MinValue instead of null; UpdateTime
        /// behaves the same way.
        /// </summary>
        private DateTime m_CreateTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return m_CreateTime; }
            set { m_CreateTime = value; }
        }

        private DateTime m_UpdateTime;
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get { return m_UpdateTime; }
            set { m_UpdateTime = value; }
        }

        /// <summary>
        /// Stored as a plain string; this class does not treat null and empty differently, so any
        /// meaning given to an empty owner is up to callers.
        /// </summary>
        private string m_Owner;
        /// <summary>
        /// 所有者（负责的管理员；空为公共客户）
        /// </summary>
        public string Owner
        {
            get { return m_Owner; }
            set { m_Owner = value; }
        }

        /// <summary>
        /// Setting Owner does not copy the previous value here; OldOwner changes only when it is
        /// set directly.
        /// </summary>
        private string m_OldOwner;
        /// <summary>
        /// 原所有者
        /// </summary>
        public string OldOwner
        {
            get { return m_OldOwner; }
            set { m_OldOwner = value; }
        }

        /// <summary>
        /// A decimal, so there is no binary rounding error; the setter applies no scale or sign
        /// check, and the default is 0.
        /// </summary>
        private decimal m_Balance;
        /// <summary>
        /// 资金余额
        /// </summary>
        public decimal Balance
        {
            get { return m_Balance; }
            set { m_Balance = value; }
        }

        /// <summary>
        /// Unlike the nullable LastVisitTime, this value cannot be null, so an unset value shows as
        /// DateTime.MinValue. The two are independent fields, and setting one leaves the other
        /// unchanged.
        /// </summary>
        private DateTime m_LastContactedTime;
        /// <summary>
        /// 最后联系时间（联系记录写入）
        /// </summary>
        public DateTime LastContactedTime
        {
            get { return m_LastContactedTime; }
            set { m_LastContactedTime = value; }
        }

        #endregion
    }
}
