/*
 * Prepares the database at startup within one DI scope. It creates the database if it does not
 * exist. Then, for each of five contexts, it creates only the tables that are absent from the
 * current schema, together with their indexes and foreign keys. Finally it seeds data when the
 * common context has no sites. Tables are created before seeding so the seed writes have tables to
 * land in.
 */
using System;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.DataCenter.Data;
using DradeZo.Modules.Weibo.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Host
{
    /// <summary>
    /// 建库：按实体模型建各上下文的表（库中已有的表不再建），库为空时写入初始数据
    /// </summary>
    public static class DatabaseSetup
    {
        public static void CreateAndSeed(IServiceProvider services)
        {
            using var scope = services.CreateScope();
            var provider = scope.ServiceProvider;
            // 内容管理的表由 PostgreSQL（HighGo）的上下文建
            var schemaContext = provider.GetRequiredService<ContentManageHighGoDbContext>();
            // The existence check and creation go through the schema context's connection only.
            var creator = schemaContext.GetService<IRelationalDatabaseCreator>();
            if (!creator.Exists())
            {
                creator.Create();
            }
            foreach (var context in new DbContext[]
            {
                schemaContext,
                provider.GetRequiredService<CommonDbContext>(),
                provider.GetRequiredService<DataCenterDbContext>(),
                provider.GetRequiredService<WeiboDbContext>(),
                provider.GetRequiredService<TemplateEngineDbContext>()
            })
            {
                CreateMissingTables(context);
            }
            var commonContext = provider.GetRequiredService<CommonDbContext>();
            // Seeding runs only when no site exists, so restarting against a populated database
            // does not insert the seed again.
            if (!commonContext.Sites.Any())
            {
                SeedData.Seed(provider);
            }
        }

        /// <summary>
        /// 建模型中库里还没有的表及其索引、外键
        /// </summary>
        private static void CreateMissingTables(DbContext context)
        {
            var model = context.GetService<IDesignTimeModel>().Model;
            // Lists the table names in the connection's current schema. The column is aliased as
            // Value because SqlQueryRaw<string> maps a scalar result from a column of that name.
            var existing = context.Database.SqlQueryRaw<string>("SELECT table_name AS \"Value\" FROM information_schema.tables WHERE table_schema = current_schema()").ToList();
            // Names are compared exactly, so a table that exists with different letter case counts
            // as missing.
            var tables = model.GetRelationalModel().Tables.Where(t => !existing.Contains(t.Name)).Select(t => t.Name).ToHashSet();
            if (tables.Count == 0)
            {
                return;
            }
            // Diffing from a null source model yields the operations that would build the whole
            // model. The filter keeps only table, index and foreign-key creation for the missing
            // tables and drops every other kind of operation.
            var operations = context.GetService<IMigrationsModelDiffer>().GetDifferences(null, model.GetRelationalModel())
                .Where(o => o switch
                {
                    CreateTableOperation c => tables.Contains(c.Name),
                    CreateIndexOperation i => tables.Contains(i.Table),
                    AddForeignKeyOperation f => tables.Contains(f.Table),
                    _ => false
                })
                .ToList();
            foreach (var command in context.GetService<IMigrationsSqlGenerator>().Generate(operations, model))
            {
                // Each generated command runs one by one; no explicit transaction is opened here.
                context.Database.ExecuteSqlRaw(command.CommandText);
            }
        }
    }
}
