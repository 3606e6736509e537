/*
 * Base EF6 context for module data. It binds to the named connection string and, while building
 * the model, maps every entity type to the table name that GetTableName chooses.
 */
using System.Data.Entity;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 模块的数据上下文（.NET Framework 版，EF6）：连接字符串为 web.config 的 DefaultConnection，
    /// 表名为 PE_{模块}_{实体}（见 <see cref="DbContextExtensions.GetTableName"/>）。
    /// </summary>
    public abstract class BaseDbContext<T> : DbContext where T : BaseDbContext<T>
    {
        protected BaseDbContext() : base(DbContextExtensions.ConnectionName)
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
            modelBuilder.Types().Configure(c => c.ToTable(this.GetTableName(c.ClrType)));
        }
    }
}
