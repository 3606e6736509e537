/*
 * Adds or edits one courier company from a single form. Page_Load picks the mode from the Action
 * query value, which defaults to Add, and keeps it in view state so the save postback knows the
 * mode. In Modify mode it also loads the record into the text boxes. BtnSave_Click builds a
 * CourierInfo from the boxes and calls Courier.Update or Courier.Add. It then reports success with
 * a link to the courier list, or failure with a link back to this form.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class Couriers : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager ScriptManager1;
        protected Label LblTitle;
        protected TextBox TxtShortName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrTypeName;
        protected TextBox TxtFullName;
        protected TextBox TxtAddress;
        protected TextBox TxtPhone;
        protected TextBox TxtContacter;
        protected TextBox TxtSearchUrl;
        protected ExtendedButton BtnSave;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                string act = RequestString("Action", "Add");
                // Stored here because BtnSave_Click runs on a postback and reads the mode from
                // view state rather than the query string.
                ViewState["action"] = act;
                // Any Action other than exactly "Modify" opens the form empty for adding.
                if (act == "Modify")
                {
                    GetCourier();
                    LblTitle.Text = "修改快递公司";
                }
                else
                {
                    LblTitle.Text = "添加快递公司";
                }
            }
        }

        /// <summary>
        /// Loads the courier named by the CourierId query value and copies its fields into the
        /// matching boxes; Telephone goes into TxtPhone.
        /// </summary>
        protected void GetCourier()
        {
            CourierInfo cInfo = Courier.GetCourier(RequestInt32("CourierId"));
            TxtShortName.Text = cInfo.ShortName;
            TxtFullName.Text = cInfo.FullName;
            TxtAddress.Text = cInfo.Address;
            TxtPhone.Text = cInfo.Telephone;
            TxtContacter.Text = cInfo.Contacter;
            TxtSearchUrl.Text = cInfo.SearchUrl;
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            CourierInfo cInfo = new CourierInfo();
            cInfo.ShortName = TxtShortName.Text;
            cInfo.FullName = TxtFullName.Text;
            cInfo.Address = TxtAddress.Text;
            cInfo.Telephone = TxtPhone.Text;
            cInfo.Contacter = TxtContacter.Text;
            cInfo.SearchUrl = TxtSearchUrl.Text;

            if (ViewState["action"].ToString() == "Modify")
            {
                //修改快递公司
                cInfo.CourierId = BasePage.RequestInt32("CourierId");
                // The id was read again from the query string on this postback, so the form's URL
                // must still carry CourierId when saving.
                if (Courier.Update(cInfo))
                {
                    WriteSuccessMsg("修改快递公司成功", "CourierManage.aspx");
                }
                else
                {
                    WriteErrMsg("修改快递公司错误", "Couriers.aspx");
                }
            }
            else
            {
                //添加快递公司
                if (Courier.Add(cInfo))
                {
                    WriteSuccessMsg("添加快递公司成功", "CourierManage.aspx");
                }
                else
                {
                    WriteErrMsg("添加快递公司错误", "Couriers.aspx");
                }
            }
        }
    }
}
