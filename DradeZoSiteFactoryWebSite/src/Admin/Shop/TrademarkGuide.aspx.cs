/*
 * Lists the brand types defined for the TrademarkType field of PE_Trademark in a repeater,
 * rebinding on every request, postbacks included.
 */
using System;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class TrademarkGuide : AdminPage
    {
        /// <summary>
        /// 页面加载。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            RptTrademarkTypeList.DataSource = Choiceset.GetDictionaryFieldValueByName("PE_Trademark", "TrademarkType", false);
            RptTrademarkTypeList.DataBind();
        }
    }
}
