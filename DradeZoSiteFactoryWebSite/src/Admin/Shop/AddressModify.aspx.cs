/*
 * Lets an administrator edit a saved consignee address. The first request loads the record named
 * by the AddressID query value into the form. The save button builds a new record from the same ID
 * plus the current form and passes it to the business layer. The region picker fills the
 * country-to-area fields and, through its change event, the zip code box.
 */
using System;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class AddressModify : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The handler is attached on every request, postbacks included, because event
            // subscriptions are not kept between requests.
            AddressPick.AddressChanged += AddressPick_AddressChanged;
            if (Page.IsPostBack == false)
            {
                var addressId = RequestInt32("AddressID");
                AddressInfo address = Address.GetAddressById(addressId);
                // An unknown ID leaves every field blank, including the user-name label that the
                // save later reads back.
                if (!address.IsNull)
                {
                    LblUserName.Text = address.UserName;
                    TxtConsigneeName.Text = address.ConsigneeName;
                    AddressPick.SelectRegion(address.Country, address.Province, address.City, address.Area);
                    AddressPick.Address = address.Address;
                    TxtZipCode.Text = address.ZipCode;
                    TxtPhone.Text = address.HomePhone;
                    TxtMobile.Text = address.Mobile;
                }
            }
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            // The user name is taken from the label, which keeps its text across the postback;
            // typed fields are saved trimmed.
            var address = new AddressInfo
                {
                    AddressId = RequestInt32("AddressID"),
                    UserName = LblUserName.Text,
                    ConsigneeName = TxtConsigneeName.Text.Trim(),
                    Country = AddressPick.Country,
                    Province = AddressPick.Province,
                    City = AddressPick.City,
                    Area = AddressPick.Area,
                    Address = AddressPick.Address,
                    ZipCode = TxtZipCode.Text.Trim(),
                    HomePhone = TxtPhone.Text.Trim(),
                    Mobile = TxtMobile.Text.Trim()
                };

            // Either outcome shows a message and points back to the address list page.
            if (Address.Update(address)) WriteSuccessMsg("修改收货人地址成功！", "AddressManage.aspx");
            else WriteErrMsg("修改收货人地址失败！", "AddressManage.aspx");
        }

        private void AddressPick_AddressChanged(object sender, EventArgs e)
        {
            // Picking a new region overwrites whatever zip code was typed with the picker's code.
            TxtZipCode.Text = AddressPick.ZipCode;
        }

        protected void ValxPhone_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // Valid when at least one number is given; whitespace-only text counts as filled,
            // since nothing is trimmed here.
            if (string.IsNullOrEmpty(TxtPhone.Text) && string.IsNullOrEmpty(TxtMobile.Text))
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }
    }
}
