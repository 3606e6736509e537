using System.Collections.Generic;

namespace DradeZo.Foundation.Principal
{
    /// <summary>
    /// 管理员模块提供给框架的管理员信息（.NET Framework 版），框架经 <see cref="Web.Manager"/> 调用
    /// </summary>
    public interface IManagerProvider
    {
        /// <summary>
        /// 启用的管理员的身份；没有时为 null
        /// </summary>
        AdminIdentity GetAdminIdentity(int administratorId);

        IAdministrator GetAdministrator(string administratorName);

        IEnumerable<IAdministrator> AdministratorByNickName(string nickName);
    }
}
