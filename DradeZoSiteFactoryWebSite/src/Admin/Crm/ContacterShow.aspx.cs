/*
 * Shows every stored detail of one contacter, chosen by the contacterId query value, in read-only
 * labels together with the custom fields of the contacter model. Page_Load reads the id on every
 * request so the save handler still has it on postback, but it fills the labels only on the first
 * load. EvaluateToLabel loads the contacter and turns codes into text through enums and the
 * dictionary lookup in GetDataText. It then loads the custom values and binds the field list, and
 * RptUser_ItemDataBound reads each value from the table loaded just before binding.
 */
using System;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.Enumerations;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using ContacterType = DradeZo.SiteFactory.Enumerations.ContacterType;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    /// <summary>
    /// 联系人详细信息页面
    /// </summary>
    public partial class ContacterShow : AdminPage
    {
        private int contacterId;

        /// <summary>
        /// Custom field values of the shown contacter; only its first row is read, and it stays
        /// null on postbacks.
        /// </summary>
        private DataTable UserDataTable;

        #region 页面生命周期事件
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            contacterId = RequestInt32("contacterId");
            if (!IsPostBack)
            {
                EvaluateToLabel();
            }
        }
        #endregion

        #region 用户事件

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            // Sends the editor the same id; id 15 gives
            // Contacter.aspx?Action=Modify&ContacterId=15.
            ResponseRedirect("Contacter.aspx?Action=Modify&ContacterId=" + contacterId);
        }

        #endregion

        #region 数据绑定

        /// <summary>
        /// 向各个Label控件赋值
        /// </summary>
        protected void EvaluateToLabel()
        {
            Model.Crm.ContacterInfo contacter = Contacter.GetContacterById(contacterId);

            LblClientId.Text = Client.GetClientNameById(contacter.ClientId);
            // The label is filled only when the ParentId lookup finds a contacter; otherwise it
            // stays empty.
            var parentCon = Contacter.GetContacterById(contacter.ParentId);//联系人的父ID
            if (!parentCon.IsNull)
            {
                LblParenterId.Text = parentCon.TrueName;
            }

            LblTrueName.Text = contacter.TrueName;
            LblTitle.Text = contacter.Title;
            LblCountry.Text = contacter.Country;
            LblProvince.Text = contacter.Province;
            LblCity.Text = contacter.City;
            // Only Master maps to the main-contacter text; every other type shows as other
            // contacter.
            switch (contacter.UserType)
            {
                case ContacterType.Master:
                    LblUserType.Text = "主联系人";
                    break;
                default:
                    LblUserType.Text = "其它联系人";
                    break;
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
            // Birthday is nullable: with no value the label stays empty, otherwise it shows the
            // four-digit year, month and day joined by hyphens.
            if (contacter.Birthday != null)
            {
                LblBirthday.Text = contacter.Birthday.Value.ToString("yyyy-MM-dd");
            }
            LblIDCard.Text = contacter.IdCard;
            LblNativePlace.Text = contacter.NativePlace;
            LblNation.Text = contacter.Nation;
            LblSex.Text = EnumToHtml<UserSexType>(contacter.Sex);
            LblMarriage.Text = EnumToHtml<UserMarriageType>(contacter.Marriage);
            // Education and Income are stored as codes and turned into text through the
            // PE_Contacter dictionary; an unknown code shows as empty.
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

            //如果是当前操作员的，则可修改该联系人
            if (contacter.Owner == PEContext.Current.Admin.AdminName && RolePermissions.AccessCheck(OperateCode.Cooperant_Contacter_ModifyOwn))
            {
                BtnModify.Enabled = true;
            }

            //绑定自定义内容
            var modelInfo = Bll.CommonModel.ModelManager.GetModelInfoByModelType(Enumerations.ModelType.Contacter);
            var list = Bll.CommonModel.Field.GetFieldList(modelInfo.ModelId, false);
            UserDataTable = Bll.Contents.ContentManage.GetModelTypeContentDataById(Enumerations.ModelType.Contacter, contacter.ContacterId);
            // Binding the field list raises RptUser_ItemDataBound once per field, and that handler
            // reads UserDataTable, so the table must be loaded before this bind.
            RptUser.DataSource = list;
            RptUser.DataBind();
        }

        protected void RptUser_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
        {
            if ( e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem ||e.Item.ItemType== System.Web.UI.WebControls.ListItemType.Item)
            {
                Model.CommonModel.FieldInfo field = e.Item.DataItem as Model.CommonModel.FieldInfo;
                var litUserText = e.Item.FindControl("litUserText") as System.Web.UI.WebControls.Literal;
                // Header, footer and separator items are skipped. Selector and multiple-selector
                // fields are left blank, and every other field shows the first row's value in the
                // column named after the field. Nothing is shown when the table is null or has no
                // rows.
                if ((field.FieldType != FieldType.Selector) && (field.FieldType !=  FieldType.MultipleSelector) && UserDataTable != null && UserDataTable.Rows.Count > 0)
                {
                    litUserText.Text = UserDataTable.Rows[0][field.FieldName].ToString();
                }
            }

        }



        /// <summary>
        /// 得到指定数据项（如：顾客、供应商等）的字典表数据文本
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="fieldName"></param>
        /// <param name="dataValueField"></param>
        /// <returns></returns>
        private string GetDataText(string tableName, string fieldName, int dataValueField)
        {
            // Scans the dictionary entries for the given table and field and returns the text of
            // the first entry whose value equals dataValueField. With no match it returns an empty
            // string, so code 3 with no entry 3 gives empty text.
            var text = "";

            var cValueDic = Choiceset.GetDictionaryFieldValueByName(tableName, fieldName);

            foreach (var cvi in cValueDic)
            {
                if (cvi.DataValueField == dataValueField)
                {
                    text = cvi.DataTextField;
                    break;
                }
            }
            return text;
        }
        #endregion
    }
}
