/*
 * Tells the admin menu whether the article comment management entry should show a red reminder
 * dot. The four string properties identify the menu item. IsHasRedTipInfo checks the
 * pending-comment flags stored per node for the current site. Super admins see every node, while
 * other administrators are limited to the nodes where they may handle comments. All lookups read
 * SiteContext.Current, so a current site must be set, and for non-super-admins a current
 * administrator as well.
 */
using System;
using System.Linq;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Abstractions;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 栏目评论管理的红色提示提供者
    /// </summary>
    public class ArticleCommentRedTipProvider : IRedTipInfoProvider, IInjectedService
    {
        readonly NodeLogic nodeLogic;
        readonly NodeExistsPendingAuditCommentLogic nodeExistsPendingAuditCommentLogic;
        readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
        readonly NodePermissionSetPermissionLogic nodePermissionSetPermissionLogic;
        public ArticleCommentRedTipProvider(NodeLogic nodeLogic
            , NodeExistsPendingAuditCommentLogic nodeExistsPendingAuditCommentLogic
            , NodePermissionSetRelationLogic nodePermissionSetRelationLogic
            , NodePermissionSetPermissionLogic nodePermissionSetPermissionLogic)
        {
            this.nodeLogic = nodeLogic;
            this.nodeExistsPendingAuditCommentLogic = nodeExistsPendingAuditCommentLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
            this.nodePermissionSetPermissionLogic = nodePermissionSetPermissionLogic;
        }
        /// <summary>
        /// 得到红点提醒信息
        /// </summary>
        public string RedTipInfoProviderName => "ArticleCommentRedTipProvider";

        /// <summary>
        /// 菜单区域名
        /// </summary>
        public string AreaName => "ContentManage";

        /// <summary>
        /// 菜单控制器
        /// </summary>
        public string ControllerName => "ArticleComment";

        /// <summary>
        /// 菜单Action
        /// </summary>
        public string ActionName => "Manage";

        /// <summary>
        /// 得到区域，控制器，Action联合提供者的英文名称
        /// </summary>
        public string AreaNameAndRedTipInfoProviderName
        {
            get
            {
                // For this provider the key is
                // "ContentManage_ArticleComment_Manage_ArticleCommentRedTipProvider".
                return AreaName + "_" + ControllerName + "_" + ActionName + "_" + RedTipInfoProviderName;
            }
        }

        /// <summary>
        /// 是否有红点提醒信息
        /// </summary>
        public bool IsHasRedTipInfo()
        {
            bool returnValue = false;
            // Super admins see the dot when any node of the current site is flagged, with no
            // permission filter.
            if (nodeLogic.IsSuperAdmin())
            {
                returnValue = nodeExistsPendingAuditCommentLogic.Exists(x => x.SiteId == SiteContext.Current.SiteId && x.ExistsPendingAuditComment);
            }
            else
            {
                // The node ids of the current site are loaded into a list. The role ids for the
                // "Comment" purview are then matched against NodePermissionSetId on the current
                // administrator's node relations within those nodes.
                var allNodeIds = nodeLogic.GetMany(x => x.SiteId == SiteContext.Current.SiteId).Select(x => x.NodeId).ToList();

                //获取权限的角色
                var roleIds = nodePermissionSetPermissionLogic.GetRoleIdsByPurview("Comment");

                //拿到有权限的栏目
                var permissionNodeIds = nodeLogic.IsSuperAdmin() ?
                    allNodeIds : nodePermissionSetRelationLogic.GetMany(x => x.AdministratorId == SiteContext.Current.Admin.AdministratorInfo.AdministratorId && allNodeIds.Contains(x.NodeId) && roleIds.Contains(x.NodePermissionSetId)).Select(n => n.NodeId).ToList();
                // An administrator with no permitted node gets false without the flags being
                // queried.
                if (permissionNodeIds.Count > 0)
                {
                    //判断待审评论
                    returnValue = nodeExistsPendingAuditCommentLogic.Exists(x => x.SiteId == SiteContext.Current.SiteId
                    && permissionNodeIds.Contains(x.NodeId) && x.ExistsPendingAuditComment);

                }
            }

            return returnValue;
        }
    }
}
