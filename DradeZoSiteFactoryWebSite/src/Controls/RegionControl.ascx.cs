using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 国家、省、市三级地区的选择：上一级改变时重新列出下一级；页面设 Action 为 "Modify" 时选中它设的地区
    /// </summary>
    public class RegionControl : BaseUserControl
    {
        protected DropDownList DropCountry;
        protected DropDownList DropProvince;
        protected DropDownList DropCity;

        private string m_Country;
        private string m_Province;
        private string m_City;

        /// <summary>
        /// 国家
        /// </summary>
        public string Country
        {
            get { return DropCountry.SelectedValue; }
            set { m_Country = value; }
        }

        /// <summary>
        /// 省
        /// </summary>
        public string Province
        {
            get { return DropProvince.SelectedValue; }
            set { m_Province = value; }
        }

        /// <summary>
        /// 市
        /// </summary>
        public string City
        {
            get { return DropCity.SelectedValue; }
            set { m_City = value; }
        }

        /// <summary>
        /// 为 "Modify" 时选中页面设的国家、省和市
        /// </summary>
        public string Action
        {
            get { return (string)ViewState["Action"] ?? string.Empty; }
            set { ViewState["Action"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                bool modify = Action == "Modify";
                Bind(DropCountry, Region.GetCountryList(), modify ? m_Country : null, null);
                Bind(DropProvince, Region.GetProvinceListByCountry(DropCountry.SelectedValue), modify ? m_Province : null, DropCountry.SelectedValue);
                Bind(DropCity, Region.GetCityListByProvince(DropProvince.SelectedValue), modify ? m_City : null, DropProvince.SelectedValue);
            }
        }

        protected void DropCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind(DropProvince, Region.GetProvinceListByCountry(DropCountry.SelectedValue), null, DropCountry.SelectedValue);
            Bind(DropCity, Region.GetCityListByProvince(DropProvince.SelectedValue), null, DropProvince.SelectedValue);
        }

        protected void DropProvince_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind(DropCity, Region.GetCityListByProvince(DropProvince.SelectedValue), null, DropProvince.SelectedValue);
        }

        /// <summary>
        /// 列出一级地区，首项为“请选择”（值为空）并选中 selected；上一级未选时这一级不可用
        /// </summary>
        private static void Bind(DropDownList list, IList<string> names, string selected, string parent)
        {
            list.DataSource = names;
            list.DataBind();
            list.Items.Insert(0, new ListItem(GetGlobalDynamicPage("Controls_Region_Choose"), string.Empty));
            list.Enabled = parent == null || !string.IsNullOrEmpty(parent);
            SetSelectedIndexByValue(list, selected ?? string.Empty);
        }
    }
}
