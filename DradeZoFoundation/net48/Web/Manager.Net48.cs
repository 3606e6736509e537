using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.AppFactory;
using DradeZo.Foundation.Principal;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 管理员信息（管理员模块经 <see cref="IManagerProvider"/> 提供）
    /// </summary>
    public static class Manager
    {
        private static IManagerProvider Provider => ProviderFactory.Get<IManagerProvider>();

        /// <summary>
        /// 名称为 administratorName 的管理员；没有时为 null
        /// </summary>
        public static IAdministrator GetAdministrator(string administratorName)
        {
            return Provider?.GetAdministrator(administratorName);
        }

        /// <summary>
        /// 昵称为 nickName 的管理员
        /// </summary>
        public static IEnumerable<IAdministrator> AdministratorByNickName(string nickName)
        {
            return Provider?.AdministratorByNickName(nickName) ?? Enumerable.Empty<IAdministrator>();
        }
    }
}
