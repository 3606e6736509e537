/*
 * Supplies the connection string name used by the contexts and derives each entity's table name,
 * either from its [Table] attribute or from its namespace.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Reflection;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 数据上下文的扩展方法
    /// </summary>
    public static class DbContextExtensions
    {
        /// <summary>
        /// 数据上下文所用的连接字符串（web.config 的 connectionStrings）的名称
        /// </summary>
        public const string ConnectionName = "DefaultConnection";

        /// <summary>
        /// 实体的表名：实体上的 [Table] 给出的名称，否则为 PE_{模块}_{实体名}，模块取自命名空间
        /// DradeZo.Modules.{模块}.Models（如 DradeZo.Modules.UserManage.Models.UserRequestRecord 为 PE_UserManage_UserRequestRecord）
        /// </summary>
        public static string GetTableName(this DbContext context, Type entityType)
        {
            // Only a [Table] declared on the type itself counts, because inherit is false; one on
            // a base class is ignored.
            var table = entityType.GetCustomAttribute<TableAttribute>(false);
            if (table != null)
            {
                return table.Name;
            }
            // A null namespace counts as empty. With no "Modules" segment, or with "Modules" as
            // the last segment, the module is Common, so Shop.Models.Order maps to
            // PE_Common_Order.
            var parts = (entityType.Namespace ?? string.Empty).Split('.');
            int modules = Array.IndexOf(parts, "Modules");
            string module = modules >= 0 && modules + 1 < parts.Length ? parts[modules + 1] : "Common";
            return "PE_" + module + "_" + entityType.Name;
        }
    }
}
