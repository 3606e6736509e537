/*
 * Photo tag entity built on TagBase. It adds the site the tag belongs to and the relation rows
 * that link the tag to photos.
 */
using DradeZo.Foundation.Annotations;
using DradeZo.Infrastructure.Tag;
using DradeZo.Modules.Common.Models;
using System.Collections.Generic;
using System.ComponentModel;

// ReSharper disable VirtualMemberCallInConstructor

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 图片标记实例
    /// </summary>
    [DisplayName("图片标记")]
    public class PhotoTag : TagBase
    {
        /// <summary>
        /// 图片标记所属站点
        /// </summary>
        [SimpleText("关联站点")]
        public virtual Site Site { get; set; }

        /// <summary>
        /// Each entry is a PhotoTagRelation row, so one tag can be linked to many photos.
        /// </summary>
        [IgnoreValidation]
        public virtual ICollection<PhotoTagRelation> Photos { get; set; }

    }
}
