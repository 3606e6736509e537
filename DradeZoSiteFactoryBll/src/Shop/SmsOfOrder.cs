/*
 * Sends an order notice by text message. A constructor picks the mobile number, either from the
 * member's contact record or the order itself, or takes it directly. Send strips HTML tags from
 * the notice content and reports success or failure through the base class's messages.
 */
using System;
using System.Text.RegularExpressions;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 以短信发送订单通知：正文为通知去掉 HTML 标记后的文字
    /// </summary>
    public class SmsOfOrder : AbstractMessageOfOrder
    {
        private readonly string m_Sender;
        private readonly string m_Mobile;

        /// <summary>
        /// 发给订单的会员（会员联系资料中的手机）或收货人（订单的手机）
        /// </summary>
        public SmsOfOrder(string sender, SendType sendType, OrderInfo order)
        {
            m_Sender = sender;
            if (sendType == SendType.User)
            {
                // An order without a user name, or a member without a contact record, ends with an
                // empty number, which Send reports as an error.
                ContacterInfo contacter = string.IsNullOrEmpty(order.UserName) ? null : Contacter.GetContacterByUserName(order.UserName);
                m_Mobile = contacter == null ? string.Empty : contacter.Mobile;
            }
            else
            {
                m_Mobile = order.Mobile;
            }
        }

        /// <summary>
        /// 发到手机号码 mobile
        /// </summary>
        public SmsOfOrder(string sender, SendType sendType, string mobile)
        {
            m_Sender = sender;
            m_Mobile = mobile;
        }

        /// <summary>
        /// 发送短信；没有手机号码时不发
        /// </summary>
        public override void Send()
        {
            if (string.IsNullOrEmpty(m_Mobile))
            {
                AddError("没有手机号码，没有发送短信");
                return;
            }
            // Removes every tag: "<p>Paid</p>" becomes "Paid".
            string content = Regex.Replace(Implementor.GetContent(), "<[^>]*>", string.Empty);
            try
            {
                SmsMessage.SendMessage(m_Mobile, content, "0", DateTime.Now.ToString(), m_Sender);
                AddSuccess("已给" + m_Mobile + "发送短信：" + Implementor.SuccessMessage);
            }
            catch (Exception ex)
            {
                // Any failure while sending is caught and recorded, so Send does not pass sending
                // exceptions on to its caller.
                AddError("给" + m_Mobile + "发送短信失败：" + ex.Message);
            }
        }
    }
}
