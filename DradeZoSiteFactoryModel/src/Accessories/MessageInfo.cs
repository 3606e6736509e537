/*
 * Data holder for a private message between members: title, body, sender and recipient names, send
 * time, and draft and read flags. The properties only store values.
 */
using System;

namespace DradeZo.SiteFactory.Model.Accessories
{
    /// <summary>
    /// 短消息（PE_Message）
    /// </summary>
    public class MessageInfo
    {
        /// <summary>
        /// 初始化 MessageInfo 类的新实例。
        /// </summary>
        public MessageInfo()
        {
        }

        #region 属性

        private int m_MessageId;
        /// <summary>
        /// 短消息ID
        /// </summary>
        public int MessageId
        {
            get { return m_MessageId; }
            set { m_MessageId = value; }
        }

        private string m_Title;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        private string m_Content;
        /// <summary>
        /// 内容
        /// </summary>
        public string Content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        private string m_Sender;
        /// <summary>
        /// 发信人
        /// </summary>
        public string Sender
        {
            get { return m_Sender; }
            set { m_Sender = value; }
        }

        /// <summary>
        /// Holds a name string, like Sender, not a member ID.
        /// </summary>
        private string m_Incept;
        /// <summary>
        /// 收信人
        /// </summary>
        public string Incept
        {
            get { return m_Incept; }
            set { m_Incept = value; }
        }

        /// <summary>
        /// Not nullable, so a draft that was never sent still has a value (DateTime.MinValue if
        /// unset).
        /// </summary>
        private DateTime m_SendTime;
        /// <summary>
        /// 发送时间
        /// </summary>
        public DateTime SendTime
        {
            get { return m_SendTime; }
            set { m_SendTime = value; }
        }

        /// <summary>
        /// An int flag where the other flags are bool: 1 means sent and 0 a draft, and nothing here
        /// limits it to those two values.
        /// </summary>
        private int m_IsSend;
        /// <summary>
        /// 是否已发送：1 为已发送，0 为草稿
        /// </summary>
        public int IsSend
        {
            get { return m_IsSend; }
            set { m_IsSend = value; }
        }

        /// <summary>
        /// Tracks only the recipient's side and is independent of IsSend; it starts as false.
        /// </summary>
        private bool m_IsRead;
        /// <summary>
        /// 收信人是否已读
        /// </summary>
        public bool IsRead
        {
            get { return m_IsRead; }
            set { m_IsRead = value; }
        }

        #endregion
    }
}
