/*
 * Declares the template engine's EF Core context, with all setup passed to BaseDbContext.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 模板引擎的数据库上下文；与各模块同库，内容服务用它的连接执行自定义查询
    /// </summary>
    public class TemplateEngineDbContext : BaseDbContext<TemplateEngineDbContext>
    {
        /// <summary>
        /// Options and configuration go straight to the base.
        /// </summary>
        public TemplateEngineDbContext(DbContextOptions<TemplateEngineDbContext> options, IConfiguration configuration) : base(options, configuration)
        {
        }
    }
}
