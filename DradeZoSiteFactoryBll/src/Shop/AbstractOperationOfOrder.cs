/*
 * Builds the title and body of an order notification. A subclass supplies Title and the Template
 * from the shop settings and may override ReplaceLabels. GetContent then fills in the common order
 * labels, then the subclass's labels, and the order detail last. Passing a null order skips the
 * order labels.
 */
using System.Text;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 订单操作的通知内容（站内消息、邮件与短信共用）：标题，以及商城设置中该操作的邮件模板在替换标签后的正文。
    /// 模板中的标签：{$OrderNum}、{$UserName}、{$ContacterName}、{$MoneyTotal}、{$MoneyReceipt}、{$InputTime}、{$OrderDetail}（订单详情），
    /// 以及各操作自己的标签。
    /// </summary>
    public abstract class AbstractOperationOfOrder
    {
        /// <summary>
        /// 通知所属的订单（CommonSend 没有订单）
        /// </summary>
        protected OrderInfo Order { get; private set; }

        /// <summary>
        /// 订单详情的 HTML（短信为空）
        /// </summary>
        protected string OrderDetail { get; private set; }

        /// <summary>
        /// 订单 order 的一次操作的通知，orderDetail 为订单详情的 HTML
        /// </summary>
        protected AbstractOperationOfOrder(OrderInfo order, string orderDetail)
        {
            Order = order;
            // A null detail becomes empty, so the final replacement in GetContent can always run.
            OrderDetail = orderDetail ?? string.Empty;
        }

        /// <summary>
        /// 通知的标题（邮件主题）
        /// </summary>
        public abstract string Title { get; }

        /// <summary>
        /// 操作的邮件模板（商城设置中）
        /// </summary>
        protected abstract string Template { get; }

        /// <summary>
        /// 替换操作自己的标签
        /// </summary>
        protected virtual void ReplaceLabels(StringBuilder content)
        {
        }

        /// <summary>
        /// 通知的正文：模板替换标签后的内容；模板为空时为标题加订单详情
        /// </summary>
        public virtual string GetContent()
        {
            string template = Template;
            // With an empty template, the body falls back to the title followed by the detail
            // label, for example "Shipped<br />{$OrderDetail}".
            StringBuilder content = new StringBuilder(string.IsNullOrEmpty(template) ? Title + "<br />{$OrderDetail}" : template);
            if (Order != null)
            {
                // These run only when there is an order; otherwise their labels stay in the text
                // as written.
                content.Replace("{$OrderNum}", Order.OrderNum);
                content.Replace("{$UserName}", Order.UserName);
                content.Replace("{$ContacterName}", Order.ContacterName);
                content.Replace("{$MoneyTotal}", Order.MoneyTotal.ToString("0.00"));
                content.Replace("{$MoneyReceipt}", Order.MoneyReceipt.ToString("0.00"));
                content.Replace("{$InputTime}", Order.InputTime.ToString("yyyy-MM-dd HH:mm"));
            }
            // Subclass labels are replaced before the detail is inserted. As a result, label-like
            // text inside the order detail HTML is left as it is.
            ReplaceLabels(content);
            content.Replace("{$OrderDetail}", OrderDetail);
            return content.ToString();
        }

        /// <summary>
        /// 发送成功时的提示
        /// </summary>
        public virtual string SuccessMessage
        {
            get { return Title; }
        }

        /// <summary>
        /// 商城设置
        /// </summary>
        protected static ShopConfig ShopConfig
        {
            // Read from the site configuration on every access.
            get { return SiteConfig.ShopConfig; }
        }
    }
}
