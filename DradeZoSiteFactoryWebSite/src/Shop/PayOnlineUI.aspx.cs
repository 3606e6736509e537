/*
 * Empties VerifyRenderingInServerForm, so controls render without the usual check that they sit
 * inside a server form.
 */
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    public partial class PayOnlineUI : DynamicPage
    {
        protected string m_HiddenValue;
        protected string m_PayOnlineProviderUrl;
        public override void VerifyRenderingInServerForm(System.Web.UI.Control control)
        {
        }
    }
}
