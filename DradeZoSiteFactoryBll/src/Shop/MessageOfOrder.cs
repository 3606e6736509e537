/*
 * Sends an order notice as an on-site message from m_Sender to m_Incept, taking the title and body
 * from the inherited Implementor and recording the outcome through the base class's success and
 * error messages.
 */
using System;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 以站内消息发送订单通知
    /// </summary>
    public class MessageOfOrder : AbstractMessageOfOrder
    {
        private readonly string m_Sender;
        private readonly string m_Incept;

        /// <summary>
        /// 由 sender 发给会员 incept 的站内消息
        /// </summary>
        public MessageOfOrder(string sender, string incept)
        {
            m_Sender = sender;
            m_Incept = incept;
        }

        /// <summary>
        /// 发送站内消息；订单没有会员时不发
        /// </summary>
        public override void Send()
        {
            if (string.IsNullOrEmpty(m_Incept))
            {
                AddError("订单没有会员，没有发送站内消息");
                return;
            }
            MessageInfo messageInfo = new MessageInfo();
            messageInfo.Title = Implementor.Title;
            messageInfo.Content = Implementor.GetContent();
            messageInfo.Sender = m_Sender;
            messageInfo.Incept = m_Incept;
            messageInfo.SendTime = DateTime.Now;
            // The message is written already marked as sent and stamped with the current time.
            messageInfo.IsSend = 1;
            if (Message.Add(messageInfo))
            {
                // The success message includes the implementor's own success text.
                AddSuccess("已给" + m_Incept + "发送站内消息：" + Implementor.SuccessMessage);
            }
            else
            {
                AddError("给" + m_Incept + "发送站内消息失败");
            }
        }
    }
}
