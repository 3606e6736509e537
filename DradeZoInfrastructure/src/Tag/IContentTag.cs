/*
 * Lets content expose its tag relations as a collection, typed by content, tag and relation.
 */
using System.Collections.Generic;

namespace DradeZo.Infrastructure.Tag
{
    /// <summary>
    /// 可打标记的内容
    /// </summary>
    public interface IContentTag<TContent, TTag, TRelation> where TRelation : ITagRelation<TContent, TTag>
    {
        ICollection<TRelation> Tags { get; set; }
    }
}
