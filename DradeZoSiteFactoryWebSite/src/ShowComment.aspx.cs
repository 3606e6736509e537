/*
 * Serves the comment page for one content item, using a template set on the item's model.
 * OnInitTemplatePage turns the "id" query value into the item, its node and its model, stores them
 * in fields, and checks read permission. OnInitTemplateInfo then builds the TemplateInfo from the
 * model's CommentManageTemplate, so it depends on the fields set in the first step. A missing
 * item, an unset template or a failed permission check each leads to WriteErrMsg with a link to
 * Default.aspx.
 */
using System;
using System.Web;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.TemplateEngine;
using DradeZo.TemplateEngine.Model;
using DradeZo.SiteFactory.Web;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite
{

    public partial class ShowComment : TemplatePage
    {
        /// <summary>
        /// Item id taken from the query string; it is also the key for the item's own permission
        /// record.
        /// </summary>
        private int m_GeneralId;
        private CommonModelInfo m_ItemInfo;
        private Model.CommonModel.ModelInfo m_ModelInfo;
        private NodeInfo m_NodeInfo;

        public override void OnInitTemplatePage(EventArgs e)
        {
            m_GeneralId = RequestInt32("id");
            if (m_GeneralId <= 0)
                WriteErrMsg(Resources.DynamicPageResources.ShowComment_NotexistInfo, "Default.aspx");
            m_ItemInfo = ContentManage.GetCommonModelInfoById(m_GeneralId);
            if (m_ItemInfo.IsNull)
                WriteErrMsg(Resources.DynamicPageResources.ShowComment_NotexistInfo, "Default.aspx");

            // The node and model are looked up only for an existing item, because both ids come
            // from it.
            if (!m_ItemInfo.IsNull)
            {
                m_NodeInfo = Nodes.GetCacheNodeById(m_ItemInfo.NodeId);
                m_ModelInfo = ModelManager.GetModelInfoById(m_ItemInfo.ModelId);
            }
            // A model with no CommentManageTemplate gives this page nothing to render from, so it
            // is reported as an error.
            if (m_ModelInfo.IsNull || string.IsNullOrEmpty(m_ModelInfo.CommentManageTemplate))
            {
                WriteErrMsg(Resources.DynamicPageResources.ShowComment_NotSetPrintTemplate, "Default.aspx");
            }
            CheckPermission();
        }

        public override void OnInitTemplateInfo(EventArgs e)
        {
            var templateInfo = new TemplateInfo();
            templateInfo.QueryList = Request.QueryString;
            templateInfo.PageName = RebuildPageName(Request.Url.LocalPath, Request.QueryString);
            templateInfo.TemplateContent = Template.GetTemplateContent(m_ModelInfo.CommentManageTemplate);
            templateInfo.RootPath = HttpContext.Current.Request.PhysicalApplicationPath;
            // The "page" query value selects the page, with 1 passed as the fallback.
            templateInfo.CurrentPage = DataConverter.CLng(Request.QueryString["page"], 1); // 当前为第1页
            TemplateInfo = templateInfo;
        }

        /// <summary>
        /// 检查权限
        /// </summary>
        private void CheckPermission()
        {
            // Item-level permission takes precedence; when no record exists, type 0 is used and
            // the node's PurviewType decides.
            ContentPermissionInfo contentPermissionInfo = PermissionContent.GetContentPermissionInfoById(m_GeneralId);
            int permissionType = contentPermissionInfo == null ? 0 : contentPermissionInfo.PermissionType;
            switch (permissionType)
            {
                case 0:
                    {
                        // Node rules: 0 is open to everyone, 1 needs a signed-in user, and 2 also
                        // needs the user to pass the SYS101005020 access check on this node.
                        switch (m_NodeInfo.PurviewType)
                        {
                            case 0:
                                break;
                            case 1:
                                CheckIsAuthenticated(Resources.DynamicPageResources.ShowComment_ErrorNoLogin);
                                break;
                            case 2:
                                CheckIsAuthenticated(Resources.DynamicPageResources.ShowComment_ErrorNoLogin);
                                if (!UserPermissions.AccessCheck(Enumerations.OperateCode.SYS101005020, m_NodeInfo.NodeId))
                                    WriteErrMsg(Resources.DynamicPageResources.ShowComment_ErrorPopedom, "Default.aspx");
                                break;
                        }
                    }
                    break;
                case 1:
                    CheckIsAuthenticated(Resources.DynamicPageResources.ShowComment_ErrorNoLogin);
                    break;
                // Type 2 needs sign-in, and the user's group id as text must be found in the
                // item's ArrGroupId.
                case 2:
                    CheckIsAuthenticated(Resources.DynamicPageResources.ShowComment_ErrorNoLogin);
                    if (contentPermissionInfo != null)
                    {
                        //允许指定用户组而非管理组阅读的 
                        if (!StringHelper.FoundCharInArr(contentPermissionInfo.ArrGroupId, PEContext.Current.User.GroupId.ToString()))
                            WriteErrMsg(Resources.DynamicPageResources.ShowComment_ErrorPopedom, "Default.aspx");
                    }
                    break;
            }
        }
    }
}
