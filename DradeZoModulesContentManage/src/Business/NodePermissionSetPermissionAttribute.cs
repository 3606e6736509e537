/*
 * Authorization attribute for content-management actions that checks node-based permissions
 * according to the controller handling the request. It overrides three checks from
 * RoleActionPermissionAttribute: one for a set of ids, one for a single id and one for a node id.
 * Each check resolves NodeInformationPermissionHelper from the request services. It then asks that
 * helper about the content type matching the controller, together with Purview. Any check that
 * comes back false calls HandleUnauthorizedRequest(null).
 */
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 内容模块文章管理权限
    /// </summary>
    public class NodePermissionSetPermissionAttribute : RoleActionPermissionAttribute
    {
        public NodePermissionSetPermissionAttribute(string parameterName)
            : base(parameterName)
        { }

        protected override void AuthorizationCollection(ICollection<int> ids, AuthorizationFilterContext context)
        {
            bool authorization = false;
            // The contenthome controller serves several content types, so the type comes from
            // MoldType instead of the controller name. If MoldType is blank, authorization stays
            // false and the request is rejected.
            if (ControllerName.ToLower() != "contenthome")
            {
                authorization = Authorization(ids, ControllerName, context);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(MoldType))
                {
                    authorization = Authorization(ids, MoldType, context);
                }
            }

            if (!authorization)
            {
                HandleUnauthorizedRequest(null);
            }
        }

        protected override void Authorization(int id, AuthorizationFilterContext context)
        {
            var permissionHelper = context.HttpContext.RequestServices.GetService<NodeInformationPermissionHelper>();
            var purviewHelper = context.HttpContext.RequestServices.GetService<PurviewHelper>();

            bool authorization = false;

            // A controller name not listed below leaves authorization false, so the request is
            // rejected.
            switch (ControllerName.ToLower())
            {
                case "article":
                    authorization = permissionHelper.AuthorizeByContentId<Article>(id, Purview);
                    break;
                case "content":
                    authorization = permissionHelper.AuthorizeByContentId<Content>(id, Purview);
                    break;
                case "photo":
                    authorization = permissionHelper.AuthorizeByContentId<Photo>(id, Purview);
                    break;
                case "video":
                    authorization = permissionHelper.AuthorizeByContentId<Video>(id, Purview);
                    break;
                case "contenthome":
                    // For contenthome the single id is treated as a node id, not a content id.
                    authorization = permissionHelper.AuthorizeByNodeId(id, Purview);
                    break;
                case "articlepush":
                case "contentpush":
                case "photopush":
                case "videopush":
                case "publicinformationpush":
                    // Push controllers check one site-wide BaseContentPush permission with scope
                    // "*"; the id and Purview are not used.
                    authorization = purviewHelper.SiteAuthorize("ContentManage", "BaseContentPush", "*");
                    break;
                case "publicinformation":
                    authorization = permissionHelper.AuthorizeByContentId<PublicInformation>(id, Purview);
                    break;
                case "archive":
                    authorization = permissionHelper.AuthorizeByContentId<Archive>(id, Purview);
                    break;
                case "archivepush":
                    authorization = purviewHelper.SiteAuthorize("ContentManage", "BaseContentPush", "*");
                    break;

            }
            if (!authorization)
            {
                HandleUnauthorizedRequest(null);
            }
        }

        /// <summary>
        /// This check is node-based whatever the controller is, unlike the single-id check, which
        /// branches on it.
        /// </summary>
        protected override void AuthorizationCategory(int nodeId, AuthorizationFilterContext context)
        {
            var permissionHelper = context.HttpContext.RequestServices.GetService<NodeInformationPermissionHelper>();
            var authorization = permissionHelper.AuthorizeByNodeId(nodeId, Purview);
            if (!authorization)
            {
                HandleUnauthorizedRequest(null);
            }
        }

        /// <summary>
        /// The type name is matched case-insensitively: "Photo" becomes "photo" and selects
        /// AuthorizeByContentIds&lt;Photo&gt;. Any other name returns false. There is no case for
        /// the push controllers, so a batch request routed from one of them is denied.
        /// </summary>
        private bool Authorization(ICollection<int> ids, string moldType, AuthorizationFilterContext context)
        {
            var permissionHelper = context.HttpContext.RequestServices.GetService<NodeInformationPermissionHelper>();
            bool authorization = false;
            switch (moldType.ToLower())
            {
                case "article":
                    authorization = permissionHelper.AuthorizeByContentIds<Article>(ids, Purview);
                    break;
                case "photo":
                    authorization = permissionHelper.AuthorizeByContentIds<Photo>(ids, Purview);
                    break;
                case "video":
                    authorization = permissionHelper.AuthorizeByContentIds<Video>(ids, Purview);
                    break;
                case "content":
                    authorization = permissionHelper.AuthorizeByContentIds<Content>(ids, Purview);
                    break;
                case "publicinformation":
                    authorization = permissionHelper.AuthorizeByContentIds<PublicInformation>(ids, Purview);
                    break;
                case "archive":
                    authorization = permissionHelper.AuthorizeByContentIds<Archive>(ids, Purview);
                    break;
            }
            return authorization;
        }

    }
}
