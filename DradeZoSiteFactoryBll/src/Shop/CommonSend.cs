/*
 * Wraps a notice that belongs to no order, so it can go through the same senders as order notices.
 * The given content serves as the template, the given title as the subject, and the given text as
 * the success prompt.
 */
namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 不属于某个订单的通知：给出标题、正文与发送成功时的提示
    /// </summary>
    public class CommonSend : AbstractOperationOfOrder
    {
        private readonly string m_Title;
        private readonly string m_Content;
        private readonly string m_SuccessMessage;

        /// <summary>
        /// 标题为 title、正文为 content 的通知
        /// </summary>
        public CommonSend(string title, string content, string successMessage)
            : base(null, string.Empty)
        {
            // With a null order, GetContent leaves the order labels as written; the empty detail
            // clears any {$OrderDetail} label.
            m_Title = title;
            m_Content = content;
            m_SuccessMessage = successMessage;
        }

        /// <summary>
        /// 通知的标题
        /// </summary>
        public override string Title
        {
            get { return m_Title; }
        }

        /// <summary>
        /// 通知的正文
        /// </summary>
        protected override string Template
        {
            // An empty content makes GetContent fall back to the title followed by a line break
            // and the empty detail.
            get { return m_Content; }
        }

        /// <summary>
        /// 发送成功时的提示
        /// </summary>
        public override string SuccessMessage
        {
            get { return m_SuccessMessage; }
        }
    }
}
