using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 部门数据访问接口
    /// </summary>
    public interface IDepartment
    {
        /// <summary>
        /// 判断企业是否已经创建
        /// </summary>
        bool HasPublicCatalog(int departmentId);

        /// <summary>
        /// 增加一个部门的记录
        /// </summary>
        bool Add(DepartmentInfo departmentInfo);

        /// <summary>
        /// 更新数据表
        /// </summary>
        bool Update(DepartmentInfo departmentInfo);

        /// <summary>
        /// 删除单条记录
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 批量删除信息
        /// </summary>
        bool Delete(string arrayId);

        /// <summary>
        /// 检查上传目录是否存在（存在返回true 不存在返回false）
        /// </summary>
        bool ExistsUploadDir(string uploadDir);

        /// <summary>
        /// 检查编号是否存在（存在返回true 不存在返回false）
        /// </summary>
        bool ExistsNumber(string number);

        /// <summary>
        /// 获得一条信息
        /// </summary>
        DepartmentInfo GetDepartmentById(int id);

        /// <summary>
        /// 得到专区列表
        /// </summary>
        IList<DepartmentInfo> GetList(int startRowIndexId, int maxNumberRows, string categoryName, string searchType, string searchKeyword, string arrayDepartmentId);

        /// <summary>
        /// 得到一个列表信息
        /// </summary>
        IList<DepartmentInfo> GetAllList();

        /// <summary>
        /// 得到一个列表信息
        /// </summary>
        IList<DepartmentInfo> GetListExceptInputId(int departmentId);

        /// <summary>
        /// 得到一组部门列表
        /// </summary>
        IList<DepartmentInfo> GetListByDepartmentId(string departmentIds);

        /// <summary>
        /// 取得专区的总数
        /// </summary>
        int GetTotalOfDepartment(string categoryName, string searchType, string searchKeyword);

        /// <summary>
        /// 获得专区分类名称列表
        /// </summary>
        IList<string> GetCategoryNameList();
    }
}
