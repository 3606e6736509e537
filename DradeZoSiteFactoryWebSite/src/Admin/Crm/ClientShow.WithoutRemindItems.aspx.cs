/*
 * Admin CRM page that shows one client's details and a tabbed list of records tied to that client.
 * Page_Load reads ClientID and then ShowInfoInitialize points the single ObjectDataSource OdsInfo
 * at the business class for the chosen InfoType tab; this runs on every request, postbacks
 * included. On the first request it also checks the id and calls ShowInitialize, which fills the
 * labels, sets up the action buttons and binds the custom-field repeaters. State is shared between
 * handlers: UserDataTable and CompanyDataTable must be filled before their repeater binds because
 * the ItemDataBound handlers read them. The page-level income and payout sums are built up per row
 * by EgvBankrollItem_RowDataBound and then written to the footer by EgvBankrollItem_DataBound.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ClientShow : AdminPage
    {
        #region 页面变量
        /// <summary>
        /// Client id from the ClientID query value, read again on every request and used to build
        /// every link and query on the page; 0 is rejected on the first request.
        /// </summary>
        protected int m_ClientId;
        /// <summary>
        /// 当页收入
        /// </summary>
        private decimal m_CurrentPageIncome;
        /// <summary>
        /// 当页支出
        /// </summary>
        private decimal m_CurrentPagePayout;
        /// <summary>
        /// One-row tables of custom-field values for the client's contacter or company. Only
        /// Rows[0] is ever read, and they stay null unless ShowInitialize loads them.
        /// </summary>
        protected DataTable UserDataTable = null;
        protected DataTable CompanyDataTable = null;
        #endregion

        #region 页面加载
        /// <summary>
        /// ShowInfoInitialize runs before the IsPostBack test, so postbacks such as grid paging
        /// still find OdsInfo set up for the current tab.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Stored in the hidden field as well so that BtnDelClient_Click can read the id back
            // from the posted form.
            m_ClientId = RequestInt32("ClientID");
            HdnClientId.Value = m_ClientId.ToString();
            // The tab index comes from the query string, so every tab switch is a new GET request
            // with a different InfoType.
            ShowInfoInitialize(RequestInt32("InfoType"));
            if (!Page.IsPostBack)
            {
                // The tab's data source is already configured at this point, but when the id is 0
                // the page stops after showing the error and skips loading the client.
                if (m_ClientId == 0)
                {
                    WriteErrMsg("客户ID不能为空！", "ClientManage.aspx");
                    return;
                }
                // The jump-to-member button is shown only when a website member is linked to this
                // client.
                BtnToUser.Visible = Users.ExistsUserByClientId(m_ClientId);
                ShowInitialize();
            }
        }
        #endregion

        #region 页面初始化

        #region 初始化基本资料

        /// <summary>
        /// Fills one repeater row per user-model field from the first row of UserDataTable; header,
        /// footer and separator items are skipped.
        /// </summary>
        protected void RptUser_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                FieldInfo fieldInfo = e.Item.DataItem as FieldInfo;
                Literal litTxt = e.Item.FindControl("litUserText") as Literal;
                // File and image fields are left blank, and nothing is written when the value
                // table was not loaded or has no rows.
                if (fieldInfo.FieldType != FieldType.File && fieldInfo.FieldType != FieldType.Images && UserDataTable != null && UserDataTable.Rows.Count > 0)
                {
                    if (fieldInfo.FieldType == FieldType.Region)
                    {
                        // A region field is kept in four columns named after the field with
                        // _Country, _Province, _City and _Area suffixes. They are joined with
                        // commas so InitRegionTypeValue can split them again.
                        string regionValue = UserDataTable.Rows[0][fieldInfo.FieldName + "_Country"] + "," + UserDataTable.Rows[0][fieldInfo.FieldName + "_Province"] + "," + UserDataTable.Rows[0][fieldInfo.FieldName + "_City"] + "," + UserDataTable.Rows[0][fieldInfo.FieldName + "_Area"];
                        // The field's second setting decides which region parts are shown, and 3
                        // is passed as the fallback, which shows all four parts. The result is
                        // HTML-encoded before display.
                        litTxt.Text = HttpUtility.HtmlEncode(InitRegionTypeValue(regionValue, DataConverter.CLng(fieldInfo.Settings[1], 3)));
                    }
                    else
                    {
                        litTxt.Text = HttpUtility.HtmlEncode(UserDataTable.Rows[0][fieldInfo.FieldName].ToString());
                    }
                }
            }
        }

        protected void RptCompany_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                FieldInfo fieldInfo = e.Item.DataItem as FieldInfo;
                Literal litTxt = e.Item.FindControl("litCompanyText") as Literal;
                if (fieldInfo.FieldType != FieldType.File && fieldInfo.FieldType != FieldType.Images && CompanyDataTable != null && CompanyDataTable.Rows.Count > 0)
                {
                    if (fieldInfo.FieldType == FieldType.Region)
                    {
                        // Same region handling as the user repeater, but for a company field read
                        // from CompanyDataTable.
                        int selectMode = DataConverter.CLng(fieldInfo.Settings[1], 3);

                        string regionValue = CompanyDataTable.Rows[0][fieldInfo.FieldName + "_Country"] + "," + CompanyDataTable.Rows[0][fieldInfo.FieldName + "_Province"] + "," + CompanyDataTable.Rows[0][fieldInfo.FieldName + "_City"] + "," + CompanyDataTable.Rows[0][fieldInfo.FieldName + "_Area"];
                        litTxt.Text = HttpUtility.HtmlEncode(InitRegionTypeValue(regionValue, selectMode));
                    }
                    else
                    {
                        litTxt.Text = HttpUtility.HtmlEncode(CompanyDataTable.Rows[0][fieldInfo.FieldName].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// 根据客户类型判断是否显示
        /// </summary>
        /// <param name="condition">企业类型：0，个人:1</param>
        protected string IsShow(int condition)
        {
            // Returns an inline style for the markup. Example: when the hidden client type is 1
            // (personal), IsShow(0) returns "display:none" and IsShow(1) returns an empty string.
            string isShowMode = "";
            // HdnClientType is written in ShowInitialize, so the value only makes sense once a
            // client has been loaded.
            int clientType = DataConverter.CLng(HdnClientType.Value);
            if (clientType != condition)
            {
                isShowMode = "display:none";
            }
            return isShowMode;
        }

        /// <summary>
        /// 初始化客户信息
        /// </summary>
        protected void ShowInitialize()
        {
            ClientInfo model = new ClientInfo();
            model = Client.GetClientById(m_ClientId);
            // A client that is not found makes IsNull true, and the else branch then shows an
            // error and links back to ClientManage.aspx.
            if (model.IsNull == false)
            {
                ButtonInitialize(model); 
                // Choice-type columns hold stored codes, and Choiceset.GetDataText maps each one
                // to its display text using the table name and field name.
                LblArea.Text = Choiceset.GetDataText("PE_Client", "Area", model.Area);
                LblClientField.Text = Choiceset.GetDataText("PE_Client", "ClientField", model.ClientField);
                LblValueLevel.Text = Choiceset.GetDataText("PE_Client", "ValueLevel", model.ValueLevel);
                LblCreditLevel.Text = Choiceset.GetDataText("PE_Client", "CreditLevel", model.CreditLevel);
                LblImportance.Text = Choiceset.GetDataText("PE_Client", "Importance", model.Importance);
                LblConnectionLevel.Text = Choiceset.GetDataText("PE_Client", "ConnectionLevel", model.ConnectionLevel);
                LblSourceType.Text = Choiceset.GetDataText("PE_Client", "SourceType", model.SourceType);
                LblPhaseType.Text = Choiceset.GetDataText("PE_Client", "PhaseType", model.PhaseType);
                LblGroupID.Text = Choiceset.GetDataText("PE_Client", "GroupID", model.GroupId);
                LblClientName.Text = model.ClientName;
                LblClientNum.Text = model.ClientNum;
                LblShortedForm.Text = model.ShortedForm;
                LblParenter.Text = Client.GetClientNameById(model.ParentId);
                LblOwner.Text = model.Owner;
                LblCreateTime.Text = model.CreateTime.ToString();
                LblUpdateTime.Text = model.UpdateTime.ToString();

                // Type 1 means a personal client; any other value is handled as an enterprise
                // client, both for the label and for which detail block is filled.
                int clientType = DataConverter.CLng(model.ClientType);
                HdnClientType.Value = clientType.ToString();
                if (clientType == 1)
                {
                    LblClientType.Text = "个人客户";
                }
                else
                {
                    LblClientType.Text = "企业客户";
                }

                LblRemark.Text = model.Remark;

                // Personal clients are shown from their contacter record, while enterprise clients
                // use the company record in the else branch.
                if (clientType == 1)
                {
                    #region 个人信息
                    //lblEducation
                    ContacterInfo model1 = Contacter.GetContacterByClientId(m_ClientId);
                    LblEducation.Text = Choiceset.GetDataText("PE_Contacter", "Education", model1.Education);
                    //lblIncome
                    LblIncome.Text = Choiceset.GetDataText("PE_Contacter", "Income", model1.Income);
                    //lblCountry
                    LblCountry.Text = HttpUtility.HtmlEncode(model1.Country);
                    //lblProvince
                    LblProvince.Text = HttpUtility.HtmlEncode(model1.Province);
                    //lblCity
                    LblCity.Text = HttpUtility.HtmlEncode(model1.City);
                    //lblAddress
                    LblAddress.Text = HttpUtility.HtmlEncode(model1.Address);
                    //lblZipCode
                    LblZipCode.Text = HttpUtility.HtmlEncode(model1.ZipCode);
                    //lblOfficePhone
                    LblOfficePhone.Text = HttpUtility.HtmlEncode(model1.OfficePhone);
                    //lblHomePhone
                    LblHomePhone.Text = HttpUtility.HtmlEncode(model1.HomePhone);
                    //lblMobile
                    LblMobile.Text = HttpUtility.HtmlEncode(model1.Mobile);
                    //lblFax2
                    LblFax2.Text = HttpUtility.HtmlEncode(model1.Fax);
                    //lblPHS
                    LblPHS.Text = HttpUtility.HtmlEncode(model1.Phs);
                    //lblHomepage2
                    LblHomepage2.Text = HttpUtility.HtmlEncode(model1.Homepage);
                    //lblEmail
                    LblEmail.Text = HttpUtility.HtmlEncode(model1.Email);
                    //lblQQ
                    LblQQ.Text = HttpUtility.HtmlEncode(model1.QQ);
                    //lblMSN
                    LblMSN.Text = HttpUtility.HtmlEncode(model1.Msn);
                    //lblICQ
                    LblICQ.Text = HttpUtility.HtmlEncode(model1.Icq);
                    //lblYahoo
                    LblYahoo.Text = HttpUtility.HtmlEncode(model1.Yahoo);
                    //lblUC
                    LblUC.Text = HttpUtility.HtmlEncode(model1.UC);
                    //lblAim
                    LblAim.Text = HttpUtility.HtmlEncode(model1.Aim);
                    //lblCompany
                    LblCompany.Text = HttpUtility.HtmlEncode(model1.Company);
                    //lblDepartment
                    LblDepartment.Text = HttpUtility.HtmlEncode(model1.Department);
                    //lblPosition
                    LblPosition.Text = HttpUtility.HtmlEncode(model1.Position);
                    //lblOperation
                    LblOperation.Text = HttpUtility.HtmlEncode(model1.Operation);
                    //lblTitle
                    LblTitle.Text = HttpUtility.HtmlEncode(model1.Title);
                    //lblCompanyAddress
                    LblCompanyAddress.Text = HttpUtility.HtmlEncode(model1.CompanyAddress);
                    //lblBirthday
                    if (model1.Birthday != null)
                    {
                        // Birthday is nullable; when it is empty the label is left as it was
                        // instead of showing a formatted date.
                        LblBirthday.Text = model1.Birthday.Value.ToString("yyyy-MM-dd");
                    }
                    //lblIDCard
                    LblIDCard.Text = HttpUtility.HtmlEncode(model1.IdCard);
                    //lblNativePlace
                    LblNativePlace.Text = HttpUtility.HtmlEncode(model1.NativePlace);
                    //lblNation
                    LblNation.Text = HttpUtility.HtmlEncode(model1.Nation);
                    //lblSex
                    LblSex.Text = BasePage.EnumToHtml<Framework.Components.Enumerations.UserSexType>(model1.Sex);
                    //lblMarriage
                    LblMarriage.Text = BasePage.EnumToHtml<UserMarriageType>(model1.Marriage);
                    //lblGraduateFrom
                    LblGraduateFrom.Text = HttpUtility.HtmlEncode(model1.GraduateFrom);
                    //lblInterestsOfLife
                    LblInterestsOfLife.Text = HttpUtility.HtmlEncode(model1.InterestsOfLife);
                    //lblInterestsOfCulture
                    LblInterestsOfCulture.Text = HttpUtility.HtmlEncode(model1.InterestsOfCulture);
                    //lblInterestsOfAmusement
                    LblInterestsOfAmusement.Text = HttpUtility.HtmlEncode(model1.InterestsOfAmusement);
                    //lblInterestsOfSport
                    LblInterestsOfSport.Text = HttpUtility.HtmlEncode(model1.InterestsOfSport);
                    //lblInterestsOfOther
                    LblInterestsOfOther.Text = HttpUtility.HtmlEncode(model1.InterestsOfOther);
                    //lblFamily
                    LblFamily.Text = HttpUtility.HtmlEncode(model1.Family);



                    // The custom fields of the user model are listed, and each one becomes a row
                    // in RptUser.
                    ModelInfo userModel = ModelManager.GetModelInfoByModelType(ModelType.User);
                    IList<FieldInfo> userFieldList = Field.GetFieldList(userModel.ModelId, false);


                    // The contacter is fetched again here, and the custom-field section is bound
                    // only when that record exists.
                    ContacterInfo contacter = Contacter.GetContacterByClientId(RequestInt32("ClientId"));
                    if (contacter.IsNull == false)
                    {
                        // The value table must be loaded before DataBind because
                        // RptUser_ItemDataBound reads it while each row is bound.
                        UserDataTable = ContentManage.GetModelTypeContentDataById(ModelType.User, contacter.ContacterId);
                        RptUser.DataSource = userFieldList;
                        RptUser.DataBind();
                    }

                    #endregion
                }
                else
                {
                    #region 单位信息
                    //lblStatusInField
                    CompanyInfo model2 = Company.GetCompanyByClientId(m_ClientId);
                    LblStatusInField.Text = Choiceset.GetDataText("PE_Company", "StatusInField", model2.StatusInField);
                    //lblCompanySize
                    LblCompanySize.Text = Choiceset.GetDataText("PE_Company", "CompanySize", model2.CompanySize);
                    //lblManagementForms
                    LblManagementForms.Text = Choiceset.GetDataText("PE_Company", "ManagementForms", model2.ManagementForms);
                    //lblCountry
                    LblCountry.Text = HttpUtility.HtmlEncode(model2.Country);
                    //lblProvince
                    LblProvince.Text = HttpUtility.HtmlEncode(model2.Province);
                    //lblCity
                    LblCity.Text = HttpUtility.HtmlEncode(model2.City);
                    //lblAddress
                    LblAddress.Text = HttpUtility.HtmlEncode(model2.Address);
                    //lblZipCode
                    LblZipCode.Text = HttpUtility.HtmlEncode(model2.ZipCode);
                    //lblPhone
                    LblPhone.Text = HttpUtility.HtmlEncode(model2.Phone);
                    //lblFax1
                    LblFax1.Text = HttpUtility.HtmlEncode(model2.Fax);
                    //lblBankOfDeposit
                    LblBankOfDeposit.Text = HttpUtility.HtmlEncode(model2.BankOfDeposit);
                    //lblBankAccount
                    LblBankAccount.Text = HttpUtility.HtmlEncode(model2.BankAccount);
                    //lblTaxNum
                    LblTaxNum.Text = HttpUtility.HtmlEncode(model2.TaxNum);
                    //lblHomepage1
                    LblHomepage1.Text = HttpUtility.HtmlEncode(model2.Homepage);
                    //lblBusinessScope
                    LblBusinessScope.Text = HttpUtility.HtmlEncode(model2.BusinessScope);
                    //lblAnnualSales
                    LblAnnualSales.Text = HttpUtility.HtmlEncode(model2.AnnualSales);
                    //lblRegisteredCapital
                    LblRegisteredCapital.Text = HttpUtility.HtmlEncode(model2.RegisteredCapital);

                    // The enterprise branch does the same for the company model's custom fields
                    // and RptCompany.
                    ModelInfo companyModel = ModelManager.GetModelInfoByModelType(ModelType.Company);
                    IList<FieldInfo> companyFieldList = Field.GetFieldList(companyModel.ModelId, false);

                    CompanyInfo company = Company.GetCompanyByClientId(RequestInt32("ClientId"));
                    if (company.IsNull == false)
                    {
                        // The table has to be filled before RptCompany.DataBind, because
                        // RptCompany_ItemDataBound reads it for every row.
                        CompanyDataTable = ContentManage.GetModelTypeContentDataById(ModelType.Company, model2.CompanyId);
                        RptCompany.DataSource = companyFieldList;
                        RptCompany.DataBind();
                    }
                    #endregion
                }

            }
            else
            {
                WriteErrMsg("找不到指定的客户！", "ClientManage.aspx");
            }
        }
        #endregion

        #region 合计列表

        /// <summary>
        /// Sets up the tab strip. The tab matching infoType gets OdsInfo's type and method names
        /// and, on the first request, its select parameters, its highlight class and a bound,
        /// visible grid. Every other tab gets an onclick that reloads this page with its own
        /// InfoType. Each InfoType value from 0 to 6 matches one block; any other value configures
        /// no tab.
        /// </summary>
        private void ShowInfoInitialize(int infoType)
        {
            #region 联系人
            // Tab 0 lists the client's contacters, passing searchType "6" with the client id as
            // the keyword.
            if (infoType == 0)
            {
                // TypeName and the method names are set on every request; the select parameters
                // below are added only on the first request.
                OdsInfo.TypeName = "DradeZo.SiteFactory.Bll.Crm.Contacter";
                OdsInfo.SelectMethod = "GetList";
                OdsInfo.StartRowIndexParameterName = "startRowIndexId";
                OdsInfo.MaximumRowsParameterName = "maxNumberRows";
                OdsInfo.SelectCountMethod = "GetTotalOfContacter";

                // The grid is bound and made visible only on the first request, and the selected
                // tab is marked with the titlemouseover class.
                if (!Page.IsPostBack)
                {
                    InfoTabTitle0.Attributes.Add("class", "titlemouseover");

                    OdsInfo.SelectParameters.Add("searchType", TypeCode.String, "6");
                    OdsInfo.SelectParameters.Add("keyword", TypeCode.String, m_ClientId.ToString());
                    OdsInfo.SelectParameters.Add("type", TypeCode.Int32, "0");

                    EgvContacter.DataSourceID = "OdsInfo";
                    EgvContacter.DataBind();
                    EgvContacter.Visible = true;
                }
            }
            else
            {
                // A tab that is not selected gets a client-side redirect carrying its InfoType and
                // the current client id.
                InfoTabTitle0.Attributes.Add("onclick", "window.location.href='ClientShow.aspx?InfoType=0&ClientID=" + m_ClientId + "'");
            }
            #endregion

            #region 网站会员
            if (infoType == 1)
            {
                // Tab 1 lists website members through Users.GetAllUsers, with the client id as the
                // keyword and listType 50.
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
            #endregion

            #region 订单
            if (infoType == 2)
            {
                // Tab 2 lists shop orders, passing searchType "15" and the client id as the
                // keyword.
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
            #endregion

            #region 往来帐目
            if (infoType == 3)
            {
                OdsInfo.SelectMethod = "GetList";
                OdsInfo.TypeName = "DradeZo.SiteFactory.Bll.Accessories.BankrollItem";
                // The bankroll tab names its paging parameters startRowIndex and maximumRows,
                // unlike the other tabs, which use startRowIndexId and maxNumberRows.
                OdsInfo.StartRowIndexParameterName = "startRowIndex";
                OdsInfo.MaximumRowsParameterName = "maximumRows";
                OdsInfo.SelectCountMethod = "GetTotalOfBankrollItem";

                if (!Page.IsPostBack)
                {
                    InfoTabTitle3.Attributes.Add("class", "titlemouseover");
                    // Bankroll items are searched with searchType "10" and field 4, again using
                    // the client id as the keyword.
                    OdsInfo.SelectParameters.Add("searchType", TypeCode.String, "10");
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

            #endregion

            #region 发票
            if (infoType == 4)
            {
                // Tab 4 lists invoices, passing searchType "4" and the client id as the keyword.
                OdsInfo.SelectMethod = "GetList";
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
            #endregion

            #region 服务管理
            if (infoType == 5)
            {
                // Tab 5 lists service records whose ClientID field matches the keyword.
                OdsInfo.SelectMethod = "GetList";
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
            #endregion

            #region 投诉建议
            if (infoType == 6)
            {
                // Tab 6 lists complaints and suggestions; its count method is Complain.GetTotal.
                OdsInfo.SelectMethod = "GetList";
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
            #endregion
        }
        #endregion

        #region 按钮初始化

        /// <summary>
        /// 按钮初始化
        /// </summary>
        protected void ButtonInitialize(ClientInfo clientInfo)
        {
            //修改按钮初始化
            if (clientInfo.Owner == PEContext.Current.Admin.AdminName &&
                RolePermissions.AccessCheck(OperateCode.Crm_ClientModify))
            {
                // The modify button is enabled only when the logged-in admin's name matches the
                // client's Owner and the admin holds the Crm_ClientModify permission; otherwise
                // its state from the markup is kept.
                BtnModify.Enabled = true;
                BtnModify.Attributes.Add("onclick", "window.location.href='Client.aspx?Action=Modify&ClientID=" + m_ClientId + "';return false");
            }

            //增加联系人按钮初始化
            if (clientInfo.ClientType == 0)
            {
                // Contacters can be added only to enterprise clients, which have ClientType 0.
                BtnAddContacter.Visible = true;
                BtnAddContacter.Attributes.Add("onclick", "window.location.href='Contacter.aspx?Action=Add&ClientID=" + m_ClientId + "';return false");
            }
            else
            {
                BtnAddContacter.Visible = false;
            }

            //增加服务按钮初始化            
            BtnAddService.Attributes.Add("onclick", "window.location.href='Service.aspx?Action=Add&ClientID=" + m_ClientId + "';return false");

            //投诉建议按钮初始化
            BtnAddComplain.Attributes.Add("onclick", "window.location.href='Complain.aspx?Action=Add&ClientID=" + m_ClientId + "';return false");

            //增加汇款单按钮初始化
            //增加收入单按钮初始化
            //增加支出单按钮初始化
            if (Users.ExistsUserByClientId(m_ClientId))
            {
                // When a website member is linked to the client, the remittance, income and
                // payment buttons are hidden; otherwise each one gets a redirect to its add page.
                BtnAddRemit.Visible = false;
                BtnAddIncome.Visible = false;
                BtnAddPayment.Visible = false;
            }
            else
            {
                BtnAddRemit.Attributes.Add("onclick", "window.location.href='AddRemit.aspx?ClientID=" + m_ClientId + "';return false");
                BtnAddIncome.Attributes.Add("onclick", "window.location.href='AddIncome.aspx?ClientID=" + m_ClientId + "';return false");
                BtnAddPayment.Attributes.Add("onclick", "window.location.href='AddPayment.aspx?ClientID=" + m_ClientId + "';return false");
            }

        }
        #endregion

        #region BtnDelClient_Click 删除按钮响应方法
        protected void BtnDelClient_Click(object sender, EventArgs e)
        {
            // The id comes from the hidden field, which Page_Load refreshes on every request.
            ResponseRedirect("ClientDelete.aspx?ClientID=" + HdnClientId.Value);
        }
        #endregion

        #endregion

        #region 收支往来记录

        /// <summary>
        /// These helpers are protected so the page markup can call them. Each one passes the value
        /// straight to its business class.
        /// </summary>
        protected string GetMoneyType(object type)
        {
            return BankrollItem.GetMoneyType(type);
        }
        protected string GetCurrencyType(object type)
        {
            return BankrollItem.GetCurrencyType(type);
        }

        /// <summary>
        /// Returns the payment platform record for an id; resolving the id is left to PayPlatform.
        /// </summary>
        protected PayPlatformInfo GetPayPlatformById(int payPlatformId)
        {
            return PayPlatform.GetPayPlatformById(payPlatformId);
        }
        #endregion

        #region 发票管理
        /// <summary>
        /// 获取发票类型
        /// </summary>
        /// <param name="invoiceType">类型id</param>
        /// <returns>发票类型名</returns>
        protected string GetInvoiceType(int invoiceType)
        {
            return Invoice.GetInvoiceType(invoiceType);
        }
        #endregion

        #region 服务管理
        /// <summary>
        /// 获取服务类型名称
        /// </summary>
        /// <param name="serviceType">服务类型</param>
        /// <returns></returns>
        protected string GetServiceType(int serviceType)
        {
            // Service and complaint codes are turned into display names by field name through
            // GetFiledNameById.
            return Service.GetFiledNameById("ServiceType", serviceType);

        }
        /// <summary>
        /// 获取服务方式名称
        /// </summary>
        /// <param name="serviceMode">服务方式</param>
        /// <returns></returns>
        protected string GetServiceMode(int serviceMode)
        {
            return Service.GetFiledNameById("ServiceMode", serviceMode);

        }
        /// <summary>
        /// 获取服务结果
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        protected string GetResult(int result)
        {
            return Service.GetFiledNameById("Result", result);

        }
        /// <summary>
        /// 获取满意度名称
        /// </summary>
        /// <param name="confirmScore"></param>
        /// <returns></returns>
        protected string GetConfirmScore(int confirmScore)
        {
            return Service.GetFiledNameById("ConfirmScore", confirmScore);

        }
        #endregion

        #region 投诉建议
        /// <summary>
        /// 获取投诉建议名
        /// </summary>
        /// <param name="complainType"></param>
        /// <returns></returns>
        protected string GetComplainType(int complainType)
        {
            return Complain.GetFiledNameById("ComplainType", complainType);
        }
        /// <summary>
        /// 获取紧急名
        /// </summary>
        /// <param name="magnitudeOfExigence"></param>
        /// <returns></returns>
        protected string GetMagnitudeOfExigence(int magnitudeOfExigence)
        {
            return Complain.GetFiledNameById("MagnitudeOfExigence", magnitudeOfExigence);
        }

        /// <summary>
        /// Complaint status text comes from Complain.GetStatus.
        /// </summary>
        protected string GetStatus(int status)
        {
            return Complain.GetStatus(status);
        }

        #endregion

        #region 订单
        /// <summary>
        /// grid呈现
        /// </summary>
        protected void EgvOrder_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows carry an OrderInfo. The status labels are filled from enum values
            // rendered by EnumToHtml.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                OrderInfo order = e.Row.DataItem as OrderInfo;
                Label lblOrderStatus = (Label)e.Row.FindControl("LblOrderStatus");
                Label lblPayStatus = (Label)e.Row.FindControl("LblPayStatus");
                Label lblDeliverStatus = (Label)e.Row.FindControl("LblDeliverStatus");

                lblOrderStatus.Text = BasePage.EnumToHtml<OrderStatus>(order.Status);
                lblDeliverStatus.Text = BasePage.EnumToHtml<DeliverStatus>(order.DeliverStatus);
                // Order.GetPayStatus computes the pay status from the order. A status other than
                // the three handled here leaves the label unchanged.
                switch (Order.GetPayStatus(order))
                {
                    case PayStatus.Pay:
                        lblPayStatus.Text = BasePage.EnumToHtml(PayStatus.Pay);
                        break;
                    case PayStatus.NoPay:
                        lblPayStatus.Text = BasePage.EnumToHtml(PayStatus.NoPay);
                        break;
                    case PayStatus.Part:
                        lblPayStatus.Text = BasePage.EnumToHtml(PayStatus.Part);
                        break;
                }
            }

        }
        /// <summary>
        /// 往来帐目合计行的显示
        /// </summary>
        protected void EgvBankrollItem_DataBound(object sender, EventArgs e)
        {
            // Turns the footer into a totals row, but only when the grid has rows. RowDataBound
            // has already run for every row by now, so the page sums are complete.
            if (EgvBankrollItem.Rows.Count > 0)
            {
                GridViewRow gvr = EgvBankrollItem.FooterRow;
                // Cells are removed from the start of the footer until four are left.
                while (gvr.Cells.Count != 4)
                {
                    gvr.Cells.RemoveAt(0);
                }

                gvr.CssClass = EgvBankrollItem.RowStyle.CssClass;

                // Totals over all of the client's bankroll items: index 0 is total income and
                // index 1 is total payout.
                ArrayList sumList = BankrollItem.GetTotalInComeAndPayOutAll(DataConverter.CLng(m_ClientId));
                decimal totalIncome = DataConverter.CDecimal(sumList[0]);
                decimal totalPayout = DataConverter.CDecimal(sumList[1]);

                gvr.HorizontalAlign = HorizontalAlign.Right;
                // Column spans are 4, 1, 1 and 3, so the four cells together cover nine column
                // widths. The label cell sits on the left, followed by the income and payout
                // cells.
                gvr.Cells[0].ColumnSpan = 4;
                gvr.Cells[3].ColumnSpan = 3;
                gvr.Cells[0].Text = "本页合计：<br/>总计金额：";
                // Each cell shows two lines, the current-page sum above the overall total,
                // formatted with N2 in the current culture. For example, 1234.5 becomes 1,234.50
                // where the group separator is a comma.
                gvr.Cells[1].Text = m_CurrentPageIncome.ToString("N2") + "<br/>" + totalIncome.ToString("N2");
                // Payouts are stored as negative amounts, so Math.Abs shows them as positive. A
                // page payout sum of -30 is shown as 30.00.
                gvr.Cells[2].Text = Math.Abs(m_CurrentPagePayout).ToString("N2") + "<br/>" + Math.Abs(totalPayout).ToString("N2");
            }
        }

        /// <summary>
        /// grid呈现
        /// </summary>
        protected void EgvBankrollItem_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Adds each bound row to the page sums and shortens its remark. These sums start at
            // zero on each request and build up only while this grid binds.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                BankrollItemInfo bankrollItem = e.Row.DataItem as BankrollItemInfo;

                if (bankrollItem != null)
                {

                    // Only items with Normal status are counted. A positive Money goes into
                    // income, and zero or a negative amount goes into payout. Example: normal
                    // items +100, -30 and +50 give income 150 and payout -30.
                    if (bankrollItem.Status == BankrollItemStatus.Normal)
                    {
                        if (bankrollItem.Money > 0)
                            m_CurrentPageIncome += bankrollItem.Money;
                        else
                            m_CurrentPagePayout += bankrollItem.Money;
                    }
                    Label LblRemark = e.Row.FindControl("LblRemark") as Label;
                    if (LblRemark != null)
                    {
                        bankrollItem.Remark = bankrollItem.Remark;
                        // The remark is shortened by StringHelper.SubString with a limit of 40 and
                        // a "..." suffix, and the full text is kept as the tooltip.
                        LblRemark.Text = StringHelper.SubString(bankrollItem.Remark, 40, "...");
                        LblRemark.ToolTip = bankrollItem.Remark;
                    }
                }
            }
        }

        #endregion

        #region ButtonLogic
        protected void BtnModify_Click(object sender, EventArgs e)
        {
            ResponseRedirect("Client.aspx?Action=Modify&ClientID=" + m_ClientId);
        }

        protected void EgvUser_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // The DataItem cast is done before the row type check; the value is only used inside
            // the data-row branch.
            UserInfo user = (UserInfo)e.Row.DataItem;
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Label proVaildNum = (Label)e.Row.FindControl("LblValidNum");
                Label status = (Label)e.Row.FindControl("LblStatus");
                status.Text = BasePage.EnumToHtml(user.Status);
                // The validity text is computed by Users.GetValidNum from the member's EndTime.
                proVaildNum.Text = Users.GetValidNum(user.EndTime);
            }

        }

        protected void BtnToUser_Click(object sender, EventArgs e)
        {
            string userName = Users.GetUserNameByClientId(m_ClientId);
            // When no member name is linked to the client, an error is shown and there is no
            // redirect.
            if (string.IsNullOrEmpty(userName))
            {
                WriteErrMsg("当前客户没有对应的网站会员用户！");
                return;
            }
            ResponseRedirect("../User/UserShow.aspx?UserName=" + userName);
        }

        protected void BtnOrderAdd_Click(object sender, EventArgs e)
        {
            // The order-add page gets the linked member's user name, as returned by
            // GetUserNameByClientId, in its UserName query value.
            ResponseRedirect("../Shop/OrderAdd.aspx?UserName=" + Users.GetUserNameByClientId(m_ClientId));
        }


        #endregion

        #region 私有函数

        /// <summary>
        /// Rebuilds region text from a "country,province,city,area" string, choosing the parts by
        /// mode. With "A,B,C,D": mode 1 gives "AB", 2 gives "ABC", 3 gives "ABCD", 4 gives "BC", 5
        /// gives "BCD", and any other mode gives "CD".
        /// </summary>
        private string InitRegionTypeValue(string fieldValue, int m_Mode)
        {
            // The callers always join exactly four values with commas, so indexes 0 to 3 are
            // present unless a value itself contains a comma, which adds extra parts.
            string[] values = fieldValue.Split(',');
            if (m_Mode == 1)
            {
                return values[0] + values[1];
            }
            else if (m_Mode == 2)
            {
                return values[0] + values[1] + values[2];
            }
            else if (m_Mode == 3)
            {
                return values[0] + values[1] + values[2] + values[3];
            }
            else if (m_Mode == 4)
            {
                return values[1] + values[2];
            }
            else if (m_Mode == 5)
            {
                return values[1] + values[2] + values[3];
            }
            else
            {
                // Every mode other than 1 to 5 falls through to this branch, which shows city and
                // area only.
                return values[2] + values[3];
            }
        }
        #endregion
    }
}
