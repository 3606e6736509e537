using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 投诉数据访问接口
    /// </summary>
    public interface IComplaints
    {
        /// <summary>
        /// 增加一条数据
        /// </summary>
        bool Add(ComplaintsInfo complaintsinfo);

        /// <summary>
        /// 增加一条回复数据
        /// </summary>
        bool AddResults(ComplaintsResultsInfo complaintsResultsInfo);

        /// <summary>
        /// 取得一条数据
        /// </summary>
        ComplaintsInfo GetInfoByCNO(string CNO);

        /// <summary>
        /// 取得一条数据
        /// </summary>
        ComplaintsInfo GetInfoByCID(int CID);

        /// <summary>
        /// 取得某种类型的一条数据
        /// </summary>
        ComplaintsClassInfo GetClassInfoByCID(int CID);

        /// <summary>
        /// 根据信息类别取得一条数据
        /// </summary>
        ComplaintsClassInfo GetClassInfoByCDType(int cdtype);

        /// <summary>
        /// 增加一条数据类别
        /// </summary>
        bool AddClass(ComplaintsClassInfo complaintsclassinfo);

        /// <summary>
        /// 新增时取得新的ID
        /// </summary>
        int GetNewId();

        /// <summary>
        /// 删除一条数据类别
        /// </summary>
        bool DelClass(int CID);

        /// <summary>
        /// 删除一条投诉数据
        /// </summary>
        bool DelInfo(int CID, int CDType);

        /// <summary>
        /// DelInfo
        /// </summary>
        bool DelInfo(string CID, int CDType);

        /// <summary>
        /// 刪除基类ID删除一条回复信息
        /// </summary>
        bool DelInfoResults(int CID);

        /// <summary>
        /// 刪除记录ID删除一条回复信息
        /// </summary>
        bool DelInfoResultsByRID(int RID);

        /// <summary>
        /// 刪除基类ID删除一条回复信息
        /// </summary>
        bool DelInfoResults(string CID);

        /// <summary>
        /// 获取一条回复信息ID
        /// </summary>
        ComplaintsResultsInfo GetResultsInfo(int RID);

        /// <summary>
        /// 更新一条数据信息
        /// </summary>
        bool UpdataClassByID(ComplaintsClassInfo classinfo);

        /// <summary>
        /// 更新一条回复数据信息
        /// </summary>
        bool UpdataResults(ComplaintsResultsInfo resultsInfo);

        /// <summary>
        /// 取得类型列表
        /// </summary>
        IList<ComplaintsClassInfo> GetClassList(int cdtype);

        /// <summary>
        /// 投诉建议类别分页
        /// </summary>
        IList<ComplaintsClassInfo> GetList(int startRowIndexId, int maxNumberRows, int CDType);

        /// <summary>
        /// 信息管理分页
        /// </summary>
        IList<ComplaintsInfo> GetInfoList(int startRowIndexId, int maxNumberRows, int CDType);

        /// <summary>
        /// 检测类别是否重复
        /// </summary>
        bool CheckName(string CName, int CDType);

        /// <summary>
        /// 根据关键字取得-后台搜索
        /// </summary>
        IList<ComplaintsInfo> GetSearchContentList(int startRowIndexId, int maxNumberRows, string sortType, int status, string searchType, string keyword, int CDType, int CType);

        /// <summary>
        /// 根据入ID取得处理人ID
        /// </summary>
        int GetOperatorID(int RID);

        /// <summary>
        /// 获取状态
        /// </summary>
        string GetState(int cid, int num);

        /// <summary>
        /// 获取回复内容
        /// </summary>
        string GetResultsCotent(int cid);

        /// <summary>
        /// 更新状态
        /// </summary>
        void UpdateState(int CID, int State, int CAdminID);

        /// <summary>
        /// 得到一个对象（获取回复）
        /// </summary>
        IList<ComplaintsResultsInfo> GetResultsList(int startRowIndexId, int maxNumberRows, int CID);

        /// <summary>
        /// 上一次获取列表的记录总数
        /// </summary>
        int GetTotalOfresultsInfo();

        /// <summary>
        /// 统计数据
        /// </summary>
        void GetStatistics(string complaintsIds, DateTime beginDate, DateTime endDate, int statisticsType, int status, DataTable dataTable);
    }
}
