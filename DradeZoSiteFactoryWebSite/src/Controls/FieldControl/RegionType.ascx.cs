/*
 * Field control that lets a visitor pick a region from four cascading drop-down lists (country,
 * province, city, area) and stores the choice as one comma-separated value with four slots.
 * Page_Load reads the field settings and splits any stored value into the m_ fields. On first load
 * it binds the lists in order, so each child list is filled from its parent's selection. The
 * SelectedIndexChanged handlers repeat that cascade from the changed list downward. Reading
 * FieldValue rebuilds the string from the lists' current selections according to Mode, and Mode
 * also decides, through InitPage and IsShow, which lists are visible and which validators are on,
 * with separate rules when Action is "design".
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Accessories;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 地区
    /// </summary>
    public class RegionType : DradeZo.SiteFactory.ExtendedControls.BaseFieldControl
    {
        #region 类变量
        /// <summary>
        /// m_Country, m_Province, m_City and m_Area hold the preset selections written by the
        /// property setters. They are used only when the lists are bound on first load, while the
        /// property getters read the lists instead.
        /// </summary>
        private string m_Country;
        private string m_Province;
        private string m_City;
        private string m_Area;
        /// <summary>
        /// Holds the region value and may be assigned through FieldValue before Page_Load runs, in
        /// which case the default from Settings[2] is not applied.
        /// </summary>
        private string m_FieldValue; //用字段前台赋值
        /// <summary>
        /// Copy of Direction for the current request only. InitPage reads this field rather than
        /// ViewState, so it is false unless Direction was set during this request.
        /// </summary>
        private bool m_Direction;
        /// <summary>
        /// Mode used by the runtime rules in InitPage and IsShow. Page_Load sets it from
        /// Settings[1] without writing ViewState, and setFieldValue overwrites it from the Mode
        /// property.
        /// </summary>
        private int m_Mode;
        #endregion

        #region UI
        protected UpdatePanel UpnlRegion;
        protected PlaceHolder PlhCountry;
        protected Localize Localize1;
        protected DropDownList DropCountry;
        protected Framework.Controls.RequiredFieldValidator ValrCountry;
        protected Localize Localize2;
        protected DropDownList DropProvince;
        protected Framework.Controls.RequiredFieldValidator ValrProvince;
        protected Localize Localize3;
        protected DropDownList DropCity;
        protected Framework.Controls.RequiredFieldValidator ValrCity;
        protected Localize Localize4;
        protected DropDownList DropArea;
        protected Framework.Controls.RequiredFieldValidator ValrArea;
        #endregion

        #region 属性
        /// <summary>
        /// Setting stores the string and splits it into the four preset parts. Getting rebuilds the
        /// string from the current list selections, so a read reflects the lists rather than what
        /// was last assigned.
        /// </summary>
        public override string FieldValue
        {
            set
            {
                m_FieldValue = value;
                InitRegion();
            }
            get
            {
                setFieldValue();
                return m_FieldValue;
            }
        }

        /// <summary>
        /// Asymmetric: the setter records only the preset used at first binding, while the getter
        /// returns the list's selected value, which is empty when the prompt item is selected.
        /// Province, City and Area work the same way.
        /// </summary>
        public string Country
        {
            get { return DropCountry.SelectedValue; }
            set { m_Country = value; }
        }

        public string Province
        {
            get { return DropProvince.SelectedValue; }
            set { m_Province = value; }
        }

        public string City
        {
            get { return DropCity.SelectedValue; }
            set { m_City = value; }
        }

        public string Area
        {
            get { return DropArea.SelectedValue; }
            set { m_Area = value; }
        }

        /// <summary>
        /// Kept in ViewState so it survives postbacks, and defaults to 3, which makes setFieldValue
        /// keep all four parts.
        /// </summary>
        public int Mode
        {
            get
            {
                var mode = ViewState["Mode"];
                return mode != null ? (int)mode : 3;
            }
            set
            {
                ViewState["Mode"] = value;
                m_Mode = value;
            }
        }
        public string Action
        {
            get
            {
                var d = (string)ViewState["Action"]; return d != null ? d : "";
            }
            set
            {
                ViewState["Action"] = value;
            }
        }
        /// <summary>
        /// True means horizontal layout: setDirection then returns hcss and InitPage hides the
        /// Localize labels.
        /// </summary>
        public bool Direction
        {
            set
            {
                ViewState["Direction"] = value; m_Direction = value;
            }
            get
            {
                var d = ViewState["Direction"];
                return d != null && (bool)d;
            }
        }

        /// <summary>
        /// Backed by the EnableNull ViewState key. When true, InitPage turns on validators
        /// according to m_Mode.
        /// </summary>
        public bool IsNeed
        {
            get
            {
                var d = ViewState["EnableNull"];
                return d != null && (bool)d;
            }
            set
            {
                ViewState["EnableNull"] = value;
            }
        }
        #endregion 

        protected void Page_Load(object sender, EventArgs e)
        {
            // In design mode the settings are not read, so only the layout and the design
            // validator rules are applied.
            if (Action == "design")
            {
                //设计模式
                InitPage();
            }
            else
            {
                // Settings is read by position: 0 is the direction, 1 the mode, 2 the default
                // value and 3 whether the field is required.
                if (Settings != null)
                {
                    Direction = DataConverter.CBoolean(Settings[0]);
                    m_Mode = DataConverter.CLng(Settings[1]);
                    // The default from Settings[2] applies only if FieldValue was not assigned
                    // before this point.
                    if (string.IsNullOrEmpty(m_FieldValue))
                    {
                        m_FieldValue = Settings[2];
                    }

                    IsNeed = DataConverter.CBoolean(Settings[3]);
                    // InitRegion must run before the first-load binding below, so that the preset
                    // parts are already in the m_ fields.
                    InitRegion();
                }
                InitPage();
            }
            // On postback the lists are rebuilt only by the SelectedIndexChanged handlers.
            if (Page.IsPostBack) return;

            // Each call receives its parent's preset, so the order matters. For example, the value
            // "A,B,C,D" binds the provinces of A with B selected, the cities of B with C selected
            // and the areas of C with D selected.
            DataBindCountry(m_Country);
            DataBindProvince(m_Country, m_Province);
            DataBindCity(m_Province, m_City);
            DataBindArea(m_City, m_Area);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }

        protected override void OnUnload(EventArgs e)
        {
            base.OnUnload(e);
        }

        /// <summary>
        /// Rebinds every list below the country. Each child is filled from the selection its parent
        /// holds after its own rebinding, so the calls must run from top to bottom.
        /// </summary>
        protected void DropCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            Country = DropCountry.SelectedValue;
            DataBindProvince(DropCountry.SelectedValue, "");
            DataBindCity(DropProvince.SelectedValue, "");
            DataBindArea(DropCity.SelectedValue, "");
        }

        protected void DropProvince_SelectedIndexChanged(object sender, EventArgs e)
        {
            Province = DropProvince.SelectedValue;
            DataBindCity(DropProvince.SelectedValue, "");
            DataBindArea(DropCity.SelectedValue, "");
        }

        protected void DropCity_SelectedIndexChanged(object sender, EventArgs e)
        {
            City = DropCity.SelectedValue;
            DataBindArea(DropCity.SelectedValue, "");
        }
        /// <summary>
        /// 绑定国家
        /// </summary>
        /// <param name="country">国家名</param>
        private void DataBindCountry(string country)
        {
            // The country list is always enabled and loaded. The prompt item with an empty value
            // is inserted after DataBind so it stays first.
            DropCountry.DataSource = Region.GetCountryList();
            DropCountry.DataBind();
            var li = new ListItem(GetGlobalDynamicPage("Controls_Region_Choose"), "");
            DropCountry.Items.Insert(0, li);
            SetSelectedIndexByValue(DropCountry, country);
        }
        /// <summary>
        /// 绑定省
        /// </summary>
        /// <param name="country">国家名</param>
        /// <param name="province">省名</param>
        private void DataBindProvince(string country, string province)
        {
            // With no parent value, the list is disabled and shows a selected prompt item with an
            // empty value. This makes the Province getter and the province slot of FieldValue
            // empty.
            if (string.IsNullOrEmpty(country))
            {
                DropProvince.Enabled = false;
                var li = new ListItem(GetGlobalDynamicPage("Controls_Region_ChooseCountry"), "");
                DropProvince.Items.Insert(0, li);
                DropProvince.SelectedIndex = DropProvince.Items.IndexOf(li);
                return;
            }
            DropProvince.Enabled = true;
            DropProvince.DataSource = Region.GetProvinceListByCountry(country);
            DropProvince.DataBind();
            var chooseItem = new ListItem(GetGlobalDynamicPage("Controls_Region_Choose"), "");
            DropProvince.Items.Insert(0, chooseItem);
            SetSelectedIndexByValue(DropProvince, province);
        }
        /// <summary>
        /// 绑定市
        /// </summary>
        /// <param name="province">省名</param>
        /// <param name="city">市名</param>
        private void DataBindCity(string province, string city)
        {
            // Same rule one level down: without a province the city list is disabled and shows a
            // prompt item.
            if (string.IsNullOrEmpty(province))
            {
                DropCity.Enabled = false;
                var li = new ListItem(GetGlobalDynamicPage("Controls_Region_ChooseProvince"), "");
                DropCity.Items.Insert(0, li);
                DropCity.SelectedIndex = DropCity.Items.IndexOf(li);
                return;
            }
            DropCity.Enabled = true;
            DropCity.DataSource = Region.GetCityListByProvince(province);
            DropCity.DataBind();
            var chooseItem = new ListItem(GetGlobalDynamicPage("Controls_Region_Choose"), "");
            DropCity.Items.Insert(0, chooseItem);
            SetSelectedIndexByValue(DropCity, city);
        }
        /// <summary>
        /// 绑定区
        /// </summary>
        /// <param name="city">市名</param>
        /// <param name="area">区名</param>
        private void DataBindArea(string city, string area)
        {
            // Without a city the area list is disabled and shows a prompt item.
            if (string.IsNullOrEmpty(city))
            {
                DropArea.Enabled = false;
                var li = new ListItem(GetGlobalDynamicPage("Controls_Region_ChooseCity"), "");
                DropArea.Items.Insert(0, li);
                DropArea.SelectedIndex = DropArea.Items.IndexOf(li);
                return;
            }
            DropArea.Enabled = true;
            DropArea.DataSource = Region.GetAreaListByCity(city);
            DropArea.DataBind();
            var chooseItem = new ListItem(GetGlobalDynamicPage("Controls_Region_Choose"), "");
            DropArea.Items.Insert(0, chooseItem);
            SetSelectedIndexByValue(DropArea, area);
        }
        /// <summary>
        /// 加载地区
        /// </summary>
        protected void InitRegion()
        {
            // Requires m_FieldValue to be non-null. A value that does not split into exactly four
            // parts, such as "A,B", is ignored and leaves the presets unchanged. "A,,," gives
            // country A and three empty parts.
            var strRegion = m_FieldValue.Split(',');
            if (strRegion.Length != 4) return;
            Country = strRegion[0];
            Province = strRegion[1];
            City = strRegion[2];
            Area = strRegion[3];
        }

        public string setDirection()
        {
            // Returns one of the two class names defined in the style block that InitPage
            // registers.
            return Direction ? "hcss" : "vcss";
        }
        /// <summary>
        /// 获取组成字段值
        /// </summary>
        private void setFieldValue()
        {
            // Reads the ViewState-backed Mode (default 3), not the value from Settings, and stores
            // it back in m_Mode. With country A, province B, city C and area D, mode 1 gives
            // "A,B,,", modes 2 and 4 give "A,B,C,", and modes 3, 5 and 6 give "A,B,C,D". Any other
            // mode leaves m_FieldValue as it was.
            m_Mode = Mode;
            switch (m_Mode)
            {
                case 1:
                    m_FieldValue = Country + "," + Province + ",,";
                    break;
                case 2:
                    m_FieldValue = Country + "," + Province + "," + City + ",";
                    break;
                case 3:
                    m_FieldValue = Country + "," + Province + "," + City + "," + Area;
                    break;
                case 4:
                    m_FieldValue = Country + "," + Province + "," + City + ",";
                    break;
                case 5:
                    m_FieldValue = Country + "," + Province + "," + City + "," + Area;
                    break;
                case 6:
                    m_FieldValue = Country + "," + Province + "," + City + "," + Area;
                    break;
            }
        }

        protected void InitPage()
        {
            // The field labels are shown only in vertical layout.
            Localize1.Visible = !m_Direction;
            Localize2.Visible = !m_Direction;
            Localize3.Visible = !m_Direction;
            Localize4.Visible = !m_Direction;

            #region 样式
            var z = @"<style type=""text/css"">
                .hcss {
                    float:left;
                }
                .hcss ul{
                    list-style-type: none;
                    margin:0px 0px 0px 0px;
                    padding: 0px;
                }
                .hcss li{
                    display:inline;padding:0 0px;
                }

                .vcss {
                float:inherit;
                }
                .vcss ul{
                    list-style-type: none;
                    margin:0px 0px 0px 0px;
                    padding: 0px;
                }
                .vcss li{
                    display:inline-table;padding:5px 0px;
                }
            </style>";
            #endregion
            // Registered under a fixed type and key, so several instances on one page emit the
            // style block only once.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "Loading", z);
            // Design mode follows the ViewState Mode and never shows the city or area validators.
            if (Action == "design")
            {
                //设计模式
                ValrCity.Visible = false;
                ValrArea.Visible = false;
                if (Mode == 4 || Mode == 5)
                {
                    ValrCountry.Visible = true;
                    ValrProvince.Visible = false;
                }
                else if (Mode == 6)
                {
                    ValrCountry.Visible = true;
                    ValrProvince.Visible = true;
                }
                else
                {
                    ValrCountry.Visible = false;
                    ValrProvince.Visible = false;
                }


            }
            else
            {
                // When the field is required, validators cover the levels the mode keeps: mode 1
                // covers country and province, mode 2 adds the city, and any other mode covers all
                // four.
                if (IsNeed)
                {
                    switch (m_Mode)
                    {
                        case 1:
                            ValrCountry.Visible = true;
                            ValrProvince.Visible = true;
                            ValrCity.Visible = false;
                            ValrArea.Visible = false;
                            break;
                        case 2:
                            ValrCountry.Visible = true;
                            ValrProvince.Visible = true;
                            ValrCity.Visible = true;
                            ValrArea.Visible = false;
                            break;
                        default:
                            ValrCountry.Visible = true;
                            ValrProvince.Visible = true;
                            ValrCity.Visible = true;
                            ValrArea.Visible = true;
                            break;
                    }
                }
                else
                {
                    // When the field is not required, modes 4 and 5 still require the country and
                    // mode 6 requires country and province. Other modes require nothing.
                    if (m_Mode == 4 || m_Mode == 5)
                    {
                        ValrCountry.Visible = true;
                        ValrProvince.Visible = false;
                        ValrCity.Visible = false;
                        ValrArea.Visible = false;
                    }
                    else if (m_Mode == 6)
                    {
                        ValrCountry.Visible = true;
                        ValrProvince.Visible = true;
                        ValrCity.Visible = false;
                        ValrArea.Visible = false;
                    }
                    else
                    {
                        ValrCountry.Visible = false;
                        ValrProvince.Visible = false;
                        ValrCity.Visible = false;
                        ValrArea.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// 是否需要显示
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        protected string IsShow(string type)
        {
            // Returns an inline style for the markup: an empty string shows the part and
            // "display:none" hides it. In design mode country and province always show, while city
            // and area follow the runtime rules using the ViewState Mode.
            if (Action == "design")
            {
                //设计模式
                switch (type)
                {
                    case "country":
                        return "";
                    case "province":
                        return "";
                    case "city":
                        if (Mode == 1)
                            return "display:none";
                        else
                            return "";
                    case "area":
                        if (Mode == 1 || Mode == 2 || Mode == 4)
                            return "display:none";
                        else
                            return "";
                    default:
                        return "";
                }
            }
            // At runtime the country shows only for modes 1 to 3, the province hides only for mode
            // 6, the city hides only for mode 1, and the area hides for modes 1, 2 and 4. For
            // example, mode 4 shows just province and city.
            switch (type)
            {
                case "country":
                    if (m_Mode == 1 || m_Mode == 2 || m_Mode == 3)
                        return "";
                    else
                        return "display:none";
                case "province":
                    if (m_Mode == 6)
                        return "display:none";
                    else
                        return "";
                case "city":
                    if (m_Mode == 1)
                        return "display:none";
                    else
                        return "";
                case "area":
                    if (m_Mode == 1 || m_Mode == 2 || m_Mode == 4)
                        return "display:none";
                    else
                        return "";
                default:
                    return "";
            }
        }
    }
}
