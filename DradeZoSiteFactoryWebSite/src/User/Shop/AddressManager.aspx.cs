/*
 * Lets the signed-in user list, add, edit, delete and mark as default their shipping addresses.
 * One form serves both adding and editing. The hidden fields HdnAction ("Add" or "Modify") and
 * HdnAddressID carry the mode and the edited record's id across postbacks. SetValueById switches
 * the form into edit mode and Reset returns it to add mode. BtnSave_Click builds an AddressInfo
 * through GetCommonInfo, passes it to the Address business class and rebinds EgvAddress, while
 * grid row commands route back into the same helpers.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.WebSite.Controls.Shop;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public class AddressManager : UserPage
    {
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected UpdatePanel UpdatePanel1;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvAddress;
        protected Localize Localize1;
        protected Localize Localize2;
        protected TextBox TxtConsigneeName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrContacterName;
        protected Localize Localize3;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.AddressPicker AddressPick;
        protected Localize Localize4;
        protected TextBox TxtZipCode;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrZipCode;
        protected DradeZo.Framework.Controls.RegexValidator VzipZipCode;
        protected Localize Localize5;
        protected TextBox TxtPhone;
        protected DradeZo.Framework.Controls.RegexValidator VtelPhone;
        /// <summary>
        /// Server-side check that at least one of the phone or mobile boxes holds text, handled by
        /// ValxPhone_ServerValidate.
        /// </summary>
        protected System.Web.UI.WebControls.CustomValidator ValxPhone;
        protected Localize Localize7;
        protected TextBox TxtMobile;
        protected DradeZo.Framework.Controls.RegexValidator VmblMobile;
        protected System.Web.UI.WebControls.Button BtnSave;
        protected System.Web.UI.WebControls.Button BtnCancel;
        protected System.Web.UI.WebControls.Label LblMsg;
        /// <summary>
        /// Holds "Add" or "Modify" and decides which branch BtnSave_Click takes.
        /// </summary>
        protected HiddenField HdnAction;
        /// <summary>
        /// Id of the address being edited, or "0" in add mode.
        /// </summary>
        protected HiddenField HdnAddressID;
        protected ObjectDataSource OdsAddress;
        /// <summary>
        /// Owner name written into saved records and passed to SetDefault and Delete.
        /// </summary>
        protected HiddenField HdnUserName;

        protected void Page_Load(object sender, EventArgs e)
        {
            if(!IsPostBack)
            {   
                Page.Title = GetGlobalDynamicPage("User_Shop_AddressManager_Page");
            }
            // Attached on every request, postbacks included, because event subscriptions are not
            // kept between requests; without it a region change on a postback would not refill the
            // zip code.
            AddressPick.AddressChanged += new EventHandler(AddressPick_AddressChanged);
            // Refreshed from the current context on each load, so the value SetValueById writes is
            // replaced by the signed-in user's name on the next request.
            HdnUserName.Value = PEContext.Current.User.UserName;
            if (!IsPostBack)
            {
                this.HdnAction.Value = "Add";
                this.HdnAddressID.Value = "0";
                // An AddressId value in the query string opens the page straight into edit mode,
                // while 0 leaves it in add mode.
                int addressId = RequestInt32("AddressId");
                if(addressId != 0)
                {
                    SetValueById(addressId);
                }

            }
            // An empty user name means there is no signed-in user, so saving is blocked and a
            // message is shown instead.
            if (string.IsNullOrEmpty(HdnUserName.Value))
            {
                LblMsg.Text = GetGlobalDynamicPage("User_Shop_AddPayment_Login");
                BtnSave.Enabled = false;
            }
        }

        private void AddressPick_AddressChanged(object sender, EventArgs e)
        {
            // Fills the zip code from the chosen region; the user can still overwrite it before
            // saving.
            TxtZipCode.Text = AddressPick.ZipCode;
        }

        protected void EgvAddress_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows carry an AddressInfo as DataItem; header and footer rows are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var modelAddress = e.Row.DataItem as AddressInfo;
                if (!modelAddress.IsNull)
                {
                    var LblArea = e.Row.FindControl("LblArea") as System.Web.UI.WebControls.Label;
                    var LblAddress = e.Row.FindControl("LblAddress") as System.Web.UI.WebControls.Label;
                    if (LblArea != null)
                    {
                        // When the country equals the localized value under
                        // "User_Shop_AddressManager_Cn", the country is left out and only
                        // province, city and area are joined.
                        if (modelAddress.Country == GetGlobalDynamicPage("User_Shop_AddressManager_Cn"))
                        {
                            LblArea.ToolTip = modelAddress.Province + modelAddress.City + modelAddress.Area;
                        }
                        else
                        {
                            LblArea.ToolTip = modelAddress.Country + modelAddress.Province + modelAddress.City + modelAddress.Area;
                        }
                        // The full text stays in the tooltip, while the label shows a copy
                        // shortened by StringHelper.SubString with a limit of 15 and "..." as
                        // suffix.
                        LblArea.Text = StringHelper.SubString(LblArea.ToolTip, 15, "...");
                    }
                    if (LblAddress != null)
                    {
                        LblAddress.ToolTip = modelAddress.Address;
                        LblAddress.Text = StringHelper.SubString(modelAddress.Address, 30, "...");
                    }
                }
            }

        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            // IsValid includes the result of ValxPhone_ServerValidate, so nothing is saved unless
            // a phone or mobile number is given.
            if (IsValid)
            {
                // Any action value other than "Modify", including an empty one, is treated as
                // adding a new address.
                if (this.HdnAction.Value != "Modify")
                {


                    AddressInfo modelAddress = GetCommonInfo();
                    // The new id is one above the current maximum, e.g. a maximum of 41 gives 42.
                    modelAddress.AddressId = Address.GetMaxId() + 1;

                    if (Address.Add(modelAddress))
                    {
                        // Reset runs before the rebind so the form returns to add mode and the
                        // grid shows the new row.
                        Reset();
                        EgvAddress.DataBind();
                    }
                    else
                    {
                        LblMsg.Text = GetGlobalDynamicPage("User_Shop_AddressManager_ErrAddress");
                    }
                }
                else
                {
                    AddressInfo modelAddress = GetCommonInfo();
                    // The id comes from the hidden field that SetValueById filled when the row was
                    // opened for editing.
                    modelAddress.AddressId = DataConverter.CLng(this.HdnAddressID.Value);
                    if (Address.Update(modelAddress))
                    {
                        Reset();
                        EgvAddress.DataBind();
                    }
                    else
                    {
                        LblMsg.Text = GetGlobalDynamicPage("User_Shop_AddressManeger_ErrUpdate");
                    }
                }

            }
        }

        private AddressInfo GetCommonInfo()
        {
            // Text boxes are trimmed and the picker values are copied as they are; AddressId is
            // left unset here and each caller assigns it.
            return new AddressInfo()
            {
                UserName = HdnUserName.Value,
                ConsigneeName = TxtConsigneeName.Text.Trim(),
                Country = AddressPick.Country,
                Province = AddressPick.Province,
                City = AddressPick.City,
                Area = AddressPick.Area,
                Address = AddressPick.Address,
                ZipCode = TxtZipCode.Text.Trim(),
                HomePhone = TxtPhone.Text.Trim(),
                Mobile = TxtMobile.Text.Trim(),
            };
        }

        protected void EgvAddress_RowCommand(object sender, CommandEventArgs e)
        {

            int addressId = DataConverter.CLng(e.CommandArgument);
            switch (e.CommandName)
            {
                case "Default":
                    // The grid is rebound only when SetDefault reports success.
                    if (Address.SetDefault(addressId, HdnUserName.Value))
                    {
                        EgvAddress.DataBind();
                    }
                    break;
                case "Modify":
                    this.SetValueById(addressId);
                    break;
                case "Del":
                    if (Address.Delete(addressId.ToString(), HdnUserName.Value))
                    {
                        // If the deleted row is the one open in the form, the form is reset so a
                        // later save does not try to update the removed record.
                        if (addressId.ToString() == HdnAddressID.Value)
                        {
                            Reset();
                        }
                        EgvAddress.DataBind();
                    }
                    break;
            }


        }

        private void SetValueById(int addressId)
        {
            AddressInfo modelAddress = Address.GetAddressById(addressId);
            // The record is loaded only if it exists and its owner matches the signed-in user,
            // ignoring case; otherwise the form stays unchanged and in add mode.
            if (!modelAddress.IsNull && string.Equals(modelAddress.UserName, PEContext.Current.User.UserName, StringComparison.OrdinalIgnoreCase))
            {
                TxtConsigneeName.Text = modelAddress.ConsigneeName;
                AddressPick.SelectRegion(modelAddress.Country, modelAddress.Province, modelAddress.City, modelAddress.Area);
                AddressPick.Address = modelAddress.Address;
                TxtZipCode.Text = modelAddress.ZipCode;
                TxtPhone.Text = modelAddress.HomePhone;
                TxtMobile.Text = modelAddress.Mobile;
                HdnUserName.Value = modelAddress.UserName;
                HdnAddressID.Value = modelAddress.AddressId.ToString();
                // Switches the page to edit mode: the save branch, the button caption and the
                // visible Cancel button all follow from this.
                HdnAction.Value = "Modify";
                BtnSave.Text = "修 改";
                BtnCancel.Visible = true;
            }
        }




        /// <summary>
        /// Returns the form to add mode; HdnUserName is left as it is because it always holds the
        /// current user.
        /// </summary>
        private void Reset()
        {
            HdnAddressID.Value = "0";
            HdnAction.Value = "Add";
            TxtConsigneeName.Text = "";
            TxtMobile.Text = "";
            TxtPhone.Text = "";
            TxtZipCode.Text = "";
            AddressPick.Reset();
            BtnSave.Text = "添 加";
            LblMsg.Text = "";
            BtnCancel.Visible = false;
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            Reset();
        }

        protected void ValxPhone_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // The check fails only when both boxes are empty. Text made of spaces counts as filled
            // here because the values are not trimmed.
            if (String.IsNullOrEmpty(TxtPhone.Text) && String.IsNullOrEmpty(TxtMobile.Text))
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
