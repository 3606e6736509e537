/*
 * Adds or edits a CRM contact, including the extra fields defined for the contact model. Page_Load
 * reads Action, defaulting to Add. In Modify mode EvaluateToForm fills the fixed fields and loads
 * the stored extra-field values into contentDataTable. Only after that is the repeater bound, so
 * RptUserOption_OnItemDataBound can copy those values into each field control. On save,
 * BtnSave_Click gathers the form into a ContacterInfo, turns the repeater's field controls into a
 * table with GetDataTableFromRepeater, and writes the contact and its extra fields through
 * Contacter and Users. PathReplaceLable and PathLableReplace convert between path labels and real
 * paths.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.SiteConfig;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.SiteFactory.WebSite.Controls.Crm;
using DradeZo.SiteFactory.WebSite.Controls.FieldControl;
namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class ContacterUI : AdminPage
    {
        /// <summary>
        /// Holds the Action from the query string. It is read again on every request, because both
        /// the save handler and the item binding branch on Modify.
        /// </summary>
        private String m_action;

        /// <summary>
        /// Holds the edited contact's stored extra-field values. Only EvaluateToForm fills it, so
        /// it is read only in Modify mode.
        /// </summary>
        protected DataTable contentDataTable;

        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager SmgeRegion;
        protected CrmSelectControl ClientSelect;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrClientId;
        protected CrmSelectControl SelectContacter;
        protected TextBox TxtTrueName;
        protected TextBox TxtTitle;
        protected TextBox TxtDepartment;
        protected TextBox TxtPosition;
        protected TextBox TxtOperation;
        protected RadioButtonList RadlUserType;
        protected LiaisonInformation LiaisonInformation1;
        protected PersonalInformation PersonalInformation1;
        protected Repeater RptUserOption;
        protected Button BtnSave;

        protected void Page_Load(object sender, EventArgs e)
        {
            m_action = RequestString("Action", "Add");

            if (!Page.IsPostBack)
            {
                
                if (m_action == "Modify")
                {
                    EvaluateToForm();
                }
                else
                {
                    // When a contact is added from a client, ClientID preselects that client by
                    // name and key.
                    int nClientID = RequestInt32("ClientID");
                    if (nClientID > 0)
                    {
                        ClientSelect.Text = Client.GetClientNameById(nClientID);
                        ClientSelect.DataKey = nClientID.ToString();
                    }
                }
                // The repeater is bound after EvaluateToForm because OnItemDataBound reads
                // contentDataTable, which must already hold the stored values.
                RptUserOption.DataSource = Field.GetFieldList(ModelType.ContactModel, false);
                RptUserOption.DataBind();
                
            }
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            // Checks the client key, the true name and the liaison control before the record is
            // built.
            if (string.IsNullOrEmpty(ClientSelect.DataKey))
            {
                WriteErrMsg("请选择对应的客户！");
            }

            if (string.IsNullOrEmpty(TxtTrueName.Text))
            {
                WriteErrMsg("真实姓名不能为空！");
            }
            if (!LiaisonInformation1.IsValid)
            {
                WriteErrMsg("输入的数据有错误，请认真检查！");
            }

            ContacterInfo contater = new ContacterInfo();
            int id;
            // A new contact gets the next id after the current maximum, so with a highest stored
            // id of 41 it gets 42. An edit keeps the ContacterId from the query string.
            if (m_action != "Modify")
            {
                id = Contacter.GetMaxId() + 1;
            }
            else
            {
                id = RequestInt32("ContacterId");
            }
            contater.ContacterId = id;
            contater.ClientId = DataConverter.CLng(ClientSelect.DataKey);
            contater.ParentId = DataConverter.CLng(SelectContacter.DataKey);
            // The radio values are the numeric enum values, because EvaluateToForm selects by the
            // int formatted with D. Enum.Parse accepts such numeric strings, so the value "2"
            // gives the member whose value is 2.
            contater.UserType =
                (ContacterType)Enum.Parse(typeof(ContacterType), RadlUserType.SelectedValue);
            contater.TrueName = TxtTrueName.Text;
            contater.Department = TxtDepartment.Text;
            contater.Position = TxtPosition.Text;
            contater.Operation = TxtOperation.Text;
            contater.Title = TxtTitle.Text;
            contater.Owner = PEContext.Current.Admin.AdminName;
            // Extra-field values go onto the contact as a table before the two user controls add
            // their personal and liaison fields.
            DataTable dt = GetDataTableFromRepeater();
            contater.Fields = dt;
            PersonalInformation1.GetContacter(contater);
            LiaisonInformation1.GetContacter(contater);

            // The contact model's table name tells Users where the extra-field rows are stored.
            ModelInfo modelInfo = ModelManager.GetModelInfoByModelType(ModelType.ContactModel);
            String tableName = modelInfo.TableName;

            bool isOk;
            if (m_action != "Modify")
            {
                // isOk comes from the Contacter call alone. The Users call that writes the extra
                // fields follows it.
                isOk = Contacter.Add(contater);
                Users.AddUserOption(tableName, contater);


            }
            else
            {
                isOk = Contacter.Update(contater);
                Users.UpdateUserOption(tableName, contater);
            }
            if (isOk)
            {
                WriteSuccessMsg("保存联系人信息成功！", "ContacterManage.aspx");
            }
            else
            {
                WriteErrMsg("保存联系人信息失败！");
            }
        }

        private void EvaluateToForm()
        {
            // Loads the contact named by ContacterId, then its parent and client for the display
            // texts.
            ContacterInfo contater = Contacter.GetContacterById(RequestInt32("ContacterId"));
            ContacterInfo parentContacter = Contacter.GetContacterById(contater.ParentId);
            ClientInfo client = Client.GetClientById(contater.ClientId);
            ClientSelect.Text = client.ShortedForm;
            // A contact without a parent gets an IsNull record back, which is shown as an empty
            // name.
            if (parentContacter.IsNull)
            {
                SelectContacter.Text = "";
            }
            else
            {
                SelectContacter.Text = parentContacter.TrueName;
            }
            TxtTrueName.Text = contater.TrueName;
            TxtTitle.Text = contater.Title;
            SelectContacter.DataKey = contater.ParentId.ToString();
            ClientSelect.DataKey = contater.ClientId.ToString();
            // Selects the radio item whose value is the user type's number, the same text that
            // Enum.Parse reads back on save.
            SetSelectedIndexByValue(RadlUserType, ((int)contater.UserType).ToString("D"));
            TxtDepartment.Text = contater.Department;
            TxtPosition.Text = contater.Position;
            TxtOperation.Text = contater.Operation;
            PersonalInformation1.SetContacter(contater);
            LiaisonInformation1.SetContacter(contater);

            // Extra-field values are loaded only for an existing contact. Otherwise
            // contentDataTable stays null.
            ContacterInfo info = Contacter.GetContacterById(RequestInt32("ContacterId"));
            if (!info.IsNull)
            {
                contentDataTable = ContentManage.GetModelTypeContentDataById(ModelType.ContactModel, info.ContacterId);
            }
        }

        protected void RptUserOption_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no field control.
            if (e.Item.ItemType == ListItemType.Item
                            || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                FieldControl fieldControl = (FieldControl)e.Item.FindControl("Field");
                FieldInfo fieldInfo = e.Item.DataItem as FieldInfo;
                switch (fieldControl.ControlType)
                {
                    // A category field names a model id in Settings[0] and a field in Settings[1].
                    // If that field does not exist, Field.SetDisabled disables the category field
                    // in the stored settings and its row is hidden.
                    case FieldType.Category:
                        int modelID = DataConverter.CLng(fieldInfo.Settings[0]);
                        if (!Field.FieldExists(modelID, fieldInfo.Settings[1]))
                        {
                            Field.SetDisabled(fieldInfo.FieldName, modelID, true);
                            e.Item.Visible = false;
                        }
                        break;
                    case FieldType.ChannelCategory:
                        // Channel category fields take their value from the NodeId query
                        // parameter.
                        fieldControl.Value = RequestInt32("NodeId").ToString();
                        break;
                }
                // The surrounding Tab element is shown only when the inner DradeZo2007 control is
                // visible.
                HtmlControl c = (HtmlControl)e.Item.FindControl("Tab");
                c.Visible = e.Item.FindControl("Field").FindControl("DradeZo2007").Visible;

                // In Modify mode each control gets its stored value from the first row of
                // contentDataTable, converted by ContentManage.ToFieldType.
                if (m_action == "Modify")
                {
                    switch (fieldControl.ControlType)
                    {
                        case FieldType.File:
                            FileType file = (FileType)fieldControl.FindControl("DradeZo2007");
                            // The file size is read from the column named by Settings[4], the same
                            // column that GetDataTableFromRepeater writes the size to.
                            file.FileSize = ContentManage.ToFieldType(contentDataTable.Rows[0][fieldInfo.Settings[4]].ToString(), fieldInfo.FieldType);
                            break;
                        case FieldType.Content:
                            ContentType content = (ContentType)fieldControl.FindControl("DradeZo2007");
                            content.FieldValue = ContentManage.ToFieldType(contentDataTable.Rows[0][fieldInfo.FieldName].ToString(), fieldInfo.FieldType);
                            // Content fields also restore the DefaultPicurl column as text.
                            content.DefaultPicurl = ContentManage.ToFieldType(contentDataTable.Rows[0]["DefaultPicurl"].ToString(), FieldType.Text);
                            break;
                        case FieldType.Picture:
                            // Pictures at field level 0 also get the uploaded files related to the
                            // UserID query parameter.
                            if (fieldInfo.FieldLevel == 0)
                            {
                                PictureType picture =(PictureType)fieldControl.FindControl("DradeZo2007");
                                picture.UploadFiles = Files.GetInfoFilesRelationlist(RequestInt32("UserID"), InfoFileRelation.GeneralRelativity);
                                               
                            }
                            fieldControl.Value = ContentManage.ToFieldType(contentDataTable.Rows[0][fieldInfo.FieldName].ToString(), fieldInfo.FieldType);
                            break;
                        default:
                            // All other field types are filled only when a stored row exists.
                            if (contentDataTable.Rows.Count > 0)
                            {
                                fieldControl.Value = ContentManage.ToFieldType(contentDataTable.Rows[0][fieldInfo.FieldName].ToString(), fieldInfo.FieldType);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Collects one row per repeater field, holding name, value, type and level, for saving.
        /// Label and Separator fields produce no row, and a File field can produce two.
        /// </summary>
        private DataTable GetDataTableFromRepeater()
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("FieldName");
            dataTable.Columns.Add("FieldValue");
            dataTable.Columns.Add("FieldType");
            dataTable.Columns.Add("FieldLevel");

            foreach (RepeaterItem item in RptUserOption.Items)
            {
                FieldControl fieldControl = (FieldControl)item.FindControl("Field");      
                switch (fieldControl.ControlType)
                {
                    case FieldType.Content:
                        ContentType content =
                            (ContentType)fieldControl.FindControl("DradeZo2007");
                        // Content values pass through StringHelper.RemoveXss before they are
                        // stored.
                        AddNewRows(dataTable, fieldControl.FieldName,StringHelper.RemoveXss( content.FieldValue),
                                   fieldControl.ControlType, fieldControl.FieldLevel);
                        break;
                    case FieldType.Picture:
                        PictureType picture =
                           (PictureType)fieldControl.FindControl("DradeZo2007");
                        AddNewRows(dataTable, fieldControl.FieldName, picture.FieldValue,
                                   fieldControl.ControlType, fieldControl.FieldLevel);
                        break;
                    case FieldType.File:
                        FileType file = (FileType)fieldControl.FindControl("DradeZo2007");
                        AddNewRows(dataTable, fieldControl.FieldName, file.FieldValue,
                                   fieldControl.ControlType, fieldControl.FieldLevel);

                        string[] files = file.FieldValue.Split(new[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string item2 in files)
                        {
                            string[] file2 = item2.Split('|');
                            DataSecurity.UrlEncode(file2[1], true);
                        }
                        // When Settings[3] converts to true, the file size is stored as an extra
                        // row whose field name is Settings[4].
                        if (DataConverter.CBoolean(fieldControl.Settings[3]))
                        {
                            AddNewRows(dataTable, fieldControl.Settings[4], file.FileSize,
                                       fieldControl.ControlType, fieldControl.FieldLevel);
                        }
                        break;
                    case FieldType.MultiplePhoto:
                        MultiplePhotoType multiplePhoto = (MultiplePhotoType)fieldControl.FindControl("DradeZo2007");
                        AddNewRows(dataTable, fieldControl.FieldName, multiplePhoto.FieldValue, fieldControl.ControlType, fieldControl.FieldLevel);

                        string[] files2 = multiplePhoto.FieldValue.Split(new[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string item2 in files2)
                        {
                            string[] file2 = item2.Split('|');
                            DataSecurity.UrlEncode(file2[1]);
                        }

                        break;
                    case FieldType.ListBox:
                        AddNewRows(dataTable, fieldControl.FieldName, fieldControl.Value,
                                     fieldControl.ControlType, fieldControl.FieldLevel);
                        break;
                    case FieldType.Text:
                    case FieldType.Num:
                    case FieldType.Money:
                    case FieldType.Date:
                    case FieldType.SingleLineText:
                        AddNewRows(dataTable, fieldControl.FieldName, fieldControl.Value,
                         fieldControl.ControlType, fieldControl.FieldLevel);
                        break;
                    case FieldType.Label:
                    case FieldType.Separator:
                        break;
                    case FieldType.Hidden:
                    // Hidden, Udf and unknown types are stored from the control's Value, like the
                    // plain text types.
                    case FieldType.Udf:
                    default:
                        AddNewRows(dataTable, fieldControl.FieldName, fieldControl.Value,
                         fieldControl.ControlType, fieldControl.FieldLevel);
                        break;
                }
            }
            return dataTable;
        }

        private void AddNewRows(DataTable dataTable, string fieldName, string fieldValue, FieldType fieldType,
                                int fieldLevel)
        {
            // Rows are appended in repeater order into the four columns that
            // GetDataTableFromRepeater creates.
            DataRow newRow = dataTable.NewRow();
            newRow["FieldName"] = fieldName;
            newRow["FieldValue"] = fieldValue;
            newRow["FieldType"] = fieldType;
            newRow["FieldLevel"] = fieldLevel;
            dataTable.Rows.Add(newRow);
        }

        /// <summary>
        /// 将"{PE.SiteConfig.ApplicationPath/}"/"{PE.SiteConfig.uploaddir/}"替换成真实值
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private string PathReplaceLable(string content)
        {
            // Each case-insensitive match is replaced with String.Replace, which swaps every
            // occurrence of that exact text. A later match with the same spelling therefore finds
            // nothing left to replace. For example, {pe.siteconfig.ApplicationPath/}img.jpg
            // becomes the site's virtual path followed by img.jpg.
            string returnContent = content;
            string matchLabel = @"{PE\.SiteConfig\.ApplicationPath\/}";
            MatchCollection mc = Regex.Matches(returnContent, matchLabel, RegexOptions.IgnoreCase);
            foreach (Match m in mc)
            {
                returnContent = returnContent.Replace(m.Value, SiteInfo.VirtualPath);
            }

            // The upload directory label is handled the same way, after the application path.
            matchLabel = @"{PE\.SiteConfig\.uploaddir\/}";
            mc = Regex.Matches(returnContent, matchLabel, RegexOptions.IgnoreCase);
            foreach (Match m in mc)
            {
                returnContent = returnContent.Replace(m.Value, SiteOption.UploadDir);
            }
            return returnContent;
        }

        /// <summary>
        /// 才真实值转换为lable
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private string PathLableReplace(string content)
        {
            // Replacement here is ordinal and case-sensitive. The upload directory is swapped
            // first, so its text is labelled before any virtual path inside it could be.
            content = content.Replace(SiteOption.UploadDir, "{PE.SiteConfig.uploaddir/}");
            // A virtual path of "/" is skipped, since replacing it would turn every slash in the
            // content into a label.
            if (String.CompareOrdinal(SiteInfo.VirtualPath, "/") != 0)
            {
                content = content.Replace(SiteInfo.VirtualPath, "{PE.SiteConfig.ApplicationPath/}");
            }
            return content;
        }
    }
}
