/*
 * Wraps an EF Core DbContext as a repository for one entity type. Query methods return deferred
 * IQueryables, filtered by an expression or a System.Linq.Dynamic.Core string, ordered by an order
 * string, and optionally wrapped in PagedList. Add, Update and Delete only change tracking state
 * until Save calls SaveChanges. The expression-based BatchDelete and BatchUpdate load the matching
 * rows, change them and save at once. KeyProperty reads the single-column key from the EF model,
 * and KeyEquals and ContainsKey build key filters from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using System.Reflection;
using DradeZo.Foundation.Search;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// EF Core 仓储：增删改只登记到上下文，<see cref="Save"/> 时提交；按条件的批量删除、批量更新立即执行
    /// </summary>
    public class GenericRepository<TEntity, TContext> : IRepository<TEntity>
        where TEntity : class
        where TContext : DbContext
    {
        public GenericRepository(TContext dbContext)
        {
            DbContext = dbContext;
        }

        /// <summary>
        /// 数据库上下文
        /// </summary>
        public TContext DbContext { get; }

        /// <summary>
        /// 数据库上下文
        /// </summary>
        public TContext Context => DbContext;

        /// <summary>
        /// 实体集合
        /// </summary>
        public virtual DbSet<TEntity> DbSet => DbContext.Set<TEntity>();

        /// <summary>
        /// Through IRepository the set is seen only as an IQueryable, so callers there can query it
        /// but cannot add through it.
        /// </summary>
        IQueryable<TEntity> IRepository<TEntity>.DbSet => DbSet;

        /// <summary>
        /// 本实体的集合
        /// </summary>
        public DbSet<TEntity> Set()
        {
            return DbSet;
        }

        /// <summary>
        /// 其他实体的集合
        /// </summary>
        public DbSet<T> Set<T>() where T : class
        {
            return DbContext.Set<T>();
        }

        /// <summary>
        /// 主键属性（单一主键）
        /// </summary>
        protected PropertyInfo KeyProperty
        {
            get
            {
                // The key is looked up in the EF model on every access, so a type with a composite
                // key or no key throws here, at first use.
                var key = DbContext.Model.FindEntityType(typeof(TEntity))?.FindPrimaryKey();
                if (key == null || key.Properties.Count != 1)
                {
                    throw new InvalidOperationException(typeof(TEntity).Name + " has no single-column key.");
                }
                return key.Properties[0].PropertyInfo;
            }
        }

        /// <summary>
        /// 按主键取值的条件
        /// </summary>
        protected Expression<Func<TEntity, bool>> KeyEquals(int id)
        {
            var parameter = Expression.Parameter(typeof(TEntity), "x");
            var key = KeyProperty;
            Expression member = Expression.Property(parameter, key);
            Expression value = Expression.Constant(id);
            // A key of another type, such as long, gets the constant converted to that type so
            // that the equality is well typed: 5 becomes (long)5.
            if (member.Type != typeof(int))
            {
                value = Expression.Convert(value, member.Type);
            }
            return Expression.Lambda<Func<TEntity, bool>>(Expression.Equal(member, value), parameter);
        }

        public virtual TEntity Get(int id)
        {
            // Find returns an entity the context already tracks without querying the database.
            return DbSet.Find(id);
        }

        public virtual TEntity Get(Expression<Func<TEntity, bool>> where)
        {
            return DbSet.FirstOrDefault(where);
        }

        public virtual TEntity GetEntity(int id)
        {
            return Get(id);
        }

        public virtual TEntity GetEntityAsNoTracking(int id)
        {
            // Uses KeyEquals instead of Find, because Find always tracks the entity it returns.
            return DbSet.AsNoTracking().FirstOrDefault(KeyEquals(id));
        }

        public virtual TEntity GetEntityAsNoTracking(Expression<Func<TEntity, bool>> where)
        {
            return DbSet.AsNoTracking().FirstOrDefault(where);
        }

        /// <summary>
        /// 不跟踪的查询
        /// </summary>
        public virtual IQueryable<T> AsNoTracking<T>(Expression<Func<T, bool>> where) where T : class
        {
            return DbContext.Set<T>().AsNoTracking().Where(where);
        }

        public virtual IQueryable<TEntity> GetAll()
        {
            return DbSet;
        }

        public virtual IQueryable<TEntity> GetMany(Expression<Func<TEntity, bool>> where)
        {
            return where == null ? DbSet : DbSet.Where(where);
        }

        public virtual IQueryable<TEntity> GetMany(Expression<Func<TEntity, bool>> where, string orderBy)
        {
            return OrderBy(where == null ? DbSet : DbSet.Where(where), orderBy);
        }

        /// <summary>
        /// 查询（未执行）
        /// </summary>
        public virtual IQueryable<TEntity> GetModels()
        {
            return DbSet;
        }

        /// <summary>
        /// 查询（未执行）
        /// </summary>
        public virtual IQueryable<TEntity> GetModels(Expression<Func<TEntity, bool>> where)
        {
            return where == null ? DbSet : DbSet.Where(where);
        }

        /// <summary>
        /// 查询（未执行）：tracking 为 false 时不跟踪，orderBy 为排序字符串（如 "Name desc"）
        /// </summary>
        public virtual IQueryable<TEntity> GetModels(bool tracking, string orderBy, Expression<Func<TEntity, bool>> where)
        {
            IQueryable<TEntity> query = tracking ? DbSet : DbSet.AsNoTracking();
            return OrderBy(where == null ? query : query.Where(where), orderBy);
        }

        /// <summary>
        /// 按条件字符串（System.Linq.Dynamic.Core，参数 @0…）、条件表达式和排序字符串查询（未执行）
        /// </summary>
        public virtual IQueryable<TEntity> GetMany(string filter, object[] args, Expression<Func<TEntity, bool>> where, string orderBy = null)
        {
            IQueryable<TEntity> query = DbSet;
            if (!string.IsNullOrWhiteSpace(filter))
            {
                // The string is parsed at run time, with args bound to @0, @1 and so on, and null
                // args become an empty array; the expression condition is then added, so both must
                // hold.
                query = query.Where(filter, args ?? new object[0]);
            }
            if (where != null)
            {
                query = query.Where(where);
            }
            return OrderBy(query, orderBy);
        }

        /// <summary>
        /// 一页数据：条件为 where 及搜索参数中的条件，按搜索参数排序
        /// </summary>
        public virtual IPagedList<TEntity> GetPagedList(PageSearchParameters searchParameters, Expression<Func<TEntity, bool>> where)
        {
            Expression<Func<TEntity, bool>> custom = null;
            var seeker = new Seeker<TEntity>(searchParameters);
            // Seeker produces a filter string with its arguments and may also set custom to an
            // expression condition, which is joined to where with And before the query is built.
            var filter = seeker.GetComplexFilterConstraint(out var args, ref custom);
            var query = GetMany(filter, args, where.And(custom), seeker.GetOrderConstraint());
            if (searchParameters.NotPage)
            {
                // NotPage returns every matching row as page 1 with page size int.MaxValue.
                return new PagedList<TEntity>(query, 1, int.MaxValue);
            }
            return new PagedList<TEntity>(query, searchParameters.PageIndex, searchParameters.PageSize);
        }

        public virtual IPagedList<TEntity> GetPagedList(int pageIndex, int pageSize, Expression<Func<TEntity, bool>> where, string orderBy)
        {
            return new PagedList<TEntity>(OrderBy(where == null ? DbSet : DbSet.Where(where), orderBy), pageIndex, pageSize);
        }

        public virtual IPagedList<TEntity> GetPagedList<TKey>(int pageIndex, int pageSize, Expression<Func<TEntity, bool>> where, Expression<Func<TEntity, TKey>> orderByDescending)
        {
            return new PagedList<TEntity>((where == null ? DbSet : DbSet.Where(where)).OrderByDescending(orderByDescending), pageIndex, pageSize);
        }

        public virtual IPagedList<TEntity> GetPagedList(int pageIndex, int pageSize, Expression<Func<TEntity, bool>> where, IOrderByExpression<TEntity> orderBy)
        {
            return new PagedList<TEntity>(orderBy.ApplyOrderBy(where == null ? DbSet : DbSet.Where(where)), pageIndex, pageSize);
        }

        public virtual bool Exists(Expression<Func<TEntity, bool>> where)
        {
            return where == null ? DbSet.Any() : DbSet.Any(where);
        }

        public virtual bool Any(Expression<Func<TEntity, bool>> where)
        {
            return Exists(where);
        }

        public virtual int Count(Expression<Func<TEntity, bool>> where)
        {
            return where == null ? DbSet.Count() : DbSet.Count(where);
        }

        /// <summary>
        /// Unlike AddRange, Add decides state per entity in the graph instead of using EF's default
        /// rules.
        /// </summary>
        public virtual void Add(TEntity entity)
        {
            // 新行经导航引用的已存数据（如延迟加载的所属节点）及其下的数据只附加，不再插入
            DbContext.ChangeTracker.TrackGraph(entity, (object)null, node =>
            {
                // Entities that are already tracked return false, so their state is kept and
                // traversal does not go into their navigations; every other node gets a state and
                // returns true so that its own navigations are visited.
                if (node.Entry.Entity != entity && node.Entry.State != EntityState.Detached)
                {
                    return false;
                }
                // A related entity with its key set is marked Unchanged if it was reached from an
                // Unchanged entity, or through a reference held on the dependent side, which
                // points to the principal. The root and all other entities are marked Added. So a
                // new row pointing at an existing parent with key 7 inserts only the new row.
                node.Entry.State = node.Entry.Entity != entity && node.Entry.IsKeySet
                    && (node.SourceEntry.State == EntityState.Unchanged || node.InboundNavigation is INavigation { IsOnDependent: true }) ? EntityState.Unchanged : EntityState.Added;
                return true;
            });
        }

        public virtual void AddRange(IEnumerable<TEntity> entities)
        {
            // Uses EF's own graph rules, without Add's special handling of rows that are already
            // stored.
            DbSet.AddRange(entities);
        }

        public virtual void BatchAdd(IEnumerable<TEntity> entities)
        {
            // Behaves the same as AddRange; nothing is written until Save.
            DbSet.AddRange(entities);
        }

        public virtual void Update(TEntity entity)
        {
            var entry = DbContext.Entry(entity);
            // A tracked entity needs nothing here because its changes are detected on Save; only
            // detached objects are handled.
            if (entry.State == EntityState.Detached)
            {
                // 请求中已读出（跟踪）同一条数据时，把提交的值复制到跟踪的实体上
                var key = entry.Metadata.FindPrimaryKey();
                // Matches every primary-key column by current value, so composite keys work here
                // even though KeyProperty rejects them.
                var tracked = DbContext.ChangeTracker.Entries<TEntity>().FirstOrDefault(e => key.Properties.All(p => Equals(e.Property(p.Name).CurrentValue, entry.Property(p.Name).CurrentValue)));
                if (tracked != null)
                {
                    tracked.CurrentValues.SetValues(entity);
                    return;
                }
                // With no tracked copy, DbSet.Update marks the entity Modified, so Save writes all
                // its columns.
                DbSet.Update(entity);
            }
        }

        public virtual void Modify(TEntity entity)
        {
            Update(entity);
        }

        /// <summary>
        /// 把 entity 的值复制到已跟踪的 original 上
        /// </summary>
        public virtual void ApplyCurrentValues(TEntity original, TEntity entity)
        {
            DbContext.Entry(original).CurrentValues.SetValues(entity);
        }

        public virtual void Delete(TEntity entity)
        {
            if (entity == null)
            {
                return;
            }
            var entry = DbContext.Entry(entity);
            if (entry.State == EntityState.Detached)
            {
                // A detached stub holding only the key: delete the tracked row of that key, or attach the stub.
                var tracked = DbSet.Local.FirstOrDefault(e => Equals(KeyProperty.GetValue(e), KeyProperty.GetValue(entity)));
                // Only entities already loaded in Local are searched, not the database; if none
                // has the key, the stub itself is removed below, and Remove attaches it first.
                if (tracked != null)
                {
                    DbSet.Remove(tracked);
                    return;
                }
            }
            DbSet.Remove(entity);
        }

        public virtual void Delete(int id)
        {
            // Get returns null for an unknown id, and Delete then does nothing.
            Delete(Get(id));
        }

        public virtual void BatchDelete(ICollection<int> ids)
        {
            // Loads the matching rows and marks them deleted; unlike the expression overload, this
            // does not save.
            foreach (var entity in DbSet.Where(ContainsKey(ids)).ToList())
            {
                DbSet.Remove(entity);
            }
        }

        public virtual int BatchDelete(Expression<Func<TEntity, bool>> where)
        {
            // The rows are loaded, removed and saved in one call, so any other changes pending in
            // the context are saved too; the count is the number of rows loaded.
            var entities = DbSet.Where(where).ToList();
            DbSet.RemoveRange(entities);
            DbContext.SaveChanges();
            return entities.Count;
        }

        /// <summary>
        /// 按条件更新：update 为成员初始化表达式（x => new T { A = ..., B = x.B + 1 }），只更新它列出的属性
        /// </summary>
        public virtual int BatchUpdate(Expression<Func<TEntity, bool>> where, Expression<Func<TEntity, TEntity>> update)
        {
            if (!(update.Body is MemberInitExpression init))
            {
                throw new ArgumentException("The update must be a member initialisation such as x => new T { Name = x.Name }.", nameof(update));
            }
            // Each binding's right-hand side is compiled into a delegate over the original
            // parameter, so x.Name reads the row's current value: Name = x.Name + "!" turns "A"
            // into "A!". Bindings that are not plain assignments are ignored.
            var setters = init.Bindings.OfType<MemberAssignment>()
                .Select(b => (Property: (PropertyInfo)b.Member, Value: Expression.Lambda(b.Expression, update.Parameters).Compile()))
                .ToList();
            var entities = DbSet.Where(where).ToList();
            foreach (var entity in entities)
            {
                foreach (var setter in setters)
                {
                    setter.Property.SetValue(entity, setter.Value.DynamicInvoke(entity));
                }
            }
            // As with BatchDelete, this saves every change pending in the context, not only these
            // rows.
            DbContext.SaveChanges();
            return entities.Count;
        }

        /// <summary>
        /// 不再跟踪该实体
        /// </summary>
        public virtual void SetDetached(TEntity entity)
        {
            DbContext.Entry(entity).State = EntityState.Detached;
        }

        public virtual void Save()
        {
            DbContext.SaveChanges();
        }

        /// <summary>
        /// 按排序字符串排序（如 "PublishTime desc, ContentId desc"），为空时不排序
        /// </summary>
        protected static IQueryable<TEntity> OrderBy(IQueryable<TEntity> query, string orderBy)
        {
            // The string is parsed by System.Linq.Dynamic.Core, so it must name entity properties,
            // each optionally followed by asc or desc.
            return string.IsNullOrWhiteSpace(orderBy) ? query : query.OrderBy(orderBy);
        }

        private Expression<Func<TEntity, bool>> ContainsKey(ICollection<int> ids)
        {
            var parameter = Expression.Parameter(typeof(TEntity), "x");
            Expression member = Expression.Property(parameter, KeyProperty);
            if (member.Type != typeof(int))
            {
                // Here the key is converted to int to match the id list, the reverse of KeyEquals,
                // which converts the constant.
                member = Expression.Convert(member, typeof(int));
            }
            // Builds x => ids.Contains(key), which EF translates to an IN condition; the ids are
            // copied to a list first.
            var contains = Expression.Call(typeof(Enumerable), nameof(Enumerable.Contains), new[] { typeof(int) }, Expression.Constant(ids.ToList()), member);
            return Expression.Lambda<Func<TEntity, bool>>(contains, parameter);
        }
    }
}
