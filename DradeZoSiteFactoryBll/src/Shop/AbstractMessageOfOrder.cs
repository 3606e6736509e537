using System.Text;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 订单通知的发送方式（站内消息、邮件、短信），内容由 Implementor 给出
    /// </summary>
    public abstract class AbstractMessageOfOrder
    {
        private readonly StringBuilder m_SuccessMsgList = new StringBuilder();
        private readonly StringBuilder m_ErrMsgList = new StringBuilder();

        /// <summary>
        /// 通知的内容
        /// </summary>
        public AbstractOperationOfOrder Implementor { get; set; }

        /// <summary>
        /// 发送成功的提示（&lt;li&gt; 项）
        /// </summary>
        public string SuccessMsgList
        {
            get { return m_SuccessMsgList.ToString(); }
        }

        /// <summary>
        /// 发送失败的原因（&lt;li&gt; 项）
        /// </summary>
        public string ErrMsgList
        {
            get { return m_ErrMsgList.ToString(); }
        }

        /// <summary>
        /// 发送通知
        /// </summary>
        public abstract void Send();

        /// <summary>
        /// 记下成功的提示
        /// </summary>
        protected void AddSuccess(string message)
        {
            m_SuccessMsgList.Append("<li>" + message + "</li>");
        }

        /// <summary>
        /// 记下失败的原因
        /// </summary>
        protected void AddError(string message)
        {
            m_ErrMsgList.Append("<li>" + message + "</li>");
        }
    }
}
