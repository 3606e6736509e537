/*
 * A read-only detail view of one contact, whose id comes from the contacterId query parameter. On
 * the first load EvaluateToLabel fetches the contact and fills every label. Ids and codes are
 * turned into text along the way: the client name, the parent contact's name, enum texts, and the
 * choice-set texts for education and income. The modify button is enabled only for the contact's
 * owner, when that admin also holds the "modify own" permission. It leads to the edit page, and
 * the return button leads back to the list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class ContacterShow : AdminPage
    {

        /// <summary>
        /// Read from the query on every load, not only the first, so the button handlers have it on
        /// postback.
        /// </summary>
        private int contacterId;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected Label LblClientId;
        protected Label LblParenterId;
        protected Label LblTrueName;
        protected Label LblTitle;
        protected Label LblDepartment;
        protected Label LblPosition;
        protected Label LblOperation;
        protected Label LblUserType;
        protected Label LblCountry;
        protected Label LblProvince;
        protected Label LblCity;
        protected Label LblAddress;
        protected Label LblZipCode;
        protected Label LblOfficePhone;
        protected Label LblHomePhone;
        protected Label LblMobile;
        protected Label LblFax;
        protected Label LblPHS;
        protected Label LblHomepage;
        protected Label LblEmail;
        protected Label LblQQ;
        protected Label LblMSN;
        protected Label LblICQ;
        protected Label LblYahoo;
        protected Label LblUC;
        protected Label LblAim;
        protected Label LblBirthday;
        protected Label LblIDCard;
        protected Label LblNativePlace;
        protected Label LblNation;
        protected Label LblSex;
        protected Label LblMarriage;
        protected Label LblEducation;
        protected Label LblGraduateFrom;
        protected Label LblInterestsOfLife;
        protected Label LblInterestsOfCulture;
        protected Label LblInterestsOfAmusement;
        protected Label LblInterestsOfSport;
        protected Label LblInterestsOfOther;
        protected Label LblIncome;
        protected Label LblFamily;
        protected ExtendedButton BtnModify;
        protected ExtendedButton BtnReturn;

        protected void Page_Load(object sender, EventArgs e)
        {
            contacterId = RequestInt32("contacterId");
            if (!Page.IsPostBack)
            {
                EvaluateToLabel();
            }
        }
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            // Opens the edit page for the same contact, e.g.
            // Contacter.aspx?Action=Modify&ContacterId=42.
            ResponseRedirect("Contacter.aspx?Action=Modify&ContacterId=" + contacterId);
        }
        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ContacterManage.aspx");
        }
        /// <summary>
        /// Fills the labels from the stored contact. Text fields are copied as they are, while ids,
        /// enums and codes are resolved into text.
        /// </summary>
        protected void EvaluateToLabel()
        {
            ContacterInfo contacter = Contacter.GetContacterById(contacterId);
            // ClientId is an id; the label shows the client name looked up for it.
            LblClientId.Text = Client.GetClientNameById(contacter.ClientId);


            // The parent label is set only when the lookup by ParentId returns a contact whose
            // IsNull is false; otherwise it stays empty.
            ContacterInfo parentcontacter = Contacter.GetContacterById(contacter.ParentId);
            if (!parentcontacter.IsNull)
            {
                LblParenterId.Text = parentcontacter.TrueName;
            }
            LblTrueName.Text = contacter.TrueName;
            LblTitle.Text = contacter.Title;
            LblCountry.Text = contacter.Country;
            LblProvince.Text = contacter.Province;
            LblCity.Text = contacter.City;
            // Only 主联系人 gets its own text; every other ContacterType value is shown as 其它联系人.
            if (contacter.UserType == ContacterType.主联系人)
            {
                LblUserType.Text = "主联系人";
            }
            else
            {
                LblUserType.Text = "其它联系人";
            }


            LblZipCode.Text = contacter.ZipCode;
            LblAddress.Text = contacter.Address;
            LblOfficePhone.Text = contacter.OfficePhone;
            LblHomePhone.Text = contacter.HomePhone;
            LblMobile.Text = contacter.Mobile;
            LblFax.Text = contacter.Fax;
            LblPHS.Text = contacter.Phs;
            LblHomepage.Text = contacter.Homepage;
            LblEmail.Text = contacter.Email;
            LblQQ.Text = contacter.QQ;
            LblMSN.Text = contacter.Msn;
            LblICQ.Text = contacter.Icq;
            LblYahoo.Text = contacter.Yahoo;
            LblUC.Text = contacter.UC;
            LblAim.Text = contacter.Aim;

            // Birthday is nullable and the label stays blank when it is unset. A set date is shown
            // as year-month-day, e.g. 1985-07-09.
            if (contacter.Birthday != null)
            {
                LblBirthday.Text = contacter.Birthday.Value.ToString("yyyy-MM-dd");
            }
            LblIDCard.Text = contacter.IdCard;
            LblNativePlace.Text = contacter.NativePlace;
            LblNation.Text = contacter.Nation;
            LblSex.Text = EnumToHtml(contacter.Sex);
            LblMarriage.Text = EnumToHtml(contacter.Marriage);
            // Education and Income are stored as integer codes, which GetDataText turns into the
            // matching PE_Contacter choice-set text.
            LblEducation.Text = GetDataText("PE_Contacter", "Education", contacter.Education);
            LblGraduateFrom.Text = contacter.GraduateFrom;
            LblInterestsOfLife.Text = contacter.InterestsOfLife;
            LblInterestsOfCulture.Text = contacter.InterestsOfCulture;
            LblInterestsOfAmusement.Text = contacter.InterestsOfAmusement;
            LblInterestsOfSport.Text = contacter.InterestsOfSport;
            LblInterestsOfOther.Text = contacter.InterestsOfOther;
            LblIncome.Text = GetDataText("PE_Contacter", "Income", contacter.Income);
            LblDepartment.Text = contacter.Department;
            LblPosition.Text = contacter.Position;
            LblOperation.Text = contacter.Operation;
            LblFamily.Text = contacter.Family;

            //只允许具有修改权限的所有者修改联系人
            if (contacter.Owner == PEContext.Current.Admin.AdminName
                && RolePermissions.AccessCheck(OperateCode.门户_客户管理_联系人_修改自己用户的信息))
            {
                BtnModify.Enabled = true;
            }

        }

        /// <summary>
        /// Finds the display text for an integer code in the choice set of a table field. The
        /// search is linear and the first entry whose DataValueField matches wins. When nothing
        /// matches, "" is returned, so the label shows blank.
        /// </summary>
        private string GetDataText(string tableName, string fieldName, int dataValueField)
        {
            string PostText = "";
            ChoicesetValueInfoCollection ChoicesetValueList;

            ChoicesetValueList = Choiceset.GetDictionaryFieldValueByName(tableName, fieldName);
            foreach (ChoicesetValueInfo ChoicesetValue in ChoicesetValueList)
            {
                if (ChoicesetValue.DataValueField == dataValueField)
                {
                    PostText = ChoicesetValue.DataTextField;
                    break;
                }
            }
            return PostText;
        }
    }
}
