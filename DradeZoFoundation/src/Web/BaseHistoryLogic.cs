/*
 * Before a model is saved, loads its stored copy without tracking and compares each public
 * simple-type property not marked [ExcludeHistory]. The old and new values of changed properties
 * are stored as a JSON history entry, together with the user name, client IP and local time. The
 * record key comes from the EF Core model when the entity has a one-column primary key, and from
 * EntityMetadata otherwise. Create has to run before the new data is saved; afterwards the stored
 * copy already equals the new data and nothing is recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 历史记录的业务逻辑：保存修改前，比较数据库中的数据与新数据，把不同的字段记为一条历史
    /// </summary>
    public class BaseHistoryLogic<THistory, TModel, TContext> : BaseLogic<THistory, BaseHistoryRepository<THistory, TContext>>
        where THistory : BaseHistory, new()
        where TModel : class
        where TContext : DbContext
    {
        public BaseHistoryLogic(GenericRepository<TModel, TContext> modelRepository, BaseHistoryRepository<THistory, TContext> repository, ILogger logger)
            : base(repository)
        {
            ModelRepository = modelRepository;
            Logger = logger;
        }

        /// <summary>
        /// 被记录的数据的仓储
        /// </summary>
        protected GenericRepository<TModel, TContext> ModelRepository { get; }

        protected ILogger Logger { get; }

        /// <summary>
        /// 记录 newData 相对数据库中数据的修改，修改人为当前管理员
        /// </summary>
        public virtual void Create(TModel newData)
        {
            // With no current admin the user name is null.
            Create(newData, SiteContext.Current.Admin?.AdministratorName);
        }

        /// <summary>
        /// 记录 newData 相对数据库中数据的修改；没有不同时不记录
        /// </summary>
        public virtual void Create(TModel newData, string userName)
        {
            var history = Build(newData, userName);
            if (history != null)
            {
                // Add from BaseLogic adds the entry and saves at once.
                Add(history);
            }
        }

        /// <summary>
        /// 同 <see cref="Create(TModel, string)"/>：数据库上下文属于当前请求，不能在另一线程中使用，所以在调用方的线程中记录
        /// </summary>
        public virtual Task CreateByAsync(TModel newData, string userName)
        {
            Create(newData, userName);
            return Task.CompletedTask;
        }

        /// <summary>
        /// 是否有字段被修改
        /// </summary>
        public virtual bool IsChangeData(TModel newData)
        {
            var oldData = GetDataModel(newData);
            // A missing stored copy (a new record, or no key found) counts as changed here, while
            // Create records nothing in that case.
            return oldData == null || DiffModelToEntity(oldData, newData).HasDifference;
        }

        /// <summary>
        /// 数据库中的数据（不跟踪）；newData 是新数据
        /// </summary>
        protected virtual TModel GetDataModel(TModel newData)
        {
            var key = KeyProperty();
            // The key value goes through Convert.ToInt32, so a non-numeric key such as a Guid
            // throws.
            return key == null ? null : ModelRepository.GetEntityAsNoTracking(Convert.ToInt32(key.GetValue(newData)));
        }

        /// <summary>
        /// 比较两份数据：除 [ExcludeHistory] 外的简单类型属性，值不同的记入
        /// </summary>
        protected virtual HistoryDifference DiffModelToEntity(TModel oldData, TModel newData)
        {
            var difference = new HistoryDifference();
            foreach (var property in typeof(TModel).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Navigation and collection properties aren't simple types and are skipped, as are
                // indexers and properties marked with [ExcludeHistory] (inherited markers
                // included).
                if (!IsSimple(property.PropertyType) || property.GetIndexParameters().Length > 0 || property.IsDefined(typeof(ExcludeHistoryAttribute), true))
                {
                    continue;
                }
                var oldValue = property.GetValue(oldData);
                var newValue = property.GetValue(newData);
                // Equals compares boxed values by value. null and "" count as equal, so old null
                // with new "" is skipped, while old "a" with new "" is recorded.
                if (!Equals(oldValue, newValue) && !(IsEmpty(oldValue) && IsEmpty(newValue)))
                {
                    // Both dictionaries are keyed by property name and hold the same keys.
                    difference.OldData[property.Name] = oldValue;
                    difference.NewData[property.Name] = newValue;
                }
            }
            return difference;
        }

        private THistory Build(TModel newData, string userName)
        {
            var oldData = GetDataModel(newData);
            var key = KeyProperty();
            if (oldData == null || key == null)
            {
                return null;
            }
            var difference = DiffModelToEntity(oldData, newData);
            if (!difference.HasDifference)
            {
                return null;
            }
            // SourceId uses the same Int32 conversion of the key as GetDataModel. SubmitTime is
            // local server time.
            return new THistory
            {
                SourceId = Convert.ToInt32(key.GetValue(newData)),
                Details = JsonConvert.SerializeObject(difference),
                UserName = userName,
                IpAddress = IPHelper.GetClientIP(),
                SubmitTime = DateTime.Now
            };
        }

        private PropertyInfo KeyProperty()
        {
            var key = ModelRepository.DbContext.Model.FindEntityType(typeof(TModel))?.FindPrimaryKey();
            // A composite key, or a type unknown to the context, falls back to EntityMetadata. A
            // single shadow key has no PropertyInfo, so the result is null and no history is
            // recorded.
            return key != null && key.Properties.Count == 1 ? key.Properties[0].PropertyInfo : EntityMetadata.GetKeyProperty(typeof(TModel));
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            // Unlike the import check, this one also counts Guid as simple.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid);
        }

        private static bool IsEmpty(object value)
        {
            return value == null || (value is string s && s.Length == 0);
        }
    }
}
