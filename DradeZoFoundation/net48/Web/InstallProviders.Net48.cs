/*
 * Collects EF6 migrations configurations from modules and runs them all on request. Modules call
 * AddMigrationsConfiguration during startup, and UpdateDatabase later applies pending migrations
 * for each, in registration order.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Migrations;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 各模块的数据库迁移（EF6）：模块启动时登记其迁移配置，安装或升级时按登记的次序把数据库迁移到最新
    /// </summary>
    public static class InstallProviders
    {
        /// <summary>
        /// Factories are stored rather than configurations, so each configuration is built only
        /// when UpdateDatabase runs.
        /// </summary>
        private static readonly List<Func<DbMigrationsConfiguration>> Configurations = new List<Func<DbMigrationsConfiguration>>();

        /// <summary>
        /// 登记模块的迁移配置
        /// </summary>
        public static void AddMigrationsConfiguration(Func<DbMigrationsConfiguration> configuration)
        {
            lock (Configurations)
            {
                Configurations.Add(configuration);
            }
        }

        /// <summary>
        /// 按登记的次序执行各模块尚未执行的迁移
        /// </summary>
        public static void UpdateDatabase()
        {
            List<Func<DbMigrationsConfiguration>> list;
            lock (Configurations)
            {
                // Works on a copy taken under the lock, so registrations made during a long update
                // cannot change the list being enumerated.
                list = new List<Func<DbMigrationsConfiguration>>(Configurations);
            }
            foreach (Func<DbMigrationsConfiguration> configuration in list)
            {
                // An exception from one module's migration propagates and stops the modules
                // registered after it.
                new DbMigrator(configuration()).Update();
            }
        }
    }
}
