/*
 * Checks that the id query value names an existing credits-shop present, showing an error that
 * points to CreditsProductList.aspx otherwise, and writes the current user's UserExp value into a
 * hidden field on the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    /// <summary>
    /// 积分商城商品详情
    /// </summary>
    public class CreditsProductItem : DynamicPage
    {
        protected HtmlForm form1;
        protected HtmlInputHidden HdnUserCredits;

        protected void Page_Load(object sender, EventArgs e)
        {
            string presentId = RequestString("id");
            bool paramsValid = true;

            // A missing id and an id whose present lookup IsNull both count as invalid; a
            // non-numeric id converts to 0 before the lookup.
            if (string.IsNullOrEmpty(RequestString("id")))
            {
                paramsValid = false;
            }
            else if (Bll.Shop.Present.GetPresentById(DataConverter.CLng(presentId, 0)).IsNull)
            {
                paramsValid = false;

            }
            if (!paramsValid)
            {
                WriteErrMsg("没有相关信息！", "CreditsProductList.aspx");
            }
            this.HdnUserCredits.Value = PEContext.Current.User.UserInfo.UserExp.ToString();

        }
    }
}
