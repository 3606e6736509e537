/*
 * Manages producers through the data layer. It covers adding, editing, deleting by comma list, the
 * passed, on-top and elite flags, name checks, lookups and lists. The paged GetList and
 * GetTotalOfProducer take the same four filter arguments, and passing both the same values keeps
 * the count in step with the page shown. GetStrArrayProducer returns a short id-to-name map of
 * passed producers.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 厂商
    /// </summary>
    public sealed class Producer
    {
        private Producer() { }

        private static readonly IProducer dal = DataAccess.CreateProducer();

        /// <summary>
        /// 添加厂商，成功后 ProducerId 为新厂商的ID
        /// </summary>
        public static bool Add(ProducerInfo producerInfo)
        {
            return dal.Add(producerInfo);
        }

        /// <summary>
        /// 修改厂商
        /// </summary>
        public static bool Update(ProducerInfo producerInfo)
        {
            return dal.Update(producerInfo);
        }

        /// <summary>
        /// 删除厂商，ID以逗号分隔
        /// </summary>
        public static bool Delete(string producerIds)
        {
            // producerIds such as "4,9" is passed on as given.
            return dal.Delete(producerIds);
        }

        /// <summary>
        /// 设置或取消审核
        /// </summary>
        public static bool SetPassed(int producerId, bool passed)
        {
            // The three flag setters each change one producer: true sets the flag and false clears
            // it.
            return dal.SetPassed(producerId, passed);
        }

        /// <summary>
        /// 设置或取消固顶
        /// </summary>
        public static bool SetOnTop(int producerId, bool onTop)
        {
            return dal.SetOnTop(producerId, onTop);
        }

        /// <summary>
        /// 设置或取消推荐
        /// </summary>
        public static bool SetElite(int producerId, bool elite)
        {
            return dal.SetElite(producerId, elite);
        }

        /// <summary>
        /// 是否已有此名称的厂商
        /// </summary>
        public static bool ProducerNameExists(string producerName)
        {
            // Takes no id to leave out, unlike Package.ExistsPackage.
            return dal.ProducerNameExists(producerName);
        }

        /// <summary>
        /// 按ID取得厂商，没有时 IsNull 为 true
        /// </summary>
        public static ProducerInfo GetProducerById(int producerId)
        {
            return dal.GetProducerById(producerId);
        }

        /// <summary>
        /// 所有厂商，按名称排序
        /// </summary>
        public static IList<ProducerInfo> GetList()
        {
            return dal.GetList();
        }

        /// <summary>
        /// 厂商列表：field 为 ProducerName 时按名称中含 keyword 查找，producerType 不为空时只取此类型，onlyPassed 时只取已审核的
        /// </summary>
        public static IList<ProducerInfo> GetList(int startRowIndexId, int maxNumberRows, string field, string keyword, string producerType, bool onlyPassed)
        {
            // All six values go to the data layer as given.
            return dal.GetList(startRowIndexId, maxNumberRows, field, keyword, producerType, onlyPassed);
        }

        /// <summary>
        /// 符合 GetList 条件的厂商数
        /// </summary>
        public static int GetTotalOfProducer(string field, string keyword, string producerType, bool onlyPassed)
        {
            return dal.GetTotalOfProducer(field, keyword, producerType, onlyPassed);
        }

        /// <summary>
        /// 最近使用的 num 个已审核厂商（ID 与名称）
        /// </summary>
        public static IDictionary<int, string> GetStrArrayProducer(int num)
        {
            // Keyed by producer id, so each producer appears at most once, with its name as the
            // value.
            return dal.GetStrArrayProducer(num);
        }
    }
}
