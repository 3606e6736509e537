using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 企业资料的表单（PE_Company）：设置 CompanyId 时载入该企业，CompanyInfo 为载入的企业改成表单中的值
    /// </summary>
    public class CompanyControl : BaseUserControl
    {
        protected TextBox TxtCompanyName;
        protected TextBox TxtCountry;
        protected TextBox TxtProvince;
        protected TextBox TxtCity;
        protected TextBox TxtAddress;
        protected TextBox TxtZipCode;
        protected TextBox TxtPhone;
        protected TextBox TxtFax;
        protected TextBox TxtHomepage;
        protected TextBox TxtBankOfDeposit;
        protected TextBox TxtBankAccount;
        protected TextBox TxtTaxNum;
        protected DropDownList DropStatusInField;
        protected DropDownList DropCompanySize;
        protected DropDownList DropManagementForms;
        protected TextBox TxtBusinessScope;
        protected TextBox TxtAnnualSales;
        protected TextBox TxtRegisteredCapital;
        protected TextBox TxtCompanyIntro;

        /// <summary>
        /// 企业ID；设置时把该企业的资料填入表单
        /// </summary>
        public int CompanyId
        {
            get { return DataConverter.CLng(ViewState["CompanyId"]); }
            set
            {
                ViewState["CompanyId"] = value;
                Choiceset.DropDownListDataBind("PE_Company", "StatusInField", DropStatusInField);
                Choiceset.DropDownListDataBind("PE_Company", "CompanySize", DropCompanySize);
                Choiceset.DropDownListDataBind("PE_Company", "ManagementForms", DropManagementForms);
                CompanyInfo info = Company.GetCompanyById(value);
                TxtCompanyName.Text = info.CompanyName;
                TxtCountry.Text = info.Country;
                TxtProvince.Text = info.Province;
                TxtCity.Text = info.City;
                TxtAddress.Text = info.Address;
                TxtZipCode.Text = info.ZipCode;
                TxtPhone.Text = info.Phone;
                TxtFax.Text = info.Fax;
                TxtHomepage.Text = info.Homepage;
                TxtBankOfDeposit.Text = info.BankOfDeposit;
                TxtBankAccount.Text = info.BankAccount;
                TxtTaxNum.Text = info.TaxNum;
                SetSelectedIndexByValue(DropStatusInField, info.StatusInField.ToString());
                SetSelectedIndexByValue(DropCompanySize, info.CompanySize.ToString());
                SetSelectedIndexByValue(DropManagementForms, info.ManagementForms.ToString());
                TxtBusinessScope.Text = info.BusinessScope;
                TxtAnnualSales.Text = info.AnnualSales;
                TxtRegisteredCapital.Text = info.RegisteredCapital;
                TxtCompanyIntro.Text = info.CompanyIntro;
            }
        }

        /// <summary>
        /// 表单中的企业名称
        /// </summary>
        public string CompanyName
        {
            get { return TxtCompanyName.Text.Trim(); }
        }

        /// <summary>
        /// 该企业的资料，改成表单中的值
        /// </summary>
        public CompanyInfo CompanyInfo
        {
            get
            {
                CompanyInfo info = Company.GetCompanyById(CompanyId);
                info.CompanyName = CompanyName;
                info.Country = TxtCountry.Text;
                info.Province = TxtProvince.Text;
                info.City = TxtCity.Text;
                info.Address = TxtAddress.Text;
                info.ZipCode = TxtZipCode.Text;
                info.Phone = TxtPhone.Text;
                info.Fax = TxtFax.Text;
                info.Homepage = TxtHomepage.Text;
                info.BankOfDeposit = TxtBankOfDeposit.Text;
                info.BankAccount = TxtBankAccount.Text;
                info.TaxNum = TxtTaxNum.Text;
                info.StatusInField = DataConverter.CLng(DropStatusInField.SelectedValue);
                info.CompanySize = DataConverter.CLng(DropCompanySize.SelectedValue);
                info.ManagementForms = DataConverter.CLng(DropManagementForms.SelectedValue);
                info.BusinessScope = TxtBusinessScope.Text;
                info.AnnualSales = TxtAnnualSales.Text;
                info.RegisteredCapital = TxtRegisteredCapital.Text;
                info.CompanyIntro = TxtCompanyIntro.Text;
                return info;
            }
        }
    }
}
