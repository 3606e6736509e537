/*
 * Each content module implements this to apply a node's changed member-group assignment. It
 * receives the site, the group, the node ids and the acting user's names.
 */
using System.Collections.Generic;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 内容模块：节点的会员组权限变化时各模块更新自己的数据
    /// </summary>
    public interface ICmsModule
    {
        void SetNodeUserGroup(int siteId, int userGroupId, List<int> nodeIds, string creator, string userDisplayName);
    }
}
