/*
 * Base for the EF Core contexts: when the host has not configured the options, it picks a provider
 * from configuration and turns on lazy-loading proxies. While building the model it fills in
 * missing keys from [Id], names tables PE_{module}_{class} and creates indexes from annotations.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.Extensions.Configuration;
using Toolbelt.ComponentModel.DataAnnotations;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 数据库上下文基类。
    /// 导航属性延迟加载（代理）。未由宿主配置时，按配置 "Database:Type"（SqlServer、HighGo 或 PostgreSql）和连接字符串 "DefaultConnection" 选择数据库。
    /// 表名为 PE_{模块}_{类名}（模块取实体命名空间 DradeZo.Modules.{模块}.*），有 [Table] 的除外；[IndexColumn] 建立索引。
    /// </summary>
    public abstract class BaseDbContext<TContext> : DbContext where TContext : DbContext
    {
        protected BaseDbContext(DbContextOptions<TContext> options, IConfiguration configuration) : base(options)
        {
            Configuration = configuration;
        }

        protected IConfiguration Configuration { get; }

        /// <summary>
        /// 数据库类型
        /// </summary>
        public string DatabaseType => Configuration?["Database:Type"] ?? "HighGo";

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // When the host supplies options they win, and none of the settings below apply, lazy
            // loading included.
            if (optionsBuilder.IsConfigured)
            {
                return;
            }
            // 实体的 virtual 导航属性在首次读取时加载；缓存中（上下文已释放）的实体不再加载，导航为 null
            optionsBuilder.UseLazyLoadingProxies(options => options.IgnoreNonVirtualNavigations())
                .ConfigureWarnings(warnings => warnings.Ignore(CoreEventId.LazyLoadOnDisposedContextWarning, CoreEventId.DetachedLazyLoadingWarning));
            var connectionString = Configuration?.GetConnectionString("DefaultConnection");
            // Compared in lowercase, so SqlServer and sqlserver match; a missing Database:Type
            // means HighGo, which uses the Npgsql provider just like PostgreSql.
            switch (DatabaseType.ToLowerInvariant())
            {
                case "sqlserver":
                    optionsBuilder.UseSqlServer(connectionString);
                    break;
                case "highgo":
                case "postgresql":
                    optionsBuilder.UseNpgsql(connectionString);
                    break;
                default:
                    throw new NotSupportedException("No EF Core provider for database type " + DatabaseType + " is part of this build.");
            }
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
            // 主键不合 EF 命名约定（Id、{类名}Id）的实体，以标注 [Id] 的属性为主键
            foreach (var entityType in modelBuilder.Model.GetEntityTypes().Where(e => e.ClrType != null && e.BaseType == null && e.FindPrimaryKey() == null).ToList())
            {
                var id = entityType.ClrType.GetProperties().FirstOrDefault(p => p.GetCustomAttribute<DradeZo.Foundation.Annotations.IdAttribute>() != null);
                if (id != null)
                {
                    modelBuilder.Entity(entityType.ClrType).HasKey(id.Name);
                }
            }
            // Owned types share their owner's table and derived types share the root's, so only
            // root types are renamed.
            foreach (var entityType in modelBuilder.Model.GetEntityTypes().Where(e => e.ClrType != null && !e.IsOwned() && e.BaseType == null).ToList())
            {
                var clrType = entityType.ClrType;
                // Entities mapped to a view keep their view mapping.
                if (clrType.GetCustomAttribute<TableAttribute>() != null || entityType.GetViewName() != null)
                {
                    continue;
                }
                entityType.SetTableName(TableName(clrType));
            }
            // Runs after keys and table names are set, turning [IndexColumn] attributes into
            // indexes.
            modelBuilder.BuildIndexesFromAnnotations();
        }

        /// <summary>
        /// PE_{模块}_{类名}
        /// </summary>
        public static string TableName(Type entityType)
        {
            // Namespace DradeZo.Modules.Content.Models with class Article gives module Content and
            // table PE_Content_Article; with no Modules segment, or Modules as the last segment,
            // the module is Common, giving PE_Common_Article.
            var parts = (entityType.Namespace ?? string.Empty).Split('.');
            var index = Array.IndexOf(parts, "Modules");
            var module = index >= 0 && index + 1 < parts.Length ? parts[index + 1] : "Common";
            return "PE_" + module + "_" + entityType.Name;
        }
    }
}
