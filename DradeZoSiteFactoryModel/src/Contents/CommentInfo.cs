/*
 * Carries one comment as a serializable record: the content, topic and node it belongs to, its
 * title, text, face and posting time, vote counters and a score, moderation flags, the poster's
 * identity, an administrator's reply, and poster profile values such as avatar size, experience,
 * passed item count and registration time. Each property wraps a private field and stores what it
 * is given without checks, so counts, flags and ids hold whatever the caller set. Reply and
 * registration times are nullable and start null, while the posting time is a plain DateTime that
 * defaults to DateTime.MinValue. IsNull, fixed at construction, marks a placeholder standing for a
 * missing record.
 */
using System;

namespace DradeZo.SiteFactory.Model.Contents
{
    /// <summary>
    /// 评论（PE_Comment）
    /// </summary>
    [Serializable]
    public class CommentInfo
    {
        /// <summary>
        /// 初始化 CommentInfo 类的新实例。
        /// </summary>
        public CommentInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public CommentInfo(bool isNull)
        {
            // new CommentInfo(false) yields the same state as the parameterless constructor, since
            // the flag is stored as passed.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// Has no setter, so it keeps its constructor value; as a field it is included when the
        /// object is serialized.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_CommentId;
        /// <summary>
        /// 评论ID
        /// </summary>
        public int CommentId
        {
            get { return m_CommentId; }
            set { m_CommentId = value; }
        }

        /// <summary>
        /// Links the comment to a content record by id only; nothing here checks that the record
        /// exists, and the value is 0 until set.
        /// </summary>
        private int m_GeneralId;
        /// <summary>
        /// 所评论的内容ID
        /// </summary>
        public int GeneralId
        {
            get { return m_GeneralId; }
            set { m_GeneralId = value; }
        }

        private int m_TopicId;
        /// <summary>
        /// 主题ID
        /// </summary>
        public int TopicId
        {
            get { return m_TopicId; }
            set { m_TopicId = value; }
        }

        private int m_NodeId;
        /// <summary>
        /// 栏目ID
        /// </summary>
        public int NodeId
        {
            get { return m_NodeId; }
            set { m_NodeId = value; }
        }

        private string m_CommentTitle;
        /// <summary>
        /// 评论标题
        /// </summary>
        public string CommentTitle
        {
            get { return m_CommentTitle; }
            set { m_CommentTitle = value; }
        }

        private string m_Content;
        /// <summary>
        /// 评论内容
        /// </summary>
        public string Content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        private string m_Face;
        /// <summary>
        /// 表情
        /// </summary>
        public string Face
        {
            get { return m_Face; }
            set { m_Face = value; }
        }

        /// <summary>
        /// Non-nullable, so an unset instance reports DateTime.MinValue rather than an empty value.
        /// </summary>
        private DateTime m_UpdateDateTime;
        /// <summary>
        /// 发表时间
        /// </summary>
        public DateTime UpdateDateTime
        {
            get { return m_UpdateDateTime; }
            set { m_UpdateDateTime = value; }
        }

        /// <summary>
        /// Stored as a bare int; this class gives no mapping from number to stance and accepts any
        /// value.
        /// </summary>
        private int m_Position;
        /// <summary>
        /// 观点
        /// </summary>
        public int Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        private bool m_Status;
        /// <summary>
        /// 是否已审核
        /// </summary>
        public bool Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// Agree, Oppose and Neutral are separate fields that are never summed or kept consistent
        /// with each other or with Score; Agree 4, Oppose 1, Neutral 0 is stored exactly so, and
        /// any total such as 5 votes must be worked out by the caller.
        /// </summary>
        private int m_Agree;
        /// <summary>
        /// 支持数
        /// </summary>
        public int Agree
        {
            get { return m_Agree; }
            set { m_Agree = value; }
        }

        private int m_Oppose;
        /// <summary>
        /// 反对数
        /// </summary>
        public int Oppose
        {
            get { return m_Oppose; }
            set { m_Oppose = value; }
        }

        private int m_Neutral;
        /// <summary>
        /// 中立数
        /// </summary>
        public int Neutral
        {
            get { return m_Neutral; }
            set { m_Neutral = value; }
        }

        private int m_Score;
        /// <summary>
        /// 评分
        /// </summary>
        public int Score
        {
            get { return m_Score; }
            set { m_Score = value; }
        }

        /// <summary>
        /// Text with no format check, so any address form or an empty string is kept as given.
        /// </summary>
        private string m_IP;
        /// <summary>
        /// 发表者IP
        /// </summary>
        public string IP
        {
            get { return m_IP; }
            set { m_IP = value; }
        }

        private bool m_IsElite;
        /// <summary>
        /// 是否精华
        /// </summary>
        public bool IsElite
        {
            get { return m_IsElite; }
            set { m_IsElite = value; }
        }

        private bool m_IsPrivate;
        /// <summary>
        /// 是否悄悄话
        /// </summary>
        public bool IsPrivate
        {
            get { return m_IsPrivate; }
            set { m_IsPrivate = value; }
        }

        /// <summary>
        /// For a guest, stored as 0, UserName and Email are the poster details this object carries;
        /// the member profile fields further down stay at their defaults unless set.
        /// </summary>
        private int m_UserId;
        /// <summary>
        /// 会员ID，游客为 0
        /// </summary>
        public int UserId
        {
            get { return m_UserId; }
            set { m_UserId = value; }
        }

        private string m_UserName;
        /// <summary>
        /// 发表者（会员名或游客的称呼）
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        private string m_Email;
        /// <summary>
        /// 发表者的电子邮件
        /// </summary>
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        /// <summary>
        /// Reply, ReplyAdmin, ReplyDateTime and ReplyIsPrivate are separate fields, so reply text
        /// can exist with a null time or the other way round; nothing here keeps them in step.
        /// </summary>
        private string m_Reply;
        /// <summary>
        /// 管理员的回复
        /// </summary>
        public string Reply
        {
            get { return m_Reply; }
            set { m_Reply = value; }
        }

        private string m_ReplyAdmin;
        /// <summary>
        /// 回复的管理员
        /// </summary>
        public string ReplyAdmin
        {
            get { return m_ReplyAdmin; }
            set { m_ReplyAdmin = value; }
        }

        private DateTime? m_ReplyDateTime;
        /// <summary>
        /// 回复时间
        /// </summary>
        public DateTime? ReplyDateTime
        {
            get { return m_ReplyDateTime; }
            set { m_ReplyDateTime = value; }
        }

        private bool m_ReplyIsPrivate;
        /// <summary>
        /// 回复是否仅发表者可见
        /// </summary>
        public bool ReplyIsPrivate
        {
            get { return m_ReplyIsPrivate; }
            set { m_ReplyIsPrivate = value; }
        }

        private string m_ReplyUserName;
        /// <summary>
        /// 显示的发表者名称
        /// </summary>
        public string ReplyUserName
        {
            get { return m_ReplyUserName; }
            set { m_ReplyUserName = value; }
        }

        private string m_UserFace;
        /// <summary>
        /// 会员头像
        /// </summary>
        public string UserFace
        {
            get { return m_UserFace; }
            set { m_UserFace = value; }
        }

        /// <summary>
        /// Width and height are plain ints with no unit or range enforced; an unset instance
        /// reports 0 for both.
        /// </summary>
        private int m_FaceWidth;
        /// <summary>
        /// 头像宽度
        /// </summary>
        public int FaceWidth
        {
            get { return m_FaceWidth; }
            set { m_FaceWidth = value; }
        }

        private int m_FaceHeight;
        /// <summary>
        /// 头像高度
        /// </summary>
        public int FaceHeight
        {
            get { return m_FaceHeight; }
            set { m_FaceHeight = value; }
        }

        /// <summary>
        /// Setting UserExp or PassedItems changes only this object's fields; these setters touch no
        /// other record.
        /// </summary>
        private int m_UserExp;
        /// <summary>
        /// 会员的积分
        /// </summary>
        public int UserExp
        {
            get { return m_UserExp; }
            set { m_UserExp = value; }
        }

        private int m_PassedItems;
        /// <summary>
        /// 会员通过审核的稿件数
        /// </summary>
        public int PassedItems
        {
            get { return m_PassedItems; }
            set { m_PassedItems = value; }
        }

        /// <summary>
        /// Nullable, so null here means no registration time is held, as opposed to
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? m_UserRegTime;
        /// <summary>
        /// 会员的注册时间
        /// </summary>
        public DateTime? UserRegTime
        {
            get { return m_UserRegTime; }
            set { m_UserRegTime = value; }
        }

        #endregion
    }
}
