/*
 * Puts an EF6 DbSet behind the small repository contract used by the business-logic layer. Each
 * repository creates its own context on first access and keeps it, so entities read through one
 * repository are tracked only by that context. Add, Modify and Delete only stage changes and need
 * a later Save. BatchDelete and BatchUpdate load the matching rows, change them and save at once.
 * Key values come from the EF model metadata, and Modify uses them to find an already tracked copy
 * of a detached entity.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 业务逻辑基类所用的仓储成员
    /// </summary>
    public interface IGenericRepository<T> where T : class
    {
        T Get(params object[] keyValues);

        IQueryable<T> GetAll(bool tracking = true);

        void Add(T entity);

        void Modify(T entity);

        void Delete(T entity);

        void BatchDelete(Expression<Func<T, bool>> where);

        void BatchUpdate(Expression<Func<T, bool>> where, Expression<Func<T, T>> update);

        void Save();

        IEnumerable<PropertyInfo> KeyProperties();
    }

    /// <summary>
    /// 实体的仓储（.NET Framework 版，EF6）：每个仓储有自己的数据上下文。
    /// </summary>
    public class GenericRepository<T, TContext> : IGenericRepository<T> where T : class where TContext : DbContext, new()
    {
        private TContext dbContext;

        /// <summary>
        /// 数据上下文
        /// </summary>
        public TContext DbContext => dbContext ?? (dbContext = new TContext());

        /// <summary>
        /// 实体集
        /// </summary>
        public DbSet<T> DbSet => DbContext.Set<T>();

        /// <summary>
        /// 按主键取实体（跟踪）
        /// </summary>
        public virtual T Get(params object[] keyValues)
        {
            // Find checks entities already tracked by this context before it queries, and the key
            // values must be given in the model's key order.
            return DbSet.Find(keyValues);
        }

        /// <summary>
        /// 所有实体
        /// </summary>
        public virtual IQueryable<T> GetAll(bool tracking = true)
        {
            // With tracking off, the returned entities are not attached, so changing them has no
            // effect unless they are passed to Modify.
            return tracking ? DbSet : DbSet.AsNoTracking();
        }

        /// <summary>
        /// 符合条件的实体
        /// </summary>
        public virtual IQueryable<T> GetMany(Expression<Func<T, bool>> where, bool tracking = true)
        {
            return where == null ? GetAll(tracking) : GetAll(tracking).Where(where);
        }

        public virtual void Add(T entity)
        {
            DbSet.Add(entity);
        }

        /// <summary>
        /// 修改实体：不在上下文中的实体附加后整行修改
        /// </summary>
        public virtual void Modify(T entity)
        {
            DbEntityEntry<T> entry = DbContext.Entry(entity);
            // A detached entity may share its key with one that is already tracked, and attaching
            // it would then fail. So the tracked copy receives its scalar values instead, and the
            // object passed in stays detached.
            if (entry.State == EntityState.Detached)
            {
                T tracked = DbSet.Find(KeyValues(entity));
                if (tracked != null)
                {
                    DbContext.Entry(tracked).CurrentValues.SetValues(entity);
                    return;
                }
                // No copy was found in the context or the database. The entity is attached as
                // Unchanged and then marked Modified below, so every column is written on Save.
                DbSet.Attach(entity);
                entry = DbContext.Entry(entity);
            }
            // An Added entity keeps its state, so calling Modify on a new entity still inserts it.
            if (entry.State == EntityState.Unchanged)
            {
                entry.State = EntityState.Modified;
            }
        }

        public virtual void Delete(T entity)
        {
            // Remove needs a tracked entity, so a detached one is attached first; the row is
            // deleted on the next Save.
            if (DbContext.Entry(entity).State == EntityState.Detached)
            {
                DbSet.Attach(entity);
            }
            DbSet.Remove(entity);
        }

        /// <summary>
        /// 删除符合条件的实体
        /// </summary>
        public virtual void BatchDelete(Expression<Func<T, bool>> where)
        {
            // Every matching row is loaded into memory before removal, and the change is saved at
            // once.
            DbSet.RemoveRange(DbSet.Where(where).ToList());
            Save();
        }

        /// <summary>
        /// 把 update（如 x => new User { Status = UserStatus.Locked }）给出的属性值写入符合条件的实体
        /// </summary>
        public virtual void BatchUpdate(Expression<Func<T, bool>> where, Expression<Func<T, T>> update)
        {
            // Only member-init bodies are accepted. Each bound value is evaluated once with the
            // lambda parameter passed as null, so values must not read from x. For example, x =>
            // new User { Status = UserStatus.Locked } gives one pair, Status set to Locked, which
            // is written to every matching entity.
            var init = update.Body as MemberInitExpression;
            if (init == null)
            {
                throw new ArgumentException("update 应为 x => new T { ... }", nameof(update));
            }
            var values = init.Bindings.OfType<MemberAssignment>()
                .Select(b => new { Property = (PropertyInfo)b.Member, Value = Expression.Lambda(b.Expression, update.Parameters).Compile().DynamicInvoke(new object[] { null }) })
                .ToList();
            foreach (T entity in DbSet.Where(where).ToList())
            {
                foreach (var v in values)
                {
                    v.Property.SetValue(entity, v.Value);
                }
            }
            Save();
        }

        /// <summary>
        /// 把 entity 的标量属性值写入上下文中的 current
        /// </summary>
        public virtual void ApplyCurrentValues(T current, T entity)
        {
            DbContext.Entry(current).CurrentValues.SetValues(entity);
        }

        /// <summary>
        /// 使集合 current 与 values 一致（按 key 比较）：去掉 values 中没有的项，加入 values 中新有的项（取上下文中的实体）
        /// </summary>
        public virtual void ApplyComplexValues<TItem>(ICollection<TItem> current, IEnumerable<TItem> values, Func<TItem, int> key) where TItem : class
        {
            // A null values list removes every item. Example: with current keys {1, 2} and values
            // keys {2, 3}, item 1 is removed, and entity 3 is fetched with Find and added if it
            // exists. The key function must therefore return the item's primary key.
            var keys = (values ?? Enumerable.Empty<TItem>()).Select(key).Distinct().ToList();
            foreach (TItem item in current.Where(i => !keys.Contains(key(i))).ToList())
            {
                current.Remove(item);
            }
            foreach (int id in keys.Where(k => !current.Any(i => key(i) == k)))
            {
                TItem item = DbContext.Set<TItem>().Find(id);
                if (item != null)
                {
                    current.Add(item);
                }
            }
        }

        /// <summary>
        /// 把实体作为已存在、未修改的附加到上下文
        /// </summary>
        public virtual void SetUnchanged(object entity)
        {
            // Setting the state attaches a detached entity without a query, so Save writes nothing
            // for it unless its state changes later.
            DbContext.Entry(entity).State = EntityState.Unchanged;
        }

        public virtual void Save()
        {
            DbContext.SaveChanges();
        }

        /// <summary>
        /// 实体的主键值
        /// </summary>
        public object[] KeyValues(T entity)
        {
            return KeyProperties().Select(p => p.GetValue(entity)).ToArray();
        }

        /// <summary>
        /// 实体的主键属性
        /// </summary>
        public IEnumerable<PropertyInfo> KeyProperties()
        {
            // The key properties are the EF model's key members, matched to CLR properties by
            // name. KeyValues returns their values in this same order.
            var objectContext = ((IObjectContextAdapter)DbContext).ObjectContext;
            var set = objectContext.CreateObjectSet<T>();
            return set.EntitySet.ElementType.KeyMembers.Select(m => typeof(T).GetProperty(m.Name));
        }
    }
}
