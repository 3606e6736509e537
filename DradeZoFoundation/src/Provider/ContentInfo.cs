/*
 * A content item's title and its publish time, which may be absent.
 */
using System;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 一条内容的标题与发布时间
    /// </summary>
    public class ContentInfo
    {
        public string Title { get; set; }

        public DateTime? PublishTime { get; set; }
    }
}
