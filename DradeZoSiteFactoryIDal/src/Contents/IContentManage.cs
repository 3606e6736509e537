using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.IDal.Contents
{
    /// <summary>
    /// 内容数据访问接口。内容数据是字段的表（FieldName、FieldValue、FieldType、FieldLevel 列）：
    /// FieldLevel 0 的字段存入 PE_CommonModel，FieldLevel 1 的存入模型的表。
    /// </summary>
    public interface IContentManage
    {
        /// <summary>
        /// 添加内容；新内容的ID写入内容数据的 GeneralId 字段
        /// </summary>
        bool Add(int modelId, string tableName, DataTable contentData);

        /// <summary>
        /// 修改内容；inputer 不为空时只修改此人录入的内容
        /// </summary>
        bool Update(int generalId, DataTable contentData, string inputer);

        /// <summary>
        /// 彻底删除内容（含模型表中的记录、评论与专题关联）
        /// </summary>
        bool Delete(string generalIds);

        /// <summary>
        /// 取得内容的公共部分；没有时 IsNull 为 true
        /// </summary>
        CommonModelInfo GetCommonModelInfoById(int generalId);

        /// <summary>
        /// 内容的全部字段（PE_CommonModel 与模型表的列），一行；inputer 不为空时只取此人录入的
        /// </summary>
        DataTable GetContentDataById(int generalId, string inputer);

        /// <summary>
        /// 模型表中 ID 为 id 的记录（客户、订单等不经 PE_CommonModel 的模型）
        /// </summary>
        DataTable GetModelTableDataById(string tableName, int id);

        /// <summary>
        /// 同一栏目中前一条（prev 为 true）或后一条内容；没有时 IsNull 为 true
        /// </summary>
        CommonModelInfo GetNeighbourInfo(int nodeId, int generalId, bool prev);

        /// <summary>
        /// 与内容共用模型表记录的其他内容（显示在其他栏目中的同一内容）
        /// </summary>
        IList<CommonModelInfo> GetInfoList(int generalId);

        /// <summary>
        /// 栏目 nodeIds（逗号分隔，为空时不限）中ID在 generalIds 中的内容
        /// </summary>
        IList<CommonModelInfo> GetCommonModelInfoList(string nodeIds, string generalIds);

        /// <summary>
        /// 分页取得内容：filter 为 WHERE 条件，sortColumn 为排序列；之后 GetTotal 为总数
        /// </summary>
        IList<CommonModelInfo> GetList(int startRowIndexId, int maxNumberRows, string filter, Parameters parameters, string sortColumn);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotal();

        /// <summary>
        /// 满足条件的内容数
        /// </summary>
        int GetCount(string filter, Parameters parameters);

        /// <summary>
        /// 修改内容的状态
        /// </summary>
        bool UpdateStatus(string generalIds, int status);

        /// <summary>
        /// 浏览次数加一，返回加后的次数
        /// </summary>
        int UpdateBrowseTimes(int generalId);

        /// <summary>
        /// 写入点击数
        /// </summary>
        bool UpdateHits(int generalId, int hits, int dayHits, int weekHits, int monthHits, DateTime hitTime);

        /// <summary>
        /// 写入标题的散列值
        /// </summary>
        bool UpdateTitleHashKey(string hashKey, int generalId);

        /// <summary>
        /// 写入生成静态页的时间
        /// </summary>
        bool UpdateCreateTime(int generalId, DateTime? createTime);

        /// <summary>
        /// 把内容移到栏目
        /// </summary>
        bool BatchMove(string generalIds, int nodeId);

        /// <summary>
        /// 在栏目中添加一条共用此内容的模型表记录的内容（链接内容）
        /// </summary>
        bool AddVirtualContent(int generalId, int nodeId);
    }
}
