using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.Shop
{
    /// <summary>
    /// 订单操作后发给会员、收货人的通知（站内消息、邮件、短信）的选择
    /// </summary>
    public class SendMessageOfOrder : BaseUserControl
    {
        protected Literal LtrDescription;
        protected CheckBox ChkMessageToUser;
        protected CheckBox ChkEmailToUser;
        protected CheckBox ChkEmailToContacter;
        protected CheckBox ChkSmsToUser;
        protected CheckBox ChkSmsToContacter;

        /// <summary>
        /// 通知前的说明
        /// </summary>
        public string Description
        {
            get { return LtrDescription.Text; }
            set { LtrDescription.Text = value; }
        }

        /// <summary>
        /// 发站内消息给会员
        /// </summary>
        public bool SendMessageToUser
        {
            get { return ChkMessageToUser.Checked; }
            set { ChkMessageToUser.Checked = value; }
        }

        /// <summary>
        /// 发邮件给会员
        /// </summary>
        public bool SendEmailToUser
        {
            get { return ChkEmailToUser.Checked; }
            set { ChkEmailToUser.Checked = value; }
        }

        /// <summary>
        /// 发邮件给收货人
        /// </summary>
        public bool SendEmailToContacter
        {
            get { return ChkEmailToContacter.Checked; }
            set { ChkEmailToContacter.Checked = value; }
        }

        /// <summary>
        /// 发短信给会员
        /// </summary>
        public bool SendSmsToUser
        {
            get { return ChkSmsToUser.Checked; }
            set { ChkSmsToUser.Checked = value; }
        }

        /// <summary>
        /// 发短信给收货人
        /// </summary>
        public bool SendSmsToContacter
        {
            get { return ChkSmsToContacter.Checked; }
            set { ChkSmsToContacter.Checked = value; }
        }

        /// <summary>
        /// 是否选了任何一种通知
        /// </summary>
        public bool NeedSendMessage
        {
            get { return SendMessageToUser || SendEmailToUser || SendEmailToContacter || SendSmsToUser || SendSmsToContacter; }
        }
    }
}
