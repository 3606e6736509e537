/*
 * Records one client complaint from intake to follow-up: who complained and how, the content and
 * urgency, the people handling it, the process and result, and the confirmation call with its
 * score. Status, EndTime and the Confirm fields describe stages of the same complaint, but their
 * setters are independent, so this class never keeps them consistent with each other. As in the
 * other models, IsNull is fixed at construction and has no setter.
 */
using System;

namespace DradeZo.SiteFactory.Model.Crm
{
    /// <summary>
    /// 客户投诉记录（PE_ComplainItem）
    /// </summary>
    [Serializable]
    public class ComplainItemInfo
    {
        /// <summary>
        /// 初始化 ComplainItemInfo 类的新实例。
        /// </summary>
        public ComplainItemInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ComplainItemInfo(bool isNull)
        {
            // Only the flag is set, so ConfirmScore is left at 0 rather than -1 in this instance
            // as well.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此投诉记录）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_ItemId;
        /// <summary>
        /// 投诉记录ID
        /// </summary>
        public int ItemId
        {
            get { return m_ItemId; }
            set { m_ItemId = value; }
        }

        /// <summary>
        /// ClientId and ContacterId are plain ints; nothing here checks that the contact belongs to
        /// that client.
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

        private int m_ComplainMode;
        /// <summary>
        /// 投诉方式（选项值）
        /// </summary>
        public int ComplainMode
        {
            get { return m_ComplainMode; }
            set { m_ComplainMode = value; }
        }

        private int m_ComplainType;
        /// <summary>
        /// 投诉类型（选项值）
        /// </summary>
        public int ComplainType
        {
            get { return m_ComplainType; }
            set { m_ComplainType = value; }
        }

        /// <summary>
        /// Non-nullable, so an unset complaint time reads as DateTime.MinValue.
        /// </summary>
        private DateTime m_DateAndTime;
        /// <summary>
        /// 投诉时间
        /// </summary>
        public DateTime DateAndTime
        {
            get { return m_DateAndTime; }
            set { m_DateAndTime = value; }
        }

        private string m_Title;
        /// <summary>
        /// 主题
        /// </summary>
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        private string m_Content;
        /// <summary>
        /// 投诉内容
        /// </summary>
        public string Content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        /// <summary>
        /// A raw int code that reads 0 until set.
        /// </summary>
        private int m_MagnitudeOfExigence;
        /// <summary>
        /// 紧急程度（选项值）
        /// </summary>
        public int MagnitudeOfExigence
        {
            get { return m_MagnitudeOfExigence; }
            set { m_MagnitudeOfExigence = value; }
        }

        /// <summary>
        /// FirstReceiver, CurrentOwner, Defendant and Processor are separate strings; reassigning
        /// CurrentOwner leaves FirstReceiver unchanged, so the first receiver stays recorded.
        /// </summary>
        private string m_FirstReceiver;
        /// <summary>
        /// 首问接待人
        /// </summary>
        public string FirstReceiver
        {
            get { return m_FirstReceiver; }
            set { m_FirstReceiver = value; }
        }

        private string m_CurrentOwner;
        /// <summary>
        /// 当前责任人
        /// </summary>
        public string CurrentOwner
        {
            get { return m_CurrentOwner; }
            set { m_CurrentOwner = value; }
        }

        private string m_Defendant;
        /// <summary>
        /// 被投诉人
        /// </summary>
        public string Defendant
        {
            get { return m_Defendant; }
            set { m_Defendant = value; }
        }

        /// <summary>
        /// Process, Result and Feedback are free text and may be null until set.
        /// </summary>
        private string m_Process;
        /// <summary>
        /// 处理过程
        /// </summary>
        public string Process
        {
            get { return m_Process; }
            set { m_Process = value; }
        }

        private string m_Processor;
        /// <summary>
        /// 处理人
        /// </summary>
        public string Processor
        {
            get { return m_Processor; }
            set { m_Processor = value; }
        }

        private string m_Result;
        /// <summary>
        /// 处理结果
        /// </summary>
        public string Result
        {
            get { return m_Result; }
            set { m_Result = value; }
        }

        private string m_Feedback;
        /// <summary>
        /// 客户反馈
        /// </summary>
        public string Feedback
        {
            get { return m_Feedback; }
            set { m_Feedback = value; }
        }

        /// <summary>
        /// Nullable, so an unfinished complaint can have no end time; setting it does not change
        /// Status.
        /// </summary>
        private DateTime? m_EndTime;
        /// <summary>
        /// 处理结束时间
        /// </summary>
        public DateTime? EndTime
        {
            get { return m_EndTime; }
            set { m_EndTime = value; }
        }

        /// <summary>
        /// Independent of EndTime; nothing requires it to be later than EndTime or to be set only
        /// after it.
        /// </summary>
        private DateTime? m_ConfirmTime;
        /// <summary>
        /// 回访时间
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
        /// The field defaults to 0, not -1, so a new instance reports -1 only after a caller sets
        /// that value explicitly.
        /// </summary>
        private int m_ConfirmScore;
        /// <summary>
        /// 客户评定服务星级（选项值；-1 为未回访）
        /// </summary>
        public int ConfirmScore
        {
            get { return m_ConfirmScore; }
            set { m_ConfirmScore = value; }
        }

        private string m_ConfirmFeedback;
        /// <summary>
        /// 回访反馈
        /// </summary>
        public string ConfirmFeedback
        {
            get { return m_ConfirmFeedback; }
            set { m_ConfirmFeedback = value; }
        }

        /// <summary>
        /// A plain int, so values outside those listed are accepted; the default of 0 matches the
        /// first state in the list.
        /// </summary>
        private int m_Status;
        /// <summary>
        /// 记录状态（0 未处理，2 已处理，3 已回访）
        /// </summary>
        public int Status
        {
            get { return m_Status; }
            set { m_Status = value; }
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
        /// Independent of ClientId: setting one does not update the other, and this value stays
        /// null until set.
        /// </summary>
        private string m_ShortedForm;
        /// <summary>
        /// 客户的助记名称（列表时读出）
        /// </summary>
        public string ShortedForm
        {
            get { return m_ShortedForm; }
            set { m_ShortedForm = value; }
        }

        #endregion
    }
}
