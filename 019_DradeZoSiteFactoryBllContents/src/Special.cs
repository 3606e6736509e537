using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.Bll.Contents
{
    /// <summary>
    /// 专题：专题与专题类别的查询，把内容加入专题
    /// </summary>
    public sealed class Special
    {
        private Special() { }

        private static readonly ISpecial dal = DataAccess.CreateSpecial();

        /// <summary>
        /// 取得专题；没有时 IsNull 为 true
        /// </summary>
        public static SpecialInfo GetSpecialInfoById(int specialId)
        {
            return dal.GetSpecialInfoById(specialId);
        }

        /// <summary>
        /// 取得专题类别；没有时 IsNull 为 true
        /// </summary>
        public static SpecialCategoryInfo GetSpecialCategoryInfoById(int specialCategoryId)
        {
            return dal.GetSpecialCategoryInfoById(specialCategoryId);
        }

        /// <summary>
        /// 所有专题
        /// </summary>
        public static IList<SpecialInfo> GetSpecialList()
        {
            return dal.GetSpecialList();
        }

        /// <summary>
        /// 内容所属的专题ID，以逗号分隔
        /// </summary>
        public static string GetSpecialInfoIds(int generalId)
        {
            return dal.GetSpecialInfoIds(generalId);
        }

        /// <summary>
        /// 把一条内容加入各专题（specialIds 以逗号分隔）
        /// </summary>
        public static bool AddContentToSpecialInfoByGeneralId(int generalId, string specialIds)
        {
            bool result = true;
            foreach (string specialId in specialIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                result = dal.AddContentToSpecialInfo(generalId, Convert.ToInt32(specialId)) && result;
            }
            return result;
        }

        /// <summary>
        /// 把各内容（generalIds 以逗号分隔）加入各专题（specialIds 以逗号分隔）
        /// </summary>
        public static bool AddContentToSpecialInfos(string generalIds, string specialIds)
        {
            bool result = true;
            foreach (string generalId in generalIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                result = AddContentToSpecialInfoByGeneralId(Convert.ToInt32(generalId), specialIds) && result;
            }
            return result;
        }
    }
}
