/*
 * Shows one CRM client's record in the admin area and its related lists, selected by the ClientID
 * and InfoType query values. Page_Load reads the client ID first and builds the tab section on
 * every request. It fills the detail labels and custom-field repeaters only on the first load.
 * Person and company clients fill different labels, and the stored client type is kept in a hidden
 * field that IsShow reads. The bankroll grid's row handler adds up page totals that its DataBound
 * footer then prints. A client-script callback returns a history entry's changed fields as a
 * JavaScript array literal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.Enumerations;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    /// <summary>
    /// 客户管理类
    /// </summary>
    public class ClientShow : AdminPage, System.Web.UI.ICallbackEventHandler
    {
        /// <summary>
        /// Client key taken from the ClientID query value in Page_Load. Zero is treated as missing,
        /// and every button URL, tab link and data source parameter on the page is built from it.
        /// </summary>
        protected int m_ClientId = 0;
        /// <summary>
        /// Running total of positive passed bankroll amounts on the current grid page.
        /// EgvBankrollItem_RowDataBound adds to it row by row, and EgvBankrollItem_DataBound prints
        /// it in the footer, so rows must be bound before the footer is written.
        /// </summary>
        private decimal m_CurrentPageIncome = 0;
        /// <summary>
        /// Running total of non-positive passed bankroll amounts on the current page. It stays
        /// negative or zero and is shown with its sign removed in the footer.
        /// </summary>
        private decimal m_CurrentPagePayout = 0;
        /// <summary>
        /// Custom-field values for a person client's contacter. Only row 0 is read, and it must be
        /// set before RptUser.DataBind because RptUser_ItemDataBound reads it during binding.
        /// </summary>
        protected DataTable UserDataTable;
        /// <summary>
        /// Custom-field values for a company client. It stays null when no company record is found,
        /// and RptCompany_ItemDataBound then leaves every literal empty.
        /// </summary>
        protected DataTable CompanyDataTable;
        /// <summary>
        /// Script call built in Page_Load. It sends the client-side value named arg to
        /// RaiseCallbackEvent and hands the reply, with context, to ShowHistory_onSuccess.
        /// </summary>
        protected string m_HistoryItemsCallServer;

        protected ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager SMClientShow;
        protected Button BtnToUser;
        protected Label LblClientName;
        protected Label LblClientNum;
        protected Label LblShortedForm;
        protected Label LblParenter;
        protected Label LblArea;
        protected Label LblClientField;
        protected Label LblValueLevel;
        protected Label LblCreditLevel;
        protected Label LblImportance;
        protected Label LblConnectionLevel;
        protected Label LblSourceType;
        protected Label LblPhaseType;
        protected Label LblGroupID;
        protected Label LblClientType;
        protected Label LblOwner;
        protected Label LblServerPoint;
        protected Label LblCreateTime;
        protected Label LblUpdateTime;
        protected Label LblRemark;
        protected Label LblCountry;
        protected Label LblProvince;
        protected Label LblCity;
        protected Label LblZipCode;
        protected Label LblAddress;
        protected Label LblPhone;
        protected Label LblFax1;
        protected Label LblOfficePhone;
        protected Label LblHomePhone;
        protected Label LblMobile;
        protected Label LblFax2;
        protected Label LblPHS;
        protected Label LblHomepage2;
        protected Label LblEmail;
        protected Label LblQQ;
        protected Label LblMSN;
        protected Label LblICQ;
        protected Label LblYahoo;
        protected Label LblUC;
        protected Label LblAim;
        protected Label LblBankOfDeposit;
        protected Label LblBankAccount;
        protected Label LblTaxNum;
        protected Label LblHomepage1;
        protected Label LblStatusInField;
        protected Label LblCompanySize;
        protected Label LblBusinessScope;
        protected Label LblAnnualSales;
        protected Label LblManagementForms;
        protected Label LblRegisteredCapital;
        protected Label LblCompany;
        protected Label LblDepartment;
        protected Label LblPosition;
        protected Label LblOperation;
        protected Label LblTitle;
        protected Label LblCompanyAddress;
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
        protected Repeater RptUser;
        protected Repeater RptCompany;
        protected HiddenField HdnClientType;
        protected HiddenField HdnClientId;
        protected ExtendedButton BtnModify;
        protected ExtendedButton BtnAddContacter;
        protected ExtendedButton BtnAddClientAnnal;
        protected ExtendedButton BtnAddService;
        protected ExtendedButton BtnAddRemindItem;
        protected ExtendedButton BtnAddComplain;
        protected ExtendedButton BtnAddRemit;
        protected ExtendedButton BtnAddPayment;
        protected ExtendedButton BtnAddIncome;
        protected ExtendedButton BtnOrderAdd;
        protected ExtendedButton BtnCreditProductOrderAdd;
        protected ExtendedButton BtnDelClient;
        protected HtmlTableCell InfoTabTitle0;
        protected HtmlTableCell InfoTabTitle1;
        protected HtmlTableCell InfoTabTitle2;
        protected HtmlTableCell InfoTabTitle3;
        protected HtmlTableCell InfoTabTitle4;
        protected HtmlTableCell InfoTabTitle5;
        protected HtmlTableCell InfoTabTitle6;
        protected HtmlTableCell InfoTabTitle7;
        protected HtmlTableCell InfoTabTitle8;
        protected HtmlTableCell InfoTabTitle9;
        protected HtmlTableCell InfoNull;
        protected ExtendedGridView EgvContacter;
        protected ExtendedGridView EgvUser;
        protected ExtendedGridView EgvOrder;
        protected ExtendedGridView EgvBankrollItem;
        protected ExtendedGridView EgvInvoice;
        protected ExtendedGridView EgvService;
        protected ExtendedGridView EgvComplain;
        protected ExtendedGridView EgvClientAnnal;
        protected ObjectDataSource odsClientAnnal;
        protected ObjectDataSource OdsInfo;
        protected ExtendedGridView EgvRemind;
        protected ObjectDataSource odsRmind;
        protected ExtendedGridView EgvClientHistory;

        /// <summary>
        /// 权限判断
        /// </summary>
        private bool m_RemindItemUpdate = RolePermissions.AccessCheck(OperateCode.com_RemindItem_Update);//提醒事项修改
        /// <summary>
        /// Permission flags like this one are evaluated once, when the page object is created on
        /// each request. This one decides whether a client-annal row's edit link can be enabled for
        /// its own inputer.
        /// </summary>
        private bool m_ClientAnnalUpdate = RolePermissions.AccessCheck(OperateCode.com_ClientAnnal_Update);//联系记录修改
        /// <summary>
        /// Used with a remind item's unfinished status to decide whether its status-change link is
        /// enabled and whether its state cell shows a check or a cross.
        /// </summary>
        private bool m_RemindItemManage = RolePermissions.AccessCheck(OperateCode.com_RemindItem_Manage);//提醒业务操作

        #region PageLoad

        /// <summary>
        /// The client ID must be set before ShowInfoInitialize, because every tab URL and select
        /// parameter embeds it. The error check and label filling run only on the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A value of 0 here leads to the error redirect below on the first request.
            m_ClientId = BasePage.RequestInt32("ClientID");
            HdnClientId.Value = m_ClientId.ToString();
            // Runs on postbacks as well, so the shared data source gets its type and method names
            // again before a grid rebinds. Select parameters and the first bind happen only on the
            // first request.
            ShowInfoInitialize(BasePage.RequestInt32("InfoType"));
            // Built on every request, so the markup can emit a current callback script even after
            // a postback.
            m_HistoryItemsCallServer = Page.ClientScript.GetCallbackEventReference(this, "arg", "ShowHistory_onSuccess", "context");
            if (!Page.IsPostBack)
            {
                // Stops before any lookups. The redirect target sends the user back to the client
                // list.
                if (m_ClientId == 0)
                {
                    WriteErrMsg("客户ID不能为空！", "ClientManage.aspx");
                    return;
                }
                //会员按钮显示判断
                BtnToUser.Visible = Users.ExistsUserByClientId(m_ClientId);

                // Label text survives postbacks through the controls themselves, so the client is
                // loaded from the store only once per visit.
                ShowInitialize();
            }
        }
        #endregion


        #region RptUser_ItemDataBound 绑定自定义字段数据

        /// <summary>
        /// Fills each contact-model custom field's literal from row 0 of UserDataTable.
        /// Related-field and related-search types are skipped. Region fields read four sibling
        /// columns and are formatted by InitRegionTypeValue.
        /// </summary>
        protected void RptUser_ItemDataBound(Object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no field, so only data items are handled.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                FieldInfo field = e.Item.DataItem as FieldInfo;
                Literal literal = e.Item.FindControl("litUserText") as Literal;
                // With a null or empty table, the literal is left blank instead of raising on
                // Rows[0].
                if (field.FieldType != FieldType.RelatedField && field.FieldType != FieldType.RelatedSearch
                    && UserDataTable != null && UserDataTable.Rows.Count > 0)
                {
                    if (field.FieldType == FieldType.Region)
                    {
                        // For a field named Addr, the columns Addr_Country, Addr_Province,
                        // Addr_City and Addr_Area are joined with commas. InitRegionTypeValue
                        // splits them again into four parts.
                        string fieldValue = UserDataTable.Rows[0][field.FieldName + "_Country"].ToString() + ","
                                            + UserDataTable.Rows[0][field.FieldName + "_Province"].ToString() + ","
                                            + UserDataTable.Rows[0][field.FieldName + "_City"].ToString() + ","
                                            + UserDataTable.Rows[0][field.FieldName + "_Area"].ToString();
                        // The region display mode comes from the field settings, with 3 passed as
                        // the conversion fallback.
                        literal.Text = InitRegionTypeValue(fieldValue, DataConverter.CLng(field.Settings[(int)FieldSettingIndex.RegionType], 3));
                    }
                    else
                    {
                        // Other field types show the raw column value as text.
                        literal.Text = UserDataTable.Rows[0][field.FieldName].ToString();
                    }
                }
            }
        }

        #endregion


        #region RptCompany_ItemDataBound 绑定自定义字段数据

        /// <summary>
        /// Does the same work as RptUser_ItemDataBound, but for the company model's fields, reading
        /// row 0 of CompanyDataTable and writing into litCompanyText.
        /// </summary>
        protected void RptCompany_ItemDataBound(Object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                FieldInfo field = e.Item.DataItem as FieldInfo;
                Literal literal = e.Item.FindControl("litCompanyText") as Literal;
                if (field.FieldType != FieldType.RelatedField && field.FieldType != FieldType.RelatedSearch
                    && CompanyDataTable != null && CompanyDataTable.Rows.Count > 0)
                {
                    if (field.FieldType == FieldType.Region)
                    {
                        // The mode is read from the field's RegionType setting, with 3 passed as
                        // the fallback, and then handed to InitRegionTypeValue.
                        int m_Mode = DataConverter.CLng(field.Settings[(int)FieldSettingIndex.RegionType], 3);
                        string m_Field = field.Settings[(int)FieldSettingIndex.FullFieldName];

                        string fieldValue = CompanyDataTable.Rows[0][field.FieldName + "_Country"].ToString() + ","
                                            + CompanyDataTable.Rows[0][field.FieldName + "_Province"].ToString() + ","
                                            + CompanyDataTable.Rows[0][field.FieldName + "_City"].ToString() + ","
                                            + CompanyDataTable.Rows[0][field.FieldName + "_Area"].ToString();
                        literal.Text = InitRegionTypeValue(fieldValue, m_Mode);
                    }
                    else
                    {
                        literal.Text = CompanyDataTable.Rows[0][field.FieldName].ToString();
                    }
                }
            }
        }


        #endregion


        #region IsShow 绑定是否显示

        /// <summary>
        /// Called from markup to hide person-only or company-only sections. It returns the inline
        /// style display:none unless the hidden client type equals condition. For example, with the
        /// hidden value set to the person type's number, IsShow(that number) returns an empty
        /// string and any other number hides the section.
        /// </summary>
        protected string IsShow(int condition)
        {
            string str = "";
            // Reads the hidden field, not the client object, so the result stays correct on
            // postbacks where ShowInitialize does not run.
            int clientType = DataConverter.CLng(HdnClientType.Value);
            if (clientType != condition)
                str = "display:none";
            return str;
        }
        #endregion

        #region ShowInitialize 显示客户基本信息
        /// <summary>
        /// Loads the client, sets up the buttons, fills the shared labels, and then fills either
        /// the person block from the contacter record or the company block from the company record.
        /// Each branch then binds its custom-field repeater. An unknown client ID leads to an error
        /// page.
        /// </summary>
        protected void ShowInitialize()
        {
            ClientInfo clientInfo = new ClientInfo();
            // The lookup returns an object flagged IsNull when no client matches, rather than a
            // null reference.
            clientInfo = Client.GetClientById(m_ClientId);
            if (!clientInfo.IsNull)
            {
                //通用按钮初始化
                ButtonInitialize(clientInfo);


                //个人客户基本信息初始化
                LblArea.Text = Choiceset.GetDataText("PE_Client", "Area", clientInfo.Area);
                // Stored codes are turned into display text through the choice lists named by
                // table and column.
                LblClientField.Text = Choiceset.GetDataText("PE_Client", "ClientField", clientInfo.ClientField);
                LblValueLevel.Text = Choiceset.GetDataText("PE_Client", "ValueLevel", clientInfo.ValueLevel);
                LblCreditLevel.Text = Choiceset.GetDataText("PE_Client", "CreditLevel", clientInfo.CreditLevel);
                LblImportance.Text = Choiceset.GetDataText("PE_Client", "Importance", clientInfo.Importance);
                LblConnectionLevel.Text = Choiceset.GetDataText("PE_Client", "ConnectionLevel", clientInfo.ConnectionLevel);
                LblSourceType.Text = Choiceset.GetDataText("PE_Client", "SourceType", clientInfo.SourceType);
                LblPhaseType.Text = Choiceset.GetDataText("PE_Client", "PhaseType", clientInfo.PhaseType);
                LblGroupID.Text = Choiceset.GetDataText("PE_Client", "GroupID", clientInfo.GroupId);

                LblClientName.Text = clientInfo.ClientName;
                LblClientNum.Text = clientInfo.ClientNum;
                LblShortedForm.Text = clientInfo.ShortedForm;
                // The parent is shown by name, looked up from the stored ParentId.
                LblParenter.Text = Client.GetClientNameById(clientInfo.ParentId);
                LblOwner.Text = clientInfo.Owner;
                LblCreateTime.Text = clientInfo.CreateTime.ToString();
                LblUpdateTime.Text = clientInfo.UpdateTime.ToString();
                // The numeric type drives both the label text and the person/company branch below.
                int clientType = DataConverter.CLng(clientInfo.ClientType);
                // Kept in a hidden field so IsShow can read it during rendering and after
                // postbacks.
                HdnClientType.Value = clientType.ToString();

                // The service point total is fetched separately by client ID.
                LblServerPoint.Text = (Service.GetServicePointByClientID(m_ClientId)).ToString();
                // Only the person type is labelled as personal. Every other value, including
                // unexpected ones, is shown as a company client.
                if (clientType == (int)ClientType.Person)
                {
                    LblClientType.Text = "个人客户";

                }
                else
                {
                    LblClientType.Text = "企业客户";
                }
                LblRemark.Text = clientInfo.Remark;

                //详细信息初始化
                ContacterInfo contacterInfo;
                ModelInfo modelInfo;
                CompanyInfo companyInfo;
                ModelInfo companymodelInfo;
                IList<FieldInfo> fieldList;
                CompanyInfo companyInfo1;

                //联系人信息初始化
                if (clientType == (int)ClientType.Person)
                {
                    // Person clients take their personal and contact details from the contacter
                    // record tied to this client.
                    contacterInfo = Contacter.GetContacterByClientId(m_ClientId);
                    LblEducation.Text = Choiceset.GetDataText("PE_Contacter", "Education", contacterInfo.Education);
                    LblIncome.Text = Choiceset.GetDataText("PE_Contacter", "Income", contacterInfo.Income);
                    LblCountry.Text = contacterInfo.Country;
                    LblProvince.Text = contacterInfo.Province;
                    LblCity.Text = contacterInfo.City;
                    LblAddress.Text = contacterInfo.Address;
                    LblZipCode.Text = contacterInfo.ZipCode;
                    LblOfficePhone.Text = contacterInfo.OfficePhone;
                    LblHomePhone.Text = contacterInfo.HomePhone;
                    LblMobile.Text = contacterInfo.Mobile;
                    LblFax2.Text = contacterInfo.Fax;
                    LblPHS.Text = contacterInfo.Phs;
                    LblHomepage2.Text = contacterInfo.Homepage;
                    LblEmail.Text = contacterInfo.Email;
                    LblQQ.Text = contacterInfo.QQ;
                    LblMSN.Text = contacterInfo.Msn;
                    LblICQ.Text = contacterInfo.Icq;
                    LblYahoo.Text = contacterInfo.Yahoo;
                    LblUC.Text = contacterInfo.UC;
                    LblAim.Text = contacterInfo.Aim;
                    LblCompany.Text = contacterInfo.Company;
                    LblDepartment.Text = contacterInfo.Department;
                    LblPosition.Text = contacterInfo.Position;
                    LblOperation.Text = contacterInfo.Operation;
                    LblTitle.Text = contacterInfo.Title;

                    LblCompanyAddress.Text = contacterInfo.CompanyAddress;

                    {
                        // Birthday is nullable. When it is missing, the label keeps its markup
                        // text instead of showing a date.
                        if (contacterInfo.Birthday != null)
                        {
                            LblBirthday.Text = contacterInfo.Birthday.Value.ToString("yyyy-MM-dd");
                        }
                    }

                    LblIDCard.Text = contacterInfo.IdCard;
                    LblNativePlace.Text = contacterInfo.NativePlace;
                    LblNation.Text = contacterInfo.Nation;
                    // Enum values are turned into display HTML by the shared EnumToHtml helper.
                    LblSex.Text = EnumToHtml<UserSexType>(contacterInfo.Sex);
                    LblMarriage.Text = EnumToHtml<UserMarriageType>(contacterInfo.Marriage);
                    LblGraduateFrom.Text = contacterInfo.GraduateFrom;
                    LblInterestsOfLife.Text = contacterInfo.InterestsOfLife;
                    LblInterestsOfCulture.Text = contacterInfo.InterestsOfCulture;
                    LblInterestsOfAmusement.Text = contacterInfo.InterestsOfAmusement;
                    LblInterestsOfSport.Text = contacterInfo.InterestsOfSport;
                    LblInterestsOfOther.Text = contacterInfo.InterestsOfOther;
                    LblFamily.Text = contacterInfo.Family;

                    // The contact model supplies the custom field definitions that drive RptUser's
                    // items.
                    modelInfo = ModelManager.GetModelInfoByModelType(ModelType.ContactInfo);
                    fieldList = Field.GetFieldList(modelInfo.ModelId, false);
                    // The data table is loaded by contacter ID before the bind below, because
                    // RptUser_ItemDataBound reads it while binding.
                    UserDataTable = ContentManage.GetModelTypeContentDataById(ModelType.ContactInfo, contacterInfo.ContacterId);
                    RptUser.DataSource = fieldList;
                    RptUser.DataBind();
                }
                else
                {
                    //企业客户基本信息初始化

                    companyInfo = Company.GetCompanyByClientId(m_ClientId);
                    // Company clients fill the company-only labels. The address and contact labels
                    // shared with the person block are filled from the company record instead.
                    LblStatusInField.Text = Choiceset.GetDataText("PE_Company", "StatusInField", companyInfo.StatusInField);
                    LblCompanySize.Text = Choiceset.GetDataText("PE_Company", "CompanySize", companyInfo.CompanySize);
                    LblManagementForms.Text = Choiceset.GetDataText("PE_Company", "ManagementForms", companyInfo.ManagementForms);
                    LblCountry.Text = companyInfo.Country;
                    LblProvince.Text = companyInfo.Province;
                    LblCity.Text = companyInfo.City;
                    LblAddress.Text = companyInfo.Address;
                    LblZipCode.Text = companyInfo.ZipCode;
                    LblPhone.Text = companyInfo.Phone;
                    LblFax1.Text = companyInfo.Fax;
                    LblBankOfDeposit.Text = companyInfo.BankOfDeposit;
                    LblBankAccount.Text = companyInfo.BankAccount;
                    LblTaxNum.Text = companyInfo.TaxNum;
                    LblHomepage1.Text = companyInfo.Homepage;
                    LblBusinessScope.Text = companyInfo.BusinessScope;
                    LblAnnualSales.Text = companyInfo.AnnualSales;
                    LblRegisteredCapital.Text = companyInfo.RegisteredCapital;

                    // The enterprise model supplies the field list for RptCompany.
                    companymodelInfo = ModelManager.GetModelInfoByModelType(ModelType.EnterpriseInfo);
                    fieldList = Field.GetFieldList(companymodelInfo.ModelId, false);

                    // A second company lookup, keyed by the ClientId query value, decides whether
                    // the custom fields are bound at all.
                    companyInfo1 = Company.GetCompanyByClientId(BasePage.RequestInt32("ClientId"));

                    // When no company record exists, CompanyDataTable stays null and the repeater
                    // is not bound, so no custom fields appear.
                    if (!companyInfo1.IsNull)
                    {
                        // The content row is keyed by the company ID from the first lookup, not by
                        // the client ID.
                        CompanyDataTable = ContentManage.GetModelTypeContentDataById(ModelType.EnterpriseInfo, companyInfo.CompanyId);
                        RptCompany.DataSource = fieldList;
                        RptCompany.DataBind();
                    }

                }

            }
            else
            {

                // Sends the user back to the client list when the ID does not match a stored
                // client.
                WriteErrMsg("找不到指定的客户！", "ClientManage.aspx");
                return;
            }

        }

        #endregion

        #region ShowInfoInitialize 初始化显示详细信息函数
        /// <summary>
        /// Builds the ten-tab section numbered 0 to 9. The tab matching infoType is highlighted and
        /// its grid is configured and bound, while every other tab gets an onclick that reloads
        /// this page with its own InfoType. Switching tabs is therefore a full page load. A value
        /// outside 0 to 9 shows no grid and leaves every tab clickable.
        /// </summary>
        private void ShowInfoInitialize(int infoType)
        {
            if (infoType == 0)
            {
                // The shared data source is pointed at a business class by its full type name. The
                // paging parameter names must match that class's select method signature.
                OdsInfo.TypeName = "DradeZo.SiteFactory.Bll.Crm.Contacter";
                OdsInfo.SelectMethod = "GetList";
                OdsInfo.StartRowIndexParameterName = "startRowIndexId";
                OdsInfo.MaximumRowsParameterName = "maxNumberRows";
                OdsInfo.SelectCountMethod = "GetTotalOfContacter";
                if (!Page.IsPostBack)
                {
                    InfoTabTitle0.Attributes.Add("class", "titlemouseover");
                    OdsInfo.SelectParameters.Add("searchType", TypeCode.String, "11");//11为根据客户编号来查询客户老自己的联系人类型
                    OdsInfo.SelectParameters.Add("keyword", TypeCode.String, m_ClientId.ToString());//客户ID
                    OdsInfo.SelectParameters.Add("type", TypeCode.Int32, "0");
                    EgvContacter.DataSourceID = "OdsInfo";
                    EgvContacter.DataBind();
                    EgvContacter.Visible = true;
                }
            }
            else
            {
                // The non-selected tabs navigate instead of posting back. The same pattern repeats
                // for each tab below.
                InfoTabTitle0.Attributes.Add("onclick", "window.location.href='ClientShow.aspx?InfoType=0&ClientID=" + m_ClientId + "'");
            }
            if (infoType == 1)
            {
                // The member tab reuses OdsInfo with the user business class, passing the client
                // ID as its keyword.
                OdsInfo.SelectMethod = "GetAllUsers";
                OdsInfo.TypeName = "DradeZo.SiteFactory.Bll.UserManage.Users";
                OdsInfo.SelectCountMethod = "GetNumberOfUsersOnline";
                OdsInfo.StartRowIndexParameterName = "startRowIndexId";
                OdsInfo.MaximumRowsParameterName = "maxNumberRows";
                if (!Page.IsPostBack)
                {
                    InfoTabTitle1.Attributes.Add("class", "titlemouseover");
                    OdsInfo.SelectParameters.Add("groupId", TypeCode.Int32, "0");
                    OdsInfo.SelectParameters.Add("keyword", TypeCode.String, m_ClientId.ToString());
                    OdsInfo.SelectParameters.Add("listType", TypeCode.Int32, "50");
                    EgvUser.DataSourceID = "OdsInfo";
                    EgvUser.DataBind();
                    EgvUser.Visible = true;
                }
            }
            else
            {
                InfoTabTitle1.Attributes.Add("onclick", "window.location.href='ClientShow.aspx?InfoType=1&ClientID=" + m_ClientId + "'");
            }
            if (infoType == 2)
            {
                // The order tab lists orders matched to the client ID as keyword, with the search
                // type and action values that the order query expects.
                OdsInfo.SelectMethod = "GetList";
                OdsInfo.TypeName = "DradeZo.SiteFactory.Bll.Shop.Order";
                OdsInfo.StartRowIndexParameterName = "startRowIndexId";
                OdsInfo.MaximumRowsParameterName = "maxNumberRows";
                OdsInfo.SelectCountMethod = "GetTotalOfOrder";
                if (!Page.IsPostBack)
                {
                    InfoTabTitle2.Attributes.Add("class", "titlemouseover");
                    OdsInfo.SelectParameters.Add("searchType", TypeCode.String, "15");
                    OdsInfo.SelectParameters.Add("field", TypeCode.String, "");
                    OdsInfo.SelectParameters.Add("keyword", TypeCode.String, m_ClientId.ToString());
                    OdsInfo.SelectParameters.Add("action", TypeCode.String, "search");
                    OdsInfo.SelectParameters.Add("orderTypes", TypeCode.Int32, "0");
                    EgvOrder.DataSourceID = "OdsInfo";
                    EgvOrder.DataBind();
                    EgvOrder.Visible = true;
                }
            }
            else
            {
                InfoTabTitle2.Attributes.Add("onclick", "window.location.href='ClientShow.aspx?InfoType=2&ClientID=" + m_ClientId + "'");
            }
            if (infoType == 3)
            {
                OdsInfo.SelectMethod = "GetList";
                OdsInfo.TypeName = "DradeZo.SiteFactory.Bll.Accessories.BankrollItem";
                // The bankroll class names its paging parameters startRowIndex and maximumRows,
                // unlike the other tabs, so these names differ here.
                OdsInfo.StartRowIndexParameterName = "startRowIndex";
                OdsInfo.MaximumRowsParameterName = "maximumRows";
                OdsInfo.SelectCountMethod = "GetTotalOfBankrollItem";
                if (!Page.IsPostBack)
                {
                    InfoTabTitle3.Attributes.Add("class", "titlemouseover");
                    OdsInfo.SelectParameters.Add("searchType", TypeCode.String, "10");
                    // The field parameter is typed Int32 here, while the service tab passes a
                    // column name as a string.
                    OdsInfo.SelectParameters.Add("field", TypeCode.Int32, "4");
                    OdsInfo.SelectParameters.Add("keyword", TypeCode.String, m_ClientId.ToString());
                    OdsInfo.SelectParameters.Add("brankRollType", TypeCode.Int32, "0");
                    EgvBankrollItem.DataSourceID = "OdsInfo";
                    EgvBankrollItem.DataBind();
                    EgvBankrollItem.Visible = true;
                }
            }
            else
            {
                InfoTabTitle3.Attributes.Add("onclick", "window.location.href='ClientShow.aspx?InfoType=3&ClientID=" + m_ClientId + "'");
            }
            if (infoType == 4)
            {
                OdsInfo.SelectMethod = "GetList";
                // The invoice tab lists invoices matched to the client ID, using its own count
                // method for paging.
                OdsInfo.TypeName = "DradeZo.SiteFactory.Bll.Shop.Invoice";
                OdsInfo.StartRowIndexParameterName = "startRowIndexId";
                OdsInfo.MaximumRowsParameterName = "maxNumberRows";
                OdsInfo.SelectCountMethod = "GetTotalOfInvoiceItem";
                if (!Page.IsPostBack)
                {
                    InfoTabTitle4.Attributes.Add("class", "titlemouseover");
                    OdsInfo.SelectParameters.Add("searchType", TypeCode.String, "4");
                    OdsInfo.SelectParameters.Add("keyword", TypeCode.String, m_ClientId.ToString());
                    OdsInfo.SelectParameters.Add("quickSearch", TypeCode.String, "0");
                    OdsInfo.SelectParameters.Add("type", TypeCode.Int32, "0");
                    EgvInvoice.DataSourceID = "OdsInfo";
                    EgvInvoice.DataBind();
                    EgvInvoice.Visible = true;
                }
            }
            else
            {
                InfoTabTitle4.Attributes.Add("onclick", "window.location.href='ClientShow.aspx?InfoType=4&ClientID=" + m_ClientId + "'");
            }
            if (infoType == 5)
            {
                OdsInfo.SelectMethod = "GetList";
                // The service tab filters on the ClientID column with the client ID as keyword.
                OdsInfo.TypeName = "DradeZo.SiteFactory.Bll.Crm.Service";
                OdsInfo.StartRowIndexParameterName = "startRowIndexId";
                OdsInfo.MaximumRowsParameterName = "maxNumberRows";
                OdsInfo.SelectCountMethod = "GetTotalOfService";
                if (!Page.IsPostBack)
                {
                    InfoTabTitle5.Attributes.Add("class", "titlemouseover");
                    OdsInfo.SelectParameters.Add("searchType", TypeCode.String, "10");
                    OdsInfo.SelectParameters.Add("field", TypeCode.String, "ClientID");
                    OdsInfo.SelectParameters.Add("keyword", TypeCode.String, m_ClientId.ToString());
                    OdsInfo.SelectParameters.Add("type", TypeCode.Int32, "0");
                    EgvService.DataSourceID = "OdsInfo";
                    EgvService.DataBind();
                    EgvService.Visible = true;
                }
            }
            else
            {
                InfoTabTitle5.Attributes.Add("onclick", "window.location.href='ClientShow.aspx?InfoType=5&ClientID=" + m_ClientId + "'");
            }
            if (infoType == 6)
            {
                OdsInfo.SelectMethod = "GetList";
                // The complaint tab passes every select parameter as a string, including type.
                OdsInfo.TypeName = "DradeZo.SiteFactory.Bll.Crm.Complain";
                OdsInfo.StartRowIndexParameterName = "startRowIndexId";
                OdsInfo.MaximumRowsParameterName = "maxNumberRows";
                OdsInfo.SelectCountMethod = "GetTotal";
                if (!Page.IsPostBack)
                {
                    InfoTabTitle6.Attributes.Add("class", "titlemouseover");
                    OdsInfo.SelectParameters.Add("searchType", TypeCode.String, "0");
                    OdsInfo.SelectParameters.Add("field", TypeCode.String, "0");
                    OdsInfo.SelectParameters.Add("keyword", TypeCode.String, m_ClientId.ToString());
                    OdsInfo.SelectParameters.Add("type", TypeCode.String, "0");
                    EgvComplain.DataSourceID = "OdsInfo";
                    EgvComplain.DataBind();
                    EgvComplain.Visible = true;
                }
            }
            else
            {
                InfoTabTitle6.Attributes.Add("onclick", "window.location.href='ClientShow.aspx?InfoType=6&ClientID=" + m_ClientId + "'");
            }
            if (infoType == 7)
            {

                // The annal and remind tabs do not touch OdsInfo. On the first load they only
                // highlight the tab and make their grid visible.
                if (!Page.IsPostBack)
                {
                    InfoTabTitle7.Attributes.Add("class", "titlemouseover");
                    EgvClientAnnal.Visible = true;
                }
            }
            else
            {
                InfoTabTitle7.Attributes.Add("onclick", "window.location.href='ClientShow.aspx?InfoType=7&ClientID=" + m_ClientId + "'");
            }
            if (infoType == 8)
            {

                if (!Page.IsPostBack)
                {
                    InfoTabTitle8.Attributes.Add("class", "titlemouseover");
                    EgvRemind.Visible = true;
                }
            }
            else
            {
                // The remind and history tab links also carry the ClientName query value, encoded
                // for a URL inside a single-quoted script string.
                InfoTabTitle8.Attributes.Add("onclick", "window.location.href='ClientShow.aspx?InfoType=8&ClientID=" + m_ClientId + "&ClientName=" + EncodeClientNameForScript() + "'");
            }

            if (infoType == 9)
            {
                if (!Page.IsPostBack)
                {
                    InfoTabTitle9.Attributes.Add("class", "titlemouseover");
                    // The history grid is bound directly from a data table, not through OdsInfo,
                    // so it has no data-source paging.
                    EgvClientHistory.DataSource = ClientHistory.SelectHistoryByClientID(BasePage.RequestInt32("ClientID"));
                    EgvClientHistory.DataBind();
                }
            }
            else
            {
                InfoTabTitle9.Attributes.Add("onclick", "window.location.href='ClientShow.aspx?InfoType=9&ClientID=" + m_ClientId + "&ClientName=" + EncodeClientNameForScript() + "'");
            }
        }

        /// <summary>
        /// Makes the ClientName query value usable inside the onclick script. It URL-encodes the
        /// value first so it is a valid query value, then escapes that text for a single-quoted
        /// JavaScript string.
        /// </summary>
        private static string EncodeClientNameForScript()
        {
            return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(BasePage.RequestString("ClientName")));
        }
        #endregion

        #region ButtonInitialize 通用按钮初始化函数
        /// <summary>
        /// Sets each action button's client-side navigation for this client. Modify is enabled only
        /// for the owner with update rights, and add-contacter appears only for company clients.
        /// The remit, income and payment buttons are hidden when a site user is linked to the
        /// client.
        /// </summary>
        protected void ButtonInitialize(ClientInfo clientInfo)
        {
            //修改权限控制
            if (clientInfo.Owner == PEContext.Current.Admin.AdminName && RolePermissions.AccessCheck(OperateCode.com_Client_Update))
            {
                BtnModify.Enabled = true;
                // The trailing return false stops the button's postback, so the browser navigates
                // directly.
                BtnModify.Attributes.Add("onclick", "window.location.href='Client.aspx?Action=Modify&ClientID=" + m_ClientId + "';return false");
            }
            //添加客户联系人按钮初始化
            if (clientInfo.ClientType == (int)ClientType.Company)
            {
                BtnAddContacter.Visible = true;
                BtnAddContacter.Attributes.Add("onclick", "window.location.href='Contacter.aspx?Action=AddContacter&ClientID=" + m_ClientId + "';return false");
            }
            else
            {
                BtnAddContacter.Visible = false;
            }
            //添加客户服务记录按钮初始化
            BtnAddService.Attributes.Add("onclick", "window.location.href='Service.aspx?Action=Add&ClientID=" + m_ClientId + "';return false");
            //添加客户投诉记录按钮初始化
            BtnAddComplain.Attributes.Add("onclick", "window.location.href='Complain.aspx?Action=Add&ClientID=" + m_ClientId + "';return false");
            //添加客户联系记录按钮初始化
            BtnAddClientAnnal.Attributes.Add("onclick", "window.location.href='ClientAnnal.aspx?id=" + m_ClientId + "';return false");
            //添加客户提醒事项按钮初始化
            BtnAddRemindItem.Attributes.Add("onclick", "window.location.href='RemindItem.aspx?clientid=" + m_ClientId + "';return false");
            // This is a second lookup of the same linked-user check used for BtnToUser in
            // Page_Load.
            if (Users.ExistsUserByClientId(m_ClientId))
            {
                BtnAddRemit.Visible = false;
                BtnAddIncome.Visible = false;
                BtnAddPayment.Visible = false;
            }
            else
            {
                //客户打款
                BtnAddRemit.Attributes.Add("onclick", "window.location.href='AddRemit.aspx?ClientID=" + m_ClientId + "';return false");
                //客户收款
                BtnAddIncome.Attributes.Add("onclick", "window.location.href='AddIncome.aspx?ClientID=" + m_ClientId + "';return false");
                //客户付款
                BtnAddPayment.Attributes.Add("onclick", "window.location.href='AddPayment.aspx?ClientID=" + m_ClientId + "';return false");
            }
        }
        #endregion

        #region BtnDelClient_Click  客户删除

        /// <summary>
        /// The client ID comes from the hidden field, so the delete page gets the ID even on a
        /// postback.
        /// </summary>
        protected void BtnDelClient_Click(object sender, EventArgs e)
        {
            BasePage.ResponseRedirect("ClientDelete.aspx?ClientID=" + HdnClientId.Value);
        }
        #endregion

        #region GetMoneyType
        /// <summary>
        /// 金钱类型
        /// </summary>
        protected string GetMoneyType(object type)
        {
            // Used by grid templates to show a bankroll item's money type. It passes the value
            // straight to the business class.
            return BankrollItem.GetMoneyType(type);
        }
        #endregion

        #region GetCurrencyType 货币类型

        /// <summary>
        /// Passes the currency type straight to the business class for template display.
        /// </summary>
        protected string GetCurrencyType(object type)
        {
            return BankrollItem.GetCurrencyType(type);
        }
        #endregion

        #region GetPayPlatformById 通过付款平台ID获取付款平台

        /// <summary>
        /// Gives templates the full payment platform object for an ID.
        /// </summary>
        protected PayPlatformInfo GetPayPlatformById(int payPlatformId)
        {
            return PayPlatform.GetPayPlatformById(payPlatformId);
        }
        #endregion

        #region GetInvoiceType 获取发票申请类型

        /// <summary>
        /// Returns the display name of an invoice type for the invoice grid.
        /// </summary>
        protected string GetInvoiceType(int invoiceType)
        {
            return Invoice.GetInvoiceType(invoiceType);
        }
        #endregion

        #region GetServiceType 获取服务类型

        /// <summary>
        /// This and the next three helpers look up service display text by naming the service
        /// column in the first argument.
        /// </summary>
        protected string GetServiceType(int serviceType)
        {
            return Service.GetFiledNameById("ServiceType", serviceType);
        }
        #endregion

        #region GetServiceMode 获取服务方式

        protected string GetServiceMode(int serviceMode)
        {
            return Service.GetFiledNameById("ServiceMode", serviceMode);
        }
        #endregion

        #region GetResult 获取服务结果

        protected string GetResult(int result)
        {
            return Service.GetFiledNameById("Result", result);
        }
        #endregion

        #region GetConfirmScore 获取服务态度

        protected string GetConfirmScore(int confirmScore)
        {
            return Service.GetFiledNameById("ConfirmScore", confirmScore);
        }

        #endregion

        #region GetComplainType 获取投诉类型

        /// <summary>
        /// Complaint type and urgency names are looked up the same way on the complaint class.
        /// </summary>
        protected string GetComplainType(int complainType)
        {
            return Complain.GetFiledNameById("ComplainType", complainType);
        }
        #endregion

        #region GetMagnitudeOfExigence 获取投诉程度

        protected string GetMagnitudeOfExigence(int magnitudeOfExigence)
        {
            return Complain.GetFiledNameById("MagnitudeOfExigence", magnitudeOfExigence);
        }
        #endregion

        #region GetStatus 获取状态

        /// <summary>
        /// Returns the complaint status text for the complaint grid.
        /// </summary>
        protected string GetStatus(int status)
        {
            return Complain.GetStatus(status);
        }
        #endregion

        #region EgvOrder_RowDataBound 绑定数据

        /// <summary>
        /// Fills each order row's status labels from the bound OrderInfo. Pay status is worked out
        /// by Order.GetPayStatus rather than read from a field.
        /// </summary>
        protected void EgvOrder_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                OrderInfo orderinfo = e.Row.DataItem as OrderInfo;
                Label lblOrderStatus = (Label)e.Row.FindControl("LblOrderStatus");
                Label lblPayStatus = (Label)e.Row.FindControl("LblPayStatus");
                Label lblDeliverStatus = (Label)e.Row.FindControl("LblDeliverStatus");
                lblOrderStatus.Text = EnumToHtml<OrderStatus>(orderinfo.Status);//订单状态
                lblDeliverStatus.Text = EnumToHtml<DeliverStatus>(orderinfo.DeliverStatus);//发货状态

                // Only the three listed pay states write text. Any other result leaves the pay
                // label empty.
                switch (Order.GetPayStatus(orderinfo))
                {
                    case PayStatus.NoPay:
                        lblPayStatus.Text = EnumToHtml<PayStatus>(PayStatus.NoPay);
                        break;
                    case PayStatus.PayOne:
                        lblPayStatus.Text = EnumToHtml<PayStatus>(PayStatus.PayOne);
                        break;
                    case PayStatus.PayAll:
                        lblPayStatus.Text = EnumToHtml<PayStatus>(PayStatus.PayAll);
                        break;
                    default:
                        break;
                }

            }
        }
        #endregion

        #region EgvBankrollItem_DataBound 绑定数据

        /// <summary>
        /// Rewrites the footer into two lines of totals, one for this page and one for the whole
        /// client. It relies on RowDataBound having already added up the page sums. If the grid has
        /// nine columns, five leading footer cells are removed, and spans of 4, 1, 1 and 3 fill all
        /// nine columns.
        /// </summary>
        protected void EgvBankrollItem_DataBound(Object sender, EventArgs e)
        {
            if (EgvBankrollItem.Rows.Count > 0)
            {
                GridViewRow gvr = EgvBankrollItem.FooterRow;
                // Cells are removed from the front until exactly four remain, for the label,
                // income, payout and the trailing filler.
                while (gvr.Cells.Count != 4)
                {
                    gvr.Cells.RemoveAt(0);
                }
                gvr.CssClass = EgvBankrollItem.RowStyle.CssClass;
                //总计
                ArrayList total = BankrollItem.GetTotalInComeAndPayOutAll(DataConverter.CLng(m_ClientId));
                decimal allIncome = DataConverter.CDecimal(total[0]);
                decimal allPayout = DataConverter.CDecimal(total[1]);

                gvr.HorizontalAlign = HorizontalAlign.Right;
                gvr.Cells[0].ColumnSpan = 4;
                gvr.Cells[3].ColumnSpan = 3;
                gvr.Cells[0].Text = "本页合计：<br/>总计金额：";
                gvr.Cells[1].Text = m_CurrentPageIncome.ToString("N2") + "<br/>" + allIncome.ToString("N2");
                // Payouts are added up as negative amounts, so both the page and overall figures
                // drop their sign. For example, -120.5 is shown as 120.50 with N2.
                decimal currentPayout = Math.Abs(m_CurrentPagePayout);
                decimal payout = Math.Abs(allPayout);
                gvr.Cells[2].Text = currentPayout.ToString("N2") + "<br/>" + payout.ToString("N2");
            }

        }
        #endregion

        #region EgvBankrollItem_RowDataBound 绑定数据

        /// <summary>
        /// Adds each passed item's amount to the page income when it is positive, or to the page
        /// payout otherwise. A zero amount goes to payout and changes nothing. Items with other
        /// statuses are listed but not added up.
        /// </summary>
        protected void EgvBankrollItem_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                BankrollItemInfo bankrollItemInfo = e.Row.DataItem as BankrollItemInfo;
                if (bankrollItemInfo != null)
                {
                    if (bankrollItemInfo.Status == BankrollItemStatus.Passed)
                    {
                        if (bankrollItemInfo.Money > 0)
                        {
                            m_CurrentPageIncome += bankrollItemInfo.Money;
                        }
                        else
                        {
                            m_CurrentPagePayout += bankrollItemInfo.Money;
                        }
                    }

                    Label lblRemark = e.Row.FindControl("LblRemark") as Label;
                    if (lblRemark != null)
                    {
                        // Long remarks are cut to 40 characters with an ellipsis, and the full
                        // text stays in the tooltip.
                        lblRemark.Text = StringHelper.SubString(bankrollItemInfo.Remark, 40, "...");
                        lblRemark.ToolTip = bankrollItemInfo.Remark;
                    }
                }

            }
        }
        #endregion

        #region BtnModify_Click 转到客户修改界面
        /// <summary>
        /// Server-side fallback for the modify button. When the button is enabled, its onclick
        /// script already navigates before any postback.
        /// </summary>
        protected void BtnModify_Click(Object sender, EventArgs e)
        {
            BasePage.ResponseRedirect("Client.aspx?Action=Modify&ClientID=" + m_ClientId + "");
        }
        #endregion

        #region EgvUser_RowDataBound 绑定数据

        /// <summary>
        /// DataItem is cast for every row, and it is null for header rows. It is only used inside
        /// the data-row branch.
        /// </summary>
        protected void EgvUser_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            UserInfo tUserInfo = (UserInfo)e.Row.DataItem;
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Label lblValidNum = (Label)e.Row.FindControl("LblValidNum");
                Label lblStatus = (Label)e.Row.FindControl("LblStatus");
                lblStatus.Text = EnumToHtml<UserStatus>(tUserInfo.Status);
                // Remaining validity is worked out from the user's EndDays by the user business
                // class.
                lblValidNum.Text = Users.GetValidNum(tUserInfo.EndDays);
            }
        }
        #endregion

        #region 打开指定的会员用户信息
        /// <summary>
        /// Opens the linked member's detail page, or shows an error when no user name is found for
        /// the client.
        /// </summary>
        protected void BtnToUser_Click(object sender, EventArgs e)
        {
            string userName = Users.GetUserNameByClientId(m_ClientId);
            if (string.IsNullOrEmpty(userName))
            {
                WriteErrMsg("当前客户没有对应的网站会员用户！");
                return;
            }
            BasePage.ResponseRedirect("../User/UserShow.aspx?UserName=" + userName);
        }
        #endregion

        #region 新增订单
        protected void BtnOrderAdd_Click(object sender, EventArgs e)
        {
            // The user name is looked up by client ID and passed as it is, even when no user is
            // linked.
            BasePage.ResponseRedirect("../Shop/OrderAdd.aspx?UserName=" + Users.GetUserNameByClientId(m_ClientId));
        }

        protected void BtnCreditProductOrderAdd_Click(object sender, EventArgs e)
        {
            // Same as the order-add button, but starts the order page in its credit-product mode.
            BasePage.ResponseRedirect("../Shop/OrderAdd.aspx?Action=CreditProduct&UserName=" + Users.GetUserNameByClientId(m_ClientId));
        }
        #endregion

        #region 联系记录操作

        /// <summary>
        /// Deletes the annal whose ID is the clicked link's CommandArgument. On success it returns
        /// here with the original ClientID, defaulting to -1, and ClientName. When nothing is
        /// deleted, no message is shown.
        /// </summary>
        protected void LBtnDelete_Click(object sender, EventArgs e)
        {
            int deletedCount = Bll.Crm.ClientAnnal.Delete(((LinkButton)sender).CommandArgument);
            if (deletedCount > 0)
                WriteSuccessMsg("删除成功！", "ClientShow.aspx?ClientID=" + BasePage.RequestString("ClientID", "-1") + "&ClientName=" + BasePage.RequestString("ClientName"));
        }

        /// <summary>
        /// Changes each annal row's display: the contacter name from its ID, cell 3 cut to 50
        /// characters, and cell 2's relation code turned into text. The edit link is enabled only
        /// for the inputer who holds update rights.
        /// </summary>
        protected void EgvClientAnnal_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ClientAnnalInfo clientAnnalInfo = e.Row.DataItem as ClientAnnalInfo;

                // The empty catch means a failure at any step, such as int.Parse on a non-numeric
                // cell 2, silently skips the rest of that row's changes.
                try
                {
                    (e.Row.FindControl("Contacter") as ExtendedAnchor).InnerText = Contacter.GetContacterById(DataConverter.CLng(clientAnnalInfo.Contacter)).TrueName;
                    e.Row.Cells[3].Text = StringHelper.SubString(e.Row.Cells[3].Text, 50, "...");
                    e.Row.Cells[2].Text = Choiceset.GetDataText("PE_ClientAnnal", "RelationType", int.Parse(e.Row.Cells[2].Text));
                    if (m_ClientAnnalUpdate)
                    {
                        if (clientAnnalInfo.Inputer == PEContext.Current.Admin.AdminName)
                        {
                            (e.Row.FindControl("ClientAnnalUpdate") as ExtendedAnchor).Disabled = false;
                        }

                    }
                }
                catch
                {
                }
            }
        }

        #endregion

        #region 提醒事项操作

        /// <summary>
        /// After a successful delete, the message page returns to the remind item list, not to this
        /// client.
        /// </summary>
        protected void LBtnDeleteRemind_Click(object sender, EventArgs e)
        {
            if (Bll.Crm.RemindItem.Delete(((LinkButton)sender).CommandArgument))
            {
                WriteSuccessMsg("删除成功！", "RemindItemManage.aspx");
            }
        }

        /// <summary>
        /// Marks the clicked remind item as done and rebinds the grid, so its status link and state
        /// cell update.
        /// </summary>
        protected void LBtnChangeStatus_Click(object sender, EventArgs e)
        {
            Bll.Crm.RemindItem.SetStatus(DataConverter.CLng(((LinkButton)sender).CommandArgument), true);
            EgvRemind.DataBind();
        }

        /// <summary>
        /// Reads each row as a RemindItemInfo. For each of the email, tips and SMS channels,
        /// exactly one of its two images is shown. The contacter name is looked up from its ID, and
        /// the edit link is enabled only for the creator who holds update rights.
        /// </summary>
        protected void EgvService_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                RemindItemInfo remindItemInfo = e.Row.DataItem as RemindItemInfo;
                bool remindByEmail = remindItemInfo.RemindByEmail;
                bool remindByTips = remindItemInfo.RemindByTips;
                bool remindBySms = remindItemInfo.RemindBySms;
                // True only when the item is not yet done and the user may manage reminders. For
                // example, Status false with manage rights enables the link and shows a green
                // check, while Status true always shows a red cross.
                bool remindItemChange = (!remindItemInfo.Status && m_RemindItemManage);

                ((Image)e.Row.FindControl("Image1")).Visible = remindByEmail;
                ((Image)e.Row.FindControl("Image2")).Visible = !remindByEmail;
                ((Image)e.Row.FindControl("Image3")).Visible = remindByTips;
                ((Image)e.Row.FindControl("Image4")).Visible = !remindByTips;
                ((Image)e.Row.FindControl("Image5")).Visible = remindBySms;
                ((Image)e.Row.FindControl("Image6")).Visible = !remindBySms;
                (e.Row.FindControl("CorrelativeContacter") as ExtendedAnchor).InnerText = Contacter.GetContacterById(DataConverter.CLng(remindItemInfo.CorrelativeContacter)).TrueName;

                (e.Row.FindControl("ExtendedLinkButton1") as ExtendedLinkButton).Enabled = remindItemChange;
                // Cell 4 is overwritten with raw HTML that marks whether the status can still be
                // changed.
                e.Row.Cells[4].Text = remindItemChange ? "<font color=green>√</font>" : "<font color=red>×</font>";
                if (m_RemindItemUpdate)
                {
                    if (remindItemInfo.Creater == PEContext.Current.Admin.AdminName)
                    {
                        (e.Row.FindControl("RemindItemUpdate") as ExtendedAnchor).Disabled = false;
                    }
                }
            }
        }

        #endregion

        #region EgvClientHistory_RowDataBound 历史客户操作

        /// <summary>
        /// Shows the expand button only on history rows whose action label is exactly 修改客户 or 合并客户.
        /// All other rows keep the button's markup visibility.
        /// </summary>
        protected void EgvClientHistory_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                string text = (e.Row.FindControl("lblActionName") as Label).Text;
                if (text == "修改客户" || text == "合并客户")
                {
                    e.Row.FindControl("ImgBtnExpand").Visible = true;
                }
            }
        }
        #endregion

        #region 字段转换
        /// <summary>
        /// 初始化地区类型的字段值
        /// </summary>
        /// <param name="fieldValue">当前字段值（国家,省份,城市,县区）</param>
        /// <param name="m_Mode">地区显示方式</param>
        /// <returns>处理后的值</returns>
        private string InitRegionTypeValue(string fieldValue, int m_Mode)
        {
            // Expects the four comma-joined parts built by the ItemDataBound handlers and
            // concatenates some of them with no separator. For A,B,C,D: Province gives AB, City
            // ABC, Area ABCD, ProvinceOnly BC, CityOnly BCD, and any other mode CD.
            string[] strArray = fieldValue.Split(new[] { ',' });
            if (m_Mode == (int)RegionType.Province)
            {
                return strArray[0] + strArray[1];
            }
            if (m_Mode == (int)RegionType.City)
            {
                return strArray[0] + strArray[1] + strArray[2];
            }
            if (m_Mode == (int)RegionType.Area)
            {

                return strArray[0] + strArray[1] + strArray[2] + strArray[3];
            }
            if (m_Mode == (int)RegionType.ProvinceOnly)
            {
                return strArray[1] + strArray[2];
            }
            if (m_Mode == (int)RegionType.CityOnly)
            {
                return strArray[1] + strArray[2] + strArray[3];
            }

            return strArray[2] + strArray[3];


        }
        #endregion

        /// <summary>
        /// Holds the reply built by RaiseCallbackEvent until ASP.NET reads it through
        /// GetCallbackResult, which it calls after RaiseCallbackEvent within the same callback
        /// request.
        /// </summary>
        private string m_ShowResult;

        public string GetCallbackResult()
        {
            // Returns whatever the last RaiseCallbackEvent built. It is null if no callback event
            // ran on this page object.
            return m_ShowResult;
        }

        public void RaiseCallbackEvent(string eventArgument)
        {
            // The callback argument is converted to a number and used as the history entry whose
            // changed fields are listed.
            System.Data.DataTable items = ClientHistory.getItemList(DataConverter.CLng(eventArgument));
            System.Text.StringBuilder jsonstr = new System.Text.StringBuilder();
            // Builds a JavaScript array literal with unquoted keys and single-quoted values for
            // the client-side success handler.
            jsonstr.Append("[");
            foreach (System.Data.DataRow dr in items.Rows)
            {
                jsonstr.Append("{");
                // FieldName is appended as stored, while both value columns pass through
                // ConvertToJavaScript.
                jsonstr.Append("FieldName:'").Append(dr["FieldName"]).Append("',");
                // Windows line breaks become <br /> before escaping, so multi-line values show as
                // HTML lines on the client.
                jsonstr.Append("OldValue:'").Append(DataSecurity.ConvertToJavaScript(dr["OldValue"].ToString().Replace("\r\n", "<br />"))).Append("',");
                jsonstr.Append("NewValue:'").Append(DataSecurity.ConvertToJavaScript(dr["NewValue"].ToString().Replace("\r\n", "<br />"))).Append("'");
                jsonstr.Append("},");
            }
            // Removes the comma left after the last object. Two rows give [{...},{...}], and an
            // empty table gives [].
            m_ShowResult = jsonstr.ToString().TrimEnd(new char[] { ',' }) + "]";
        }
    }

}
