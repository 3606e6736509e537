// Stand-in for the DaMeng EF Core provider's extension class (no registry serves the provider):
// only the provider test the code calls. No DaMeng provider is loaded here, so it is never true.
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Microsoft.EntityFrameworkCore
{
    /// <summary>
    /// 达梦数据库提供程序的判断
    /// </summary>
    public static class DmDatabaseFacadeExtensions
    {
        /// <summary>
        /// 数据库是否使用达梦提供程序
        /// </summary>
        public static bool IsDm(this DatabaseFacade database)
        {
            return database.ProviderName == "Microsoft.EntityFrameworkCore.Dm";
        }
    }
}
