using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.Shop
{
    /// <summary>
    /// 收货地址的选择：国家、省、市、区县四级地区（上一级改变时重新列出下一级）与详细地址；地区改变时引发 AddressChanged，
    /// ZipCode 为所选地区的邮政编码
    /// </summary>
    public class AddressPicker : BaseUserControl
    {
        protected UpdatePanel UpnlRegion;
        protected DropDownList DropCountry;
        protected DropDownList DropProvince;
        protected DropDownList DropCity;
        protected DropDownList DropArea;
        protected TextBox TxtAddress;

        /// <summary>
        /// 所选的地区改变了
        /// </summary>
        public event EventHandler AddressChanged;

        /// <summary>
        /// 国家
        /// </summary>
        public string Country
        {
            get { return DropCountry.SelectedValue; }
        }

        /// <summary>
        /// 省
        /// </summary>
        public string Province
        {
            get { return DropProvince.SelectedValue; }
        }

        /// <summary>
        /// 市
        /// </summary>
        public string City
        {
            get { return DropCity.SelectedValue; }
        }

        /// <summary>
        /// 区县
        /// </summary>
        public string Area
        {
            get { return DropArea.SelectedValue; }
        }

        /// <summary>
        /// 详细地址
        /// </summary>
        public string Address
        {
            get { return TxtAddress.Text; }
            set { TxtAddress.Text = value; }
        }

        /// <summary>
        /// 所选地区的邮政编码
        /// </summary>
        public string ZipCode
        {
            get { return Region.GetPostCode(Province, City, Area); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack && DropCountry.Items.Count == 0)
            {
                SelectRegion(null, null, null, null);
            }
        }

        /// <summary>
        /// 选中国家、省、市和区县（为空或没有时选第一个）
        /// </summary>
        public void SelectRegion(string country, string province, string city, string area)
        {
            Bind(DropCountry, Region.GetCountryList(), country);
            Bind(DropProvince, Region.GetProvinceListByCountry(DropCountry.SelectedValue), province);
            Bind(DropCity, Region.GetCityListByProvince(DropProvince.SelectedValue), city);
            Bind(DropArea, Region.GetAreaListByCity(DropCity.SelectedValue), area);
        }

        /// <summary>
        /// 回到初始状态：地区选第一个，详细地址清空
        /// </summary>
        public void Reset()
        {
            SelectRegion(null, null, null, null);
            TxtAddress.Text = string.Empty;
        }

        protected void DropCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectRegion(Country, null, null, null);
            OnAddressChanged();
        }

        protected void DropProvince_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectRegion(Country, Province, null, null);
            OnAddressChanged();
        }

        protected void DropCity_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectRegion(Country, Province, City, null);
            OnAddressChanged();
        }

        protected void DropArea_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnAddressChanged();
        }

        private void OnAddressChanged()
        {
            if (AddressChanged != null)
            {
                AddressChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 列出 names 并选中 selected；selected 不在其中时加上它
        /// </summary>
        private static void Bind(DropDownList list, IList<string> names, string selected)
        {
            list.Items.Clear();
            foreach (string name in names)
            {
                list.Items.Add(name);
            }
            if (!string.IsNullOrEmpty(selected))
            {
                if (list.Items.FindByValue(selected) == null)
                {
                    list.Items.Add(selected);
                }
                list.SelectedValue = selected;
            }
        }
    }
}
