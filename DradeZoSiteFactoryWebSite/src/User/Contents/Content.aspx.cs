/*
 * Lets a logged-in member add or modify one content item of a given model under a given node.
 * Page_Load reads ModelID, NodeID, Action and GeneralID from the query string, runs the parameter
 * and permission checks, loads the existing row when modifying, and binds the model's field list
 * to the ContentForm repeater. The fields it sets are shared state that the save handlers read
 * later. On save, BtnSave_Click sends "add" to Add and "modify" to Update. Both collect the posted
 * fields as FieldName/FieldValue rows, check the optional verification code, settle the status
 * value and then hand the table to ContentManage.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Resources;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.TemplateEngine;
using DradeZo.TemplateEngine.Model;
using DradeZo.SiteFactory.ExtendedControls;
namespace DradeZo.SiteFactory.WebSite.User.Contents
{
    public partial class Content : UserPage
    {
        /// <summary>
        /// Passed unchanged as the last argument of RepeatItemUtility.ItemDataBind for every bound
        /// field.
        /// </summary>
        private const int index = -1;
        private string m_Action;
        /// <summary>
        /// For "modify", holds the existing content rows loaded in Page_Load; for "add" it stays
        /// null. ContentForm_OnItemDataBound passes it on with each field.
        /// </summary>
        protected DataTable m_ContentData;
        private int m_GeneralId;
        /// <summary>
        /// True when the member may manage their own published items. It lets them open and save
        /// items whose status is 99.
        /// </summary>
        private bool m_ManageSelfPublicInfo;
        private int m_ModelId;
        private int m_NodeId;
        /// <summary>
        /// Node permission result. Add and Update also require it before auto-approving.
        /// </summary>
        private bool m_NodeInput;
        /// <summary>
        /// Together with m_NodeInput, decides whether saved items are set straight to status 99
        /// instead of waiting at 0.
        /// </summary>
        private bool m_NoNeedCheck;
        private UserInfo m_User;

        /// <summary>
        /// When the model defines its own member-side template, the page is rendered from it
        /// through the template engine, using the current query string and the "page" number
        /// (default 1). Otherwise the base page's template is used.
        /// </summary>
        protected override void InitializeTemplate()
        {
            ModelInfo modelInfo = ModelManager.GetModelInfoById(RequestInt32("ModelID"));
            TemplatePath = modelInfo.UserAddContentTemplate;
            
            if (!string.IsNullOrEmpty(TemplatePath))
            {
                TemplateInfo templateInfo = new TemplateInfo
                {
                    QueryList = Request.QueryString,
                    PageName = RebuildPageName(Request.Url.LocalPath, Request.QueryString),
                    TemplateContent = Template.GetTemplateContent(TemplatePath),
                    RootPath = HttpContext.Current.Request.PhysicalApplicationPath,
                    CurrentPage = DataConverter.CLng(Request.QueryString["page"], 1)
                };
                // GetHtml writes its result back into templateInfo, which is why TemplateContent
                // is read from the same object afterwards.
                TemplateTransform.GetHtml(templateInfo);

                TemplateContent = templateInfo.TemplateContent;
            }
            else
            {
                base.InitializeTemplate();
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            m_ModelId = RequestInt32("ModelID");
            m_NodeId = RequestInt32("NodeID");
            m_Action = RequestStringToLower("Action");
            m_GeneralId = RequestInt32("GeneralID");
            // All three values are required: a zero or negative ModelID or NodeID, or an empty
            // Action, shows the parameter error.
            if (m_ModelId <= 0 || m_NodeId <= 0 || string.IsNullOrEmpty(m_Action))
            {
                DynamicPage.WriteUserErrMsg(DynamicPageResources.User_Content_ErrParameterMsg, AppendUrl("NavContent.aspx"));
            }
            //验证是否为绑定关系的栏目模型
            if (ModelManager.CheckBindingModel(m_NodeId, m_ModelId))
            {
                WriteErrMsg(DynamicPageResources.Common_GuestWrite_CheckModel);
            }
            // Loaded here because Add reads its daily publishing limit from this user's purview.
            m_User = Users.GetUsersByUserName(PEContext.Current.User.UserName);
            m_NodeInput = Nodes.CheckNodePermission(m_NodeId);
            m_ManageSelfPublicInfo =
                UserPermissions.AccessCheck(OperateCode.微会员_管理自身信息, m_NodeId);
            m_NoNeedCheck =
                Nodes.IsNodePurview(m_NodeId, OperateCode.微会员_无需审核);
            if (!m_NodeInput)
            {
                DynamicPage.WriteUserErrMsg(DynamicPageResources.User_Content_ErrNodeMsg,
                                            AppendUrl("ContentManage.aspx"));
            }
            if (m_Action == "modify")
            {
                m_ContentData = ContentManage.GetUserContentDataById(m_GeneralId);
                if (m_ContentData.Rows.Count <= 0)
                {
                    DynamicPage.WriteUserErrMsg(DynamicPageResources.User_Content_ErrNoexistMsg, AppendUrl("ContentManage.aspx"));
                }
                // Content already at status 99 can be opened for editing only by members with
                // self-manage permission.
                if (!m_ManageSelfPublicInfo && DataConverter.CLng(m_ContentData.Rows[0]["Status"].ToString()) == 99)
                {
                    DynamicPage.WriteUserErrMsg(DynamicPageResources.User_Content_ErrModifyMsg, AppendUrl("ContentManage.aspx"));
                }
            }
            else
            {
				// Any action other than "modify" is checked against the publish permission for
				// this node.
				if (!UserPermissions.AccessCheck(OperateCode.微会员_发布信息, m_NodeId))
                {
                    DynamicPage.WriteUserErrMsg(DynamicPageResources.User_Content_NavContent_ErrNodePurview,
                        AppendUrl("ContentManage.aspx"));
                }
            }
            if (!IsPostBack)
            {
                System.Collections.Generic.IList<FieldInfo> modelFieldsInfoList = null;
                if (m_Action == "add")
                {
                    modelFieldsInfoList = Field.GetFieldList(m_ModelId, false);
                }
                if (m_Action == "modify")
                {
                    modelFieldsInfoList = Field.GetFieldList(DataConverter.CLng(m_ContentData.Rows[0]["ModelID"].ToString()), false);
                }
                // The verification-code field is appended after all model fields, so it always
                // binds as the last repeater item. Add and Update rely on this position.
                if (ModelManager.GetISEnableVerificationCode(m_ModelId))
                {
                    if (modelFieldsInfoList != null) modelFieldsInfoList.Add(ModelManager.GetValidateCode());
                }
                ContentForm.DataSource = modelFieldsInfoList;
                ContentForm.DataBind();
            }
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (m_Action == "add")
            {
                Add();
            }
            if (m_Action == "modify")
            {
                Update();
            }
        }

        private void Add()
        {
            // Rows come from the form in field order, with the Inputer row appended last by
            // GetDataTableFromRepeater.
            DataTable dataTable = GetDataTableFromRepeater();
            if (ModelManager.GetISEnableVerificationCode(m_ModelId))
            {
                // The code field is the last form field and Inputer follows it, so it sits second
                // from the end. For example, 5 model fields + code + Inputer give 7 rows, and the
                // code is at index 5. The row is removed after the check so it is not saved as
                // content.
                DataRow dr = dataTable.Rows[dataTable.Rows.Count - 2];
                if (HttpContext.Current.Session["ValidateCodeSession"] == null || string.Compare(dr["FieldValue"].ToString(), HttpContext.Current.Session["ValidateCodeSession"].ToString()) != 0)
                {
                    DynamicPage.WriteUserErrMsg(DynamicPageResources.User_Contents_Content_ValidateCode_ErrMsg);
                }
                dataTable.Rows.Remove(dr);
            }
            dataTable = ContentManage.GetNewContentData(dataTable);
            System.Collections.Generic.IList<FieldInfo> modelFieldsInfoList = Field.GetFieldList(m_ModelId, false);
            dataTable = ContentManage.InsertDefaultFieldValue(dataTable, modelFieldsInfoList);
            // A limit of 0 means unlimited. With a limit of 5, a member who has published 4 items
            // today may add one more, while one with 5 gets the send error.
            if (m_User.UserPurview.MaxPublicInfoOneDay == 0 ||
                m_User.UserPurview.MaxPublicInfoOneDay >
                ContentManage.GetTodayPublicInfoCountByUserName(PEContext.Current.User.UserName))
            {
                // Only a status still at "0" is promoted to "99", so other status values chosen in
                // the form are kept.
                if (m_NoNeedCheck && m_NodeInput)
                {
                    DataRow[] dataRows = dataTable.Select("FieldName = 'status'");
                    if (dataRows[0]["FieldValue"].ToString() == "0")
                    {
                        dataRows[0]["FieldValue"] = "99";
                    }
                }
               ModelInfo contentModel= ModelManager.GetModelInfoById(m_ModelId);
               // MaxPerUser 0 disables the per-model cap. With a cap of 3, a member who already
               // has 3 items of this model gets the error.
               if (contentModel.MaxPerUser > 0 && DradeZo.SiteFactory.Bll.Contents.ContentManage.GetUserPostItemsByModeId(m_ModelId, PEContext.Current.User.UserName) >= contentModel.MaxPerUser)
                    {
                        DynamicPage.WriteUserErrMsg(DynamicPageResources.User_UserFriend_FriendGroup_MaxPerUser, "ContentManage.aspx");
                    }
                // Charging runs only after a successful insert, on the same table, which
                // ContentManage.Add has been given.
                if (ContentManage.Add(m_ModelId, dataTable))
                {
                    //会员投稿收费增加支付
                    if (contentModel.EnableCharge)
                    {
                        PermissionContent.AddCharge(dataTable);
                    }
                    int generalId = GetGeneralId(dataTable);
                    DynamicPage.WriteUserSuccessMsg(DynamicPageResources.User_UserFriend_FriendGroup_SuccessMsg,
                                                    AppendUrl("ContentManage.aspx"));
                }
                else
                {
                    DynamicPage.WriteUserErrMsg(DynamicPageResources.User_Contents_AnonmousContent2_ErrAddMsg);
                }
            }
            else
            {
                DynamicPage.WriteUserErrMsg(DynamicPageResources.User_Content_ErrSendMsg);
            }
        }

        /// <summary>
        /// Both helpers take the first row whose FieldName matches and convert its value with
        /// DataConverter.CLng.
        /// </summary>
        private static int GetGeneralId(DataTable dataTable)
        {
            DataRow[] dataRows = dataTable.Select("FieldName = 'generalId'");
            return DataConverter.CLng(dataRows[0]["FieldValue"].ToString());
        }

        private static int GetStatusCode(DataTable dataTable)
        {
            DataRow[] dataRows = dataTable.Select("FieldName = 'status'");
            return DataConverter.CLng(dataRows[0]["FieldValue"].ToString());
        }

        private void Update()
        {
            DataTable dataTable = GetDataTableFromRepeater();
            if (ModelManager.GetISEnableVerificationCode(m_ModelId))
            {
                // Same position rule as in Add: the code row is second from the end, ahead of the
                // appended Inputer row.
                DataRow dr = dataTable.Rows[dataTable.Rows.Count - 2];
                if (HttpContext.Current.Session["ValidateCodeSession"] == null || string.Compare(dr["FieldValue"].ToString(), HttpContext.Current.Session["ValidateCodeSession"].ToString()) != 0)
                {
                    DynamicPage.WriteUserErrMsg(DynamicPageResources.User_Contents_Content_ValidateCode_ErrMsg);
                }
                dataTable.Rows.Remove(dr);
            }
            // The status value posted with the form is checked again here, so a 99 cannot be saved
            // by a member without self-manage permission.
            DataRow[] dataRows = dataTable.Select("FieldName = 'status'");
            int statusCode = DataConverter.CLng(dataRows[0]["FieldValue"]);
            //已审核的信息不能修改
            if (statusCode == 99 && !m_ManageSelfPublicInfo)
            {
                DynamicPage.WriteUserErrMsg(DynamicPageResources.User_Content_ErrModifyMsg);
            }
            // A status of -1 is kept as posted. Every other status is reset, so a saved item is
            // either auto-approved (99) or sent back to pending (0). For example, an edited 99
            // item without auto-approval becomes 0.
            if (statusCode != -1)
            {
                if (m_NodeInput && m_NoNeedCheck)
                {
                    dataRows[0]["FieldValue"] = "99";
                }
                else
                {
                    dataRows[0]["FieldValue"] = "0";
                }
            }
            // The GeneralId row is added to the table before GetNewContentData, so the id from the
            // query string travels with the field values as well as being passed as the first
            // argument.
            DataRow drGeneralId = dataTable.NewRow();
            drGeneralId["FieldName"] = "GeneralId";
            drGeneralId["FieldValue"] = m_GeneralId;
            drGeneralId["FieldType"] = FieldType.NumberType;
            drGeneralId["FieldLevel"] = 0;
            dataTable.Rows.Add(drGeneralId);
            if (ContentManage.UpdateByUser(m_GeneralId, ContentManage.GetNewContentData(dataTable)))
            {
                DynamicPage.WriteUserSuccessMsg(DynamicPageResources.User_UserFriend_FriendGroup_UpdateSuccess, AppendUrl("ContentManage.aspx"));
            }
            else
            {
                DynamicPage.WriteUserErrMsg(DynamicPageResources.User_Content_ErrMsg);
            }
        }

        protected void ContentForm_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no FieldInfo, so only data items are bound.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                FieldControl fieldControl = (FieldControl) e.Item.FindControl("Field");
                System.Web.UI.ControlCollection controlCollection = null;
                // When the item template has no "Field" control, the item's whole control
                // collection is passed so the utility can work with those controls directly.
                if (fieldControl == null)
                {
                    controlCollection = e.Item.Controls;
                }
                FieldInfo fieldInfo = (FieldInfo) e.Item.DataItem;
                RepeatItemUtility.ItemDataBind(m_Action, m_ContentData, fieldControl, fieldInfo,
                                               (System.Web.UI.HtmlControls.HtmlControl) e.Item.FindControl("tab"),
                                               controlCollection, index);
            }
        }

        /// <summary>
        /// 获取填写的信息
        /// </summary>
        private DataTable GetDataTableFromRepeater()
        {
            // Every save tags the content with the current user name as an internal "Inputer"
            // field. The row is added last, and the verification-code lookups in Add and Update
            // depend on that position.
            var modelUtility = new ModelUtility();
            DataTable dataTable = modelUtility.GetDataTableFromContentForm(ContentForm);
            DataRow inputerNameValue = dataTable.NewRow();
            inputerNameValue["FieldName"] = "Inputer";
            inputerNameValue["FieldValue"] = PEContext.Current.User.UserName;
            inputerNameValue["FieldType"] = FieldType.Internal;
            inputerNameValue["FieldLevel"] = 0;
            dataTable.Rows.Add(inputerNameValue);
            return dataTable;
        }
    }
}
