/*
 * Holds one member's or group's front-end rights as a Serializable object, and implements
 * IUserPurviewInfo by exposing AllCheckCode, the only member that interface declares. The settings
 * fall into several areas: publishing limits and rewards, comments, short messages and email,
 * favorites, shop, uploads, shopping discount and overdraft, and how paid content is charged and
 * logged. Every right is a field behind a get/set property, with no range checks and no links
 * between flags. A caller may therefore set several charging flags at once and must decide itself
 * which one applies. IsNull, set only by the bool constructor, marks that no saved setting
 * existed.
 */
namespace DradeZo.SiteFactory.Model.UserManage
{
    /// <summary>
    /// 会员或会员组的权限设置，以 XML 序列化后保存在 PE_Users.UserSetting 或 PE_UserGroups.GroupSetting 中
    /// </summary>
    [System.Serializable]
    public class UserPurviewInfo : IUserPurviewInfo
    {
        /// <summary>
        /// 初始化 UserPurviewInfo 类的新实例。
        /// </summary>
        public UserPurviewInfo()
        {
        }

        /// <summary>
        /// 没有保存权限设置时以 true 构造的实例。
        /// </summary>
        public UserPurviewInfo(bool isNull)
        {
            // Only the flag is set. Every right is off and every limit is 0, so without IsNull
            // this instance could not be told apart from a saved setting that has everything
            // turned off.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// Has no setter. Because XmlSerializer writes only public read/write properties, this flag
        /// is not carried through XML text, and an instance read back from XML reads false.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空设置（没有保存的权限设置）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        /// <summary>
        /// Stored exactly as assigned; nothing here adds the trailing comma, sorts the codes or
        /// removes duplicates. Writers must keep the comma-terminated form themselves, for example
        /// "3,7," rather than "3,7".
        /// </summary>
        private string m_AllCheckCode;
        /// <summary>
        /// 拥有的前台权限检查码，以逗号分隔并以逗号结尾：CheckCode 中的码为其整数值，其他码为码文字的 MD5
        /// </summary>
        public string AllCheckCode
        {
            get { return m_AllCheckCode; }
            set { m_AllCheckCode = value; }
        }

        private bool m_SetEditor;
        /// <summary>
        /// 是否允许使用内容编辑器
        /// </summary>
        public bool SetEditor
        {
            get { return m_SetEditor; }
            set { m_SetEditor = value; }
        }

        /// <summary>
        /// A plain int with no sentinel defined here, so whether 0 means none or unlimited is
        /// decided by the code that reads it; GetExp and GetPoint below are unchecked in the same
        /// way.
        /// </summary>
        private int m_MaxPublicInfoOneDay;
        /// <summary>
        /// 每天最多发布的内容数
        /// </summary>
        public int MaxPublicInfoOneDay
        {
            get { return m_MaxPublicInfoOneDay; }
            set { m_MaxPublicInfoOneDay = value; }
        }

        private int m_GetExp;
        /// <summary>
        /// 发布内容得到的积分
        /// </summary>
        public int GetExp
        {
            get { return m_GetExp; }
            set { m_GetExp = value; }
        }

        private int m_GetPoint;
        /// <summary>
        /// 发布内容得到的点券
        /// </summary>
        public int GetPoint
        {
            get { return m_GetPoint; }
            set { m_GetPoint = value; }
        }

        private bool m_IsXssFilter;
        /// <summary>
        /// 是否过滤发布内容中的跨站脚本
        /// </summary>
        public bool IsXssFilter
        {
            get { return m_IsXssFilter; }
            set { m_IsXssFilter = value; }
        }

        /// <summary>
        /// Independent of CommentNeedCheck, so a false here can sit beside a true review flag.
        /// Interpreting that combination is up to the reader.
        /// </summary>
        private bool m_EnableComment;
        /// <summary>
        /// 是否允许发表评论
        /// </summary>
        public bool EnableComment
        {
            get { return m_EnableComment; }
            set { m_EnableComment = value; }
        }

        private bool m_CommentNeedCheck;
        /// <summary>
        /// 发表的评论是否需要审核
        /// </summary>
        public bool CommentNeedCheck
        {
            get { return m_CommentNeedCheck; }
            set { m_CommentNeedCheck = value; }
        }

        private bool m_IsAllSupervisionComment;
        /// <summary>
        /// 是否可以发表所有监督评论
        /// </summary>
        public bool IsAllSupervisionComment
        {
            get { return m_IsAllSupervisionComment; }
            set { m_IsAllSupervisionComment = value; }
        }

        /// <summary>
        /// A per-message cap on recipients. With a cap of 10, sending one message to 12 members
        /// exceeds it, but enforcing the cap is left to the sender code.
        /// </summary>
        private int m_MessageMaxSendToUsers;
        /// <summary>
        /// 一条短消息最多发送的会员数
        /// </summary>
        public int MessageMaxSendToUsers
        {
            get { return m_MessageMaxSendToUsers; }
            set { m_MessageMaxSendToUsers = value; }
        }

        private bool m_IsMessageAllowPostAttach;
        /// <summary>
        /// 短消息是否允许带附件
        /// </summary>
        public bool IsMessageAllowPostAttach
        {
            get { return m_IsMessageAllowPostAttach; }
            set { m_IsMessageAllowPostAttach = value; }
        }

        /// <summary>
        /// Units are kilobytes, so a 2 MB limit is stored as 2048; the email attachment size and
        /// UploadSize below use the same unit.
        /// </summary>
        private int m_MessageAttachSize;
        /// <summary>
        /// 短消息附件的大小（KB）
        /// </summary>
        public int MessageAttachSize
        {
            get { return m_MessageAttachSize; }
            set { m_MessageAttachSize = value; }
        }

        private int m_EmailMaxSendToUsers;
        /// <summary>
        /// 一封邮件最多发送的会员数
        /// </summary>
        public int EmailMaxSendToUsers
        {
            get { return m_EmailMaxSendToUsers; }
            set { m_EmailMaxSendToUsers = value; }
        }

        private bool m_IsEmailAllowPostAttach;
        /// <summary>
        /// 邮件是否允许带附件
        /// </summary>
        public bool IsEmailAllowPostAttach
        {
            get { return m_IsEmailAllowPostAttach; }
            set { m_IsEmailAllowPostAttach = value; }
        }

        private int m_EmailAttachSize;
        /// <summary>
        /// 邮件附件的大小（KB）
        /// </summary>
        public int EmailAttachSize
        {
            get { return m_EmailAttachSize; }
            set { m_EmailAttachSize = value; }
        }

        private int m_MaxSaveInfos;
        /// <summary>
        /// 收藏夹最多收藏的内容数
        /// </summary>
        public int MaxSaveInfos
        {
            get { return m_MaxSaveInfos; }
            set { m_MaxSaveInfos = value; }
        }

        private bool m_SetEnableSale;
        /// <summary>
        /// 是否允许开店
        /// </summary>
        public bool SetEnableSale
        {
            get { return m_SetEnableSale; }
            set { m_SetEnableSale = value; }
        }

        /// <summary>
        /// Separate from UploadSize, so turning uploads off leaves the stored size unchanged, and
        /// turning them back on brings the old limit back.
        /// </summary>
        private bool m_EnableUpload;
        /// <summary>
        /// 是否允许上传文件
        /// </summary>
        public bool EnableUpload
        {
            get { return m_EnableUpload; }
            set { m_EnableUpload = value; }
        }

        private int m_UploadSize;
        /// <summary>
        /// 上传文件的最大大小（KB）
        /// </summary>
        public int UploadSize
        {
            get { return m_UploadSize; }
            set { m_UploadSize = value; }
        }

        private bool m_EnableUploadUserPic;
        /// <summary>
        /// 是否允许上传头像
        /// </summary>
        public bool EnableUploadUserPic
        {
            get { return m_EnableUploadUserPic; }
            set { m_EnableUploadUserPic = value; }
        }

        /// <summary>
        /// Measured against the sum of consumed and remaining points, so a member with 30 spent and
        /// 20 left meets a condition of 50.
        /// </summary>
        private int m_UploadCondition;
        /// <summary>
        /// 上传头像所需的点券数（消费点券加剩余点券）
        /// </summary>
        public int UploadCondition
        {
            get { return m_UploadCondition; }
            set { m_UploadCondition = value; }
        }

        /// <summary>
        /// A double with no range check, and no scale is fixed here; whether a value like 0.9 or 90
        /// is meant depends on the code that applies it.
        /// </summary>
        private double m_Discount;
        /// <summary>
        /// 购物的折扣率
        /// </summary>
        public double Discount
        {
            get { return m_Discount; }
            set { m_Discount = value; }
        }

        /// <summary>
        /// double, unlike UserInfo.Balance which is decimal, so comparing or adding the two needs
        /// an explicit conversion in C#.
        /// </summary>
        private double m_Overdraft;
        /// <summary>
        /// 允许透支的最大额度
        /// </summary>
        public double Overdraft
        {
            get { return m_Overdraft; }
            set { m_Overdraft = value; }
        }

        /// <summary>
        /// This and the next three flags are separate bools rather than one enum, so nothing stops
        /// more than one being true; whoever reads these settings must choose which one applies.
        /// </summary>
        private bool m_ChargeByPoint;
        /// <summary>
        /// 阅读收费内容时扣点券
        /// </summary>
        public bool ChargeByPoint
        {
            get { return m_ChargeByPoint; }
            set { m_ChargeByPoint = value; }
        }

        private bool m_ChargeByValidDate;
        /// <summary>
        /// 阅读收费内容时在有效期内不扣点券
        /// </summary>
        public bool ChargeByValidDate
        {
            get { return m_ChargeByValidDate; }
            set { m_ChargeByValidDate = value; }
        }

        private bool m_ChargeByPointOrValidDate;
        /// <summary>
        /// 阅读收费内容时点券和有效期都有时才扣
        /// </summary>
        public bool ChargeByPointOrValidDate
        {
            get { return m_ChargeByPointOrValidDate; }
            set { m_ChargeByPointOrValidDate = value; }
        }

        private bool m_ChargeByPointAndValidDate;
        /// <summary>
        /// 阅读收费内容时在有效期内也扣点券
        /// </summary>
        public bool ChargeByPointAndValidDate
        {
            get { return m_ChargeByPointAndValidDate; }
            set { m_ChargeByPointAndValidDate = value; }
        }

        /// <summary>
        /// Likewise, this and the next two flags are independent bools for three alternative ways
        /// of handling a charge, with no check that only one is set.
        /// </summary>
        private bool m_NotMinusPointNotWriteToLog;
        /// <summary>
        /// 阅读收费内容时不扣点券也不记录
        /// </summary>
        public bool NotMinusPointNotWriteToLog
        {
            get { return m_NotMinusPointNotWriteToLog; }
            set { m_NotMinusPointNotWriteToLog = value; }
        }

        private bool m_WriteToLog;
        /// <summary>
        /// 阅读收费内容时只记录不扣点券
        /// </summary>
        public bool WriteToLog
        {
            get { return m_WriteToLog; }
            set { m_WriteToLog = value; }
        }

        private bool m_MinusPoint;
        /// <summary>
        /// 阅读收费内容时扣点券并记录
        /// </summary>
        public bool MinusPoint
        {
            get { return m_MinusPoint; }
            set { m_MinusPoint = value; }
        }

        /// <summary>
        /// Like the per-day count below, this is an unchecked int with no meaning given to 0 here.
        /// </summary>
        private int m_TotalViewInfoNumber;
        /// <summary>
        /// 最多可以阅读的收费内容总数
        /// </summary>
        public int TotalViewInfoNumber
        {
            get { return m_TotalViewInfoNumber; }
            set { m_TotalViewInfoNumber = value; }
        }

        private int m_ViewInfoNumberOneDay;
        /// <summary>
        /// 每天最多可以阅读的收费内容数
        /// </summary>
        public int ViewInfoNumberOneDay
        {
            get { return m_ViewInfoNumberOneDay; }
            set { m_ViewInfoNumberOneDay = value; }
        }

        #endregion
    }
}
