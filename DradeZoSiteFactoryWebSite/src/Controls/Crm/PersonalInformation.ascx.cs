using System;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components.Enumerations;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.Crm
{
    /// <summary>
    /// 联系人的个人信息：出生日期、证件、籍贯、婚姻、学历、收入与爱好
    /// </summary>
    public class PersonalInformation : BaseUserControl
    {
        protected TextBox TxtBirthday;
        protected RadioButtonList RadlSex;
        protected DropDownList DropMarriage;
        protected TextBox TxtIdCard;
        protected TextBox TxtNativePlace;
        protected TextBox TxtNation;
        protected DropDownList DropEducation;
        protected TextBox TxtGraduateFrom;
        protected DropDownList DropIncome;
        protected TextBox TxtFamily;
        protected TextBox TxtInterestsOfLife;
        protected TextBox TxtInterestsOfCulture;
        protected TextBox TxtInterestsOfAmusement;
        protected TextBox TxtInterestsOfSport;
        protected TextBox TxtInterestsOfOther;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack && DropEducation.Items.Count == 0)
            {
                Choiceset.DropDownListDataBind("PE_Contacter", "Education", DropEducation);
                Choiceset.DropDownListDataBind("PE_Contacter", "Income", DropIncome);
            }
        }

        /// <summary>
        /// 显示联系人的个人信息
        /// </summary>
        public void SetContacter(ContacterInfo contacterInfo)
        {
            if (DropEducation.Items.Count == 0)
            {
                Choiceset.DropDownListDataBind("PE_Contacter", "Education", DropEducation, contacterInfo.Education);
                Choiceset.DropDownListDataBind("PE_Contacter", "Income", DropIncome, contacterInfo.Income);
            }
            TxtBirthday.Text = contacterInfo.Birthday.HasValue ? contacterInfo.Birthday.Value.ToString("yyyy-MM-dd") : string.Empty;
            BasePage.SetSelectedIndexByValue(RadlSex, ((int)contacterInfo.Sex).ToString());
            BasePage.SetSelectedIndexByValue(DropMarriage, ((int)contacterInfo.Marriage).ToString());
            TxtIdCard.Text = contacterInfo.IdCard;
            TxtNativePlace.Text = contacterInfo.NativePlace;
            TxtNation.Text = contacterInfo.Nation;
            TxtGraduateFrom.Text = contacterInfo.GraduateFrom;
            TxtFamily.Text = contacterInfo.Family;
            TxtInterestsOfLife.Text = contacterInfo.InterestsOfLife;
            TxtInterestsOfCulture.Text = contacterInfo.InterestsOfCulture;
            TxtInterestsOfAmusement.Text = contacterInfo.InterestsOfAmusement;
            TxtInterestsOfSport.Text = contacterInfo.InterestsOfSport;
            TxtInterestsOfOther.Text = contacterInfo.InterestsOfOther;
        }

        /// <summary>
        /// 把填入的个人信息写入联系人；出生日期不是日期时为空
        /// </summary>
        public void GetContacter(ContacterInfo contacterInfo)
        {
            DateTime birthday;
            contacterInfo.Birthday = DateTime.TryParse(TxtBirthday.Text.Trim(), out birthday) ? (DateTime?)birthday : null;
            contacterInfo.Sex = (UserSexType)DataConverter.CLng(RadlSex.SelectedValue);
            contacterInfo.Marriage = (UserMarriageType)DataConverter.CLng(DropMarriage.SelectedValue);
            contacterInfo.IdCard = TxtIdCard.Text.Trim();
            contacterInfo.NativePlace = TxtNativePlace.Text.Trim();
            contacterInfo.Nation = TxtNation.Text.Trim();
            contacterInfo.Education = DataConverter.CLng(DropEducation.SelectedValue);
            contacterInfo.Income = DataConverter.CLng(DropIncome.SelectedValue);
            contacterInfo.GraduateFrom = TxtGraduateFrom.Text.Trim();
            contacterInfo.Family = TxtFamily.Text.Trim();
            contacterInfo.InterestsOfLife = TxtInterestsOfLife.Text.Trim();
            contacterInfo.InterestsOfCulture = TxtInterestsOfCulture.Text.Trim();
            contacterInfo.InterestsOfAmusement = TxtInterestsOfAmusement.Text.Trim();
            contacterInfo.InterestsOfSport = TxtInterestsOfSport.Text.Trim();
            contacterInfo.InterestsOfOther = TxtInterestsOfOther.Text.Trim();
        }
    }
}
