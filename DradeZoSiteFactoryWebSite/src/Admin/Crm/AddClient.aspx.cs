/*
 * Serves the admin form for creating or editing a CRM client, which is either a personal client
 * with a contacter record or a company client with a company record. On the first request
 * Page_Load reads the Action query value and runs AddInitialize or ModifyInitialize. Both bind the
 * lookup drop-downs and bind the custom-field repeaters, whose ItemDataBound handler configures
 * each field control and, when modifying, fills it from contentDataTable or companyDataTable.
 * BtnSave_Click validates with CheckData, builds the client object plus one company or contacter
 * object from the controls, then adds or updates them. Separately, a client-script callback lets
 * the browser ask RaiseCallbackEvent whether a name, short form, phone or homepage is already
 * taken. Hidden fields and ViewState carry the action, ids and original values between postbacks.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    using DradeZo.Framework.Common;
    using DradeZo.Framework.Components;
    using DradeZo.Framework.Controls;
    using DradeZo.SiteFactory.Bll;
    using DradeZo.SiteFactory.Bll.Accessories;
    using DradeZo.SiteFactory.Bll.CommonModel;
    using DradeZo.SiteFactory.Bll.Contents;
    using DradeZo.SiteFactory.Bll.Crm;
    using DradeZo.SiteFactory.Bll.UserManage;
    using DradeZo.SiteFactory.Enumerations;
    using DradeZo.SiteFactory.ModelControls;
    using FieldControl = DradeZo.SiteFactory.ExtendedControls.FieldControl;
    using DradeZo.SiteFactory.Model;
    using DradeZo.SiteFactory.Model.CommonModel;
    using DradeZo.SiteFactory.Model.Crm;
    using DradeZo.SiteFactory.Web.UI;
    using DradeZo.SiteFactory.WebSite.Controls;
    using DradeZo.SiteFactory.WebSite.Controls.Crm;
    using DradeZo.SiteFactory.WebSite.Controls.FieldControl;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Implements ICallbackEventHandler, so on a client callback ASP.NET calls RaiseCallbackEvent
    /// with the browser's argument and then GetCallbackResult in the same request; the private
    /// result field carries the answer from the first call to the second.
    /// </summary>
    public class ClientUI : AdminPage, ICallbackEventHandler
    {
        /// <summary>
        /// 用于读取自定义模型中的联系人信息
        /// </summary>
        protected DataTable contentDataTable;
        /// <summary>
        /// 用于读取自定义模型中的企业信息
        /// </summary>
        protected DataTable companyDataTable;
        /// <summary>
        /// Holds the callback answer for the current request only; it is null if RaiseCallbackEvent
        /// received an argument with none of the four known prefixes.
        /// </summary>
        private string result;

        protected ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager SmgeRegion;
        protected TextBox TxtClientName;
        protected TextBox TxtClientNum;
        protected TextBox TxtShortedForm;
        protected CrmSelectControl ClientSelect;
        protected DropDownList DropArea;
        protected DropDownList DropClientField;
        protected DropDownList DropValueLevel;
        protected DropDownList DropCreditLevel;
        protected DropDownList DropImportance;
        protected DropDownList DropConnectionLevel;
        protected DropDownList DropSourceType;
        protected DropDownList DropPhaseType;
        protected DropDownList DropGroupID;
        protected RadioButtonList RadlClientType;
        protected RegionControl Region;
        protected TextBox TxtAddress;
        protected TextBox TxtZipCode;
        protected ZipCodeValidator VzipZipCode;
        protected TextBox TxtPhone;
        protected TelephoneValidator VtelPhone;
        protected TextBox TxtFax1;
        protected TelephoneValidator VtelFax;
        protected LiaisonInformation LiaisonInformation1;
        protected TextBox TxtBankOfDeposit;
        protected TextBox TxtBankAccount;
        protected TextBox TxtTaxNum;
        protected TextBox TxtHomepage1;
        protected RegularExpressionValidator regHomePage;
        protected DropDownList DropStatusInField;
        protected DropDownList DropCompanySize;
        protected TextBox TxtBusinessScope;
        protected TextBox TxtAnnualSales;
        protected RangeValidator rangAnnualSales;
        protected DropDownList DropManagementForms;
        protected TextBox TxtRegisteredCapital;
        protected RangeValidator rangRegisteredCapital;
        protected TextBox TxtCompany;
        protected TextBox TxtDepartment;
        protected TextBox TxtPosition;
        protected TextBox TxtOperation;
        protected TextBox TxtTitle;
        protected TextBox TxtCompanyAddress;
        protected PersonalInformation PersonalInformation1;
        protected TextBox TxtRemark;
        protected UpdatePanel UpnlChildProducts;
        protected Repeater RepModel;
        protected UpdatePanel UpnlCompany;
        protected Repeater RepCompanyModel;
        /// <summary>
        /// Client id being edited. In add mode GetClientInfo ignores it and computes a new id
        /// instead.
        /// </summary>
        protected HiddenField HdnClientId;
        /// <summary>
        /// Contacter id loaded in modify mode; GetContacterInfo copies it back so Contacter.Update
        /// targets the existing row.
        /// </summary>
        protected HiddenField HdnContacterId;
        /// <summary>
        /// Company id loaded in modify mode; if it stays 0, BtnSave_Click adds a company instead of
        /// updating one.
        /// </summary>
        protected HiddenField HdnCompanyId;
        /// <summary>
        /// Lower-cased action from the query string; the page compares it against "modify" and
        /// "add" throughout.
        /// </summary>
        protected HiddenField HdnAction;
        /// <summary>
        /// Owner written to the client record: the current admin for a new client, or the stored
        /// owner when modifying.
        /// </summary>
        protected HiddenField HdnAdminName;
        /// <summary>
        /// Client type as stored before editing, compared in RadlClientType_SelectedIndexChanged to
        /// detect a type switch.
        /// </summary>
        protected HiddenField HdnClientType;
        protected Button BtnSave;

        /// <summary>
        /// 页面加载事件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Initialization runs only on the first request; on postbacks the hidden fields,
            // ViewState and control state keep the values set here.
            if (!Page.IsPostBack)
            {
                // Default owner is the logged-in admin; ModifyInitialize replaces it with the
                // client's existing owner.
                HdnAdminName.Value = PEContext.Current.Admin.AdminName;
                //判断是否是添加客户
                HdnAction.Value = RequestStringToLower("Action", "Add");
                // Selects the type from the query string before initialization so IsShow and the
                // binding code see it; in modify mode ModifyInitialize overwrites it with the
                // stored type.
                RadlClientType.SelectedValue = RequestInt32("ClientType").ToString();
                if (HdnAction.Value == "modify")
                {
                    //如果是修改客户资料
                    HdnClientId.Value = RequestInt32("ClientID").ToString();
                    // The client id must be in HdnClientId before this call, because
                    // ModifyInitialize loads the client by that hidden value.
                    ModifyInitialize();
                }
                else
                {
                    AddInitialize();
                }
            }

            // Registered on every request, including postbacks. It produces a script function
            // ClientCallbackToServer(arg, context) that sends arg to RaiseCallbackEvent and hands
            // the reply to the client-side function CallbackEventReferenceClient.
            string callbackReference = this.Page.ClientScript.GetCallbackEventReference(this, "arg", "CallbackEventReferenceClient", "context");
            this.Page.ClientScript.RegisterClientScriptBlock(GetType(), "ClientCallbackToServer", "function ClientCallbackToServer(arg,context){" + callbackReference + "}", true);
        }

        /// <summary>
        /// 个人客户自定义模型绑定事件
        /// </summary>
        protected void RepModel_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Passes the personal-model data table, which is null unless ModifyInitialize loaded a
            // contacter's custom data in this request.
            RepeaterCommonItemDataBound(e, contentDataTable);
        }
        protected void RepCompanyModel_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Passes the company-model data table, which is null unless ModifyInitialize loaded a
            // company's custom data in this request.
            RepeaterCommonItemDataBound(e, companyDataTable);
        }

        /// <summary>
        /// Shared ItemDataBound logic for both custom-field repeaters. Each data item is a
        /// FieldInfo, and the item template holds a FieldControl with id "Field". First,
        /// type-specific settings are applied in any mode and the tab's visibility is synced. Then,
        /// in modify mode with a data table, the stored value is copied from the table's first row
        /// into the control.
        /// </summary>
        private void RepeaterCommonItemDataBound(RepeaterItemEventArgs e, DataTable dt)
        {
            // Header, footer and separator items carry no FieldInfo, so only data items are
            // processed.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                FieldControl fb = (FieldControl)e.Item.FindControl("Field");
                FieldInfo fieldInfo = (FieldInfo)e.Item.DataItem;
                // The control type, not fieldInfo.FieldType, selects the branches below.
                FieldType type = fb.ControlType;
                //对于需要额外赋值的类型进行参数初始化
                if (type == FieldType.RegionType)//地区类型
                {
                    //如果是添加，则进行参数的初始化
                    if (HdnAction.Value == "add" && type == FieldType.RegionType)
                    {
                        // In add mode the region control is set from the field's settings: index 0
                        // is the direction flag, 1 the mode, 2 the default value and 3 the
                        // required flag. Modify mode sets the same four values later, after
                        // merging stored data.
                        RegionType ct = (RegionType)fb.FindControl("DradeZo2007");
                        ct.Direction = DataConverter.CBoolean(fieldInfo.Settings[0]);
                        ct.Mode = DataConverter.CLng(fieldInfo.Settings[1]);
                        ct.FieldValue = fieldInfo.Settings[2];
                        ct.IsNeed = DataConverter.CBoolean(fieldInfo.Settings[3]);
                    }
                }
                else if (type == FieldType.Texts)
                {
                    // For a Texts field, Settings[0] is a model id and Settings[1] a field name in
                    // that model. If that field no longer exists, the field is disabled through
                    // Field.SetDisabled and its row is hidden.
                    int modelId = DataConverter.CLng(fieldInfo.Settings[0]);
                    //如果字段不存在，则取消在客户资料中显示该文本框
                    if (!Field.FieldExists(modelId, fieldInfo.Settings[1]))
                    {
                        Field.SetDisabled(fieldInfo.FieldName, modelId, true);
                        e.Item.Visible = false;
                    }
                }
                else if (type == FieldType.AbsolutePath)
                {
                    // An AbsolutePath field takes the NodeId query value as its value.
                    fb.Value = RequestInt32("NodeId").ToString();
                }

                #region 选项卡

                // Runs for every data item in both modes, so a tab shows only when the field's
                // inner control is visible.
                InitTabByFieldType(e);

                #endregion

                // dt is null in add mode and whenever no contacter or company record was found, so
                // no stored values are applied then.
                if (HdnAction.Value == "modify" && dt != null)
                {
                    //如果是修改，将修改前的值字段赋予对应的字段中
                    #region 赋值
                    //修改时的一些特殊处理
                    switch (type)
                    {
                        case FieldType.AttachmentType:
                            FileType fbi = (FileType)fb.FindControl("DradeZo2007");
                            // Settings[4] names the column that holds the attachment's file size;
                            // GetDataTableFromRepeater writes the size back under the same name
                            // when Settings[3] is true.
                            fbi.FileSize = ContentManage.ToFieldType(dt.Rows[0][fieldInfo.Settings[4]].ToString(), fieldInfo.FieldType);
                            break;
                        case FieldType.Content:
                            ContentType ct = (ContentType)fb.FindControl("DradeZo2007");
                            ct.FieldValue = ContentManage.ToFieldType(dt.Rows[0][fieldInfo.FieldName].ToString(), fieldInfo.FieldType);
                            // Content fields also restore a default picture URL from the fixed
                            // DefaultPicurl column.
                            ct.DefaultPicurl = ContentManage.ToFieldType(dt.Rows[0]["DefaultPicurl"].ToString(), FieldType.ImagePathChoose);
                            break;
                        case FieldType.ArticlePicChoose:
                            //如果是系统添加的文本多图片地址选择框
                            if (fieldInfo.FieldLevel == 0)
                            {
                                PictureType pt = (PictureType)fb.FindControl("DradeZo2007");
                                pt.UploadFiles = Files.GetInfoFilesRelationlist(RequestInt32("UserID"), InfoFileRelation.UploadFilesRelation);
                            }
                            break;
                        case FieldType.RegionType:
                            //查询出自定义模型中的地址字段信息
                            string fieldVale = ContentManage.ToFieldType(dt.Rows[0][fieldInfo.FieldName + "_Country"].ToString() + "," + dt.Rows[0][fieldInfo.FieldName + "_Province"].ToString()
                                + "," + dt.Rows[0][fieldInfo.FieldName + "_City"].ToString() + "," + dt.Rows[0][fieldInfo.FieldName + "_Area"].ToString(), fieldInfo.FieldType);
                            //根据模式设置地区控件的值
                            fieldVale = InitRegionTypeValue(fieldVale, fieldInfo.Settings[2], DataConverter.CLng(fieldInfo.Settings[1], 3));
                            RegionType rt = (RegionType)fb.FindControl("DradeZo2007");
                            rt.Direction = DataConverter.CBoolean(fieldInfo.Settings[0]);
                            rt.Mode = DataConverter.CLng(fieldInfo.Settings[1]);
                            rt.FieldValue = fieldVale;
                            rt.IsNeed = DataConverter.CBoolean(fieldInfo.Settings[3]);
                            break;
                        default:
                            // With no stored row, the control keeps its value from binding.
                            if (dt.Rows.Count > 0)
                                fb.Value = ContentManage.ToFieldType(dt.Rows[0][fieldInfo.FieldName].ToString(), fieldInfo.FieldType);
                            break;
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// 初始化选项卡
        /// </summary>
        private HtmlControl InitTabByFieldType(RepeaterItemEventArgs e)
        {
            // Finds the item's element with id "Tab" and gives it the same visibility as the
            // field's inner control; the element is also returned.
            HtmlControl litTab = (HtmlControl)e.Item.FindControl("Tab");
            litTab.Visible = e.Item.FindControl("Field").FindControl("DradeZo2007").Visible;
            return litTab;
        }

        /// <summary>
        /// 根据客户类型来判断是否显示
        /// </summary>
        protected string IsShow(int condition)
        {
            // Returns an inline style that hides content not meant for the selected client type.
            // For example, with type 1 selected, IsShow(2) gives "display:none" and IsShow(1)
            // gives an empty string.
            string code = "";
            int clientType = DataConverter.CLng(RadlClientType.SelectedValue);
            if (clientType != condition)
                code = "display:none";
            return code;
        }

        #region 初始化页面
        /// <summary>
        /// 添加时初始化
        /// </summary>
        protected void AddInitialize()
        {
            // A new client gets the next client number from the business layer. The user can still
            // edit it before saving.
            TxtClientNum.Text = Client.GetClientNum();
            //区域下拉框绑定
            Choiceset.DropDownListDataBind("PE_Client", "Area", DropArea);

            //区域下拉框绑定
            Choiceset.DropDownListDataBind("PE_Client", "Area", DropArea);
            //客户所属行业下拉框绑定
            Choiceset.DropDownListDataBind("PE_Client", "ClientField", DropClientField);
            //客户价值级别下拉框绑定
            Choiceset.DropDownListDataBind("PE_Client", "ValueLevel", DropValueLevel);
            //客户信用等级下拉框绑定
            Choiceset.DropDownListDataBind("PE_Client", "CreditLevel", DropCreditLevel);
            //客户重要程度下拉框绑定
            Choiceset.DropDownListDataBind("PE_Client", "Importance", DropImportance);
            //联系度下拉框绑定
            Choiceset.DropDownListDataBind("PE_Client", "ConnectionLevel", DropConnectionLevel);
            //来源类型下拉框绑定
            Choiceset.DropDownListDataBind("PE_Client", "SourceType", DropSourceType);
            //所处阶段下拉框绑定
            Choiceset.DropDownListDataBind("PE_Client", "PhaseType", DropPhaseType);
            //所属组下拉框绑定
            Choiceset.DropDownListDataBind("PE_Client", "GroupID", DropGroupID);

            //企业在行业状态下拉框绑定
            Choiceset.DropDownListDataBind("PE_Company", "StatusInField", DropStatusInField);
            //企业规模下拉框绑定
            Choiceset.DropDownListDataBind("PE_Company", "CompanySize", DropCompanySize);
            //经营形式下拉框绑定
            Choiceset.DropDownListDataBind("PE_Company", "ManagementForms", DropManagementForms);
            //客户类型为联系人(表名：PE_Users)的自定义模型
            int modelId = ModelManager.GetModelInfoByModelType(ModelType.Users).ModelId;//获取 联系人自定义模型ID
            //开始添加自定义模型的动态控件
            HttpContext.Current.Items.Add("UserOptionModelID", modelId);
            // Before each repeater is bound, its model id is stored in the per-request
            // HttpContext.Items collection. Items.Add throws if the key already exists, so each
            // key is added only once per request.
            RepModel.DataSource = Field.GetFieldList(modelId, false);
            RepModel.DataBind();
            //客户类型为企业(表名：PE_Company)的自定义模型
            int modelId2 = ModelManager.GetModelInfoByModelType(ModelType.Company).ModelId;//获取 企业自定义模型ID
            //开始添加自定义模型的动态控件
            HttpContext.Current.Items.Add("CompanyOptionModelID", modelId2);
            RepCompanyModel.DataSource = Field.GetFieldList(modelId2, false);
            // Add mode binds both repeaters, so the custom fields for either client type are
            // present whichever type the user picks.
            RepCompanyModel.DataBind();
        }

        /// <summary>
        /// 修改时初始化
        /// </summary>
        protected void ModifyInitialize()
        {
            // Loads the client by the hidden id; absence is signalled through IsNull rather than a
            // null reference.
            ClientInfo client = Client.GetClientById(DataConverter.CLng(HdnClientId.Value));
            if (!client.IsNull)
            {
                // Keeps the original owner so saving does not reassign the client to the editing
                // admin.
                HdnAdminName.Value = client.Owner;
                //开始绑定客户自身信息
                ClientSelect.FileUrl = "~/Admin/Crm/ClientList.aspx?EliminateClientName=" + client.ClientName;
                //区域下拉框绑定
                Choiceset.DropDownListDataBind("PE_Client", "Area", DropArea, client.Area);
                //客户所属行业下拉框绑定
                Choiceset.DropDownListDataBind("PE_Client", "ClientField", DropClientField, client.ClientField);
                //客户价值级别下拉框绑定
                Choiceset.DropDownListDataBind("PE_Client", "ValueLevel", DropValueLevel, client.ValueLevel);
                //客户信用等级下拉框绑定
                Choiceset.DropDownListDataBind("PE_Client", "CreditLevel", DropCreditLevel, client.CreditLevel);
                //客户重要程度下拉框绑定
                Choiceset.DropDownListDataBind("PE_Client", "Importance", DropImportance, client.Importance);
                //联系度下拉框绑定
                Choiceset.DropDownListDataBind("PE_Client", "ConnectionLevel", DropConnectionLevel, client.ConnectionLevel);
                //来源类型下拉框绑定
                Choiceset.DropDownListDataBind("PE_Client", "SourceType", DropSourceType, client.SourceType);
                //所处阶段下拉框绑定
                Choiceset.DropDownListDataBind("PE_Client", "PhaseType", DropPhaseType, client.PhaseType);
                //所属组下拉框绑定
                Choiceset.DropDownListDataBind("PE_Client", "GroupID", DropGroupID, client.GroupId);

                TxtClientName.Text = client.ClientName;
                TxtClientNum.Text = client.ClientNum;
                TxtShortedForm.Text = client.ShortedForm;
                // The parent is shown by name, and its id is kept in DataKey, which GetClientInfo
                // reads back as ParentId.
                ClientSelect.Text = Client.GetClientNameById(client.ParentId);
                ClientSelect.DataKey = client.ParentId.ToString();
                RadlClientType.SelectedValue = client.ClientType.ToString();

                TxtRemark.Text = client.Remark;
                // The original name and short form go into ViewState so CheckData and
                // RaiseCallbackEvent can skip the duplicate check when the value is unchanged.
                ViewState["OldClientName"] = client.ClientName;
                ViewState["OldShortedForm"] = client.ShortedForm;
                // Remembers the stored type so that switching the radio list can be detected on
                // postback.
                HdnClientType.Value = client.ClientType.ToString();
                int clientType = DataConverter.CLng(RadlClientType.SelectedValue);
                //绑定个人信息
                ContacterInfo contacterInfo = Contacter.GetContacterByClientId(client.ClientId);
                // The personal fields are filled only if a contacter row exists for this client,
                // whatever the client type.
                if (!contacterInfo.IsNull)
                {
                    // Saving uses this id to decide between updating and adding the contacter.
                    HdnContacterId.Value = contacterInfo.ContacterId.ToString();
                    PersonalInformation1.SetContacter(contacterInfo);
                    LiaisonInformation1.SetContacter(contacterInfo);
                    TxtCompany.Text = contacterInfo.Company;
                    TxtDepartment.Text = contacterInfo.Department;
                    TxtPosition.Text = contacterInfo.Position;
                    TxtOperation.Text = contacterInfo.Operation;
                    TxtTitle.Text = contacterInfo.Title;
                    TxtCompanyAddress.Text = contacterInfo.CompanyAddress;
                }
                //绑定企业信息
                CompanyInfo companyInfo = new CompanyInfo();
                companyInfo = Company.GetCompanyByClientId(client.ClientId);
                // Company fields and the OldHomePage and OldPhone ViewState keys are set only when
                // a company row exists, so for most personal clients those keys stay null.
                if (!companyInfo.IsNull)
                {
                    HdnCompanyId.Value = companyInfo.CompanyId.ToString();
                    Choiceset.DropDownListDataBind("PE_Company", "StatusInField", DropStatusInField, companyInfo.StatusInField);
                    Choiceset.DropDownListDataBind("PE_Company", "CompanySize", DropCompanySize, companyInfo.CompanySize);
                    Choiceset.DropDownListDataBind("PE_Company", "ManagementForms", DropManagementForms, companyInfo.ManagementForms);
                    // Action "Modify" makes the region control start from the given country,
                    // province and city instead of its defaults.
                    Region.Action = "Modify";
                    Region.Country = companyInfo.Country;
                    Region.Province = companyInfo.Province;
                    Region.City = companyInfo.City;
                    TxtAddress.Text = companyInfo.Address;
                    TxtZipCode.Text = companyInfo.ZipCode;
                    TxtPhone.Text = companyInfo.Phone;
                    TxtFax1.Text = companyInfo.Fax;
                    TxtBankOfDeposit.Text = companyInfo.BankOfDeposit;
                    TxtBankAccount.Text = companyInfo.BankAccount;
                    TxtTaxNum.Text = companyInfo.TaxNum;
                    TxtHomepage1.Text = companyInfo.Homepage;
                    TxtBusinessScope.Text = companyInfo.BusinessScope;
                    TxtAnnualSales.Text = companyInfo.AnnualSales;
                    TxtRegisteredCapital.Text = companyInfo.RegisteredCapital;
                    ViewState["OldHomePage"] = companyInfo.Homepage;
                    ViewState["OldPhone"] = companyInfo.Phone;
                }

                #region 绑定自定义模型
                //开始添加自定义模型的动态控件
                if (clientType == (int)ClientType.Personal)
                {
                    if (contacterInfo.IsNull)
                    {
                        this.WriteErrMsg("找不到对应的个人客户信息！", "ClientManage.aspx");
                    }
                    //客户类型为个人(表名：PE_Contacters)的自定义模型
                    IList<FieldInfo> FieldList = Field.GetFieldList(ModelType.Users, false);
                    // Looked up by the ClientID query value, which Page_Load also copied into
                    // HdnClientId, so it refers to the same client.
                    ContacterInfo info = Contacter.GetContacterByClientId(RequestInt32("ClientID"));
                    if (!info.IsNull)
                    {
                        // contentDataTable must be assigned before DataBind below, because
                        // RepeaterCommonItemDataBound reads it while binding.
                        contentDataTable = ContentManage.GetModelTypeContentDataById(ModelType.Users, info.ContacterId);
                    }
                    ModelInfo modelInfo = ModelManager.GetModelInfoByModelType(ModelType.Users);
                    HttpContext.Current.Items.Add("UserOptionModelID", modelInfo.ModelId);
                    RepModel.DataSource = FieldList;
                    // Binding fires RepModel_OnItemDataBound for each field, which copies stored
                    // values from contentDataTable into the controls.
                    RepModel.DataBind();
                }
                else
                {
                    if (companyInfo.IsNull)
                    {
                        this.WriteErrMsg("找不到对应的企业信息！", "ClientManage.aspx");
                    }
                    //客户类型为企业(表名：PE_Company)的自定义模型
                    IList<FieldInfo> FieldList = Field.GetFieldList(ModelType.Company, false);

                    CompanyInfo info = Company.GetCompanyByClientId(RequestInt32("ClientID"));
                    if (!info.IsNull)
                    {
                        // companyDataTable must be assigned before DataBind below, for the same
                        // reason as the personal branch.
                        companyDataTable = ContentManage.GetModelTypeContentDataById(ModelType.Company, info.CompanyId);
                    }
                    ModelInfo modelInfo = ModelManager.GetModelInfoByModelType(ModelType.Company);
                    HttpContext.Current.Items.Add("CompanyOptionModelID", modelInfo.ModelId);
                    RepCompanyModel.DataSource = FieldList;
                    RepCompanyModel.DataBind();
                }
                #endregion

                // Gives the save button modify-mode text; the add flow keeps the markup's text.
                BtnSave.Text = "保存修改结果";
            }
            else
            {
                // Reached when the hidden id matches no client.
                this.WriteErrMsg("找不到指定的客户！", "ClientManage.aspx");
                return;
            }
        }
        #endregion

        /// <summary>
        /// 保存结果
        /// </summary>
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            #region 数据验证
            // CheckData reports validation and duplicate errors through WriteErrMsg before
            // anything is saved.
            CheckData();
            #endregion
            // In add mode the client object already carries its newly computed id, which is passed
            // on as the foreign key of the child record.
            ClientInfo client = GetClientInfo();
            ContacterInfo contacterInfo = new ContacterInfo();
            CompanyInfo companyInfo = new CompanyInfo();
            // Only the record matching the selected type is built from the form; the other remains
            // an empty new object and is never saved.
            if (client.ClientType == (int)ClientType.Company)
            {
                companyInfo = GetCompanyInfo(client.ClientId);
            }
            else
            {
                contacterInfo = GetContacterInfo(client.ClientId);
            }
            // result1 tracks the client, result2 the company and result3 the contacter. The branch
            // not used sets its flag to true so that the final check depends only on the records
            // actually written.
            bool result1 = false;
            bool result2 = false;
            bool result3 = false;
            if (HdnAction.Value == "modify")
            {
                //更新基本资商
                result1 = Client.Update(client);
                if (result1)
                {
                    //开始保存自定义模型
                    if (client.ClientType == (int)ClientType.Company)
                    {
                        ModelInfo mi = ModelManager.GetModelInfoByModelType(ModelType.Company);
                        string tableName = mi.TableName;
                        // A CompanyId of 0 means no company record exists yet, for example after a
                        // personal client was switched to company, so one is added instead of
                        // updated.
                        if (companyInfo.CompanyId == 0)
                        {
                            result2 = Company.Add(companyInfo);
                            // The custom-field values go to the company model's table; these
                            // option calls do not affect the result flags.
                            Company.AddCompanyOption(tableName, companyInfo);
                        }
                        else
                        {
                            result2 = Company.Update(companyInfo);
                            Company.UpdateCompanyOption(tableName, companyInfo);
                        }
                        result3 = true;
                    }
                    else
                    {
                        ModelInfo mi = ModelManager.GetModelInfoByModelType(ModelType.Users);
                        string tableName = mi.TableName;
                        // A ContacterId of 0 means the client had no contacter row, so one is
                        // added instead of updated.
                        if (contacterInfo.ContacterId == 0)
                        {
                            result3 = Contacter.Add(contacterInfo);
                            Users.AddUserOption(tableName, contacterInfo);
                        }
                        else
                        {
                            result3 = Contacter.Update(contacterInfo);
                            Users.UpdateUserOption(tableName, contacterInfo);
                        }
                        result2 = true;
                    }
                }
            }
            else
            {
                //添加基本资商
                result1 = Client.Add(client);
                if (result1)
                {
                    //开始添加自定义模型
                    if (client.ClientType == (int)ClientType.Company)
                    {
                        ModelInfo mi = ModelManager.GetModelInfoByModelType(ModelType.Company);
                        string tableName = mi.TableName;
                        result2 = Company.Add(companyInfo);
                        result3 = true;
                        Company.AddCompanyOption(tableName, companyInfo);
                    }
                    else
                    {
                        ModelInfo mi = ModelManager.GetModelInfoByModelType(ModelType.Users);
                        string tableName = mi.TableName;
                        result3 = Contacter.Add(contacterInfo);
                        result2 = true;
                        Users.AddUserOption(tableName, contacterInfo);
                    }

                }
            }
            // Success requires all three flags. It then reports success and returns to
            // ClientManage.aspx; any other outcome falls through to the error message.
            if (result1)
            {
                if (result2)
                {
                    if (result3)
                    {
                        this.WriteSuccessMsg("保存客户资料成功！", "ClientManage.aspx");
                        return;
                    }
                }
            }
            // The failure message is given an empty return address.
            this.WriteErrMsg("保存客户资料失败！", "");
        }

        #region 获取结果
        /// <summary>
        /// Builds the contacter record from the page's text boxes, the custom-field repeater and
        /// the two user controls. The clientId it is given links the record to its client.
        /// </summary>
        private ContacterInfo GetContacterInfo(int clientId)
        {
            ContacterInfo contacterInfo = new ContacterInfo();
            // Only modify mode sets the id, so in add mode it keeps the object's default and
            // BtnSave_Click takes the add path.
            if (HdnAction.Value == "modify")
            {
                //如果是修改，则附加ContacterId字段的赋值，供以后更新使用
                contacterInfo.ContacterId = DataConverter.CLng(HdnContacterId.Value);
            }
            contacterInfo.ClientId = clientId;
            //联系人表附加字段部分

            contacterInfo.Department = TxtDepartment.Text;
            contacterInfo.Position = TxtPosition.Text;
            contacterInfo.Operation = TxtOperation.Text;
            contacterInfo.Title = TxtTitle.Text;
            // The contacter owner is always the current admin, whereas client.Owner comes from
            // HdnAdminName and keeps the original owner when modifying.
            contacterInfo.Owner = PEContext.Current.Admin.AdminName;
           //联系人附加信息
            contacterInfo.TrueName = TxtClientName.Text;
            contacterInfo.Company = TxtCompany.Text;
            contacterInfo.Department = TxtDepartment.Text;
            contacterInfo.Position = TxtPosition.Text;
            contacterInfo.Operation = TxtOperation.Text;
            contacterInfo.Title = TxtTitle.Text;
            contacterInfo.CompanyAddress = TxtCompanyAddress.Text;
            //个人客户附加字段
            DataTable dt = GetDataTableFromRepeater(RepModel);
            contacterInfo.Fields = dt;
            //获取个人客户基本信息表单里的其他数据
            PersonalInformation1.GetContacter(contacterInfo);
            LiaisonInformation1.GetContacter(contacterInfo);
            return contacterInfo;
        }

        /// <summary>
        /// Builds the company record from the company section of the form; drop-down selections are
        /// converted to integer codes and custom fields are read from RepCompanyModel.
        /// </summary>
        private CompanyInfo GetCompanyInfo(int clientId)
        {
            CompanyInfo companyInfo = new CompanyInfo();
            if (HdnAction.Value == "modify")
            {
                // As with contacters, an id is set only when modifying; a 0 here makes
                // BtnSave_Click add a new company.
                companyInfo.CompanyId = DataConverter.CLng(HdnCompanyId.Value);
            }
            companyInfo.ClientId = clientId;
            companyInfo.Country = Region.Country;
            companyInfo.Province = Region.Province;
            companyInfo.City = Region.City;
            companyInfo.Address = TxtAddress.Text;
            companyInfo.ZipCode = TxtZipCode.Text;
            companyInfo.Phone = TxtPhone.Text;
            companyInfo.Fax = TxtFax1.Text;
            companyInfo.Homepage = TxtHomepage1.Text;
            companyInfo.BankOfDeposit = TxtBankOfDeposit.Text;
            companyInfo.BankAccount = TxtBankAccount.Text;
            companyInfo.TaxNum = TxtTaxNum.Text;
            companyInfo.StatusInField = DataConverter.CLng(DropStatusInField.SelectedValue);
            companyInfo.CompanySize = DataConverter.CLng(DropCompanySize.SelectedValue);
            companyInfo.BusinessScope = TxtBusinessScope.Text;
            companyInfo.AnnualSales = TxtAnnualSales.Text;
            companyInfo.ManagementForms = DataConverter.CLng(DropManagementForms.SelectedValue);
            companyInfo.RegisteredCapital = TxtRegisteredCapital.Text;
            companyInfo.Fields = GetDataTableFromRepeater(RepCompanyModel);
            return companyInfo;
        }

        /// <summary>
        /// Collects the client's core fields from the form. The id comes from the hidden field in
        /// modify mode and is computed in add mode.
        /// </summary>
        private ClientInfo GetClientInfo()
        {
            ClientInfo client = new ClientInfo();
            client.ClientId = DataConverter.CLng(HdnClientId.Value);
            if (HdnAction.Value == "add")
            {
                // In add mode the id is the current maximum plus one: with a highest id of 41, the
                // new client gets 42.
                client.ClientId = Client.GetMaxId() + 1;
            }
            client.ClientName = TxtClientName.Text;
            client.ClientNum = TxtClientNum.Text;
            client.ShortedForm = TxtShortedForm.Text;
            // Parent id comes from the picker's DataKey, which holds the parent's id as a string.
            client.ParentId = DataConverter.CLng(ClientSelect.DataKey);
            client.Area = DataConverter.CLng(DropArea.SelectedValue);
            client.ClientField = DataConverter.CLng(DropClientField.SelectedValue);
            client.ValueLevel = DataConverter.CLng(DropValueLevel.SelectedValue);
            client.CreditLevel = DataConverter.CLng(DropCreditLevel.SelectedValue);
            client.Importance = DataConverter.CLng(DropImportance.SelectedValue);
            client.ConnectionLevel = DataConverter.CLng(DropConnectionLevel.SelectedValue);
            client.SourceType = DataConverter.CLng(DropSourceType.SelectedValue);
            client.PhaseType = DataConverter.CLng(DropPhaseType.SelectedValue);
            client.GroupId = DataConverter.CLng(DropGroupID.SelectedValue);
            client.ClientType = DataConverter.CLng(RadlClientType.SelectedValue);
            client.Remark = TxtRemark.Text;
            // Owner comes from the hidden field, so it is the current admin on add and the
            // original owner on modify.
            client.Owner = HdnAdminName.Value;

            return client;
        }
        #endregion


        /// <summary>
        /// 数据验证
        /// </summary>
        private void CheckData()
        {
            //验证用户名
            if (string.IsNullOrEmpty(TxtClientName.Text) || string.IsNullOrEmpty(TxtShortedForm.Text))
            {
                // Both the client name and the short form are required.
                this.WriteErrMsg("客户名称或助记名称不能为空！");
            }
            //验证
            if (!LiaisonInformation1.IsValid || !Page.IsValid)
            {
                this.WriteErrMsg("输入的数据有错误，请认真检查！");
            }
            // The duplicate lookups run first; in modify mode they are then cleared when the value
            // matches the stored original.
            bool clientNameIsExist = Client.CheckClientName(TxtClientName.Text);
            bool shortedFormIsExist = Client.CheckShortedForm(TxtShortedForm.Text);
            // A homepage counts as taken if either any company or any contacter already uses it.
            bool homePageIsExist = Company.CheckExistsHomepage(TxtHomepage1.Text) || Contacter.CheckExistsHomepage(TxtHomepage1.Text);
            #region 如果是修改
            if (HdnAction.Value == "modify")
            {
                // The name comparison trims the input and ignores case, so "Acme " against a
                // stored "acme" counts as unchanged.
                if (string.Compare(TxtClientName.Text.Trim(), ViewState["OldClientName"].ToString(), true) == 0)
                {
                    clientNameIsExist = false;
                }
                // The short-form comparison ignores case but does not trim.
                if (string.Compare(TxtShortedForm.Text, ViewState["OldShortedForm"].ToString(), true) == 0)
                {
                    shortedFormIsExist = false;
                }
                if (ViewState["OldHomePage"] != null) //个人客户该项值可能就没有
                {
                    if (string.Compare(TxtHomepage1.Text.Trim(), ViewState["OldHomePage"].ToString(), true) == 0)
                    {
                        homePageIsExist = false;
                    }
                }
            }
            #endregion
            //客户名称已经存在
            if (clientNameIsExist)
            {
                this.WriteErrMsg("客户名称已经存在！");
            }
            //助记名称已经存在
            if (shortedFormIsExist)
            {
                this.WriteErrMsg("助记名称已经存在！");
            }
            //验证
            if (!LiaisonInformation1.IsValid || !Page.IsValid)
            {
                this.WriteErrMsg("输入的数据有错误，请认真检查！");
            }
            if (homePageIsExist)
            {
                this.WriteErrMsg("已有会员使用了此网址，不能重复！");
            }

        }


        /// <summary>
        /// 切换客户类型时更新相应的参数设置
        /// </summary>
        protected void RadlClientType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs only when editing and the selected type differs from the stored one. In add
            // mode both repeaters were already bound on the first request.
            if (HdnAction.Value == "modify" && HdnClientType.Value != RadlClientType.SelectedValue)
            {
                int modelId = 0;
                // Any value other than Personal is treated as a company.
                if (DataConverter.CLng(RadlClientType.SelectedValue) != (int)ClientType.Personal)
                {
                    // The company drop-downs are rebound without a preselected value, since there
                    // may be no company record to take one from.
                    Choiceset.DropDownListDataBind("PE_Company", "StatusInField", DropStatusInField);
                    Choiceset.DropDownListDataBind("PE_Company", "CompanySize", DropCompanySize);
                    Choiceset.DropDownListDataBind("PE_Company", "ManagementForms", DropManagementForms);
                    //客户类型为企业(表名：PE_Company)的自定义模型
                    modelId = ModelManager.GetModelInfoByModelType(ModelType.Company).ModelId;//获取 企业自定义模型ID
                    //开始添加自定义模型的动态控件
                    HttpContext.Current.Items.Add("CompanyOptionModelID", modelId);
                    RepCompanyModel.DataSource = Field.GetFieldList(modelId, false);
                    // contentDataTable and companyDataTable are not kept across requests, so they
                    // are null here and the newly bound fields start without stored values.
                    RepCompanyModel.DataBind();
                }
                else
                {
                    //客户类型为个人(表名：PE_Users)的自定义模型
                    modelId = ModelManager.GetModelInfoByModelType(ModelType.Users).ModelId;//获取个人自定义模型ID
                    HttpContext.Current.Items.Add("UserOptionModelID", modelId);
                    RepModel.DataSource = Field.GetFieldList(modelId, false);
                    RepModel.DataBind();
                }
            }
        }
        /// <summary>
        /// 获取Repeater中的数据
        /// </summary>
        private DataTable GetDataTableFromRepeater(Repeater rpt)
        {
            //获取模型字段内容
            DataTable dt = new DataTable();
            dt.Columns.Add("FieldName");
            dt.Columns.Add("FieldValue");
            dt.Columns.Add("FieldType");
            dt.Columns.Add("FieldLevel");
            foreach (RepeaterItem ri in rpt.Items)
            {
                FieldControl fb = (FieldControl)ri.FindControl("Field");
                #region 根据需要重新赋值
                // The branch depends on the control type; most types store the control's Value,
                // while rich types read their inner control's FieldValue.
                switch (fb.ControlType)
                {
                    case FieldType.Content:
                        ContentType ct = (ContentType)fb.FindControl("DradeZo2007");
                        // Rich content is passed through StringHelper.RemoveXss before it is
                        // stored.
                        AddNewRows(dt, fb.FieldName, StringHelper.RemoveXss(ct.FieldValue), fb.ControlType, fb.FieldLevel);
                        break;
                    case FieldType.ArticlePicChoose:
                        PictureType pt = (PictureType)fb.FindControl("DradeZo2007");
                        AddNewRows(dt, fb.FieldName, pt.FieldValue, fb.ControlType, fb.FieldLevel);
                        break;
                    case FieldType.AttachmentType:
                        FileType ft = (FileType)fb.FindControl("DradeZo2007");

                        AddNewRows(dt, fb.FieldName, ft.FieldValue, fb.ControlType, fb.FieldLevel);

                        //获取附件文件列表
                        string[] value = ft.FieldValue.Split(new string[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string v in value)
                        {
                            string[] info = v.Split('|');
                            //价值URL地址
                            DataSecurity.UrlEncode(info[1], true);
                        }
                        // When Settings[3] is true, the file size is stored as an extra row named
                        // by Settings[4], which is the column that RepeaterCommonItemDataBound
                        // reads back in modify mode.
                        if (DataConverter.CBoolean(fb.Settings[3]))
                        {
                            AddNewRows(dt, fb.Settings[4], ft.FileSize, fb.ControlType, fb.FieldLevel);
                        }
                        break;
                    case FieldType.ImageArray:
                        MultiplePhotoType mpt = (MultiplePhotoType)fb.FindControl("DradeZo2007");
                        AddNewRows(dt, fb.FieldName, mpt.FieldValue, fb.ControlType, fb.FieldLevel);
                        // The image-array value uses the same "$$$" and "|" layout as attachments.
                        string[] value1 = mpt.FieldValue.Split(new string[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string v in value1)
                        {
                            string[] info = v.Split('|');
                            //价值URL地址
                            DataSecurity.UrlEncode(info[1]);
                        }
                        break;
                    case FieldType.RequestPath:
                        AddNewRows(dt, fb.FieldName, fb.Value, fb.ControlType, fb.FieldLevel);
                        break;
                    // Node and special fields are not saved through this table.
                    case FieldType.NodeType:
                    case FieldType.SpecialType:
                        break;
                    case FieldType.Select:
                    case FieldType.CheckBox:
                    case FieldType.RegionType:
                    case FieldType.TextBox:
                    case FieldType.TextArea:
                    case FieldType.Password:
                    case FieldType.Texts:
                        AddNewRows(dt, fb.FieldName, fb.Value, fb.ControlType, fb.FieldLevel);
                        break;
                    default:
                        AddNewRows(dt, fb.FieldName, fb.Value, fb.ControlType, fb.FieldLevel);
                        break;
                }
                #endregion
            }
            return dt;
        }


        /// <summary>
        /// 添加模型字段值列
        /// </summary>
        private void AddNewRows(DataTable dataTable, string fieldName, string fieldValue, FieldType fieldType, int fieldLevel)
        {
            // Appends one field row in the fixed four-column layout created by
            // GetDataTableFromRepeater.
            DataRow newRow = dataTable.NewRow();
            newRow["FieldName"] = fieldName;
            newRow["FieldValue"] = fieldValue;
            newRow["FieldType"] = fieldType;
            newRow["FieldLevel"] = fieldLevel;
            dataTable.Rows.Add(newRow);
        }

        /// <summary>
        /// 标签转化内容
        /// </summary>
        private string PathReplaceLable(string content)
        {
            // Expands two path placeholders: the application-path token becomes the site's virtual
            // path and the upload-dir token becomes the upload directory. Matching ignores case,
            // and each matched text is then replaced exactly as it appears.
            string str = content;
            string lable = @"{PE\.SiteConfig\.ApplicationPath\/}";
            MatchCollection mc = Regex.Matches(str, lable, RegexOptions.IgnoreCase);
            foreach (Match ma in mc)
            {
                str = str.Replace(ma.Value, SiteConfig.SiteInfo.VirtualPath);
            }

            // The second token is expanded after the first, on the already expanded string.
            lable = @"{PE\.SiteConfig\.uploaddir\/}";
            mc = Regex.Matches(str, lable, RegexOptions.IgnoreCase);
            foreach (Match ma in mc)
            {
                str = str.Replace(ma.Value, SiteConfig.SiteOption.UploadDir);
            }
            return str;
        }

        /// <summary>
        /// 内容转为标签
        /// </summary>
        private string PathLableReplace(string content)
        {
            // Reverses PathReplaceLable. The upload directory is replaced first, then the virtual
            // path.
            content = content.Replace(SiteConfig.SiteOption.UploadDir, "{PE.SiteConfig.uploaddir/}");
            // When the virtual path is "/", it is left alone, because replacing it would turn
            // every slash in the content into the token.
            if (string.CompareOrdinal(SiteConfig.SiteInfo.VirtualPath, "/") != 0)
            {
                content = content.Replace(SiteConfig.SiteInfo.VirtualPath, "{PE.SiteConfig.ApplicationPath/}");
            }
            return content;
        }

        /// <summary>
        /// Returns the answer prepared by RaiseCallbackEvent during the same callback request.
        /// </summary>
        public string GetCallbackResult()
        {
            return result;
        }

        /// <summary>
        /// The argument is a three-character prefix followed by the value to check: $CN is a client
        /// name, $CP a phone, $SH a short form and $HP a homepage. The answer has the form
        /// {name:'XX',value:bool}, where true means the value is already in use. For example,
        /// "$CNAcme" yields value:true if a client named Acme exists.
        /// </summary>
        public void RaiseCallbackEvent(string eventArgument)
        {
            if (eventArgument.StartsWith("$CN"))
            {
                string value = eventArgument.Substring(3);
                string oldValue = ViewState["OldClientName"] == null ? "" : ViewState["OldClientName"].ToString();
                // An empty name, or the unchanged original name while modifying, is reported as
                // not taken without querying.
                if (string.IsNullOrEmpty(value) || (HdnAction.Value == "modify" && value == oldValue))
                {
                    result = "{name:'CN',value:false}";
                    return;
                }
                bool rs = Client.CheckClientName(value);
                result = "{name:'CN',value:" + rs.ToString().ToLower() + "}";
            }
            else if (eventArgument.StartsWith("$CP"))
            {
                string value = eventArgument.Substring(3);
                string oldValue = ViewState["OldPhone"] == null ? "" : ViewState["OldPhone"].ToString();
                // The phone is compared with the stored original regardless of action. In add mode
                // there is no original, and an empty value is already reported as not taken.
                if (string.IsNullOrEmpty(value) || value == oldValue)
                {
                    result = "{name:'CP',value:false}";
                    return;
                }
                // A phone counts as taken if any contacter or any company has it.
                bool rs = Contacter.CheckExistsPhone(value) || Company.CheckExistsPhone(value);
                result = "{name:'CP',value:" + rs.ToString().ToLower() + "}";
            }
            else if (eventArgument.StartsWith("$SH"))
            {
                string value = eventArgument.Substring(3);
                string oldValue = ViewState["OldShortedForm"] == null ? "" : ViewState["OldShortedForm"].ToString();
                // The short form follows the same rules as the client name.
                if (string.IsNullOrEmpty(value) || (HdnAction.Value == "modify" && value == oldValue))
                {
                    result = "{name:'SH',value:false}";
                    return;
                }
                bool rs = Client.CheckShortedForm(value);
                result = "{name:'SH',value:" + rs.ToString().ToLower() + "}";
            }
            else if (eventArgument.StartsWith("$HP"))
            {
                string value = eventArgument.Substring(3);
                string oldValue = ViewState["OldHomePage"] == null ? "" : ViewState["OldHomePage"].ToString();
                // The homepage check mirrors the phone check and looks in both the contacter and
                // the company records.
                if (string.IsNullOrEmpty(value) || value == oldValue)
                {
                    result = "{name:'HP',value:false}";
                    return;
                }
                bool rs = Contacter.CheckExistsHomepage(value) || Company.CheckExistsHomepage(value);
                result = "{name:'HP',value:" + rs.ToString().ToLower() + "}";
            }
        }



        /// <summary>
        /// 根据字段值和模式将分散的地区信息合并为字符串返回
        /// </summary>
        private string InitRegionTypeValue(string fieldValue, string defaultValue, int m_Mode)
        {
            // Takes a comma-separated country,province,city,area value and, for the Direction,
            // City and Province modes, fills a blank country from the default. Direction mode also
            // fills a blank province. For example, ",,C1," with default "CountryA,ProvA" in
            // Direction mode gives "CountryA,ProvA,C1,".
            string value = "";
            // fieldValue needs at least four comma-separated parts, as the RegionType case in
            // RepeaterCommonItemDataBound builds it; in Direction mode the default needs at least
            // two.
            string[] c = fieldValue.Split(',');
            string[] d = defaultValue.Split(',');
            if (m_Mode == (int)RegionType.RegionMode.Direction || m_Mode == (int)RegionType.RegionMode.City || m_Mode == (int)RegionType.RegionMode.Province)
            {
                if (string.IsNullOrEmpty(c[0]))
                {
                    c[0] = d[0];
                }
                if (m_Mode == (int)RegionType.RegionMode.Direction)
                {
                    if (string.IsNullOrEmpty(c[1]))
                    {
                        c[1] = d[1];
                    }
                }
            }
            // Only the first four parts are rejoined, each followed by a comma.
            for (int i = 0; i < 4; i++)
            {
                value = value + c[i] + ",";
            }
            // Drops the final trailing comma, leaving exactly three separators.
            value = value.Remove(value.Length - 1);
            return value;
        }
    }
}
