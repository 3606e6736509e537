using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 信件类别数据访问接口
    /// </summary>
    public interface ILetterType
    {
        /// <summary>
        /// 添加政务信件类型
        /// </summary>
        bool Add(LetterTypeInfo letterTypeInfo);

        /// <summary>
        /// Each call recomputes the maximum plus one.
        /// </summary>
        int GetNewId();

        /// <summary>
        /// 更新政务信件类型
        /// </summary>
        bool Update(LetterTypeInfo letterTypeInfo);

        /// <summary>
        /// 根据政务信件类型ID删除一个政务信件类型
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 获取一个政务信件类型
        /// </summary>
        LetterTypeInfo GetLetterTypeById(int id);

        /// <summary>
        /// 获取政务信件类型记录集
        /// </summary>
        IList<LetterTypeInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 获取政务信件类型的记录总数
        /// </summary>
        int GetTotalOfLetterType();

        /// <summary>
        /// 检查信箱名称是否存在
        /// </summary>
        bool IsExistTypeName(string letterTypeName);

        /// <summary>
        /// 根据信箱Id返回信箱名称
        /// </summary>
        string GetNameById(int letterId);
    }
}
