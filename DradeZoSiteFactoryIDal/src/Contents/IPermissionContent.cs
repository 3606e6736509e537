using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.IDal.Contents
{
    /// <summary>
    /// 内容的阅读权限与收费数据访问接口
    /// </summary>
    public interface IPermissionContent
    {
        /// <summary>
        /// 取得内容的阅读权限；没有设置时为 null
        /// </summary>
        ContentPermissionInfo GetContentPermissionInfoById(int generalId);

        /// <summary>
        /// 写入内容的阅读权限与收费设置（已有时替换）
        /// </summary>
        bool Save(ContentPermissionInfo contentPermissionInfo);
    }
}
