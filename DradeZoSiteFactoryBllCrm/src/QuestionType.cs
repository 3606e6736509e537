using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.Bll.Crm
{
    /// <summary>
    /// 问题类型
    /// </summary>
    public sealed class QuestionType
    {
        private static readonly IQuestionType dal = DataAccess.CreateQuestionType();

        private QuestionType()
        {
        }

        /// <summary>
        /// 添加问题类型
        /// </summary>
        public static bool Add(string typeName)
        {
            return dal.Add(typeName);
        }

        /// <summary>
        /// 修改问题类型名称
        /// </summary>
        public static bool Update(int typeId, string typeName)
        {
            return dal.Update(typeId, typeName);
        }

        /// <summary>
        /// 删除问题类型
        /// </summary>
        public static bool Delete(int typeId)
        {
            return dal.Delete(typeId);
        }

        /// <summary>
        /// 问题类型名称
        /// </summary>
        public static string GetTypeName(int typeId)
        {
            return dal.GetTypeName(typeId);
        }

        /// <summary>
        /// 全部问题类型
        /// </summary>
        public static IList<QuestionTypeInfo> GetTypeList()
        {
            return dal.GetTypeList();
        }
    }
}
