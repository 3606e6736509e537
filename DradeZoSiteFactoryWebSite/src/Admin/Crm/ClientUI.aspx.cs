/*
 * Lets an administrator add a CRM client, or edit one, as either an enterprise or a personal
 * client. On the first request, Page_Load reads the action and client type from the query string
 * into hidden fields. It then calls AddInitialize to fill blank dropdowns, or ModifyInitialize to
 * load the client, its contacter and its company into the controls. ModifyInitialize also keeps
 * the loaded objects in Session and some original values in ViewState. On save, CheckData
 * validates and looks for duplicates, then GetClientInfo, GetCompanyInfo and GetContacterInfo turn
 * the controls into model objects. BtnSave_Click writes them and, when editing, logs each changed
 * field against the Session snapshots as client history items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.CommonModel;
namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    using Accessories = DradeZo.SiteFactory.Bll.Accessories;

    /// <summary>
    /// Code-behind for the client add/edit form. Hidden fields carry the action, ids, owner and
    /// original client type across postbacks, because only the first request runs the
    /// initialisation code.
    /// </summary>
    public class ClientUI : AdminPage
    {
        /// <summary>
        /// Row data handed to RepeatItemUtility.ItemDataBind for every item of the personal
        /// custom-field repeater RepModel.
        /// </summary>
        protected DataTable contentDataTable;
        /// <summary>
        /// Custom-field values of the client's company. ModifyInitialize fills it for enterprise
        /// clients before RepCompanyModel is bound, so each bound item can read its stored value.
        /// It stays null when adding.
        /// </summary>
        protected DataTable companyDataTable;

        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager SmgeRegion;
        protected TextBox TxtClientName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrClientName;
        protected TextBox TxtClientNum;
        protected TextBox TxtShortedForm;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrShortedForm;
        protected CrmSelectControl ClientSelect;
        protected DropDownList DropArea;
        protected DropDownList DropClientField;
        protected DropDownList DropValueLevel;
        protected DropDownList DropCreditLevel;
        protected DropDownList DropImportance;
        protected DropDownList DropConnectionLevel;
        protected DropDownList DropSourceType;
        protected CustomValidator ValxSourceType;
        protected DropDownList DropPhaseType;
        protected CustomValidator ValxPhaseType;
        protected DropDownList DropGroupID;
        protected CustomValidator ValxGroupID;
        protected RadioButtonList RadlClientType;
        protected HtmlTableRow Owner;
        protected CrmSelectControl SelectOwner;
        protected DradeZo.SiteFactory.WebSite.Controls.RegionControl Region;
        protected TextBox TxtAddress;
        protected TextBox TxtZipCode;
        protected DradeZo.Framework.Controls.RegexValidator VzipZipCode;
        protected TextBox TxtPhone;
        protected DradeZo.Framework.Controls.RegexValidator VtelPhone;
        protected TextBox TxtFax1;
        protected DradeZo.Framework.Controls.RegexValidator VtelFax;
        protected DradeZo.SiteFactory.WebSite.Controls.Crm.LiaisonInformation LiaisonInformation1;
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
        protected DradeZo.SiteFactory.WebSite.Controls.Crm.PersonalInformation PersonalInformation1;
        protected TextBox TxtRemark;
        protected UpdatePanel UpnlChildProducts;
        protected Repeater RepModel;
        protected UpdatePanel UpnlCompany;
        protected Repeater RepCompanyModel;
        protected DradeZo.SiteFactory.WebSite.Controls.Crm.MainContacter MainContacter1;
        /// <summary>
        /// Holds the client id on modify. GetClientInfo reads it back on save, except when the
        /// action is exactly "add", where a new id is computed instead.
        /// </summary>
        protected HiddenField HdnClientId;
        /// <summary>
        /// Contacter id loaded in ModifyInitialize. GetContacterInfo copies it back so that a
        /// non-zero id leads to Contacter.Update instead of Add.
        /// </summary>
        protected HiddenField HdnContacterId;
        /// <summary>
        /// Company id loaded in ModifyInitialize. It stays empty when the client has no company
        /// row, which makes CompanyId zero on save and sends the save down the Company.Add branch.
        /// </summary>
        protected HiddenField HdnCompanyId;
        /// <summary>
        /// Action from the query string. The code compares it against the literals "modify" and
        /// "add", and only "modify" selects the edit paths throughout.
        /// </summary>
        protected HiddenField HdnAction;
        /// <summary>
        /// On a first load this is the current administrator's name. ModifyInitialize then replaces
        /// it with the stored owner. On save it is the owner to compare with SelectOwner, and the
        /// owner to use when the Owner row is hidden.
        /// </summary>
        protected HiddenField HdnAdminName;
        /// <summary>
        /// Client type as loaded in modify mode. RadlClientType_SelectedIndexChanged compares the
        /// radio selection with it to tell whether the type really changed.
        /// </summary>
        protected HiddenField HdnClientType;
        protected ExtendedButton BtnSave;
        protected UpdatePanel UpdatePanel2;
        protected ExtendedLabel LblError;

        #region Page_Load

        /// <summary>
        /// Runs its set-up only on the first GET. Postbacks rely on view state and on the hidden
        /// fields filled here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                HdnAdminName.Value = Framework.Components.PEContext.Current.Admin.AdminName;       //当前管理员姓名

                // Falls back to "Add" when no Action parameter is given.
                HdnAction.Value = RequestStringToLower("Action", "Add");
                // Preselects the client type radio from the ClientType query parameter.
                // ModifyInitialize later overwrites this with the stored type.
                RadlClientType.SelectedValue = RequestInt32("ClientType").ToString();
                if (HdnAction.Value == "modify")
                {
                    // The Owner row, with its owner picker, is shown only to admins holding the
                    // client-assignment permission. GetClientInfo takes the owner from SelectOwner
                    // only when this row is visible.
                    if (Bll.AccessManage.RolePermissions.AccessCheck(OperateCode.客户资料管理_客户分配))
                    {
                        IList<string> adminNameList = Administrators.GetAdminNameList();    //客户管理员绑定
                        adminNameList.Add("");
                        this.Owner.Visible = true;
                    }
                    // Only the modify path puts a client id into the hidden field.
                    // ModifyInitialize reads it straight back to load the record.
                    HdnClientId.Value = RequestInt32("ClientID").ToString();
                }
                if (HdnAction.Value == "modify")
                {
                    this.ModifyInitialize();
                }
                else
                {
                    this.AddInitialize();
                }
            }
        }

        #endregion

        #region 个人资料、企业资料Repeater ItemDataBound 动作

        /// <summary>
        /// Binds one personal custom field, using contentDataTable as its stored values.
        /// </summary>
        protected void RepModel_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            RepeaterCommonItemDataBound(e, this.contentDataTable);
        }

        /// <summary>
        /// Binds one company custom field, using companyDataTable, which ModifyInitialize filled
        /// when editing.
        /// </summary>
        protected void RepCompanyModel_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            RepeaterCommonItemDataBound(e, this.companyDataTable);
        }

        /// <summary>
        /// Handles only data rows, so header, footer and separator items are skipped. For a grouped
        /// choice set, Settings[0] is parsed as the group id and Settings[1] is the name looked up
        /// in that group. If that lookup fails, the field is marked disabled in storage and its row
        /// is hidden. Every data row is still passed to RepeatItemUtility afterwards.
        /// </summary>
        private void RepeaterCommonItemDataBound(RepeaterItemEventArgs e, DataTable dt)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var field = (FieldControl)e.Item.FindControl("Field");
                var info = (FieldInfo)e.Item.DataItem;
                FieldType fieldType = field.ControlType;

                if (fieldType == FieldType.GroupChoiceset)
                {
                    int groupId = DataConverter.CLng(info.Settings[0]);
                    if (!Bll.CommonModel.Field.FieldExists(groupId, info.Settings[1]))
                    {
                        Bll.CommonModel.Field.SetDisabled(info.FieldName, groupId, true);
                        e.Item.Visible = false;
                    }
                }

                // Passes the current action and the row data table so the field control can be
                // filled for this mode.
                RepeatItemUtility.ItemDataBind(HdnAction.Value, dt, field, info);
            }
        }

        /// <summary>
        /// Makes the item's "Tab" element follow the visibility of the "DradeZo2007" control nested
        /// inside its "Field" control, then returns the tab.
        /// </summary>
        private HtmlControl InitTabByFieldType(RepeaterItemEventArgs e)
        {
            HtmlControl tab = (HtmlControl)e.Item.FindControl("Tab");
            tab.Visible = e.Item.FindControl("Field").FindControl("DradeZo2007").Visible;
            return tab;
        }

        #endregion

        /// <summary>
        /// Returns an inline style that hides a block unless the selected client type equals
        /// condition. For example, with "1" selected, IsShow(0) gives "display:none" and IsShow(1)
        /// gives "".
        /// </summary>
        protected string IsShow(int condition)
        {
            string style = "";
            int value = DataConverter.CLng(RadlClientType.SelectedValue);
            if (value != condition)
            {
                style = "display:none";
            }
            return style;
        }

        #region 初始化

        //添加时初始化
        protected void AddInitialize()
        {
            // Pre-fills a newly generated client number. The admin can still edit it before
            // saving.
            TxtClientNum.Text = Client.GetClientNum();                                  //客户编号

            // Each call fills a dropdown from the choice set stored for the given table and field
            // name. No value is preselected here, unlike the modify overloads.
            Accessories.Choiceset.DropDownListDataBind("PE_Client", "Area", DropArea);  //下拉列表绑定
            Accessories.Choiceset.DropDownListDataBind("PE_Client", "Area", DropArea);  //下拉列表绑定
            Accessories.Choiceset.DropDownListDataBind("PE_Client", "ClientField", DropClientField);
            Accessories.Choiceset.DropDownListDataBind("PE_Client", "ValueLevel", DropValueLevel);
            Accessories.Choiceset.DropDownListDataBind("PE_Client", "CreditLevel", DropCreditLevel);
            Accessories.Choiceset.DropDownListDataBind("PE_Client", "Importance", DropImportance);
            Accessories.Choiceset.DropDownListDataBind("PE_Client", "ConnectionLevel", DropConnectionLevel);
            Accessories.Choiceset.DropDownListDataBind("PE_Client", "SourceType", DropSourceType);
            Accessories.Choiceset.DropDownListDataBind("PE_Client", "PhaseType", DropPhaseType);
            Accessories.Choiceset.DropDownListDataBind("PE_Client", "GroupID", DropGroupID);
            Accessories.Choiceset.DropDownListDataBind("PE_Company", "StatusInField", DropStatusInField);
            Accessories.Choiceset.DropDownListDataBind("PE_Company", "CompanySize", DropCompanySize);
            Accessories.Choiceset.DropDownListDataBind("PE_Company", "ManagementForms", DropManagementForms);

            // Company-model id, also used below to load the custom-field list for the repeater.
            int modelId = ModelManager.GetModelInfoByModelType(ModelType.CompanyModel).ModelId;
            // Publishes the model id in the per-request Context.Items. Hashtable.Add throws on a
            // key that already exists, so each request path adds this key only once.
            Context.Items.Add("CompanyOptionModelID", modelId);

            // Company custom fields are bound on add whatever client type is selected.
            // companyDataTable is null here, so the items get no stored values.
            RepCompanyModel.DataSource = Field.GetFieldList(modelId, false);
            RepCompanyModel.DataBind();
        }

        //修改时初始化
        protected void ModifyInitialize()
        {
            // A missing or non-numeric hidden id goes through CLng and then lookup. An unknown
            // client comes back as an object with IsNull set, which is handled by the else branch
            // at the end.
            ClientInfo clientInfo = Client.GetClientById(DataConverter.CLng(HdnClientId.Value));
            // Snapshot of the record before editing. AddModifyItem(ClientInfo) compares the saved
            // values with it to build the history items.
            Session["oleClientInfo"] = clientInfo;
            if (!clientInfo.IsNull)
            {
                // Type before editing. BtnSave_Click and CheckData read it to decide whether old
                // contacters must be deleted and whether the phone and address duplicate checks
                // run.
                Session["oldClientType"] = clientInfo.ClientType;
                // The stored owner replaces the current admin's name here. On save, a different
                // SelectOwner.Text therefore means the owner was reassigned.
                HdnAdminName.Value = clientInfo.Owner;
                // The parent-client picker is opened with this client's name as a query value, so
                // the list can leave the client itself out.
                ClientSelect.FileUrl = "~/Admin/Crm/ClientList.aspx?EliminateClientName=" + clientInfo.ClientName;
                // The overload with a fourth argument also preselects the client's stored value in
                // the dropdown.
                Accessories.Choiceset.DropDownListDataBind("PE_Client", "Area", DropArea, clientInfo.Area);     //市场区域：下拉列表绑定
                Accessories.Choiceset.DropDownListDataBind("PE_Client", "ClientField", DropClientField, clientInfo.ClientField);
                Accessories.Choiceset.DropDownListDataBind("PE_Client", "ValueLevel", DropValueLevel, clientInfo.ValueLevel);
                Accessories.Choiceset.DropDownListDataBind("PE_Client", "CreditLevel", DropCreditLevel, clientInfo.CreditLevel);
                Accessories.Choiceset.DropDownListDataBind("PE_Client", "Importance", DropImportance, clientInfo.Importance);
                Accessories.Choiceset.DropDownListDataBind("PE_Client", "ConnectionLevel", DropConnectionLevel, clientInfo.ConnectionLevel);
                Accessories.Choiceset.DropDownListDataBind("PE_Client", "SourceType", DropSourceType, clientInfo.SourceType);
                Accessories.Choiceset.DropDownListDataBind("PE_Client", "PhaseType", DropPhaseType, clientInfo.PhaseType);
                Accessories.Choiceset.DropDownListDataBind("PE_Client", "GroupID", DropGroupID, clientInfo.GroupId);

                TxtClientName.Text = clientInfo.ClientName;         //客户名称
                TxtClientNum.Text = clientInfo.ClientNum;           //客户编号
                TxtShortedForm.Text = clientInfo.ShortedForm;       //助记名称
                ClientSelect.Text = Client.GetClientNameById(clientInfo.ParentId);  //上级客户
                ClientSelect.DataKey = clientInfo.ParentId.ToString();
                RadlClientType.SelectedValue = clientInfo.ClientType.ToString();    //客户类别
                TxtRemark.Text = clientInfo.Remark;                 //备注

                // The original name and short form let CheckData skip the duplicate search when
                // the text is unchanged, compared without case or surrounding spaces. CheckData
                // reads these keys in modify mode, so they must be set here.
                ViewState["OldClientName"] = clientInfo.ClientName;          //存储原始名称
                ViewState["OldShortedForm"] = clientInfo.ShortedForm;        //存储原始助记名称
                this.HdnClientType.Value = clientInfo.ClientType.ToString();

                // Effective client type after the radio was set from the stored record. It picks
                // the personal or enterprise check below.
                int value = DataConverter.CLng(RadlClientType.SelectedValue);
                SelectOwner.Text = clientInfo.Owner;
                // The contacter is loaded and snapshotted whatever the client type, because
                // AddModifyItem(ContacterInfo) needs the old values whenever a personal client is
                // saved.
                ContacterInfo contacterInfo = Contacter.GetContacterByClientId(clientInfo.ClientId);
                Session["oleContacterInfo"] = contacterInfo;
                if (!contacterInfo.IsNull)
                {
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

                // The company is also snapshotted for every client type. A personal client usually
                // yields an IsNull company, and in that case HdnCompanyId stays empty.
                CompanyInfo info = new CompanyInfo();
                info = Company.GetCompanyByClientId(clientInfo.ClientId);
                Session["oleCompanyInfo"] = info;
                if (!info.IsNull)
                {
                    HdnCompanyId.Value = info.CompanyId.ToString();
                    #region 企业选项

                    Accessories.Choiceset.DropDownListDataBind("PE_Company", "StatusInField", DropStatusInField, info.StatusInField);
                    Accessories.Choiceset.DropDownListDataBind("PE_Company", "CompanySize", DropCompanySize, info.CompanySize);
                    Accessories.Choiceset.DropDownListDataBind("PE_Company", "ManagementForms", DropManagementForms, info.ManagementForms);

                    #endregion

                    // Switches the region control into modify mode before its country, province
                    // and city are set.
                    Region.Action = "Modify";
                    Region.Country = info.Country;
                    Region.Province = info.Province;
                    Region.City = info.City;
                    TxtAddress.Text = info.Address;                 //联系地址
                    TxtZipCode.Text = info.ZipCode;                 //邮政编码
                    TxtPhone.Text = info.Phone;                     //电话
                    TxtFax1.Text = info.Fax;                        //传真
                    TxtBankOfDeposit.Text = info.BankOfDeposit;     //开户银行
                    TxtBankAccount.Text = info.BankAccount;         //银行账户
                    TxtTaxNum.Text = info.TaxNum;                   //税号
                    TxtHomepage1.Text = info.Homepage;              //相关网址

                    TxtBusinessScope.Text = info.BusinessScope;     //业务范围
                    TxtAnnualSales.Text = info.AnnualSales;         //年销售额
                    TxtRegisteredCapital.Text = info.RegisteredCapital;     //注册资本

                    // Originals for the enterprise phone and address duplicate checks in
                    // CheckData, which read these keys in modify mode.
                    ViewState["OldPhone"] = info.Phone;          //存储原始电话
                    ViewState["Address"] = info.Address;         //存储联系地址
                }

                // A personal client must have a contacter record and an enterprise client must
                // have a company record. Otherwise an error is shown with ClientManage.aspx as the
                // target page.
                if (value == (int)ClientType.Personal)
                {
                    if (contacterInfo.IsNull)
                    {
                        WriteErrMsg("找不到对应的个人客户信息！", "ClientManage.aspx");
                    }
                }
                else
                {
                    if (info.IsNull)
                    {
                        WriteErrMsg("找不到对应的企业信息！", "ClientManage.aspx");
                    }

                    //自定义信息 

                    IList<FieldInfo> companyFields = Field.GetFieldList(ModelType.CompanyModel, false);                  //企业选项
                    // Looks the company up again by the ClientID query parameter, then loads its
                    // custom-field row from the company model's content table. This happens before
                    // DataBind below, so ItemDataBound can see the values.
                    var model = Bll.Crm.Company.GetCompanyByClientId(RequestInt32("ClientID"));
                    if (!model.IsNull)
                    {
                        companyDataTable = Bll.Contents.ContentManage.GetModelTypeContentDataById(ModelType.CompanyModel, model.CompanyId);
                    }
                    ModelInfo modelInfo = ModelManager.GetModelInfoByModelType(ModelType.CompanyModel);
                    Context.Items.Add("CompanyOptionModelID", modelInfo.ModelId);

                    // companyFields is the company model's field list, bound so that every custom
                    // field gets a repeater item.
                    RepCompanyModel.DataSource = companyFields;
                    RepCompanyModel.DataBind();

                    // Lists the enterprise's main contacters in the user control. CheckData later
                    // requires that this list has at least one entry.
                    MainContacter1.ShowMainCotacters(clientInfo.ClientId);
                }
                BtnSave.Text = "保存修改结果";
            }
            else
            {
                WriteErrMsg("找不到指定的客户！", "ClientManage.aspx");
            }

        }

        #endregion

        #region 保存客户资料

        /// <summary>
        /// Save handler for both actions. The order is: validate, build the model objects, write
        /// the client, write either the company or the contacter, then log the changes when
        /// editing.
        /// </summary>
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (!CheckData())
            {
                return;
            }
            // A personal client must give at least one way to be reached, as checked by the
            // liaison user control. Otherwise the listed contact options are shown as an error.
            if (DataConverter.CLng(RadlClientType.SelectedValue) == (int)ClientType.Personal)
            {
                if (!LiaisonInformation1.HaveLiaison())
                {
                    WriteErrMsg("请在联络信息选项卡中至少填入以下联系方式中的一种：<br/>办公电话、移动电话、QQ、邮箱、MSN", "");
                }
            }

            // Only the object that matches the client type is filled from the form. The other
            // stays a new empty instance and is not saved.
            ClientInfo clientInfo = GetClientInfo();
            ContacterInfo contacterInfo = new ContacterInfo();
            CompanyInfo companyInfo = new CompanyInfo();
            if (clientInfo.ClientType == (int)ClientType.Enterprise)
            {
                companyInfo = GetCompanyInfo(clientInfo.ClientId);
            }
            else
            {
                contacterInfo = GetContacterInfo(clientInfo.ClientId);
            }

            // The page reports success only when all three flags are true. The branch that does
            // not write a company or a contacter sets that flag to true itself.
            bool clientSaveFlag = false;
            bool companySaveFlag = false;
            bool userSaveFlag = false;
            if (HdnAction.Value == "modify")
            {
                // When the owner was reassigned, the previous owner is recorded for this client
                // before the update is written.
                if (HdnAdminName.Value != SelectOwner.Text)
                {
                    Client.SetOldOwner(DataConverter.CLng(HdnClientId.Value), HdnAdminName.Value);
                }

                clientSaveFlag = Client.Update(clientInfo);
                if (clientSaveFlag)
                {
                    // Opens a "modified client" history entry. The items gathered below take their
                    // ClientHistoryId from ClientHistory.ClientHistoryID, read after this call.
                    ClientHistory.AddClientHistory(RequestInt32("ClientID"), "修改客户", "");
                    IList<ClientHistoryItemInfo> itemList = new List<ClientHistoryItemInfo>();
                    if (clientInfo.ClientType == (int)ClientType.Enterprise)
                    {

                        //**************************保存企业联系人*********************************
                        if (DataConverter.CLng(Session["oldClientType"]) == 1) //如果改变客户类型将原联系人删除
                        {
                            IDal.Crm.IClientDelete deleteClient = DalFactory.DataAccess.CreateClientDelete();
                            deleteClient.DelContacter(clientInfo.ClientId);
                        }
                        //**************企业资料
                        ModelInfo model = ModelManager.GetModelInfoByModelType(ModelType.CompanyModel);
                        String tableName = model.TableName;
                        // A CompanyId of zero means no company row was loaded, for example when
                        // the client used to be personal. The company and its custom-field row are
                        // then inserted. Otherwise both are updated, and the custom-field row goes
                        // to the company model's table.
                        if (companyInfo.CompanyId == 0)
                        {
                            companySaveFlag = Company.Add(companyInfo);
                            Company.AddCompanyOption(tableName, companyInfo);
                        }
                        else
                        {
                            //企业选项
                            companySaveFlag = Company.Update(companyInfo);
                            Company.UpdateCompanyOption(tableName, companyInfo);
                        }
                        // Saves the main-contacter list edited in the user control for this client
                        // id.
                        MainContacter1.Save(clientInfo.ClientId);           //保存联系人信息
                        userSaveFlag = true;                                //为使下面add判断通过
                        // Compares the company with the oleCompanyInfo snapshot. Each changed
                        // field is added to itemList.
                        AddModifyItem(companyInfo, itemList);
                    }
                    else
                    {
                        // A stored old type of 0 means an enterprise is becoming personal. Its
                        // first contacter is removed before the personal record is saved.
                        if (DataConverter.CLng(Session["oldClientType"]) == 0)  //如果改变客户类型将原联系人删除
                        {
                            Contacter.Delete(clientInfo.ClientId, ContacterType.FirstContacter);
                        }

                        //**************************保存个人客户资料*********************************
                        ModelInfo model = ModelManager.GetModelInfoByModelType(ModelType.UserModel);
                        String tableName = model.TableName;
                        // A ContacterId of zero comes from an empty HdnContacterId and inserts a
                        // new contacter. Otherwise the user type is set before the update.
                        if (contacterInfo.ContacterId == 0)
                        {
                            userSaveFlag = Contacter.Add(contacterInfo);
                        }
                        else
                        {
                            contacterInfo.UserType = ContacterType.CommonUser;
                            userSaveFlag = Contacter.Update(contacterInfo);
                        }
                        companySaveFlag = true;
                        AddModifyItem(contacterInfo, itemList);
                    }
                    // The client-level differences are always added last. InsertModifyItem then
                    // writes all items collected in this branch.
                    AddModifyItem(clientInfo, itemList);
                    ClientHistory.InsertModifyItem(itemList);
                }
            }
            else
            {
                // Add path. The client id was already set by GetClientInfo as the current maximum
                // plus one, and the company or contacter built earlier carries that same id.
                clientSaveFlag = Bll.Crm.Client.Add(clientInfo);
                if (clientSaveFlag)
                {
                    // For an enterprise, the main contacters are saved first, then the company
                    // row, then its custom-field row in the company model's table.
                    if (clientInfo.ClientType == (int)ClientType.Enterprise)
                    {
                        //***************************************企业资料
                        MainContacter1.Save(clientInfo.ClientId);
                        ModelInfo model = ModelManager.GetModelInfoByModelType(ModelType.CompanyModel);
                        String tableName = model.TableName;
                        companySaveFlag = Company.Add(companyInfo);
                        userSaveFlag = true;

                        Company.AddCompanyOption(tableName, companyInfo);
                    }
                    else
                    {
                        #region
                        //*****************************************个人客户
                        ModelInfo model = ModelManager.GetModelInfoByModelType(ModelType.UserModel);
                        String tableName = model.TableName;
                        // For a personal client only the contacter is inserted, and the company
                        // flag is set to true so the success test can pass.
                        userSaveFlag = Contacter.Add(contacterInfo);
                        companySaveFlag = true;
                        #endregion
                    }
                }
            }
            if (clientSaveFlag && companySaveFlag && userSaveFlag)
            {
                // After a new client is added by an admin with the contact-reminder permission,
                // the success message also links to the reminder and contact-record pages, and the
                // return target is ClientShow.aspx for the new id. Edits, and admins without that
                // permission, return to ClientManage.aspx.
                if (HdnAction.Value != "modify" && Bll.AccessManage.RolePermissions.AccessCheck(OperateCode.客户资料管理_联系提醒))
                {
                    WriteSuccessMsg("添加客户资料成功！<br/>"
                                        + "<li><a href='RemindItem.aspx?clientid=" + clientInfo.ClientId + "' >添加预约提醒</a></li>"
                                        + "<li><a href='ClientAnnal.aspx?id=" + clientInfo.ClientId + "' >添加联系记录</a></li>",
                        "ClientShow.aspx?ClientId=" + clientInfo.ClientId + "&ClientName=" + clientInfo.ClientName);
                }
                else
                {
                    WriteSuccessMsg("保存客户资料成功！", "ClientManage.aspx");
                }
            }
            else
            {
                // Any false flag ends in the same generic failure message, whichever write
                // returned false.
                WriteErrMsg("保存客户资料失败！", "");
            }
        }

        #region 获取个人、企业客户信息、获取客户信息

        /// <summary>
        /// Builds a contacter from the personal-client tabs. Outside modify mode ContacterId stays
        /// 0, which makes BtnSave_Click insert. The client name becomes TrueName and the current
        /// admin is always the owner. The two user controls then fill the personal and liaison
        /// fields into the same object.
        /// </summary>
        private ContacterInfo GetContacterInfo(int clientId)
        {
            ContacterInfo contacterInfo = new ContacterInfo();
            if (HdnAction.Value == "modify")
            {
                contacterInfo.ContacterId = DataConverter.CLng(HdnContacterId.Value);
            }
            contacterInfo.ClientId = clientId;
            contacterInfo.Department = TxtDepartment.Text;
            contacterInfo.Position = TxtPosition.Text;
            contacterInfo.Operation = TxtOperation.Text;
            contacterInfo.Title = TxtTitle.Text;
            contacterInfo.Owner = Framework.Components.PEContext.Current.Admin.AdminName;
            contacterInfo.TrueName = TxtClientName.Text.Trim();
            contacterInfo.Company = TxtCompany.Text;
            contacterInfo.Department = TxtDepartment.Text;
            contacterInfo.Position = TxtPosition.Text;
            contacterInfo.Operation = TxtOperation.Text;
            contacterInfo.Title = TxtTitle.Text;
            contacterInfo.CompanyAddress = TxtCompanyAddress.Text.Trim();
            PersonalInformation1.GetContacter(contacterInfo);               //获取个人基本信息
            LiaisonInformation1.GetContacter(contacterInfo);                //获取联系方式信息

            return contacterInfo;
        }

        /// <summary>
        /// Builds the company from the enterprise tabs. Outside modify mode CompanyId stays 0,
        /// which leads to an insert. The choice-set dropdown values are parsed with CLng, and
        /// Fields gets the custom-field values read back from RepCompanyModel.
        /// </summary>
        private CompanyInfo GetCompanyInfo(int clientId)
        {
            CompanyInfo companyInfo = new CompanyInfo();
            if (HdnAction.Value == "modify")
            {
                companyInfo.CompanyId = DataConverter.CLng(HdnCompanyId.Value);
            }
            companyInfo.ClientId = clientId;
            companyInfo.Country = Region.Country;
            companyInfo.Province = Region.Province;
            companyInfo.City = Region.City;
            companyInfo.Address = TxtAddress.Text.Trim();
            companyInfo.ZipCode = TxtZipCode.Text;
            companyInfo.Phone = TxtPhone.Text.Trim();
            companyInfo.Fax = TxtFax1.Text;
            companyInfo.Homepage = TxtHomepage1.Text;
            companyInfo.BankOfDeposit = TxtBankOfDeposit.Text;
            companyInfo.BankAccount = TxtBankAccount.Text;
            companyInfo.TaxNum = TxtTaxNum.Text;

            companyInfo.StatusInField = DataConverter.CLng(DropStatusInField.SelectedValue);        //行业地位
            companyInfo.CompanySize = DataConverter.CLng(DropCompanySize.SelectedValue);            //公司规模
            companyInfo.BusinessScope = TxtBusinessScope.Text;      //业务范围
            companyInfo.AnnualSales = TxtAnnualSales.Text;          //年销售额  
            companyInfo.ManagementForms = DataConverter.CLng(DropManagementForms.SelectedValue);    //经营范围
            companyInfo.RegisteredCapital = TxtRegisteredCapital.Text;//注册资本

            // The custom fields are gathered as a DataTable so that Company.AddCompanyOption or
            // UpdateCompanyOption can write them to the model table.
            companyInfo.Fields = GetDataTableFromRepeater(RepCompanyModel);
            return companyInfo;
        }

        /// <summary>
        /// Builds the client from the form. On modify the id comes from HdnClientId. On "add" it is
        /// predicted as the current maximum plus one, so with a highest id of 41 the new client,
        /// company and contacter all use 42.
        /// </summary>
        private ClientInfo GetClientInfo()
        {
            ClientInfo clientInfo = new ClientInfo();
            clientInfo.ClientId = DataConverter.CLng(HdnClientId.Value);
            if (HdnAction.Value == "add")
            {
                clientInfo.ClientId = Client.GetMaxId() + 1;
            }
            clientInfo.ClientName = TxtClientName.Text.Trim();
            clientInfo.ClientNum = TxtClientNum.Text;
            clientInfo.ShortedForm = TxtShortedForm.Text.Trim();
            clientInfo.ParentId = DataConverter.CLng(ClientSelect.DataKey);

            clientInfo.Area = DataConverter.CLng(DropArea.SelectedValue);                                //市场区域
            clientInfo.ClientField = DataConverter.CLng(DropClientField.SelectedValue);                  //客户行业
            clientInfo.ValueLevel = DataConverter.CLng(DropValueLevel.SelectedValue);                    //价值评估
            clientInfo.CreditLevel = DataConverter.CLng(DropCreditLevel.SelectedValue);                  //信用等级
            clientInfo.Importance = DataConverter.CLng(DropImportance.SelectedValue);                    //重要程度
            clientInfo.ConnectionLevel = DataConverter.CLng(DropConnectionLevel.SelectedValue);          //联系程度
            clientInfo.SourceType = DataConverter.CLng(DropSourceType.SelectedValue);                    //客户来源
            clientInfo.PhaseType = DataConverter.CLng(DropPhaseType.SelectedValue);                      //客户阶段
            clientInfo.GroupId = DataConverter.CLng(DropGroupID.SelectedValue);                          //客户组别

            clientInfo.ClientType = DataConverter.CLng(RadlClientType.SelectedValue);                       //客户类别
            clientInfo.Remark = TxtRemark.Text;                     //备注
            // Uses the picked owner only when the assignment row is shown. Otherwise it keeps
            // HdnAdminName, which is the current admin on add and the stored owner on modify.
            clientInfo.Owner = Owner.Visible ? SelectOwner.Text : HdnAdminName.Value;
            return clientInfo;
        }

        #endregion

        #region 检查是否可行数据

        /// <summary>
        /// 判断两个字符串是否相同
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <returns></returns>
        private bool CompareString(string s1, string s2)
        {
            // Case-insensitive comparison after trimming both sides, so " Acme " equals "acme".
            // Neither argument may be null, because each one is trimmed.
            return string.Compare(s1.Trim(), s2.Trim(), true) == 0 ? true : false;
        }

        /// <summary>
        /// Returns false when any validator fails or when any duplicate or missing-contacter
        /// message was collected. The messages are shown as HTML list items in LblError.
        /// </summary>
        private bool CheckData()
        {
            if (!Page.IsValid)
            {
                return false;
            }

            StringBuilder error = new StringBuilder();
            IList<ClientInfo> clientName = new List<ClientInfo>();
            IList<ClientInfo> shortedForm = new List<ClientInfo>();
            // Searches for other clients with the same name on add, or on modify when the name
            // differs from the original kept in ViewState. An unchanged name therefore never
            // matches the client being edited.
            if (HdnAction.Value == "add" ||
                (HdnAction.Value == "modify" && (!CompareString(TxtClientName.Text, ViewState["OldClientName"].ToString()))))
            {
                clientName = Client.CheckSameData("ClientName", TxtClientName.Text.Trim());         //判断客户名称相同的记录
            }
            if (HdnAction.Value == "add" ||
                (HdnAction.Value == "modify" && (!CompareString(TxtShortedForm.Text, ViewState["OldShortedForm"].ToString()))))
            {
                shortedForm = Client.CheckSameData("ShortedForm", TxtShortedForm.Text.Trim());         //判断助记名称相同的记录
            }
            if (clientName.Count > 0)
            {
                // Each match becomes a link to its ClientShow page, with the name HTML-encoded and
                // a separator after it.
                error.Append("<li>相同客户名称的有：");
                foreach (ClientInfo clientInfo in clientName)
                {
                    error.Append("<a href='ClientShow.aspx?ClientId=").Append(clientInfo.ClientId).Append("'>")
                             .Append(HttpUtility.HtmlEncode(clientInfo.ClientName)).Append("</a>、");
                }
                // Replace works on the whole builder, so every separator collected so far,
                // including ones from earlier lists, is turned into a space before the item is
                // closed.
                error.Replace('、', ' ').Append("</li>");
            }
            if (shortedForm.Count > 0)
            {
                error.Append("<li>相同助记名称的客户有：");
                foreach (ClientInfo clientInfo in shortedForm)
                {
                    error.Append("<a href='ClientShow.aspx?ClientId=").Append(clientInfo.ClientId).Append("'>")
                             .Append(HttpUtility.HtmlEncode(clientInfo.ClientName)).Append("</a>、");
                }
                error.Replace('、', ' ').Append("</li>");
            }
            // Phone, address and main-contacter checks apply only when enterprise is selected.
            if (DataConverter.CLng(RadlClientType.SelectedValue) == (int)ClientType.Enterprise) //企业客户时才判断
            {
                // Phone and address duplicates are searched only when the stored old type is 0.
                // Each one is searched only when the field is non-empty and, on modify, when it
                // differs from the original in ViewState.
                if (DataConverter.CLng(Session["oldClientType"]) == 0)
                {
                    //检测电话是否重复
                    if (!string.IsNullOrEmpty(TxtPhone.Text))   //电话
                    {
                        if (HdnAction.Value == "add" ||
                            (HdnAction.Value == "modify" && (!CompareString(TxtPhone.Text, ViewState["OldPhone"].ToString()))))
                        {
                            IList<ClientInfo> phone = Client.CheckSameDataByEnterpriser("Phone", TxtPhone.Text.Trim());         //判断联系电话相同的记录
                            if (phone.Count > 0)
                            {
                                error.Append("<li>相同联系电话的客户有：");
                                foreach (ClientInfo clientInfo in phone)
                                {
                                    error.Append("<a href='ClientShow.aspx?ClientId=").Append(clientInfo.ClientId).Append("'>")
                                             .Append(HttpUtility.HtmlEncode(clientInfo.ClientName)).Append("</a>、");
                                }
                                error.Replace('、', ' ').Append("</li>");
                            }
                        }
                    }

                    //检测联系地址是否重复
                    if (!string.IsNullOrEmpty(TxtAddress.Text))       //联系地址
                    {
                        if (HdnAction.Value == "add" ||
                            (HdnAction.Value == "modify" && (!CompareString(TxtAddress.Text, ViewState["Address"].ToString()))))
                        {
                            IList<ClientInfo> address = Client.CheckSameDataByEnterpriser("Address", TxtAddress.Text.Trim());         //判断联系地址相同的记录
                            if (address.Count > 0)
                            {
                                error.Append("<li>相同联系地址的客户有：");
                                foreach (ClientInfo clientInfo in address)
                                {
                                    error.Append("<a href='ClientShow.aspx?ClientId=").Append(clientInfo.ClientId).Append("'>")
                                             .Append(HttpUtility.HtmlEncode(clientInfo.ClientName)).Append("</a>、");
                                }
                                error.Replace('、', ' ').Append("</li>");
                            }
                        }
                    }
                }

                // An enterprise must already have at least one main contacter added in the
                // MainContacter control.
                if (this.MainContacter1.ContacterInfoList.Count < 1)
                {
                    error.Append("<li>请先执行主联系人添加操作！</li>");
                }
            }

            // Any collected message blocks the save and is shown under a bold heading. With no
            // messages, the label is cleared and hidden.
            if (error.Length > 0)
            {
                LblError.Visible = true;
                LblError.Text = "<strong>错误提示：</strong><br/>" + error.ToString();
                return false;
            }
            else
            {
                LblError.Text = string.Empty;
                LblError.Visible = false;
                return true;
            }
        }

        #endregion

        #endregion


        /// <summary>
        /// In modify mode, when the type radio is moved away from the loaded type, the tab for the
        /// new type is bound. Enterprise gets its option dropdowns and company custom fields.
        /// Personal gets the user-model custom fields. Each branch publishes its own model id key
        /// in Context.Items.
        /// </summary>
        protected void RadlClientType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (HdnAction.Value == "modify" && HdnClientType.Value != RadlClientType.SelectedValue)
            {
                if (DataConverter.CLng(RadlClientType.SelectedValue) != (int)ClientType.Personal)
                {
                    Accessories.Choiceset.DropDownListDataBind("PE_Company", "StatusInField", DropStatusInField);
                    Accessories.Choiceset.DropDownListDataBind("PE_Company", "CompanySize", DropCompanySize);
                    Accessories.Choiceset.DropDownListDataBind("PE_Company", "ManagementForms", DropManagementForms);

                    int modelId = ModelManager.GetModelInfoByModelType(ModelType.CompanyModel).ModelId;
                    Context.Items.Add("CompanyOptionModelID", modelId);

                    RepCompanyModel.DataSource = Field.GetFieldList(modelId, false);
                    RepCompanyModel.DataBind();
                }
                else
                {
                    int modelId = ModelManager.GetModelInfoByModelType(ModelType.UserModel).ModelId;
                    Context.Items.Add("UserOptionModelID", modelId);

                    RepModel.DataSource = Field.GetFieldList(modelId, false);
                    RepModel.DataBind();
                }
            }
        }

        #region 客户修改历史

        /// <summary>
        /// Compares the saved client with the oleClientInfo snapshot taken in ModifyInitialize.
        /// With no snapshot the list is returned unchanged. For choice-set fields, the old value is
        /// looked up as text by its stored number and the new text is read from the dropdown's
        /// selected item. The type labels map 0 to enterprise and every other value to personal.
        /// </summary>
        private IList<ClientHistoryItemInfo> AddModifyItem(ClientInfo newInfo, IList<ClientHistoryItemInfo> list)
        {
            int logID = ClientHistory.ClientHistoryID;
            ClientInfo info = Session["oleClientInfo"] as ClientInfo;
            if (info == null)
            {
                return list;
            }
            if (newInfo.ParentId != info.ParentId)
            {
                // The old parent name is looked up by the stored parent id. The new one is taken
                // from the picker's display text.
                list.Add(AddItemInfo("上级客户", Client.GetClientById(info.ParentId).ClientName, ClientSelect.Text));
            }
            if (newInfo.ClientNum != info.ClientNum)
            {
                list.Add(AddItemInfo("客户编号", info.ClientNum, newInfo.ClientNum));
            }
            if (newInfo.ClientType != info.ClientType)
            {
                list.Add(AddItemInfo("客户类别", info.ClientType == 0 ? "企业客户" : "个人客户", newInfo.ClientType == 0 ? "企业客户" : "个人客户"));
            }
            if (newInfo.ClientName != info.ClientName)
            {
                list.Add(AddItemInfo("客户名称", info.ClientName, newInfo.ClientName));
            }
            if (newInfo.ShortedForm != info.ShortedForm)
            {
                list.Add(AddItemInfo("助记名称", info.ShortedForm, newInfo.ShortedForm));
            }
            if (newInfo.Area != info.Area)
            {
                list.Add(AddItemInfo("区域", Accessories.Choiceset.GetDataText("PE_Client", "Area", info.Area), DropArea.SelectedItem.Text));
            }
            if (newInfo.ClientField != info.ClientField)
            {
                list.Add(AddItemInfo("行业", Accessories.Choiceset.GetDataText("PE_Client", "ClientField", info.ClientField), DropClientField.SelectedItem.Text));
            }
            if (newInfo.ValueLevel != info.ValueLevel)
            {
                list.Add(AddItemInfo("价值评估", Accessories.Choiceset.GetDataText("PE_Client", "ValueLevel", info.ValueLevel), DropValueLevel.SelectedItem.Text));
            }
            if (newInfo.CreditLevel != info.CreditLevel)
            {
                list.Add(AddItemInfo("信用等级", Accessories.Choiceset.GetDataText("PE_Client", "CreditLevel", info.CreditLevel), DropCreditLevel.SelectedItem.Text));
            }
            if (newInfo.Importance != info.Importance)
            {
                list.Add(AddItemInfo("重要程度", Accessories.Choiceset.GetDataText("PE_Client", "Importance", info.Importance), DropImportance.SelectedItem.Text));
            }
            if (newInfo.ConnectionLevel != info.ConnectionLevel)
            {
                list.Add(AddItemInfo("关系等级", Accessories.Choiceset.GetDataText("PE_Client", "ConnectionLevel", info.ConnectionLevel), DropConnectionLevel.SelectedItem.Text));
            }
            if (newInfo.GroupId != info.GroupId)
            {
                list.Add(AddItemInfo("客户组别", Accessories.Choiceset.GetDataText("PE_Client", "GroupId", info.GroupId), DropGroupID.SelectedItem.Text));
            }
            if (newInfo.SourceType != info.SourceType)
            {
                list.Add(AddItemInfo("客户来源", Accessories.Choiceset.GetDataText("PE_Client", "SourceType", info.SourceType), DropSourceType.SelectedItem.Text));
            }
            if (newInfo.PhaseType != info.PhaseType)
            {
                list.Add(AddItemInfo("阶段", Accessories.Choiceset.GetDataText("PE_Client", "PhaseType", info.PhaseType), DropPhaseType.SelectedItem.Text));
            }
            if (newInfo.Remark != info.Remark)
            {
                list.Add(AddItemInfo("备注", info.Remark, newInfo.Remark));
            }
            if (newInfo.Owner != info.Owner)
            {
                list.Add(AddItemInfo("所有者", info.Owner, newInfo.Owner));
            }
            return list;
        }

        /// <summary>
        /// Compares the saved personal contacter with the oleContacterInfo snapshot, field by
        /// field. With no snapshot the list is returned unchanged. A UserName change counts only
        /// when the new value is not null, and Sex is logged through its ToString text.
        /// </summary>
        private IList<ClientHistoryItemInfo> AddModifyItem(ContacterInfo newInfo, IList<ClientHistoryItemInfo> list)
        {
            ContacterInfo info = Session["oleContacterInfo"] as ContacterInfo;
            if (info == null)
            {
                return list;
            }
            if (newInfo.UserName != info.UserName && newInfo.UserName != null)
            {
                list.Add(AddItemInfo("用户名", info.UserName, newInfo.UserName));
            }
            if (newInfo.TrueName != info.TrueName)
            {
                list.Add(AddItemInfo("真实姓名", info.TrueName, newInfo.TrueName));
            }
            if (newInfo.Sex != info.Sex)
            {
                list.Add(AddItemInfo("用户性别", info.Sex.ToString(), newInfo.Sex.ToString()));
            }

            if (newInfo.Title != info.Title)
            {
                list.Add(AddItemInfo("称谓", info.Title, newInfo.Title));
            }
            if (newInfo.Company != info.Company)
            {
                list.Add(AddItemInfo("单位名称", info.Company, newInfo.Company));
            }
            if (newInfo.Department != info.Department)
            {
                list.Add(AddItemInfo("所属部门", info.Department, newInfo.Department));
            }
            if (newInfo.Position != info.Position)
            {
                list.Add(AddItemInfo("职务", info.Position, newInfo.Position));
            }
            if (newInfo.Operation != info.Operation)
            {
                list.Add(AddItemInfo("负责业务", info.Operation, newInfo.Operation));
            }
            if (newInfo.CompanyAddress != info.CompanyAddress)
            {
                list.Add(AddItemInfo("单位地址", info.CompanyAddress, newInfo.CompanyAddress));
            }
            if (newInfo.Email != info.Email)
            {
                list.Add(AddItemInfo("备用邮箱", info.Email, newInfo.Email));
            }
            if (newInfo.Homepage != info.Homepage)
            {
                list.Add(AddItemInfo("相关网址", info.Homepage, newInfo.Homepage));
            }
            if (newInfo.QQ != info.QQ)
            {
                list.Add(AddItemInfo("QQ号码", info.QQ, newInfo.QQ));
            }
            if (newInfo.Icq != info.Icq)
            {
                list.Add(AddItemInfo("ICQ号码", info.Icq, newInfo.Icq));
            }
            if (newInfo.Msn != info.Msn)
            {
                list.Add(AddItemInfo("MSN帐号", info.Msn, newInfo.Msn));
            }
            if (newInfo.Yahoo != info.Yahoo)
            {
                list.Add(AddItemInfo("雅虎通帐号", info.Yahoo, newInfo.Yahoo));
            }
            if (newInfo.UC != info.UC)
            {
                list.Add(AddItemInfo("UC帐号", info.UC, newInfo.UC));
            }
            if (newInfo.Aim != info.Aim)
            {
                list.Add(AddItemInfo("Aim帐号", info.Aim, newInfo.Aim));
            }
            if (newInfo.OfficePhone != info.OfficePhone)
            {
                list.Add(AddItemInfo("办公电话", info.OfficePhone, newInfo.OfficePhone));
            }
            if (newInfo.HomePhone != info.HomePhone)
            {
                list.Add(AddItemInfo("住宅电话", info.HomePhone, newInfo.HomePhone));
            }
            if (newInfo.Phs != info.Phs)
            {
                list.Add(AddItemInfo("小灵通", info.Phs, newInfo.Phs));
            }
            if (newInfo.Fax != info.Fax)
            {
                list.Add(AddItemInfo("传真号码", info.Fax, newInfo.Fax));
            }
            if (newInfo.Mobile != info.Mobile)
            {
                list.Add(AddItemInfo("移动电话", info.Mobile, newInfo.Mobile));
            }
            if (newInfo.Country != info.Country)
            {
                list.Add(AddItemInfo("国家/地区", info.Country, newInfo.Country));
            }
            if (newInfo.Province != info.Province)
            {
                list.Add(AddItemInfo("省市/州", info.Province, newInfo.Province));
            }
            if (newInfo.City != info.City)
            {
                list.Add(AddItemInfo("城市", info.City, newInfo.City));
            }
            if (newInfo.Address != info.Address)
            {
                list.Add(AddItemInfo("联系地址", info.Address, newInfo.Address));
            }
            if (newInfo.ZipCode != info.ZipCode)
            {
                list.Add(AddItemInfo("邮政编码", info.ZipCode, newInfo.ZipCode));
            }
            if (newInfo.IdCard != info.IdCard)
            {
                list.Add(AddItemInfo("证件号码", info.IdCard, newInfo.IdCard));
            }
            return list;
        }

        /// <summary>
        /// Compares the saved company with the oleCompanyInfo snapshot. With no snapshot the list
        /// is returned unchanged. CompanyName and CompanyIntro changes count only when the new
        /// value is non-empty. The three choice fields log old text from the choice set and new
        /// text from the dropdowns.
        /// </summary>
        private IList<ClientHistoryItemInfo> AddModifyItem(CompanyInfo newInfo, IList<ClientHistoryItemInfo> list)
        {
            int logID = ClientHistory.ClientHistoryID;
            CompanyInfo info = Session["oleCompanyInfo"] as CompanyInfo;
            if (info == null)
            {
                return list;
            }
            if (newInfo.CompanyName != info.CompanyName && !string.IsNullOrEmpty(newInfo.CompanyName))
            {
                list.Add(AddItemInfo("单位名称", info.CompanyName, newInfo.CompanyName));
            }
            if (newInfo.Country != info.Country)
            {
                list.Add(AddItemInfo(" 国家/地区", info.Country, newInfo.Country));
            }
            if (newInfo.Province != info.Province)
            {
                list.Add(AddItemInfo("省市/州郡", info.Province, newInfo.Province));
            }
            if (newInfo.City != info.City)
            {
                list.Add(AddItemInfo("城市", info.City, newInfo.City));
            }
            if (newInfo.Address != info.Address)
            {
                list.Add(AddItemInfo("联系地址", info.Address, newInfo.Address));
            }
            if (newInfo.ZipCode != info.ZipCode)
            {
                list.Add(AddItemInfo("邮政编码", info.ZipCode, newInfo.ZipCode));
            }
            if (newInfo.Phone != info.Phone)
            {
                list.Add(AddItemInfo("电话", info.Phone, newInfo.Phone));
            }
            if (newInfo.Fax != info.Fax)
            {
                list.Add(AddItemInfo("传真号码", info.Fax, newInfo.Fax));
            }
            if (newInfo.Homepage != info.Homepage)
            {
                list.Add(AddItemInfo("相关网址", info.Homepage, newInfo.Homepage));
            }
            if (newInfo.BankOfDeposit != info.BankOfDeposit)
            {
                list.Add(AddItemInfo("开户银行", info.BankOfDeposit, newInfo.BankOfDeposit));
            }
            if (newInfo.BankAccount != info.BankAccount)
            {
                list.Add(AddItemInfo("银行账户", info.BankAccount, newInfo.BankAccount));
            }
            if (newInfo.TaxNum != info.TaxNum)
            {
                list.Add(AddItemInfo("税号", info.TaxNum, newInfo.TaxNum));
            }
            if (newInfo.StatusInField != info.StatusInField)
            {
                list.Add(AddItemInfo("行业地位", Accessories.Choiceset.GetDataText("PE_Company", "StatusInField", info.StatusInField), DropStatusInField.SelectedItem.Text));
            }
            if (newInfo.CompanySize != info.CompanySize)
            {
                list.Add(AddItemInfo("公司规模", Accessories.Choiceset.GetDataText("PE_Company", "CompanySize", info.CompanySize), DropCompanySize.SelectedItem.Text));
            }
            if (newInfo.BusinessScope != info.BusinessScope)
            {
                list.Add(AddItemInfo("业务范围", info.BusinessScope, newInfo.BusinessScope));
            }
            if (newInfo.AnnualSales != info.AnnualSales)
            {
                list.Add(AddItemInfo("年销售额", info.AnnualSales, newInfo.AnnualSales));
            }
            if (newInfo.ManagementForms != info.ManagementForms)
            {
                list.Add(AddItemInfo("经营状态", Accessories.Choiceset.GetDataText("PE_Company", "ManagementForms", info.ManagementForms), DropManagementForms.SelectedItem.Text));
            }
            if (newInfo.RegisteredCapital != info.RegisteredCapital)
            {
                list.Add(AddItemInfo("注册资本", info.RegisteredCapital, newInfo.RegisteredCapital));
            }
            if (newInfo.CompanyIntro != info.CompanyIntro && !string.IsNullOrEmpty(newInfo.CompanyIntro))
            {
                list.Add(AddItemInfo("公司简介", info.CompanyIntro, newInfo.CompanyIntro));
            }
            return list;
        }

        /// <summary>
        /// Creates one history item linked to the current ClientHistory.ClientHistoryID, so it must
        /// be called after AddClientHistory has opened the entry.
        /// </summary>
        private ClientHistoryItemInfo AddItemInfo(string FieldName, string oldValue, string newValue)
        {
            return new ClientHistoryItemInfo() { ClientHistoryId = ClientHistory.ClientHistoryID, FieldName = FieldName, OldValue = oldValue, NewValue = newValue };
        }

        #endregion
        /// <summary>
        /// Reads the custom-field values typed into a field repeater into a DataTable. The current
        /// action is passed along to ModelUtility.
        /// </summary>
        private DataTable GetDataTableFromRepeater(Repeater rpt)
        {
            ModelUtility modelUtility = new ModelUtility();
            return modelUtility.GetDataTableFromRepeater(rpt, HdnAction.Value);
        }
    }
}
