/*
 * Offers add, update, delete, single lookup, paging and count for the records that link a site to
 * a school. Each is a static method that passes its arguments straight to one shared INodeOfSchool
 * instance and returns what that instance returns.
 */
using System.Collections;
using System.Collections.Generic;

using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.Bll.Ssms
{
    /// <summary>
    /// 班级系统-网站相关学校
    /// </summary>
    public sealed class NodeOfSchool
    {
        private NodeOfSchool() { }
        /// <summary>
        /// Created once on first use of the class and shared by every caller; a failure in
        /// CreateNodeOfSchool surfaces as a type initialization error on each later call.
        /// </summary>
        private static readonly INodeOfSchool dal = DataAccess.CreateNodeOfSchool();
        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(NodeOfSchoolInfo nodeOfSchoolInfo)
        {
            return dal.Add(nodeOfSchoolInfo);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(NodeOfSchoolInfo nodeOfSchoolInfo)
        {
            return dal.Update(nodeOfSchoolInfo);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public static bool Delete(string id)
        {
            // Takes the key as a string, while GetNodeOfSchoolById takes an int; the text is
            // handed to the DAL without parsing.
            return dal.Delete(id);
        }

        /// <summary>
        /// 获取对象
        /// </summary>
        public static NodeOfSchoolInfo GetNodeOfSchoolById(int id)
        {
            return dal.GetNodeOfSchoolById(id);
        }

        /// <summary>
        /// 返回列表
        /// </summary>
        public static IList<NodeOfSchoolInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            return dal.GetList(startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 返回总数
        /// </summary>
        public static int GetTotalOfNodeOfSchool()
        {
            return dal.GetTotalOfNodeOfSchool();
        }  

    }
}
