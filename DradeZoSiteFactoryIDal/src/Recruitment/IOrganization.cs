using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Recruitment;

namespace DradeZo.SiteFactory.IDal.Recruitment
{
    /// <summary>
    /// 招聘单位数据访问接口
    /// </summary>
    public interface IOrganization
    {
        /// <summary>
        /// 分页获取列表
        /// </summary>
        IList<OrganizationInfo> GetList(int startRowIndexId, int maxNumberRows, string keyword);

        /// <summary>
        /// 上一次获取列表的记录总数
        /// </summary>
        int GetTotalOfOrganization();

        /// <summary>
        /// 获取OrganizationAdmin
        /// </summary>
        IList<OrganizationInfo> GetOrganizationAdmin();

        /// <summary>
        /// 添加
        /// </summary>
        bool Add(OrganizationInfo organizationInfo);

        /// <summary>
        /// 获取最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 检查Exist
        /// </summary>
        bool CheckExist(string id);

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(OrganizationInfo organizationInfo);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 获取OrganizationById
        /// </summary>
        OrganizationInfo GetOrganizationById(int id);

        /// <summary>
        /// 编辑企业机构(用户)
        /// </summary>
        bool Update(OrganizationInfo organizationInfo, string userName);

        /// <summary>
        /// 根据用户管理获取对应的企业机构
        /// </summary>
        IList<OrganizationInfo> GetOrganization();

        /// <summary>
        /// 读取机构资料列表
        /// </summary>
        IList<OrganizationInfo> GetListbyUserName(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 返回机构总数
        /// </summary>
        int GetTotalOfOrganizationbyUser();
    }
}
