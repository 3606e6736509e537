/*
 * Implements tagging by writing relation rows through the same Entity Framework context as the tag
 * repository. That context is reached through the repository's DbSet. Subclasses supply the
 * content lookup and how a content id is read. Setting tags adds only missing relations, and
 * removals run bulk deletes straight in the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace DradeZo.Infrastructure.Tag
{
    /// <summary>
    /// 标记的业务逻辑：给内容设置、移除标记（关系与标记在同一数据库上下文中）
    /// </summary>
    public abstract class TagLogicBase<TTag, TContent, TRelation, TRepository> : CachedBaseLogic<TTag, TRepository>, ITagLogic<TTag>
        where TTag : TagBase
        where TContent : class, IContentTag<TContent, TTag, TRelation>
        where TRelation : class, ITagRelation<TContent, TTag>, new()
        where TRepository : ICachedRepository<TTag>
    {
        protected TagLogicBase(TRepository repository) : base(repository)
        {
        }

        /// <summary>
        /// 内容；没有时为 null
        /// </summary>
        protected abstract TContent GetContent(int id);

        protected abstract IList<TContent> GetContents(ICollection<int> ids);

        protected abstract int GetContentId(TContent content);

        /// <summary>
        /// Relation changes share the repository's context and its SaveChanges.
        /// </summary>
        private DbContext Context => ((IInfrastructure<IServiceProvider>)Repository.DbSet).GetService<ICurrentDbContext>().Context;

        private DbSet<TRelation> Relations => Context.Set<TRelation>();

        /// <summary>
        /// 给内容设置标记；内容或标记不存在时返回 false
        /// </summary>
        public virtual bool SetTag(int contentId, int tagId)
        {
            return BatchSetTag(new[] { contentId }, tagId) > 0;
        }

        /// <summary>
        /// 给多个内容设置标记，返回存在的内容数
        /// </summary>
        public virtual int BatchSetTag(ICollection<int> contentIds, int tagId)
        {
            // An unknown tag stops the whole batch before any content is looked up.
            if (GetEntity(tagId) == null) return 0;
            // Ids with no existing content are dropped here, so they never get a relation.
            var ids = GetContents(contentIds).Select(GetContentId).ToList();
            var tagged = Relations.Where(r => r.TagId == tagId && ids.Contains(r.ContentId)).Select(r => r.ContentId).ToList();
            foreach (var id in ids.Except(tagged))
            {
                Relations.Add(new TRelation { TagId = tagId, ContentId = id });
            }
            Context.SaveChanges();
            // Counts the existing content, including items that already had the tag. For example,
            // three ids with one missing and one already tagged return 2 and add one row.
            return ids.Count;
        }

        /// <summary>
        /// 移除内容的一个标记
        /// </summary>
        public virtual void RemoveTag(int contentId, int tagId)
        {
            // ExecuteDelete runs in the database at once, without SaveChanges, and bypasses
            // tracked entities.
            Relations.Where(r => r.ContentId == contentId && r.TagId == tagId).ExecuteDelete();
        }

        /// <summary>
        /// 移除内容的全部标记
        /// </summary>
        public virtual void BatchCancelTag(ICollection<int> contentIds)
        {
            Relations.Where(r => contentIds.Contains(r.ContentId)).ExecuteDelete();
        }
    }
}
