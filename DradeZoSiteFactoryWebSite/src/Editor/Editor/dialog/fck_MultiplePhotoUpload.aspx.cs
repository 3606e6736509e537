/*
 * Prepares the settings a multiple-photo upload dialog needs: the base upload path, the allowed
 * extensions, a size limit in KB, and whether uploading is allowed at all. Page_Load reads the
 * model, field, node and module from the query string. It takes the extension list and size limit
 * from the model field's settings list when both a model and a field name are present, and
 * otherwise from the site-wide upload config chosen by module name. Unless an administrator is
 * signed in, it then narrows the limit by the signed-in user's or the visitor group's upload
 * rights. Finally it reformats the extension list into a semicolon pattern and leaves the
 * protected fields for the markup to read.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.Framework.Components;

using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Web;

namespace DradeZo.SiteFactory.WebSite.Editor.Editor.dialog
{
    public class fck_MultiplePhotoUpload : BasePage
    {
        protected string m_BasePath = string.Empty;
        protected string m_FieldName;
        protected string m_FileExtArr;
        /// <summary>
        /// Size cap in KB. It stays 0 until set from the field settings or the site config, and is
        /// then lowered to the user's upload allowance when no administrator is signed in.
        /// </summary>
        protected int m_MaxFileSizeKB;
        protected int m_ModelId;
        protected int m_NodeId;
        protected string m_ModuleName;
        /// <summary>
        /// Starts true and is cleared only when the signed-in user's purview or the visitor group
        /// disables upload; a signed-in administrator never clears it.
        /// </summary>
        protected bool m_EnableUploadFiles = true;

        private ModelInfo m_ModelInfo;
        private string m_IsAdminManage;

        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            m_BasePath = BasePath + SiteConfig.UploadFilesConfig.UploadDir + "/";

            int uploadSize = 0;
            m_ModelId = RequestInt32("ModelId");
            m_FieldName = RequestString("FieldName");
            m_NodeId = RequestInt32("NodeId");
            m_ModuleName = RequestString("ModuleName");
            m_IsAdminManage = RequestString("IsAdminManage");
            // An empty value or the literal text "undefined" means admin mode; any other value
            // turns admin mode off.
            if (string.IsNullOrEmpty(m_IsAdminManage)||m_IsAdminManage=="undefined")
            {
                this.IsAdminManage = true; 
            }
            else
            {
                this.IsAdminManage = false; 
            }

            if (m_ModelId > 0)
            {
                m_ModelInfo = ModelManager.GetModelInfoById(m_ModelId);
            }

            // Field settings are used only when the model was found and a field name was given;
            // otherwise the module name picks a site-wide extension list.
            if (m_ModelInfo != null && !string.IsNullOrEmpty(m_FieldName))
            {
                FieldInfo fieldInfo = Field.GetFieldInfoByFieldName(m_ModelId, m_FieldName);

                if (fieldInfo != null)
                {
                    // Settings is a positional list: index 7 holds the size limit, and the
                    // extension list is read from index 6 when there are more than 9 entries, else
                    // from index 2. For example, a 10-entry list reads size from [7] and
                    // extensions from [6], while an 8-entry list reads size from [7] and
                    // extensions from [2].
                    IList<string> tempArr = fieldInfo.Settings;
                    if (tempArr.Count > 7)
                    {
                        m_MaxFileSizeKB = DataConverter.CLng(tempArr[7]);
                    }
                    if (tempArr.Count > 9)
                    {
                        m_FileExtArr = tempArr[6];
                    }
                    else { m_FileExtArr = tempArr[2]; }
                }
            }
            else
            {
                // A module name not listed here leaves m_FileExtArr unset, so the default image
                // pattern is applied at the end of Page_Load.
                switch (m_ModuleName.ToLower())
                {
                    case "adzone":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.AdzoneFileType;
                        break;
                    case "author":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.AuthorFileType;
                        break;
                    case "source":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.SourceFileType;
                        break;
                    case "trademark":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.TrademarkFileType;
                        break;
                    case "producer":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.ProducerFileType;
                        break;
                    case "shop":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.ShopFileType;
                        break;
                    case "user":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.UserFileType;
                        break;
                    case "resume":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.ResumeFileType;
                        break;
                    case "organization":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.OrganizationFileType;
                        break;
                    case "productstyle":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.ProductstyleFileType;
                        break;
                    case "productmultiplephoto":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.ProductmultiplephotoFileType;
                        break;
                    case "message":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.MessageAttachFileType;
                        break;
                    case "email":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.EmailAttachFileType;
                        break;
                }
                m_MaxFileSizeKB = SiteConfig.UploadFilesConfig.UploadFileMaxSize;
            }
            // A signed-in administrator skips all purview checks and keeps the field or config
            // limits unchanged.
            if (!PEContext.Current.Admin.Identity.IsAuthenticated)
            {
                if (PEContext.Current.User.Identity.IsAuthenticated)
                {
                    if (!PEContext.Current.User.UserInfo.UserPurview.EnableUpload)
                    {
                        m_EnableUploadFiles = false;
                    }
                    else
                    {
                        uploadSize = PEContext.Current.User.UserInfo.UserPurview.UploadSize;
                    }

                }
                else
                {
                    //游客上传设置
                    UserGroupsInfo userGroupsInfo = UserGroups.GetUserGroupById(-2);
                    // Group -2 is the one read when no user is signed in. An empty setting string,
                    // a purview that is IsNull, or one without EnableUpload all disable upload.
                    if (!string.IsNullOrEmpty(userGroupsInfo.GroupSetting))
                    {
                        UserPurviewInfo userPurviewInfo = UserGroups.GetGroupSetting(userGroupsInfo.GroupSetting);
                        if (userPurviewInfo.IsNull || !userPurviewInfo.EnableUpload)
                        {
                            m_EnableUploadFiles = false;
                        }
                        else
                        {
                            uploadSize = userPurviewInfo.UploadSize;
                        }
                    }
                    else
                    {
                        m_EnableUploadFiles = false;
                    }
                }
                // Clamps the limit to the user's allowance: a field max of 2048 with UploadSize
                // 500 gives 500. When upload is disabled, uploadSize stays 0, so any positive
                // limit drops to 0.
                if (m_MaxFileSizeKB > uploadSize)
                {
                    m_MaxFileSizeKB = uploadSize;
                }
            }

            // Turns a pipe list into a file-dialog style pattern, so "jpg|png" becomes
            // "*.jpg;*.png". An empty list falls back to a fixed set of image types.
            m_FileExtArr = string.IsNullOrEmpty(m_FileExtArr) ? "*.gif;*.png;*.jpeg;*.jpg;*.gif;*.bmp" : "*." + m_FileExtArr.Replace("|", ";*.");
        }

        /// <summary>
        /// 管理员管理模式
        /// </summary>
        public bool IsAdminManage
        {
            get
            {
                object _isadminmanage = ViewState["IsAdminManage"];
                // Returns true when nothing has been stored in ViewState yet.
                return _isadminmanage == null ? true : (bool)_isadminmanage;
            }
            set { ViewState["IsAdminManage"] = value; }
        }
    }
}
