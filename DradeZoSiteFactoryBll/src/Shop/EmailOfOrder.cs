/*
 * Sends an order notice by email: the constructors settle the recipient address, and Send takes
 * the title and HTML body from the inherited Implementor, mails them through SmtpMailSender and
 * records a success or error message through the base class.
 */
using System.Collections.Generic;
using System.Net.Mail;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components.SmtpMail;
using DradeZo.SiteFactory.Bll.UserManage;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 以邮件发送订单通知
    /// </summary>
    public class EmailOfOrder : AbstractMessageOfOrder
    {
        private readonly string m_Email;

        /// <summary>
        /// 发到会员 userName 的邮箱
        /// </summary>
        public EmailOfOrder(string userName)
        {
            // An empty user name gives an empty address, which Send later rejects instead of
            // mailing.
            m_Email = string.IsNullOrEmpty(userName) ? string.Empty : Users.GetUsersByUserName(userName).Email;
        }

        /// <summary>
        /// 发到邮箱 email（sendType 为收信的一方）
        /// </summary>
        public EmailOfOrder(SendType sendType, string email)
        {
            m_Email = email;
        }

        /// <summary>
        /// 发送邮件；邮箱为空或不正确时不发
        /// </summary>
        public override void Send()
        {
            // MailAddress throws on a malformed address, so the check runs before one is created.
            if (string.IsNullOrEmpty(m_Email) || !DataValidator.IsEmail(m_Email))
            {
                AddError("邮箱地址不正确，没有发送邮件");
                return;
            }
            SmtpMailSender sender = new SmtpMailSender();
            sender.MailToAddressList = new List<MailAddress> { new MailAddress(m_Email) };
            sender.Subject = Implementor.Title;
            sender.MailBody = Implementor.GetContent();
            // The notice content is HTML, so the body is marked as such.
            sender.IsBodyHtml = true;
            if (sender.Send() == MailState.Success)
            {
                AddSuccess("已给" + m_Email + "发送邮件：" + Implementor.SuccessMessage);
            }
            else
            {
                AddError("给" + m_Email + "发送邮件失败");
            }
        }
    }
}
