using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.Crm
{
    /// <summary>
    /// 联系人的联络信息：地区与地址、电话、电子邮箱、网址和即时通讯帐号
    /// </summary>
    public class LiaisonInformation : BaseUserControl
    {
        protected TextBox TxtCountry;
        protected TextBox TxtProvince;
        protected TextBox TxtCity;
        protected TextBox TxtAddress;
        protected TextBox TxtZipCode;
        protected TextBox TxtOfficePhone;
        protected TextBox TxtHomePhone;
        protected TextBox TxtMobile;
        protected TextBox TxtFax;
        protected TextBox TxtPhs;
        protected TextBox TxtEmail;
        protected RegularExpressionValidator VmailEmail;
        protected TextBox TxtHomepage;
        protected TextBox TxtQQ;
        protected TextBox TxtMsn;
        protected TextBox TxtIcq;
        protected TextBox TxtYahoo;
        protected TextBox TxtUC;
        protected TextBox TxtAim;

        /// <summary>
        /// 填入的数据是否通过检查（电子邮箱的格式）
        /// </summary>
        public bool IsValid
        {
            get
            {
                VmailEmail.Validate();
                return VmailEmail.IsValid;
            }
        }

        /// <summary>
        /// 是否至少填了办公电话、移动电话、QQ、邮箱、MSN 中的一种
        /// </summary>
        public bool HaveLiaison()
        {
            foreach (TextBox textBox in new TextBox[] { TxtOfficePhone, TxtMobile, TxtQQ, TxtEmail, TxtMsn })
            {
                if (!string.IsNullOrEmpty(textBox.Text.Trim()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 显示联系人的联络信息
        /// </summary>
        public void SetContacter(ContacterInfo contacterInfo)
        {
            TxtCountry.Text = contacterInfo.Country;
            TxtProvince.Text = contacterInfo.Province;
            TxtCity.Text = contacterInfo.City;
            TxtAddress.Text = contacterInfo.Address;
            TxtZipCode.Text = contacterInfo.ZipCode;
            TxtOfficePhone.Text = contacterInfo.OfficePhone;
            TxtHomePhone.Text = contacterInfo.HomePhone;
            TxtMobile.Text = contacterInfo.Mobile;
            TxtFax.Text = contacterInfo.Fax;
            TxtPhs.Text = contacterInfo.Phs;
            TxtEmail.Text = contacterInfo.Email;
            TxtHomepage.Text = contacterInfo.Homepage;
            TxtQQ.Text = contacterInfo.QQ;
            TxtMsn.Text = contacterInfo.Msn;
            TxtIcq.Text = contacterInfo.Icq;
            TxtYahoo.Text = contacterInfo.Yahoo;
            TxtUC.Text = contacterInfo.UC;
            TxtAim.Text = contacterInfo.Aim;
        }

        /// <summary>
        /// 把填入的联络信息写入联系人
        /// </summary>
        public void GetContacter(ContacterInfo contacterInfo)
        {
            contacterInfo.Country = TxtCountry.Text.Trim();
            contacterInfo.Province = TxtProvince.Text.Trim();
            contacterInfo.City = TxtCity.Text.Trim();
            contacterInfo.Address = TxtAddress.Text.Trim();
            contacterInfo.ZipCode = TxtZipCode.Text.Trim();
            contacterInfo.OfficePhone = TxtOfficePhone.Text.Trim();
            contacterInfo.HomePhone = TxtHomePhone.Text.Trim();
            contacterInfo.Mobile = TxtMobile.Text.Trim();
            contacterInfo.Fax = TxtFax.Text.Trim();
            contacterInfo.Phs = TxtPhs.Text.Trim();
            contacterInfo.Email = TxtEmail.Text.Trim();
            contacterInfo.Homepage = TxtHomepage.Text.Trim();
            contacterInfo.QQ = TxtQQ.Text.Trim();
            contacterInfo.Msn = TxtMsn.Text.Trim();
            contacterInfo.Icq = TxtIcq.Text.Trim();
            contacterInfo.Yahoo = TxtYahoo.Text.Trim();
            contacterInfo.UC = TxtUC.Text.Trim();
            contacterInfo.Aim = TxtAim.Text.Trim();
        }
    }
}
