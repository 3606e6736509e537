// Stand-in for the KingbaseES EF Core provider's extension class (no registry serves the provider):
// only the provider test the code calls. No Kingbase provider is loaded here, so it is never true.
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Microsoft.EntityFrameworkCore
{
    /// <summary>
    /// KingbaseES 数据库提供程序的判断
    /// </summary>
    public static class KdbndpDatabaseFacadeExtensions
    {
        /// <summary>
        /// 数据库是否使用 KingbaseES 提供程序
        /// </summary>
        public static bool IsKdbndp(this DatabaseFacade database)
        {
            return database.ProviderName == "Kdbndp.EntityFrameworkCore.KingbaseES";
        }
    }
}
