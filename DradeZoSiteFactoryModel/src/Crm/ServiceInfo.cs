/*
 * Holds one customer-service record: the client, contact and order it concerns, when and how the
 * service was done, its result and points, who did it and who entered it, the client's feedback,
 * and the later follow-up visit. All members are plain fields behind getters and setters, so
 * nothing is checked or derived. The class is Serializable and keeps an IsNull flag that only the
 * constructor sets.
 */
using System;

namespace DradeZo.SiteFactory.Model.Crm
{
    /// <summary>
    /// 客户服务记录（PE_ServiceItem）
    /// </summary>
    [Serializable]
    public class ServiceInfo
    {
        /// <summary>
        /// 初始化 ServiceInfo 类的新实例。
        /// </summary>
        public ServiceInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ServiceInfo(bool isNull)
        {
            // Only this constructor sets IsNull; it stays fixed afterwards.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此服务记录）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_ItemId;
        /// <summary>
        /// 服务记录ID
        /// </summary>
        public int ItemId
        {
            get { return m_ItemId; }
            set { m_ItemId = value; }
        }

        /// <summary>
        /// ClientId, ContacterId and OrderId are bare integer ids, zero on a fresh instance; the
        /// class does not check that they refer to one another or to existing rows.
        /// </summary>
        private int m_ClientId;
        /// <summary>
        /// 客户ID
        /// </summary>
        public int ClientId
        {
            get { return m_ClientId; }
            set { m_ClientId = value; }
        }

        private int m_ContacterId;
        /// <summary>
        /// 联系人ID
        /// </summary>
        public int ContacterId
        {
            get { return m_ContacterId; }
            set { m_ContacterId = value; }
        }

        private int m_OrderId;
        /// <summary>
        /// 订单ID
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        /// <summary>
        /// Not nullable, so an unset service time reads as DateTime.MinValue.
        /// </summary>
        private DateTime m_ServiceTime;
        /// <summary>
        /// 服务时间
        /// </summary>
        public DateTime ServiceTime
        {
            get { return m_ServiceTime; }
            set { m_ServiceTime = value; }
        }

        /// <summary>
        /// ServiceType and ServiceMode hold option values as strings, so unset ones are null.
        /// </summary>
        private string m_ServiceType;
        /// <summary>
        /// 服务类型（选项值）
        /// </summary>
        public string ServiceType
        {
            get { return m_ServiceType; }
            set { m_ServiceType = value; }
        }

        private string m_ServiceMode;
        /// <summary>
        /// 服务方式（选项值）
        /// </summary>
        public string ServiceMode
        {
            get { return m_ServiceMode; }
            set { m_ServiceMode = value; }
        }

        private string m_ServiceTitle;
        /// <summary>
        /// 服务主题
        /// </summary>
        public string ServiceTitle
        {
            get { return m_ServiceTitle; }
            set { m_ServiceTitle = value; }
        }

        private string m_ServiceContent;
        /// <summary>
        /// 服务内容
        /// </summary>
        public string ServiceContent
        {
            get { return m_ServiceContent; }
            set { m_ServiceContent = value; }
        }

        /// <summary>
        /// Unlike ServiceType, this option value is an int, as is TakeTime, so its default on a
        /// fresh instance is 0 rather than null.
        /// </summary>
        private int m_ServiceResult;
        /// <summary>
        /// 服务结果（选项值）
        /// </summary>
        public int ServiceResult
        {
            get { return m_ServiceResult; }
            set { m_ServiceResult = value; }
        }

        private int m_TakeTime;
        /// <summary>
        /// 花费时间（选项值）
        /// </summary>
        public int TakeTime
        {
            get { return m_TakeTime; }
            set { m_TakeTime = value; }
        }

        /// <summary>
        /// A plain int with no range check; negative points are stored as given.
        /// </summary>
        private int m_ServicePoint;
        /// <summary>
        /// 服务积分
        /// </summary>
        public int ServicePoint
        {
            get { return m_ServicePoint; }
            set { m_ServicePoint = value; }
        }

        /// <summary>
        /// Processor and Inputer are separate free strings; neither is required, and they may hold
        /// the same name.
        /// </summary>
        private string m_Processor;
        /// <summary>
        /// 服务人员
        /// </summary>
        public string Processor
        {
            get { return m_Processor; }
            set { m_Processor = value; }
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

        private string m_Feedback;
        /// <summary>
        /// 客户服务反馈
        /// </summary>
        public string Feedback
        {
            get { return m_Feedback; }
            set { m_Feedback = value; }
        }

        /// <summary>
        /// The four follow-up fields are set independently, so the class allows ConfirmTime to be
        /// null while ConfirmCaller or ConfirmScore hold values.
        /// </summary>
        private DateTime? m_ConfirmTime;
        /// <summary>
        /// 回访时间；未回访时为空
        /// </summary>
        public DateTime? ConfirmTime
        {
            get { return m_ConfirmTime; }
            set { m_ConfirmTime = value; }
        }

        private string m_ConfirmCaller;
        /// <summary>
        /// 回访人
        /// </summary>
        public string ConfirmCaller
        {
            get { return m_ConfirmCaller; }
            set { m_ConfirmCaller = value; }
        }

        /// <summary>
        /// A fresh instance holds 0 here, not -1, so a record built with the parameterless
        /// constructor reads as not revisited only after -1 is set explicitly.
        /// </summary>
        private int m_ConfirmScore;
        /// <summary>
        /// 客户评价（选项值；-1 为未回访）
        /// </summary>
        public int ConfirmScore
        {
            get { return m_ConfirmScore; }
            set { m_ConfirmScore = value; }
        }

        private string m_ConfirmFeedback;
        /// <summary>
        /// 客户回访反馈
        /// </summary>
        public string ConfirmFeedback
        {
            get { return m_ConfirmFeedback; }
            set { m_ConfirmFeedback = value; }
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
        /// ClientName and ShortedForm travel with ClientId but are not looked up from it; changing
        /// ClientId leaves them as they were.
        /// </summary>
        private string m_ClientName;
        /// <summary>
        /// 客户名称（读出时）
        /// </summary>
        public string ClientName
        {
            get { return m_ClientName; }
            set { m_ClientName = value; }
        }

        private string m_ShortedForm;
        /// <summary>
        /// 客户的助记名称（读出时）
        /// </summary>
        public string ShortedForm
        {
            get { return m_ShortedForm; }
            set { m_ShortedForm = value; }
        }

        #endregion
    }
}
