/*
 * Serves the comment page for one content item. OnInitTemplatePage reads the item id from the
 * query string and loads the item, its node and its model. It reports an error when the id, the
 * item, the model or the model's comment template is missing, then checks whether the current user
 * may view the page. OnInitTemplateInfo builds the template context from the model's comment
 * template, so it relies on the state loaded by OnInitTemplatePage. Access comes from the item's
 * own permission record, falling back to the node's purview type.
 */
using System;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.TemplateEngine;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite
{
    /// <summary>
    /// 通用模型评论管理页面
    /// </summary>
    public class ShowComment : TemplatePage
    {
        /// <summary>
        /// Set in OnInitTemplatePage and read later by CheckPermission and OnInitTemplateInfo.
        /// </summary>
        private CommonModelInfo m_ItemInfo;
        private NodeInfo m_NodeInfo;
        private ModelInfo m_ModelInfo;
        private int m_GeneralId;

        #region 初始化页面信息/模板信息
        /// <summary>
        /// 初始化页面参数
        /// </summary>
        public override void OnInitTemplatePage(EventArgs e)
        {
            // Ids of zero or less are treated as not existing and get the same message as an
            // unknown item.
            m_GeneralId = BasePage.RequestInt32("id");
            if (m_GeneralId <= 0)
            {
                this.WriteErrMsg(BasePage.GetGlobalDynamicPage("ShowComment_NotexistInfo"), "Default.aspx");
            }

            m_ItemInfo = ContentManage.GetCommonModelInfoById(m_GeneralId);
            if (m_ItemInfo == null)
            {
                this.WriteErrMsg(BasePage.GetGlobalDynamicPage("ShowComment_NotexistInfo"), "Default.aspx");
            }

            m_NodeInfo = Nodes.GetCacheNodeById(m_ItemInfo.NodeId);

            m_ModelInfo = ModelManager.GetModelInfoById(m_ItemInfo.ModelId);
            // A null model and a model without a comment template give the same not-set error.
            if (m_ModelInfo.IsNull || string.IsNullOrEmpty(m_ModelInfo.CommentManageTemplate))
            {
                this.WriteErrMsg(BasePage.GetGlobalDynamicPage("ShowComment_NotSetPrintTemplate"), "Default.aspx");
            }

            // Runs last because it needs m_GeneralId and m_NodeInfo from the steps above.
            CheckPermission();
        }

        public override void OnInitTemplateInfo(EventArgs e)
        {
            TemplateInfo _TemplateInfo = new TemplateInfo();
            _TemplateInfo.QueryList = this.Request.QueryString;
            _TemplateInfo.PageName = TemplatePage.RebuildPageName(this.Request.Url.LocalPath, this.Request.QueryString);
            // The template text comes from the model loaded during page initialisation, not from
            // the request.
            _TemplateInfo.TemplateContent = Template.GetTemplateContent(m_ModelInfo.CommentManageTemplate);
            _TemplateInfo.RootPath = System.Web.HttpContext.Current.Request.PhysicalApplicationPath;
            // The current page number comes from the "page" query value, with 1 passed as the
            // default.
            _TemplateInfo.CurrentPage = Framework.Common.DataConverter.CLng(this.Request.QueryString["page"], 1);
            base.TemplateInfo = _TemplateInfo;
        }
        #endregion

        /// <summary>
        /// 检查会员是否有权限打开此信息的评论页面
        /// </summary>
        private void CheckPermission()
        {
            ContentPermissionInfo _PermissionInfo = PermissionContent.GetContentPermissionInfoById(m_GeneralId);
            // Without a permission record the type is 0, which defers to the node's purview type.
            int permissionType = (_PermissionInfo == null) ? 0 : _PermissionInfo.PermissionType;
            switch (permissionType)
            {
                case 0:

                    // Node purview 0 is open, 1 needs a login, and 2 needs a login plus
                    // SaveContent access on this node.
                    switch (m_NodeInfo.PurviewType)
                    {
                        case 0:
                            break;
                        case 1:
                            CheckIsAuthenticated();
                            break;
                        case 2:

                            //验证栏目权限
                            CheckIsAuthenticated();
                            if (!UserPermissions.AccessCheck(OperateCode.SysOperateCode_SaveContent, m_NodeInfo.NodeId))
                            {
                                this.WriteErrMsg(BasePage.GetGlobalDynamicPage("ShowComment_ErrorPopedom"), "Default.aspx");
                            }

                            break;
                    }

                    break;

                case 1:

                    CheckIsAuthenticated();

                    break;

                // Type 2 needs a login, and the user's group id must be in the record's ArrGroupId
                // list, compared as a string.
                case 2:
                    CheckIsAuthenticated();
                    if (!StringHelper.FoundCharInArr(_PermissionInfo.ArrGroupId, PEContext.Current.User.GroupId.ToString()))
                    {
                        this.WriteErrMsg(BasePage.GetGlobalDynamicPage("ShowComment_ErrorPopedom"), "Default.aspx");
                    }

                    break;

                // Any other permission type adds no check.
                default:

                    break;
            }
        }

        private void CheckIsAuthenticated()
        {
            // Users who are not logged in get the no-login message with a link to User/Login.aspx.
            if (!PEContext.Current.User.Identity.IsAuthenticated)
            {
                this.WriteErrMsg(BasePage.GetGlobalDynamicPage("ShowComment_ErrorNoLogin"), "User/Login.aspx");
            }
        }
    }
}
