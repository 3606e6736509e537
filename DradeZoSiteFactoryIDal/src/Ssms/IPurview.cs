using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 权限数据访问接口
    /// </summary>
    public interface IPurview
    {
        /// <summary>
        /// 添加权限，新ID写回 purviewInfo
        /// </summary>
        bool Add(PurviewInfo purviewInfo);

        /// <summary>
        /// 删除某对象上全部管理员的权限
        /// </summary>
        bool Delete(int ssmsId, int idType);

        /// <summary>
        /// 获取最大权限ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 获取拥有指定权限的管理员名称（以空格分隔）
        /// </summary>
        string GetAdminNameById(int idType, int ssmsId);

        /// <summary>
        /// 指定的权限是否存在
        /// </summary>
        bool IsExist(string adminName, int idType, int ssmsId);

        /// <summary>
        /// 获取管理员的权限（权限ID与ID类别）
        /// </summary>
        Dictionary<int, int> GetDicPurviewBy(string adminName);

        /// <summary>
        /// 根据权限ID和ID类别获取对象ID
        /// </summary>
        int GetSsmsIdBy(int purviewId, int idType);
    }
}
