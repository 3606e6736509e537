using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.QA;

namespace DradeZo.SiteFactory.IDal.QA
{
    /// <summary>
    /// 问答头衔类别数据访问接口
    /// </summary>
    public interface IHonorType
    {
        /// <summary>
        /// 得到用户等级类别最大Id
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 得到用户等级类别最大排序
        /// </summary>
        int GetMaxOrderId();

        /// <summary>
        /// 添加用户等级类别
        /// </summary>
        bool Add(HonorTypeInfo honorTypeInfo);

        /// <summary>
        /// 更新用户等级类别
        /// </summary>
        bool Update(HonorTypeInfo honorTypeInfo);

        /// <summary>
        /// 删除用户等级类别
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 修改用户等级类别状态
        /// </summary>
        bool Enable(int honorTypeId, bool IsEnable);

        /// <summary>
        /// 修改用户等级类别状态
        /// </summary>
        bool Enable(string arrayId, bool IsEnable);

        /// <summary>
        /// 根据Id得到用户等级类别
        /// </summary>
        HonorTypeInfo GetHonorTypeById(int id);

        /// <summary>
        /// 分页获取用户等级类别
        /// </summary>
        IList<HonorTypeInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 得到可用用户等级类别
        /// </summary>
        DataTable GetTypeName();

        /// <summary>
        /// 得到全部用户等级类别
        /// </summary>
        IList<HonorTypeInfo> GetList();

        /// <summary>
        /// 得到用户等级类别条数
        /// </summary>
        int GetTotalOfHonorType();
    }
}
