/*
 * Manages badge types through static wrappers around one IHonorType instance, with behaviour of
 * its own in three places. Deleting a type first deletes its badges through
 * Honor.DeleteByHonorTypeId and then deletes the type row itself. The overload of Enable that
 * takes several ids validates the id string before calling the store. OrderHonorType sorts a list
 * and writes every entry back through Update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.QA;
using DradeZo.SiteFactory.IDal.QA;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.Bll.QA
{
    /// <summary>
    /// 问答徽章类别
    /// </summary>
    public sealed class HonorType
    {
        /// <summary>
        /// Created once by DataAccess.CreateHonorType and shared by every caller, since the field
        /// is static and readonly.
        /// </summary>
        private static readonly IHonorType dal = DataAccess.CreateHonorType();
        private HonorType() { }
        /// <summary>
        /// 最大字段id
        /// </summary>
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 得到类别最大的排序Id值
        /// </summary>
        public static int GetMaxOrderId()
        {
            return dal.GetMaxOrderId();
        }

        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(HonorTypeInfo honorTypeInfo)
        {
            return dal.Add(honorTypeInfo);
        }
        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(HonorTypeInfo honorTypeInfo)
        {
            return dal.Update(honorTypeInfo);
        }
        /// <summary>
        /// 通过类ID删除记录，类别删除的同时，删除对应的徽章
        /// </summary>
        public static bool Delete(string id)
        {      
            // The badges go first, and their result is not checked, so the return value reflects
            // only the removal of the type row.
            Honor.DeleteByHonorTypeId(id);
            return dal.Delete(id);
        }

        /// <summary>
        /// 是否开启徽章
        /// </summary>
        public static bool Enable(int honorTypeId,bool IsEnable)
        {
            return dal.Enable(honorTypeId, IsEnable);
        }

        /// <summary>
        /// 是否开启徽章(可多选数据)
        /// </summary>
        public static bool Enable(string arrayId, bool IsEnable)
        {
            // Only this string overload validates; an invalid id list returns false without
            // calling the store.
            return DataValidator.IsValidId(arrayId) && dal.Enable(arrayId, IsEnable);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public static HonorTypeInfo GetHonorTypeById(int id)
        {
            return dal.GetHonorTypeById(id);
        }

        /// <summary>
        /// 徽章类型列表
        /// </summary>
        public static IList<HonorTypeInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            return dal.GetList(startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 得到徽章类型总记录
        /// </summary>
        public static int GetTotalOfHonorType()
        {
            return dal.GetTotalOfHonorType();
        }

        /// <summary>
        /// 徽章类型列表
        /// </summary>
        public static IList<HonorTypeInfo> GetList()
        {
            return dal.GetList();
        }

        /// <summary>
        /// 返回所有徽章类别名称
        /// </summary>
        public static DataTable GetTypeName()
        {
            return dal.GetTypeName();
        }

        /// <summary>
        /// 排序
        /// </summary>
        public static void OrderHonorType(IList<HonorTypeInfo> list)
        {
            // The cast needs the caller to pass an actual List<HonorTypeInfo>; any other IList
            // implementation makes it throw InvalidCastException.
            List<HonorTypeInfo> _list = (List<HonorTypeInfo>)list;
            // Sort uses HonorTypeInfo's own comparison, and because the cast keeps the same
            // object, the caller's list is reordered in place.
            _list.Sort();
            // Each entry is saved by its own Update call, one store round trip per item, and the
            // result of each Update is not looked at.
            foreach (HonorTypeInfo honor in _list)
                Update(honor);
        }
    }
}
