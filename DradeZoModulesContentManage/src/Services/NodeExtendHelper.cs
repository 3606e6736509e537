/*
 * Extension methods on Node for views: URL building through PowerUrlHelper, nested-set checks for
 * children and for the active menu entry, and rendering of the description as HTML.
 */
using Microsoft.AspNetCore.Html;

using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;


namespace DradeZo.Modules.ContentManage.Services
{
    public static class NodeExtendHelper
    {
        public static string NodeUrl(this Node node, IUrlHelper urlHelper)
        {
            return new PowerUrlHelper(urlHelper).NodeUrl(node, null);
        }
        public static string NodeUrl(this Node node, IUrlHelper urlHelper, string dispatchDepartmentIdentifier)
        {
            return new PowerUrlHelper(urlHelper).NodeUrl(node, dispatchDepartmentIdentifier);
        }
        public static bool HasChildNodes(this Node node)
        {
            // In a nested set a leaf has Right = Left + 1, so e.g. 4..5 gives false and 2..5 gives
            // true.
            return node.Right - node.Left > 1;
        }

        public static string ActiveClass(this Node node, string className, Node requestNode)
        {
            // Matches when requestNode is this node or lies inside its Left/Right range on the
            // same site; a null requestNode fails the site check, so its Left is never read.
            if (node.SiteId == requestNode?.SiteId && node.Left <= requestNode.Left && node.Right >= requestNode.Right)
            {
                return className;
            }
            return null;
        }

        public static IHtmlContent Description(this Node node)
        {
            return new HtmlString(PathHelper.ReplaceUploadPath(node.Description).Sanitize());
        }
    }
}
