/*
 * Access levels for a node's list pages and content, stored as 0 to 2. Open uses a plain Display
 * name. The other two use DisplayResourceName with a UserManage key, a text containing the
 * {UserManage} placeholder, and a second text with the placeholder already written out.
 */
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.ContentManage.Models
{
    public enum PurviewType
    {
        /// <summary>
        /// 开放:当为一级节点时，允许任何人（包括游客）可以浏览和查看此节点下的信息。
        ///     当为一级节点的子节点时，继承父级节点的用户访问权限设置
        /// </summary>
        [Display(Name = "开放/继承：当为一级节点时，允许任何人（包括游客）可以浏览和查看此节点下的信息。当为一级节点的子节点时，继承父节点的用户访问权限设置。")]
        Open = 0,

        /// <summary>
        /// 半开放：游客不可以浏览此节点的列表页、查看此节点下任何信息，所有会员都可以浏览和查看
        /// </summary>
        [DisplayResourceName("UserManage", "半开放：游客不可以浏览此节点的列表页，不可以查看此节点下的内容，所有{UserManage}都可以浏览和查看", "半开放：游客不可以浏览此节点的列表页，不可以查看此节点下的内容，所有会员都可以浏览和查看")]
        HalfOpen = 1,

        /// <summary>
        /// 认证：游客不可以浏览此节点的列表页、查看此节点下任何信息，其它会员根据会员组的节点权限设置决定是否可以浏览和查看
        /// </summary>
        [DisplayResourceName("UserManage", "认证：游客不可以浏览此节点的列表页，不可以查看此节点下的内容，其他{UserManage}根据{UserManage}组的节点权限设置决定是否可以浏览和查看", "认证：游客不可以浏览此节点的列表页，不可以查看此节点下的内容，其他会员根据会员组的节点权限设置决定是否可以浏览和查看")]
        Authentication = 2
    }
}
