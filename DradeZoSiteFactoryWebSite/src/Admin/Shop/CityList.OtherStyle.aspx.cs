/*
 * City picker popup. It reads the opener's target control IDs from the query, binds the province
 * list and selects the province from the shop configuration. It then lists that province's cities,
 * and a province change rebinds the city list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CityList : AdminPage
    {
        protected string inputControlId;
        protected string inputControlId2;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // These protected fields are set only on first load, so on postbacks both stay
                // null.
                inputControlId = RequestString("OpenerText");
                inputControlId2 = RequestString("OpenerText2");
                if (string.IsNullOrEmpty(inputControlId2))
                {
                    // Without an OpenerText2 value, both IDs point at the same opener control.
                    inputControlId2 = inputControlId;
                }
                DropProvince.DataSource = DeliverCharge.GetProvinceList();
                DropProvince.DataBind();
                string SelProv = SiteConfig.ShopConfig.Province;
                // The configured province must be one of the bound values, otherwise setting
                // SelectedValue throws.
                DropProvince.SelectedValue = SelProv;
                DlstCityBind(SelProv);
            }
        }

        private void DlstCityBind(string province)
        {
            DlstCity.DataSource = Region.GetCityListByProvince(province);
            DlstCity.DataBind();
        }

        protected void DropProvince_SelectedIndexChanged(object sender, EventArgs e)
        {
            DlstCityBind(DropProvince.SelectedValue);
        }
    }
}
