/*
 * Exposes the Weibo module's accounts, the links between administrators and those accounts, and
 * push records as Entity Framework sets, with construction passing options and configuration
 * through to BaseDbContext.
 */
using DradeZo.Foundation.Data;
using DradeZo.Modules.Weibo.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace DradeZo.Modules.Weibo.Data
{
    /// <summary>
    /// 微博模块的数据库上下文
    /// </summary>
    public class WeiboDbContext : BaseDbContext<WeiboDbContext>
    {
        public WeiboDbContext(DbContextOptions<WeiboDbContext> options, IConfiguration configuration) : base(options, configuration)
        {
        }

        public DbSet<WeiboAccount> WeiboAccounts { get; set; }

        public DbSet<WeiboAccountRelation> WeiboAccountRelations { get; set; }

        public DbSet<WeiboPushRecord> WeiboPushRecords { get; set; }
    }
}
