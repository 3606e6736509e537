using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Web;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 带缓存的仓储：整张表以 "Power::{类型名}::{类型GUID}" 为键缓存为列表，读取走缓存；增删改后由调用方 <see cref="ClearCache"/>
    /// </summary>
    public class GenericCachedRepository<TEntity, TContext> : GenericRepository<TEntity, TContext>, ICachedRepository<TEntity>
        where TEntity : class
        where TContext : DbContext
    {
        public GenericCachedRepository(TContext dbContext, IPowerCache powerCache) : base(dbContext)
        {
            PowerCache = powerCache;
        }

        protected IPowerCache PowerCache { get; }

        /// <summary>
        /// 缓存键
        /// </summary>
        public string CacheKey => $"Power::{typeof(TEntity).Name}::{typeof(TEntity).GUID}";

        /// <summary>
        /// 缓存的整张表（不跟踪）的副本，连同各行引用的实体（如节点的站点）：缓存中的实体不能再延迟加载；
        /// 副本在缓存列表的锁内复制，改缓存列表的一方（如节点缓存）持同一把锁
        /// </summary>
        public virtual List<TEntity> GetCachedList()
        {
            var list = PowerCache.GetOrCreate(CacheKey, () =>
            {
                IQueryable<TEntity> query = DbSet.AsNoTracking();
                foreach (var navigation in DbContext.Model.FindEntityType(typeof(TEntity))?.GetNavigations().Where(n => !n.IsCollection) ?? Enumerable.Empty<Microsoft.EntityFrameworkCore.Metadata.INavigation>())
                {
                    query = query.Include(navigation.Name);
                }
                return query.ToList();
            });
            lock (list)
            {
                return list.ToList();
            }
        }

        public override IQueryable<TEntity> GetAll()
        {
            return GetCachedList().AsQueryable();
        }

        public override IQueryable<TEntity> GetMany(Expression<Func<TEntity, bool>> where)
        {
            return where == null ? GetCachedList().AsQueryable() : GetCachedList().AsQueryable().Where(where);
        }

        public override TEntity Get(Expression<Func<TEntity, bool>> where)
        {
            return GetCachedList().AsQueryable().FirstOrDefault(where);
        }

        public override TEntity Get(int id)
        {
            return GetCachedList().AsQueryable().FirstOrDefault(KeyEquals(id));
        }

        public override bool Exists(Expression<Func<TEntity, bool>> where)
        {
            return where == null ? GetCachedList().Any() : GetCachedList().AsQueryable().Any(where);
        }

        public override int Count(Expression<Func<TEntity, bool>> where)
        {
            return where == null ? GetCachedList().Count : GetCachedList().AsQueryable().Count(where);
        }

        public override void Update(TEntity entity)
        {
            // Entities read from the cache are not tracked: attach the copy as modified, or copy its values onto the
            // row the context already tracks.
            var tracked = DbSet.Local.FirstOrDefault(e => Equals(KeyProperty.GetValue(e), KeyProperty.GetValue(entity)));
            if (tracked != null && !ReferenceEquals(tracked, entity))
            {
                DbContext.Entry(tracked).CurrentValues.SetValues(entity);
                return;
            }
            base.Update(entity);
        }

        public override int BatchDelete(Expression<Func<TEntity, bool>> where)
        {
            var count = base.BatchDelete(where);
            ClearCache();
            return count;
        }

        public override int BatchUpdate(Expression<Func<TEntity, bool>> where, Expression<Func<TEntity, TEntity>> update)
        {
            var count = base.BatchUpdate(where, update);
            ClearCache();
            return count;
        }

        public override void Save()
        {
            base.Save();
            ClearCache();
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        public virtual void ClearCache()
        {
            PowerCache.Remove(CacheKey);
        }
    }
}
