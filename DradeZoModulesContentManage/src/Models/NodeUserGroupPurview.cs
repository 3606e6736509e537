using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 会员组的栏目权限
    /// </summary>
    public class NodeUserGroupPurview
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// 节点Id
        /// </summary>
        public int? NodeId { get; set; }

        /// <summary>
        /// 栏目
        /// </summary>
        public virtual Node Node { get; set; }

        /// <summary>
        /// 会员组Id
        /// </summary>
        public int? UserGroupId { get; set; }

        /// <summary>
        /// 会员组
        /// </summary>
        public virtual UserGroup UserGroup { get; set; }

        /// <summary>
        /// 浏览列表
        /// </summary>
        public bool ListPurview { get; set; }

        /// <summary>
        /// 查看内容
        /// </summary>
        public bool ContentPurview { get; set; }

        /// <summary>
        /// 投稿
        /// </summary>
        public bool ContributePurview { get; set; }
    }
}
