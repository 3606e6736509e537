using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 政务公开信息数据访问接口
    /// </summary>
    public interface IPublicInformation
    {
        /// <summary>
        /// 公共信息--索引号是否重复
        /// </summary>
        bool ExistsIndexNumber(string indexNumber);

        /// <summary>
        /// 公共信息添加，内容字段操作
        /// </summary>
        bool Add(PublicInformationInfo publicInformationInfo, DataTable dataTable);

        /// <summary>
        /// 设置信息状态
        /// </summary>
        bool UpdateStatus(int id, GVPublicInfoType status);

        /// <summary>
        /// 批量设置信息状态
        /// </summary>
        bool UpdateStatus(string ids, GVPublicInfoType status);

        /// <summary>
        /// 设置是否已过期
        /// </summary>
        bool UpdateExpired(int id, int isExpired);

        /// <summary>
        /// 批量设置是否已过期
        /// </summary>
        bool UpdateExpired(string ids, int isExpired);

        /// <summary>
        /// 公共信息修改，内容字段操作
        /// </summary>
        bool Update(PublicInformationInfo publicInformationInfo, DataTable dataTable);

        /// <summary>
        /// 删除信息
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 删除信息
        /// </summary>
        bool Delete(string ids);

        /// <summary>
        /// 删除信息（通过单位Id）
        /// </summary>
        bool DeleteByDepartmentId(int id);

        /// <summary>
        /// 批量删除信息（通过单位Id）
        /// </summary>
        bool DeleteByDepartmentId(string arrayId);

        /// <summary>
        /// 根据公共信息的Id获得一个公共信息信息实体
        /// </summary>
        PublicInformationInfo GetPublicInformationById(int id);

        /// <summary>
        /// 根据公共信息Id获取信息公共模型内容
        /// </summary>
        DataTable GetPublicInformationDataById(int id);

        /// <summary>
        /// 根据过滤表达式、排序号码、排序字段和起始位置取得公共信息列表
        /// </summary>
        IList<PublicInformationInfo> GetList(int startRowIndexId, int maxNumberRows, string filter, int total);

        /// <summary>
        /// 根据查询条件、起始行号和最大行号取得公共信息列表
        /// </summary>
        IList<PublicInformationInfo> GetList(int startRowIndexId, int maxNumberRows, string departmentId, string catalogId, int status, bool isExpired, string searchType, string keyword, IList<FieldInfo> fieldList, int total, string themeId);

        /// <summary>
        /// 获取总记录数
        /// </summary>
        int GetTotalOfPublicInformation();

        /// <summary>
        /// 根据指定信息获得指定单位的上一条信息实体
        /// </summary>
        PublicInformationInfo GetPrevInfo(int id, int departmentId);

        /// <summary>
        /// 根据指定信息获得指定单位的下一条信息实体
        /// </summary>
        PublicInformationInfo GetNextInfo(int id, int departmentId);

        /// <summary>
        /// 得到一个指定公共类型和所属单位的记录总数
        /// </summary>
        int GetTotalOfPublicInformationByPublicType(int publicType, int departmentId);

        /// <summary>
        /// 得到统计表数据
        /// </summary>
        DataTable GetStatistics();

        /// <summary>
        /// 得到指定单位、时间、统计方式、公共信息类型的统计数据
        /// </summary>
        void GetStatistics(string departmentIds, DateTime beginDate, DateTime endDate, int statisticsType, int publicType, DataTable dataTable);

        /// <summary>
        /// 根据参数得到统计数据
        /// </summary>
        DataTable GetStatistics(int departmentId, DateTime beginDate, DateTime endDate, string statisticsType);
    }
}
