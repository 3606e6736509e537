/*
 * Declares the code-behind half of the PayOnlineUI page: two protected string fields and an empty
 * override that turns off the server-form rendering check.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.ExtendedControls;
using Resources;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    /// <summary>
    /// 在线支付中间页面
    /// </summary>

    public partial class PayOnlineUI : DynamicPage
    {
        /// <summary>
        /// Protected rather than private, so the page class built from the markup can reach these
        /// fields.
        /// </summary>
        protected string m_HiddenValue;
        protected string m_PayOnlineProviderUrl;

        /// <summary>
        /// The empty body skips the base Page check, which throws when a control that needs a
        /// runat=server form renders outside one; here form1 is a PlaceHolder, not an HtmlForm.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }

    }
}
