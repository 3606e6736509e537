using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 政务公开目录数据访问接口
    /// </summary>
    public interface IPublicCatalog
    {
        /// <summary>
        /// Yields 0 when the department has no entries, because the max of no rows is null and CLng turns it into 0.
        /// </summary>
        int GetMaxRootIdByDepartmentId(int departmentId);

        /// <summary>
        /// 是否存在String SQL
        /// </summary>
        bool ExistsNumber(string number);

        /// <summary>
        /// 得到最大ID
        /// </summary>
        int GetMaxPublicCatalogId();

        /// <summary>
        /// Returns the largest OrderID among the listed ids, which is where a sibling inserted after that subtree would be placed.
        /// </summary>
        int GetPrevOrderId(string arrChildId);

        /// <summary>
        /// 根据Id得到ArrChildId
        /// </summary>
        string GetArrChildIdById(int publicCatalogId);

        /// <summary>
        /// 得到父路径的ArrChild
        /// </summary>
        Dictionary<int, string> GetParentPathArrChildId(string parentPath);

        /// <summary>
        /// 更新ArrChildId
        /// </summary>
        bool UpdateArrChildId(int publicCatalogId, string arrChildId);

        /// <summary>
        /// 更新排序ID
        /// </summary>
        bool UpdateOrderId(int rootId, int orderId, int addNum);

        /// <summary>
        /// 更新排序ID
        /// </summary>
        bool UpdateOrderId(string publicCatalogId, int addNum);

        /// <summary>
        /// 更新排序ID
        /// </summary>
        bool UpdateOrderId(int publicCatalogId, int orderId);

        /// <summary>
        /// 更新RootId
        /// </summary>
        bool UpdateRootId(int parentId, int newRootId);

        /// <summary>
        /// 增加一条数据
        /// </summary>
        bool Add(PublicCatalogInfo publicCatalogInfo);

        /// <summary>
        /// 更新一条数据
        /// </summary>
        bool Update(PublicCatalogInfo publicCatalogInfo);

        /// <summary>
        /// 删除一条数据
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 按Id列表删除数据
        /// </summary>
        bool Delete(string publicCatalogId);

        /// <summary>
        /// 按部门Id删除数据
        /// </summary>
        bool DeleteByDepartmentId(int id);

        /// <summary>
        /// 按部门Id删除数据
        /// </summary>
        bool DeleteByDepartmentId(string arrayId);

        /// <summary>
        /// 得到实体类，按Key
        /// </summary>
        PublicCatalogInfo GetPublicCatalogById(int id);

        /// <summary>
        /// 按父Id,部门Id得到实体类IList
        /// </summary>
        IList<PublicCatalogInfo> GetPublicCatalogOrderByParentId(int parentId, int departmentId);

        /// <summary>
        /// 按父Id得到实体类IList 以树状的形式排序
        /// </summary>
        IList<PublicCatalogInfo> GetPublicCatalogByParentId(int parentId, int departmentId);

        /// <summary>
        /// 判断同一父栏目下的栏目名称是否存在
        /// </summary>
        bool ExistsPublicCatalogName(int parentId, string publicCatalogName, int departmentId);

        /// <summary>
        /// Pages through the whole table, newest id first, and caches the total row count for GetTotalOfPublicCatalog.
        /// </summary>
        IList<PublicCatalogInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// departmentIds is a comma-separated list, and ToValidId filters it before it is put into the IN clause.
        /// </summary>
        IList<PublicCatalogInfo> GetListByDepartmentId(string departmentIds);

        /// <summary>
        /// 获取记录总数
        /// </summary>
        int GetTotalOfPublicCatalog();
    }
}
