using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 显示会员的账户信息（会员名、资金余额、点券、有效期）；会员保存在视图状态中，回发时不变。
    /// </summary>
    public class ShowUserInfo : BaseUserControl
    {
        protected Label LblUserName;
        protected Label LblBalance;
        protected Label LblUserPoint;
        protected Label LblEndTime;

        /// <summary>
        /// 显示的会员
        /// </summary>
        public UserInfo UserInfo
        {
            get { return ViewState["UserInfo"] as UserInfo; }
            set
            {
                ViewState["UserInfo"] = value;
                LblUserName.Text = value.UserName;
                LblBalance.Text = value.Balance.ToString("N2");
                LblUserPoint.Text = value.UserPoint.ToString();
                LblEndTime.Text = value.EndTime.HasValue ? value.EndTime.Value.ToString("yyyy-MM-dd") : string.Empty;
            }
        }
    }
}
