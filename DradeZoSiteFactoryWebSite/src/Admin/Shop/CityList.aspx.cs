/*
 * Pop-up city picker. It reads the IDs of the opener's input controls from the query string,
 * preselects the shop's configured province and lists that province's cities. Changing the
 * province rebinds the city list.
 */
using System;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CityList : AdminPage
    {
        /// <summary>
        /// 获取关闭控件ID值
        /// </summary>
        protected string inputControlId;
        protected string inputControlId2;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                //获取参数值
                inputControlId = RequestString("OpenerText");
                // With no second target given, both fields name the same control.
                inputControlId2 = RequestString("OpenerText2");
                if (string.IsNullOrEmpty(inputControlId2))
                {
                    inputControlId2 = inputControlId;
                }


                DropProvince.DataSource = DeliverCharge.GetProvinceList();
                DropProvince.DataBind();
                //省份
                string province = SiteConfig.ShopConfig.Province;
                // The shop configuration supplies the initial province, and the same value chooses
                // the first city list.
                DropProvince.SelectedValue = province;

                DlstCityBind(province);
            }
        }

        private void DlstCityBind(string province)
        {
            DlstCity.DataSource = Region.GetCityListByProvince(province);
            DlstCity.DataBind();
        }

        /// <summary>
        /// Reloads the cities for the newly chosen province.
        /// </summary>
        protected void DropProvince_SelectedIndexChanged(object sender, EventArgs e)
        {
            DlstCityBind(DropProvince.SelectedValue);
        }
    }
}
