using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 订单的代理商：填写代理商的会员名（可为空），不存在的会员不能通过验证
    /// </summary>
    public class SelectAgent : BaseUserControl
    {
        protected TextBox TxtAgentName;
        protected CustomValidator ValxAgentName;

        /// <summary>
        /// 代理商的会员名
        /// </summary>
        public string AgentName
        {
            get { return TxtAgentName.Text.Trim(); }
            set { TxtAgentName.Text = value; }
        }

        protected void ValxAgentName_ServerValidate(object source, ServerValidateEventArgs args)
        {
            args.IsValid = string.IsNullOrEmpty(args.Value.Trim()) || Users.Exists(args.Value.Trim());
        }
    }
}
