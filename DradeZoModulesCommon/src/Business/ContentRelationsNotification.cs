/*
 * MediatR notification for deleted content. It carries the content id together with its model
 * type, because the id alone may not identify the content.
 */
using MediatR;

namespace DradeZo.Modules.Common.Business
{
    /// <summary>
    /// 内容删除后通知各模块删除内容的相关数据
    /// </summary>
    public class ContentRelationsNotification : INotification
    {
        /// <summary>
        /// Values are fixed here; MoldType is taken as given, null included.
        /// </summary>
        public ContentRelationsNotification(int contentId, string moldType)
        {
            ContentId = contentId;
            MoldType = moldType;
        }

        /// <summary>
        /// 内容Id
        /// </summary>
        public int ContentId { get; }

        /// <summary>
        /// 内容模型类型
        /// </summary>
        public string MoldType { get; }
    }
}
