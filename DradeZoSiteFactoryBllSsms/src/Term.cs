/*
 * Business-layer entry point for terms: a private constructor and static methods, each forwarding
 * one call to an ITerm object that the DataAccess factory creates once. Besides add, update,
 * delete, paging and lookup by ID or name, it exposes term flags. These are a per-term disabled
 * flag, a status reset that takes no term ID, and getters for the name and ID of the active term.
 * Nothing is validated or cached here.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.DalFactory;

namespace DradeZo.SiteFactory.Bll.Ssms
{
	/// <summary>
	/// 学期数据访问类。
	/// </summary>
	public sealed class Term 
	{
		//抽象工厂模式创建IDataAccess
        private static readonly ITerm dal = DataAccess.CreateTerm();
        /// <summary>
        /// Prevents instances, so all access goes through the static members.
        /// </summary>
        private Term()
        { }
        
        #region Public 方法
            #region Add 增加学期
            /// <summary>
            /// 增加学期
            /// </summary>
            public static bool Add(TermInfo termInfo)
            {
                return dal.Add(termInfo);
            }
            #endregion

            #region Update 更新学期
            /// <summary>
            /// 更新学期
            /// </summary>
            public static bool Update(TermInfo termInfo)
            {
                return dal.Update(termInfo);
            }
            #endregion

            #region Delete 删除学期
            /// <summary>
            /// 删除学期
            /// </summary>
            public static bool Delete(int termId)
            {
                // Takes only the term ID; what happens to rows that refer to the term is up to the
                // data layer.
                return dal.Delete(termId);
            }
            #endregion

            #region GetList 学期列表
            /// <summary>
            /// 学期列表
            /// </summary>
            public static IList<TermInfo> GetList(int startRowIndexId, int maxNumberRows)
            {
                // Paging values pass through unchanged.
                return dal.GetList(startRowIndexId ,maxNumberRows);
            }
            #endregion

            #region ExistsTermName 学期名是否存在
            /// <summary>
            /// 学期名是否存在
            /// </summary>
            public static bool ExistsTermName(string TermName)
            {
                // The name is passed through as given, with no trimming or case change.
                return dal.ExistsTermName(TermName);
            }

            #endregion

            #region GetTermById 获取学期信息
            /// <summary>
            ///获取学期信息
            /// </summary>
            public static TermInfo GetTermById(int id)
            {
                return dal.GetTermById(id);
            }
            #endregion

            #region DisableTerm 禁用学期
            /// <summary>
            /// 禁用学期
            /// </summary>
            public static bool DisableTerm(int termId, bool disabled)
            {
                // The flag is passed as given, so the same call both sets and clears the disabled
                // state.
                return dal.DisableTerm(termId, disabled);
            }
            #endregion

            #region SetStatus 把所有的学期的isactivities的值设置成0

            /// <summary>
            /// 把所有的学期的isactivities的值设置成0
            /// </summary>
            public static bool SetStatus()
            {
                // Takes no term ID, so it is not aimed at a single term; the bool result comes
                // from the data layer.
                return dal.SetStatus();
            }
            #endregion

            #region 获取激活状态中的学期名称
            /// <summary>
            /// 获取激活状态中的学期名称
            /// </summary>
            public static string GetActivetiesTermName()
            {
                // The name and the ID of the active term come from two separate data-layer calls,
                // so they are read independently.
                return dal.GetActivetiesTermName();
            }
            #endregion


            #region 获取激活状态中的学期ID
            /// <summary>
            /// 获取激活状态中的学期ID
            /// </summary>
            public static int GetActivetiesTermId()
            {
                // Returns the active term's ID as an int; the value when no term is active is
                // decided by the data layer.
                return dal.GetActivetiesTermId();
            }
            #endregion


            #region GetTermNameBy 根据学期ID获取学期名称
            /// <summary>
            /// 根据学期ID获取学期名称
            /// </summary>
            public static string GetTermNameBy(int termId)
            {
                // Takes the same term ID as GetTermRemarkBy, and the name comes back as a string.
                return dal.GetTermNameBy(termId);
            }

            #endregion

            #region GetTermRemarkBy 根据学期ID获取学期备注
            /// <summary>
            /// 根据学期ID获取学期备注
            /// </summary>
            public static string GetTermRemarkBy(int termId)
            {
                // The remark is fetched separately from the name, through its own data-layer call.
                return dal.GetTermRemarkBy(termId);
            }

            #endregion
        #endregion
	}
}
