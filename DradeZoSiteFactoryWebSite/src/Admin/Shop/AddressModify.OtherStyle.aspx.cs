/*
 * Edits the address named by the AddressID query value. Page_Load wires the picker's change event
 * on every request. On first load it fills the form from Address.GetAddressById. Saving builds a
 * new AddressInfo from the query ID, the user-name label and the form fields, then passes it to
 * Address.Update. Changing the region refreshes the zip code, and a custom validator requires at
 * least one phone number.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.WebSite.Controls.Shop;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class AddressModify : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Handlers attached in code do not survive postbacks, so this runs on every request
            // before the postback events fire.
            AddressPick.AddressChanged += new EventHandler(AddressPick_AddressChanged);
            if (!Page.IsPostBack)
            {
                int ID = RequestInt32("AddressID");
                AddressInfo info = Address.GetAddressById(ID);

                // When no address matches, the fields stay empty.
                if (!info.IsNull)
                {
                    LblUserName.Text = info.UserName;
                    TxtConsigneeName.Text = info.ConsigneeName;
                    AddressPick.SelectRegion(info.Country, info.Province, info.City, info.Area);
                    AddressPick.Address = info.Address;
                    TxtZipCode.Text = info.ZipCode;
                    TxtPhone.Text = info.HomePhone;
                    TxtMobile.Text = info.Mobile;
                }
            }
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            AddressInfo info = new AddressInfo();
            // The ID is read from the query again rather than from form state. The user name comes
            // from the label, which kept its text through view state.
            info.AddressId = RequestInt32("AddressID");
            info.UserName = LblUserName.Text;
            info.ConsigneeName = TxtConsigneeName.Text.Trim();
            info.Country = AddressPick.Country;
            info.Province = AddressPick.Province;
            info.City = AddressPick.City;
            info.Area = AddressPick.Area;
            info.Address = AddressPick.Address;
            info.ZipCode = TxtZipCode.Text.Trim();
            info.HomePhone = TxtPhone.Text.Trim();
            info.Mobile = TxtMobile.Text.Trim();
            if (Address.Update(info))
            {
                WriteSuccessMsg("修改收货人地址成功！", "AddressManage.aspx");
            }
            else
            {
                WriteErrMsg("修改收货人地址失败！", "AddressManage.aspx");
            }
        }

        private void AddressPick_AddressChanged(object sender, EventArgs e)
        {
            // A region change overwrites any typed zip code with the picker's.
            TxtZipCode.Text = AddressPick.ZipCode;
        }

        protected void ValxPhone_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // Invalid only when both phone and mobile are empty. Either one alone is enough.
            if (string.IsNullOrEmpty(TxtPhone.Text) && string.IsNullOrEmpty(TxtMobile.Text))
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }
    }
}
