/*
 * Describes a content record for the admin UI. Its attributes mark which properties appear as grid
 * columns and which can be filtered or searched. They also pick each property's editor, such as a
 * tree selector for NodeId and an image upload for FeaturedImage.
 */
using System;
using System.ComponentModel;
using DradeZo.Modules.ContentManage;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    public class AddContentViewModel
    {
        /// <summary>
        /// 内容Id
        /// </summary>
        [GridColumn]
        public int ContentId { get; set; }
        /// <summary>
        /// Although it sits above the doc comment, this GridFilter still applies to NodeId, because
        /// C# attaches every attribute list placed before a member to that member.
        /// </summary>
        [DradeZo.Foundation.Annotations.GridFilter]
        /// <summary>
        /// 节点Id
        /// </summary>
        [GridColumn]
        [TreeSelect("所属节点", DataSource = nameof(NodeId))]
        public int NodeId { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        [GridColumn]
        [GridSearch]
        [Text("标题")]
        public string Title { get; set; }
        /// <summary>
        /// 简介
        /// </summary>
        [GridColumn]
        [MultilineText("简介")]
        public string Intro { get; set; }
        /// <summary>
        /// 推荐图片
        /// </summary>
        [GridColumn]
        [UploadImage("内容图片", "ArticleFeaturedImage", "NodeId, NodeIdentifier", true, 1000)]
        public string FeaturedImage { get; set; }
        /// <summary>
        /// 审核状态
        /// </summary>
        [DradeZo.Foundation.Annotations.GridFilter]
        [GridColumn]
        [Enum("审核状态")]
        public Status Status { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [GridColumn]
        [DradeZo.Foundation.Annotations.GridFilter]
        [DisplayName("创建时间")]
        public DateTime CreateTime { get; set; }
    }
}
