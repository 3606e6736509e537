using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 厂商数据访问接口
    /// </summary>
    public interface IProducer
    {
        /// <summary>
        /// 添加厂商，成功后 ProducerId 为新厂商的ID
        /// </summary>
        bool Add(ProducerInfo producerInfo);

        /// <summary>
        /// 修改厂商
        /// </summary>
        bool Update(ProducerInfo producerInfo);

        /// <summary>
        /// 删除厂商，ID以逗号分隔
        /// </summary>
        bool Delete(string producerIds);

        /// <summary>
        /// 设置或取消审核
        /// </summary>
        bool SetPassed(int producerId, bool passed);

        /// <summary>
        /// 设置或取消固顶
        /// </summary>
        bool SetOnTop(int producerId, bool onTop);

        /// <summary>
        /// 设置或取消推荐
        /// </summary>
        bool SetElite(int producerId, bool elite);

        /// <summary>
        /// 是否已有此名称的厂商
        /// </summary>
        bool ProducerNameExists(string producerName);

        /// <summary>
        /// 按ID取得厂商，没有时 IsNull 为 true
        /// </summary>
        ProducerInfo GetProducerById(int producerId);

        /// <summary>
        /// 所有厂商，按名称排序
        /// </summary>
        IList<ProducerInfo> GetList();

        /// <summary>
        /// 厂商列表：field 为 ProducerName 时按名称中含 keyword 查找，producerType 不为空时只取此类型，onlyPassed 时只取已审核的
        /// </summary>
        IList<ProducerInfo> GetList(int startRowIndexId, int maxNumberRows, string field, string keyword, string producerType, bool onlyPassed);

        /// <summary>
        /// 符合 GetList 条件的厂商数
        /// </summary>
        int GetTotalOfProducer(string field, string keyword, string producerType, bool onlyPassed);

        /// <summary>
        /// 最近使用的 num 个已审核厂商（ID 与名称）
        /// </summary>
        IDictionary<int, string> GetStrArrayProducer(int num);
    }
}
