using System.Collections.Generic;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 节点会员组权限视图模型
    /// </summary>
    public class NodeUserGroupViewModel
    {
        /// <summary>
        /// 节点Id
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// 允许浏览列表页 用户组列表
        /// </summary>
        public IEnumerable<NodeUserGroupPurview> NodeUserGroupListPurview { get; set; }

        /// <summary>
        /// 允许查看内容页 用户组列表
        /// </summary>
        public IEnumerable<NodeUserGroupPurview> NodeUserGroupContentPurview { get; set; }

        /// <summary>
        /// 允许投稿 用户组列表
        /// </summary>
        public IEnumerable<NodeUserGroupPurview> NodeUserGroupContributePurview { get; set; }

        /// <summary>
        /// 会员组Id（交给各模块设置节点会员组）
        /// </summary>
        public int UserGroupId { get; set; }

        /// <summary>
        /// 节点权限选择项
        /// </summary>
        public PurviewType PurviewType { get; set; }

        /// <summary>
        /// 节点投稿权限选择项
        /// </summary>
        [Enum("节点投稿权限", SelectUIType.Option)]
        public UserGroupContributePurviewType UserGroupContributePurviewType { get; set; }
                                               
        /// <summary>
        /// 用户投稿是否自动审核通过
        /// </summary>
        [Boolean("用户投稿审核方式", "用户在此节点下投稿不需要审核，自动终审通过并发布。", ShowForEdit = false, UIType = BooleanUIType.Default)]
        public bool UserContributeAutoApprove { get; set; }

        /// <summary>
        /// 权限在子节点中是否替换覆盖
        /// </summary>
        [Boolean("权限设置范围", "更改此节点下所有子节点的权限设置")]
        public bool PurviewCoverDescendantNodes { get; set; }

        /// <summary>
        /// 权限配置是否以追加方式保存
        /// </summary>
        [Boolean("配置方式", TrueText = "追加：保留原来的节点前台访问权限配置，追加新配置的会员组", FalseText = "替换：新配置的会员组将替换原来的节点前台访问权限配置", UIType = BooleanUIType.Switch, DefaultValue = true)]
        public bool PurviewAppend { get; set; }
    }
}
