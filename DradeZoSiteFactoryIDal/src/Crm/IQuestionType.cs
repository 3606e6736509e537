using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.IDal.Crm
{
    /// <summary>
    /// 问题类型数据访问接口
    /// </summary>
    public interface IQuestionType
    {
        /// <summary>
        /// 添加问题类型
        /// </summary>
        bool Add(string typeName);

        /// <summary>
        /// 修改问题类型名称
        /// </summary>
        bool Update(int typeId, string typeName);

        /// <summary>
        /// 删除问题类型及其分配
        /// </summary>
        bool Delete(int typeId);

        /// <summary>
        /// 问题类型名称，没有时为空字符串
        /// </summary>
        string GetTypeName(int typeId);

        /// <summary>
        /// 全部问题类型
        /// </summary>
        IList<QuestionTypeInfo> GetTypeList();
    }
}
